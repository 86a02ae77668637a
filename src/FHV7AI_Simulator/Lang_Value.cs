/*
 * Gives each of eleven languages a fixed integer code, from 0 through 10.
 */
namespace FHV7AI_Simulator
{
    enum Lang_Value
    {
        Japanese = 0,
        English = 1,
        Simplified_Chinese = 2,
        Traditional_Chinese = 3,
        German = 4,
        French = 5,
        Italian = 6,
        Spanish = 7,
        Korean = 8,
        Vietnamese = 9,
        Polish = 10
    }
}
