// Stand-in for the simulator host's programs that SimInfo starts (FZ-CoreRA.exe,
// FZ-RemoteOperator.exe, CentralizedManager.exe), which are not rebuilt. Installed under each of
// those names, it appends its own file name and working directory to simulator.log there.
using System;
using System.IO;
using System.Reflection;

static class Program
{
	static void Main()
	{
		File.AppendAllText( "simulator.log", Path.GetFileName( Assembly.GetEntryAssembly().Location ) + " " + Environment.CurrentDirectory + Environment.NewLine );
	}
}
