using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests.Updater
{
    // Alone: the Updater reads the names of all running processes, and one that exits meanwhile (another test's) makes it fail.
    [CollectionDefinition("Updater", DisableParallelization = true)]
    public class UpdaterCollection { }

    // Runs Updater.exe (from a temp copy of its build folder) against the UpdateServer stand-in as its http_proxy;
    // every program it starts is the ModuleProgram stand-in, which records its file name and arguments in started.txt.
    [Collection("Updater")]
    public class UpdaterTests : IDisposable
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(UpdaterTests).Assembly.Location);
        /// <summary>
        /// Climbs four levels above this test assembly's folder into the named project. It reuses
        /// the name of Bin's parent folder as that project's build folder name, with net48 under
        /// it.
        /// </summary>
        static string Output(string project, string file) =>
            Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "..", project, "bin", new DirectoryInfo(Bin).Parent.Name, "net48", file));
        static readonly string ModuleProgram = Output("stubs/ModuleProgram", "ModuleProgram.exe");

        // A space and '-' in the folder name exercise the launcher argument's encoding.
        readonly string work = Path.Combine(Path.GetTempPath(), "updater test-" + Guid.NewGuid().ToString("N"));
        string App => Path.Combine(work, "app");
        string Packages => Path.Combine(work, "packages");

        /// <summary>
        /// The whole build output is copied, subfolders included, so the updater runs beside its
        /// own dependencies in a folder the test can change freely.
        /// </summary>
        public UpdaterTests()
        {
            string build = Path.GetDirectoryName(Output("003_Updater", "Updater.exe"));
            foreach (string f in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(App, f.Substring(build.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            Directory.CreateDirectory(Packages);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a folder that cannot be deleted does not fail an
            // otherwise finished test.
            try { Directory.Delete(work, true); } catch (IOException) { }
        }

        void Package(string modulAdi, params string[] programs)
        {
            using (ZipArchive zip = ZipFile.Open(Path.Combine(Packages, modulAdi + ".zip"), ZipArchiveMode.Create))
                foreach (string p in programs) zip.CreateEntryFromFile(ModuleProgram, p);
        }

        static Process Start(string exe, string args, string dir, int port = 0)
        {
            // Standard output is redirected only for the server, whose first line carries its
            // port. A nonzero port marks the updater run.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = port == 0 };
            if (port != 0)
            {
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.EnvironmentVariables["MONO_MANAGED_WATCHER"] = "1";
                psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port;
                psi.EnvironmentVariables.Remove("no_proxy");
                psi.EnvironmentVariables.Remove("NO_PROXY");
            }
            return Process.Start(psi);
        }

        // Starts the server and the Updater with ModulAdi=key (then runs during, if given), waits for the Updater to exit and returns started.txt.
        string[] Run(string key, int expectedStarts, Action during = null)
        {
            File.WriteAllText(Path.Combine(App, "Ayarlar.ini"), "[ClientSettings]\r\nModulAdi=" + key + "\r\n");
            using (Process server = Start(Output("stubs/UpdateServer", "UpdateServer.exe"), "\"" + Packages + "\"", work))
            {
                try
                {
                    var first = server.StandardOutput.ReadLineAsync();
                    Assert.True(first.Wait(30000), "update server did not start");
                    // The port is the text after the last ':' of the server's first line.
                    int port = int.Parse(first.Result.Split(':').Last());
                    using (Process updater = Start(Path.Combine(App, "Updater.exe"), "", App, port))
                    {
                        during?.Invoke();
                        // The updater gets 90 s. It is killed on timeout so that no process
                        // outlives the test.
                        bool exited = updater.WaitForExit(90000);
                        if (!exited) updater.Kill();
                        Assert.True(exited, "Updater did not exit");
                    }
                }
                finally { server.Kill(); }
            }
            string log = Path.Combine(App, "started.txt");
            // Started programs may still be writing after the updater exits, so this waits up to
            // 10 s (100 × 100 ms) for the expected number of lines.
            for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < expectedStarts); i++) Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        [Fact]
        public void ModuleUpdate_UnzipsThePackageAndStartsTheClassModuleWithItsService()
        {
            // The zip is named after the module's display name, while Ayarlar.ini holds only the
            // key, so the updater must map one to the other.
            Package("Sınıf Modülü V2", "ClassroomWinApp.exe", "ClassroomWinAppService.exe");

            string[] started = Run("SINIFV2", 2);

            // The client must be started exactly once, with an argument ending in the key. The
            // service is logged with an empty argument list.
            Assert.Single(started, l => l.StartsWith("ClassroomWinApp.exe\t") && l.EndsWith("_SINIFV2658473"));
            Assert.Contains("ClassroomWinAppService.exe\t", started);
            // The unpacked file replaced the app folder's copy with the package content.
            Assert.Equal(File.ReadAllBytes(ModuleProgram), File.ReadAllBytes(Path.Combine(App, "ClassroomWinApp.exe")));
            Assert.True(File.Exists(Path.Combine(App, "ClassroomWinAppService.exe")));
        }

        [Fact]
        public void LauncherUpdate_StartsUpdaterUpdateWithTheEncodedZipPathAndExits()
        {
            // A package named "launcher" is handed on to Updater.Update.exe instead of being
            // unpacked by the updater itself.
            Package("launcher", "Updater.exe");
            File.Copy(ModuleProgram, Path.Combine(App, "Updater.Update.exe"));

            string[] started = Run("KIOSKV2", 1);

            string zip = Directory.GetFiles(App, "*.zip").Single(f => new FileInfo(f).Length > 0);
            // The zip path is passed as updater=<path>, with each '-' turned into '>' and each
            // space into '<'. That is why the work folder name holds both characters.
            Assert.Equal(new[] { "Updater.Update.exe\t" + ("updater=" + zip).Replace('-', '>').Replace(' ', '<') }, started);
        }

        [Fact]
        public void UpToDate_StartsTheModuleWithoutKeepingADownload()
        {
            File.Copy(ModuleProgram, Path.Combine(App, "KioskWinApp.exe"));
            Package("Kiosk Modülü V2", "KioskWinApp.exe");

            string[] started = Run("KIOSKV2", 1);

            Assert.Single(started, l => l.StartsWith("KioskWinApp.exe\t") && l.EndsWith("_KIOSKV2658473"));
            Assert.Single(started);
            // When nothing is new, any zip left in the app folder is empty.
            Assert.All(Directory.GetFiles(App, "*.zip"), f => Assert.Equal(0, new FileInfo(f).Length));
        }

        [Fact]
        public void DamagedPackage_IsNotTakenForAnUpdateAndTheModuleStarts()
        {
            File.Copy(ModuleProgram, Path.Combine(App, "KioskWinApp.exe"));
            string zip = Path.Combine(Packages, "Kiosk Modülü V2.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("readme.txt").Open())) w.Write(new string('x', 1000));
                archive.CreateEntryFromFile(Output("stubs/UpdateServer", "UpdateServer.exe"), "KioskWinApp.exe");
            }
            byte[] bytes = File.ReadAllBytes(zip);
            // A zip local header is 30 bytes, followed by the file name (length at offset 26) and
            // the extra field (length at offset 28). The byte after those is the first data byte,
            // and changing it makes that entry fail its check.
            bytes[30 + BitConverter.ToUInt16(bytes, 26) + BitConverter.ToUInt16(bytes, 28)] = 0xFF; // readme.txt's data, first in the zip
            File.WriteAllBytes(zip, bytes);

            string[] started = Run("KIOSKV2", 1);

            Assert.Single(started, l => l.StartsWith("KioskWinApp.exe\t") && l.EndsWith("_KIOSKV2658473"));
            // The damaged package's KioskWinApp.exe, a copy of UpdateServer.exe, was not unpacked,
            // so the old file is still ModuleProgram.
            Assert.Equal(File.ReadAllBytes(ModuleProgram), File.ReadAllBytes(Path.Combine(App, "KioskWinApp.exe")));
        }

        [Fact]
        public void UpToDateServer_IsStartedOnce()
        {
            File.Copy(ModuleProgram, Path.Combine(App, "SignalRServer.exe"));

            // The SERVER key starts SignalRServer.exe with no arguments, and does so once.
            string[] started = Run("SERVER", 1);

            Assert.Equal(new[] { "SignalRServer.exe\t" }, started);
        }

        [Fact]
        public void BackgroundCopiedInWhileRunning_TheModuleStillStarts()
        {
            File.Copy(ModuleProgram, Path.Combine(App, "KioskWinApp.exe"));
            Package("Kiosk Modülü V2", "KioskWinApp.exe");
            byte[] jpg;
            // A real JPEG of 592 × 303, written into the files folder while the updater is still
            // running.
            using (var bitmap = new Bitmap(592, 303))
            using (var m = new MemoryStream())
            {
                bitmap.Save(m, ImageFormat.Jpeg);
                jpg = m.ToArray();
            }

            string[] started = Run("KIOSKV2", 1, () =>
            {
                string files = Path.Combine(App, "files");
                // Waits up to 10 s for the updater to create the files folder, then 500 ms more
                // before copying.
                for (int i = 0; i < 100 && !Directory.Exists(files); i++) Thread.Sleep(100);
                Thread.Sleep(500);
                // copied in two parts: the watcher sees the file while only its header is written
                using (FileStream f = File.Create(Path.Combine(files, "background.jpg")))
                {
                    f.Write(jpg, 0, 100);
                    f.Flush();
                    Thread.Sleep(1500);
                    f.Write(jpg, 100, jpg.Length - 100);
                }
            });

            Assert.Single(started, l => l.StartsWith("KioskWinApp.exe\t") && l.EndsWith("_KIOSKV2658473"));
        }
    }
}
