/*
 * Entry point: turns on visual styles, uses GDI text rendering by default, and runs Mainform on an
 * STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace FHV7AI_Launcher
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
        }
    }
}
