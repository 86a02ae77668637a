/*
 * Starts the main form after hooking an assembly resolver that looks in the AddFiles folder beside
 * the executable for dependencies the runtime cannot find.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FHV7AI_Simulator
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Registered before any form is created, so assemblies needed by Mainform can already
            // be resolved through AddFiles.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromLibs;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
        }

        private static Assembly ResolveFromLibs(object sender, ResolveEventArgs args)
        {
            var an = new AssemblyName(args.Name);
            var baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var libsDir = Path.Combine(baseDir, "AddFiles");

            // 1) メイン DLL 名（Amazon.S3.dll）
            var libPath = Path.Combine(libsDir, an.Name + ".dll");
            // A plain assembly is looked up as AddFiles\Name.dll; the version and public key in
            // the request are not compared.
            if (File.Exists(libPath))
                return Assembly.LoadFrom(libPath);

            // 2) リソース DLL（af-ZA\xxx.resources.dll）
            if (!string.IsNullOrEmpty(an.CultureName) && an.CultureName != "neutral")
            {
                // Satellite assemblies are looked up in a per-culture subfolder, e.g.
                // AddFiles\de-DE\Name.resources.dll; the requested name already ends in ".resources".
                var resPath = Path.Combine(libsDir, an.CultureName, an.Name + ".dll");
                if (File.Exists(resPath))
                    return Assembly.LoadFrom(resPath);
            }

            // Returning null lets the runtime report its usual load failure.
            return null;
        }
    }
}
