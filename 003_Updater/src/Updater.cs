/*
 * Runs a borderless splash window that first updates itself and then updates and launches one
 * configured module. When the form is shown it deletes leftover GUID-named zip downloads, watches
 * the files folder to reload the background picture, and asks the version endpoint for a launcher
 * package. A non-empty reply is handed to Updater.Update.exe and this process exits. Otherwise
 * CheckModuleUpdate reads the module code from Ayarlar.ini, closes that module and its service,
 * and keeps requesting and extracting module packages until a reply carries no package or
 * extraction fails. It then starts the module and exits. Two flags gate these stages, and the
 * shared fileGuidName and downloadFilePath fields hold the current download, so only one download
 * can be in flight at a time.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Zip;
using Updater.Helpers;

namespace Updater
{
    public partial class Updater : Form
    {
        /// <summary>
        /// Win32 hit-test values used by WndProc to let the user drag the borderless window by its
        /// client area.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCLIENT = 0x0001;
        private const int HTCAPTION = 0x0002;
        
        /// <summary>
        /// Set when the launcher check finishes without producing a launcher package; Updater_Shown
        /// polls it before starting the module stage.
        /// </summary>
        bool launcherDownloadComplated = false;
        /// <summary>
        /// Set when the module check chain ends, either with an up-to-date reply or after an
        /// extraction error; GuncellemeVarmi spins until it becomes true, and nothing resets it.
        /// </summary>
        bool indirmeIslemiBitti = false;

        #region Image Yukleme
        /// <summary>
        /// Unit names indexed by the power of 1024 that SizeSuffix computes, so index 0 is bytes
        /// and index 2 is MB.
        /// </summary>
        private readonly string[] SizeSuffixes =  {"bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        /// <summary>
        /// Background picture shown in pictureBox1; the watcher in BackgroundDirectoryWatcher
        /// reloads it whenever that folder changes.
        /// </summary>
        public string imagePath = System.Windows.Forms.Application.StartupPath+"\\files\\background.jpg";

        /// <summary>
        /// Removes downloads left by earlier runs. Every download is saved as a 36-character GUID
        /// plus ".zip" (40 characters), so the length filter matches those and spares zip files
        /// with short names. Errors such as a file still being locked are ignored.
        /// </summary>
        private void ZipDosyaTemizle()
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

                var files = directory.GetFiles("*.zip").Where(s => s.Name.Length > 30).ToList();
                foreach (var f in files) File.Delete(f.FullName);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns null for a missing or zero-length file, which leaves the picture box empty.
        /// Image.FromStream needs its stream for the image's whole lifetime, so the decoded image
        /// is copied into a new Bitmap that stays valid after both usings close the file.
        /// </summary>
        private Image GetImage(string imagePath)
        {
            if (File.Exists(imagePath))
            {
                if (new FileInfo(imagePath).Length > 0)
                {
                    using (FileStream fs = new FileStream(imagePath, FileMode.OpenOrCreate))
                    using (Image image = Image.FromStream(fs))
                    {
                        return new Bitmap(image);
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The form has no border (FormBorderStyle.None), so there is no title bar to drag. When
        /// Windows reports a hit in the client area, the answer is rewritten to caption, which
        /// makes a drag anywhere on the window move it.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            base.WndProc(ref message);

            if (message.Msg == WM_NCHITTEST)
            {
                if ((int)message.Result == HTCLIENT)
                {
                    message.Result = (IntPtr)HTCAPTION;
                }
            }
        }

        #endregion

        /// <summary>
        /// Reader for Ayarlar.ini next to the executable; CheckModuleUpdate and
        /// Module_DownloadFileCompleted read the module code from section ClientSettings, key
        /// ModulAdi, through its oku method.
        /// </summary>
        private readonly IniIslemleri _iniislem = new IniIslemleri(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Ayarlar.ini");
        /// <summary>
        /// Base address of the version API; both checks append "version/kontrol" with query
        /// parameters.
        /// </summary>
        string url = "http://api.updates.example/api/";
        /// <summary>
        /// Name and full path of the current download, overwritten by each check; the completion
        /// handlers read downloadFilePath, so a new check must not start before the previous one
        /// has completed.
        /// </summary>
        string fileGuidName = "";
        string downloadFilePath = "";
        string moduleName = "";
        /// <summary>
        /// Step description shared by CheckModuleUpdate and ModulKapat; ModulKapat puts it in front
        /// of the message of any exception it rethrows.
        /// </summary>
        private string hataAdimi = "";
        public Updater()
        {
            InitializeComponent();
            // Starts at 303 pixels high, the same height as the picture; later steps grow the form
            // to 336 and 366 to make room below the image.
            this.Size = new Size(592, 303);
            pictureBox1.Size = new Size(592, 303);
            pictureBox1.Image = GetImage(imagePath);
        }
        /// <summary>
        /// Drives the two update stages in order on the UI thread. The launcher download's
        /// completion event is posted to this thread's message queue, so the loop must pump
        /// messages with DoEvents for the flag to ever be set. If a launcher package arrives, the
        /// process exits inside that handler and the loop never ends normally.
        /// </summary>
        private async void Updater_Shown(object sender, EventArgs e)
        {
            ZipDosyaTemizle();
            BackgroundDirectoryWatcher();
            
            CheckClientUpdate();
            
            while (true)
            {
                if (launcherDownloadComplated)
                {
                    CheckModuleUpdate();
                    break;
                }
                Application.DoEvents();
                Thread.Sleep(150);
            }
        }

        /// <summary>
        /// Creates the files folder if needed and reloads the background picture on any create,
        /// change, delete or rename there, not only for background.jpg. FileSystemWatcher raises
        /// events on pool threads, so each handler marshals to the UI thread with Invoke.
        /// Exceptions are swallowed, so a file still being written leaves the old picture until the
        /// next event.
        /// </summary>
        private void BackgroundDirectoryWatcher()
        {
            
            var MainPath = Application.StartupPath + "\\files\\";
            if (!Directory.Exists(MainPath))
            {
                Directory.CreateDirectory(MainPath);
            }
            // Create a new FileSystemWatcher and set its properties.
            var watcher = new FileSystemWatcher
            {
                Path = MainPath,
                InternalBufferSize = 1024 * 10,
                IncludeSubdirectories = false,
            };

            // Add event handlers.
            watcher.Created +=  
                async (s, evnt) => {
                    // GetImage returns null when the file is empty or missing, so a half-written
                    // file can clear the picture until a later change event reloads it.
                    MethodInvoker m = new MethodInvoker(()=> {
                        try
                        {
                            pictureBox1.Image =  GetImage(imagePath);
                        }
                        catch (Exception)
                        {
                        }
                    });
                    pictureBox1.Invoke(m);
            };
            watcher.Changed +=  
                async (s, evnt) => {
                    MethodInvoker m = new MethodInvoker(()=> {
                        try
                        {
                            pictureBox1.Image = GetImage(imagePath);
                        }
                        catch (Exception)
                        {
                        }
                    });
                    pictureBox1.Invoke(m);
            };
            watcher.Deleted +=  
                 async (s, evnt) => {
                     // Unlike the other handlers, this one loads the file with Image.FromFile,
                     // copies it into a Bitmap and then disposes the original, so the file is not
                     // kept locked. When the file itself was deleted, the picture is left as it
                     // was.
                     MethodInvoker m = new MethodInvoker(()=> {
                         try
                         {
                             if (File.Exists(imagePath))
                             {
                                 Image image = Image.FromFile(imagePath);
                                 pictureBox1.Image = new Bitmap(image);
                                 image.Dispose();
                             }
                         }
                         catch (Exception)
                         {
                         }
                     });
                     pictureBox1.Invoke(m);
             };
            watcher.Renamed += 
                async (s, evnt) => {
                    MethodInvoker m = new MethodInvoker(()=> {
                        try
                        {
                            pictureBox1.Image = GetImage(imagePath);
                        }
                        catch (Exception)
                        {
                        }
                    });
                    pictureBox1.Invoke(m);
            };
            // Begin watching.
            watcher.EnableRaisingEvents = true;
        }
        /// <summary>
        /// Formats a byte count with a unit. mag is the truncated base-1024 logarithm, and 1L
        /// &lt;&lt; (mag * 10) equals 1024^mag. For example, 1536 gives mag 1 and 1.5, so "1.5 KB".
        /// If rounding would show four digits, the next unit is used instead: 1,048,000 gives
        /// 1023.4375 KB, which rounds to 1023.4, so it becomes 0.9995 MB and prints "1.0 MB".
        /// Negative values recurse on the absolute value with a minus sign in front, and zero is
        /// handled separately because a logarithm of 0 is undefined.
        /// </summary>
        string SizeSuffix(long value, int decimalPlaces = 1)
        {
            if (decimalPlaces < 0) { throw new ArgumentOutOfRangeException("decimalPlaces"); }
            if (value < 0) { return "-" + SizeSuffix(-value, decimalPlaces); }
            if (value == 0) { return string.Format("{0:n" + decimalPlaces + "} bytes", 0); }
            
            int mag = (int)Math.Log(value, 1024);
            
            decimal adjustedSize = (decimal)value / (1L << (mag * 10));
            
            if (Math.Round(adjustedSize , decimalPlaces) >= 1000)
            {
                mag += 1;
                adjustedSize /= 1024;
            }
            
            return string.Format("{0:n" + decimalPlaces + "} {1}",
                adjustedSize,
                SizeSuffixes[mag]);
        }

        /// <summary>
        /// Asks the server for a newer launcher by sending this executable's file version. The
        /// reply body is saved to a fresh GUID-named zip, and Launcher_DownloadFileCompleted
        /// decides from its size whether it holds a package. The call returns right away; progress
        /// and completion arrive as events on the UI thread.
        /// </summary>
        private void CheckClientUpdate()
        {
            fileGuidName = "";
            downloadFilePath = "";
            string appVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location).FileVersion;

            lblVersion.Text = appVersion;
            string dosyaYolu = url + "version/kontrol?modulAdi=launcher&version=" + appVersion;
            WebClient client = new WebClient();
            client.Encoding = System.Text.Encoding.UTF8;
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Launcher_DownloadProgressChanged);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(Launcher_DownloadFileCompleted);
            fileGuidName = Guid.NewGuid().ToString();
            downloadFilePath = AppDomain.CurrentDomain.BaseDirectory + fileGuidName + ".zip";

            client.DownloadFileAsync(new Uri(dosyaYolu), downloadFilePath);
            ChangeProgressLabel("Güncelleme Kontrol Ediliyor..");
            Size = new Size(592, 336);
        }

        
        /// <summary>
        /// Shared by both downloads' progress reporting in the same way as
        /// Module_DownloadProgressChanged. When the server sends no length, TotalBytesToReceive is
        /// not positive, so the percentage stays 0 instead of dividing by zero.
        /// </summary>
        private void Launcher_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = e.BytesReceived;
            double totalBytes = e.TotalBytesToReceive;
            double percentage = totalBytes > 0 ? bytesIn / totalBytes * 100 : 0;
            ChangeProgressLabel(string.Format("İndirilen : %{0} - {1} / {2}", (int)percentage,SizeSuffix(e.BytesReceived,1),SizeSuffix(e.TotalBytesToReceive, 1)));
            ChangeProgressbarValue((int)percentage);
        }



        /// <summary>
        /// A reply of at most one byte, or a failed download, means "no launcher update" and only
        /// sets the flag; ReadAllBytes is skipped on error because of the short-circuit. Otherwise
        /// running Updater.Update processes are killed so their executable is free, other instances
        /// of this program are killed, and the package path is passed to Updater.Update.exe before
        /// this process exits.
        /// </summary>
        private void Launcher_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            if(e.Error == null && File.ReadAllBytes(downloadFilePath).Length > 1)
            {
                ChangeProgressLabel("Çalışan uygulamalar kontrol ediliyor..");
                Process[] runningApplications = Process.GetProcesses();
                var ExtractorProcesses = runningApplications.Where(t => t.ProcessName == "Updater.Update").ToList();
                if (ExtractorProcesses.Count > 0)
                {
                    foreach (var process in ExtractorProcesses)
                    {
                        process.Kill();
                    }
                }

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = false;
                startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Updater.Update.exe";
                string Argument = "updater=" + AppDomain.CurrentDomain.BaseDirectory + fileGuidName + ".zip";
                // Hyphens become '>' and spaces become '<', so the argument holds no spaces that
                // would split it. For example, a folder named "My App" is passed as "My<App", and
                // every hyphen in the GUID is passed as '>'.
                Argument = Argument.Replace('-', '>');
                Argument = Argument.Replace(' ', '<');

                startInfo.Arguments = Argument;

                var proceses = runningApplications.Where(t => t.ProcessName == "Updater").ToList();
                if (proceses.Count > 1)
                {
                    foreach (Process p in proceses)
                    {
                        if (p.Id != Process.GetCurrentProcess().Id)
                        {
                            p.Kill();
                        }
                    }
                }
                ChangeProgressLabel("Güncelleme dosyası çalıştırılıyor..");
                Process.Start(startInfo);
                // Exits at once, so launcherDownloadComplated is never set on this path and the
                // module stage does not run.
                Environment.Exit(0);

            }
            launcherDownloadComplated = true;
        }

        /// <summary>
        /// Maps the module code to its executable and the display name the server expects. It then
        /// sends the installed file version and size; a missing or unreadable file sends -1 for
        /// both. The reply is downloaded to a new GUID zip. Because the method has no await, it
        /// runs synchronously and pumps messages until indirmeIslemiBitti is set, so its task is
        /// already complete when it returns. A code with no matching case sends empty values.
        /// </summary>
        private async Task GuncellemeVarmi(string moduleName)
        {
            try
            {
                string modulYolu = "";
                string modulAdi = "";
                switch (moduleName)
                {
                    case "INFO":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "Solveren Info Modülü.exe";
                        modulAdi = "İnfo Modülü";
                        break;
                    case "SINIF":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "Solveren Sınıf Modülü.exe";
                        modulAdi = "Sınıf Modülü";
                        break;
                    case "SINIFV2":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "ClassroomWinApp.exe";
                        modulAdi = "Sınıf Modülü V2";
                        break;
                    case "YONETIM":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "Solveren Yönetim Modülü.exe";
                        modulAdi = "Yönetim Modülü";
                        break;
                    case "KIOSKV2":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "KioskWinApp.exe";
                        modulAdi = "Kiosk Modülü V2";
                        break;
                    case "SERVER":
                        modulYolu = AppDomain.CurrentDomain.BaseDirectory + "SignalRServer.exe";
                        modulAdi = "Server Connection Modülü";
                        break;
                }

                string modulVersiyonu = "-1";
                long dosyaBoyutu = -1;
                try
                {
                    modulVersiyonu = FileVersionInfo.GetVersionInfo(modulYolu).FileVersion;
                    FileInfo modulDosyasi = new FileInfo(modulYolu);
                    dosyaBoyutu = modulDosyasi.Length;
                }
                catch (Exception)
                {
                }

                fileGuidName = "";
                downloadFilePath = "";
                // Blocks the UI thread for two seconds before the request; the window does not
                // repaint during this pause.
                Thread.Sleep(2000);
                string dosyaYolu = url + string.Format("version/kontrol?modulAdi={0}&version={1}&fileLength={2}", modulAdi, modulVersiyonu, dosyaBoyutu);
                WebClient client = new WebClient();
                client.Encoding = System.Text.Encoding.UTF8;
                fileGuidName = Guid.NewGuid().ToString();
                downloadFilePath = AppDomain.CurrentDomain.BaseDirectory + fileGuidName + ".zip";
                ChangeProgressLabel("Güncelleme Kontrol Ediliyor.. Bekleyiniz..");
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Module_DownloadProgressChanged);
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(Module_DownloadFileCompleted);
                client.DownloadFileAsync(new Uri(dosyaYolu), downloadFilePath);

                // Module_DownloadFileCompleted is delivered through the message queue, so this
                // loop must keep pumping messages. It has no sleep, so it keeps one core busy
                // while it waits.
                while (!indirmeIslemiBitti)
                {
                    Application.DoEvents();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Starts the chosen module, then waits ThreadSleep milliseconds and ends the application.
        /// Most modules get an argument made of a fixed prefix, the code and fixed digits. YONETIM
        /// also gets this program's ProductVersion after "lauVer:", and SERVER gets no argument. An
        /// unknown code leaves FileName empty, so Process.Start throws and the error dialog is
        /// shown.
        /// </summary>
        private void ModulBaslat(int ThreadSleep, string _modul)
        {
            // Records the current step so the error dialog can say where a failure happened. It is
            // set to the failure text just before each Process.Start call, so a failed service
            // start reports that step.
            string islemAdimi = "";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            try
            {
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = false;
                switch (_modul)
                {
                    case "INFO":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473";
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Solveren Info Modülü.exe";
                        break;
                    case "SINIF":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473";
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Solveren Sınıf Modülü.exe";
                        break;
                    case "SINIFV2":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473";
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "ClassroomWinApp.exe";
                        break;
                    case "YONETIM":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473 lauVer:" + Application.ProductVersion;
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Solveren Yönetim Modülü.exe";
                        break;
                    case "KIOSK":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473";
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "Solveren Kiosk Modülü.exe";
                        break;
                    case "KIOSKV2":
                        startInfo.Arguments = "AnaokuluSolveRen_" + _modul + "658473";
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "KioskWinApp.exe";
                        break;
                    case "SERVER":
                        startInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "SignalRServer.exe";
                        break;
                }
               
                // The classroom module needs its companion service. It is started only when no
                // running process name contains the service name, so an instance that is already
                // running is reused.
                if (startInfo.FileName.Contains("Solveren Sınıf Modülü"))
                {
                    var isRunning = false;
                    Process[] runningApplications = Process.GetProcesses();
                    islemAdimi = "çalışan sınıf servis varsa kapatılıyor";
                    if (runningApplications.Where(t => t.ProcessName.Contains("SinifServ")).Any())
                    {
                        isRunning = true;
                        islemAdimi = "Service is running";
                    }
                    if (!isRunning)
                    {
                        islemAdimi = "Sinif servis çalıştırılıyor";
                        ProcessStartInfo startInfo2 = new ProcessStartInfo();
                        startInfo2.CreateNoWindow = false;
                        startInfo2.UseShellExecute = false;
                        startInfo2.FileName = AppDomain.CurrentDomain.BaseDirectory + "SinifService.exe";
                        islemAdimi = "Servis is starting Error !";
                        Process.Start(startInfo2);
                    }
                }
                if (startInfo.FileName.Contains("ClassroomWinApp"))
                {
                    var isRunning = false;
                    Process[] runningApplications = Process.GetProcesses();
                    islemAdimi = "çalışan sınıf servis varsa kapatılıyor";
                    if (runningApplications.Where(t => t.ProcessName.Contains("ClassroomWinAppService")).Any())
                    {
                        isRunning = true;
                        islemAdimi = "Service is running";
                    }
                    if (!isRunning)
                    {
                        islemAdimi = "Sinif servis çalıştırılıyor";
                        ProcessStartInfo startInfo2 = new ProcessStartInfo();
                        startInfo2.CreateNoWindow = false;
                        startInfo2.UseShellExecute = false;
                        startInfo2.FileName = AppDomain.CurrentDomain.BaseDirectory + "ClassroomWinAppService.exe";
                        islemAdimi = "Servis is starting Error !";
                        Process.Start(startInfo2);
                    }
                }

                
                Process.Start(startInfo);
                Thread.Sleep(ThreadSleep);
                Application.Exit();
            }
            catch (Exception exc)
            {
                // The dialog shows the last recorded step, the target path and the exception
                // message; the application exits after any failure.
                MessageBox.Show("-> " + islemAdimi + "\r\nProgram silinmiş veya yeri değiştirilmiş olabilir \r\n " + startInfo.FileName + "\r\n" + exc.Message, "Solveren Uyarı !", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }          
        }
        /// <summary>
        /// Kills a module so its files can be replaced. For SINIFV2 it kills every process whose
        /// name contains the V2 service name and ignores errors. For other codes containing SINIF
        /// it kills the older service, and those errors propagate. In every case it then kills
        /// processes named exactly like the executable; ProcessName has no ".exe", so the extension
        /// is stripped before comparing.
        /// </summary>
        private void ModulKapat(string modulIsmi)
        {
            string _modulIsmi = "";
            try
            {
                switch (modulIsmi)
                {
                    case "INFO":
                        _modulIsmi = "Solveren Info Modülü.exe";
                        break;
                    case "SINIF":
                        _modulIsmi = "Solveren Sınıf Modülü.exe";
                        break;
                    case "SINIFV2":
                        _modulIsmi = "ClassroomWinApp.exe";
                        break;
                    case "YONETIM":
                        _modulIsmi = "Solveren Yönetim Modülü.exe";
                        break;
                    case "KIOSKV2":
                        _modulIsmi = "KioskWinApp.exe";
                        break;
                    case "SERVER":
                        _modulIsmi = "SignalRServer.exe";
                        break;
                }

                Application.DoEvents();

                #region SinifServisProgramKapat
                Process[] runningApplications = Process.GetProcesses();
                if (modulIsmi.ToUpper().Contains("SINIFV2"))
                {
                    var sinifServis = runningApplications.Where(t => t.ProcessName.Contains("ClassroomWinAppService")).ToList();
                    if (sinifServis !=null)
                    {
                        hataAdimi = "ClassroomWinAppService çalışıyor mu evet";
                        try
                        {
                            foreach (var process in sinifServis) process.Kill();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (modulIsmi.ToUpper().Contains("SINIF"))
                {
                    var sinifServis = runningApplications.Where(t => t.ProcessName.Contains("SinifService")).ToList();
                    if (sinifServis != null)
                    {
                        hataAdimi = "sinifServiceCalisiyorMu evet";
                        foreach (var process in sinifServis) process.Kill();
                    }
                }
                #endregion
                #region KapatmaProgram

                var kapatilacakprogram = Process.GetProcesses().Where(t => t.ProcessName == _modulIsmi.Replace(".exe", string.Empty)).ToList();
                
                    if (kapatilacakprogram != null)
                    {
                        foreach (var process in kapatilacakprogram) process.Kill();
                    }

                #endregion
            }
            catch (Exception exc)
            {
                // Rethrows with the last recorded step in front of the message, so callers lose
                // the original exception type.
                throw new Exception(hataAdimi + "--" + exc.Message);
            }
            // Kill returns before the process has finished, so this short pause gives killed
            // processes time to end before their files are extracted over or started again.
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Runs once the launcher stage is done. It closes the configured module and, for classroom
        /// modules, its service. Then it runs the module check chain and starts the module one
        /// second after the chain ends. The continuation runs only after GuncellemeVarmi's task
        /// completes, which happens only when its polling loop ends.
        /// </summary>
        private async void CheckModuleUpdate()
        {
            try
            {

                moduleName = _iniislem.oku("ClientSettings", "ModulAdi");
                #region ULakServerKapatilsinMi
                if (moduleName == "SERVER")
                {
                    ModulKapat(moduleName);
                }
                #endregion
                #region Solveren Sinif Haricinde ModuleUpdateChecker kapatilacak
                // A code containing SINIFV2 also contains SINIF, so for SINIFV2 both this block
                // and the next one run, and ModulKapat is called twice.
                if (moduleName.ToUpper().Contains("SINIFV2"))
                {
                    hataAdimi = "ModulKapat() SINIFV2";
                    ModulKapat(moduleName.ToUpper());
                }


                if (moduleName.ToUpper().Contains("SINIF"))
                {
                    hataAdimi = "ModulKapat()";
                    ModulKapat(moduleName.ToUpper());
                }
                if (moduleName.ToUpper().Contains("KIOSKV2"))
                {
                    hataAdimi = "ModulKapat()";
                    ModulKapat(moduleName.ToUpper());
                }

                #endregion
                Thread.Sleep(1000);

                await GuncellemeVarmi(moduleName).ContinueWith(task =>
                {
                    ModulBaslat(1000, moduleName);
                });
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }
        /// <summary>
        /// Same calculation as Launcher_DownloadProgressChanged, for module packages; a length that
        /// is not positive shows 0%.
        /// </summary>
        private void Module_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = e.BytesReceived;
            double totalBytes = e.TotalBytesToReceive;
            double percentage = totalBytes > 0 ? bytesIn / totalBytes * 100 : 0;

            ChangeProgressLabel(string.Format("İndirilen : %{0} - {1} / {2}", (int)percentage,SizeSuffix(e.BytesReceived, 1),SizeSuffix(e.TotalBytesToReceive,1)));
            ChangeProgressbarValue((int)percentage);
        }

        [Obsolete]
        private async void Module_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null && File.ReadAllBytes(downloadFilePath).Length > 1)
            {
                #region Exe kapat
                // Passes the ini value exactly as written, not upper-cased, so ModulKapat's switch
                // only matches codes stored in capitals.
                string _modulIsmi = _iniislem.oku("ClientSettings", "ModulAdi");
                ModulKapat(_modulIsmi);
                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    progressBar1.Visible = false;
                }));

                #endregion
                ChangeProgressLabel("Dosya çıkartılıyor..");

                using (System.IO.FileStream fs = System.IO.File.OpenRead(downloadFilePath))
                {
                    try
                    {
                        try
                        {
                            using (var archive = new Archive(fs))
                            {
                                archive.ExtractToDirectory(AppDomain.CurrentDomain.BaseDirectory);
                            }
                        }
                        catch (InvalidDataException)
                        {
                            // The RAR reader opens the file by path, so it does not depend on the
                            // position of the stream the zip attempt already read from.
                            using (var archive = new Aspose.Zip.Rar.RarArchive(downloadFilePath))
                            {
                                archive.ExtractToDirectory(AppDomain.CurrentDomain.BaseDirectory);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any other extraction failure shows its message and ends the chain; the
                        // downloaded file is not deleted on this path.
                        ChangeProgressLabel(exc.Message);
                        indirmeIslemiBitti = true;
                        return;
                    }
                }
                System.IO.File.Delete(downloadFilePath);
                await GuncellemeVarmi(_modulIsmi);

            }
            else
            {
                // A failed download or a reply of at most one byte counts as up to date; any file
                // that was written is removed.
                ChangeProgressLabel("Uygulamanız güncel");
                if (File.Exists(downloadFilePath))
                {
                    File.Delete(downloadFilePath);
                }
                Size = new Size(592, 336);
                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    progressBar1.Visible = false;
                }));
                string _modulIsmi = _iniislem.oku("ClientSettings", "ModulAdi");
                ChangeProgressLabel("Uygulamanız güncel, Uygulama başlatılıyor.." + _modulIsmi);

                Thread.Sleep(500);
                // Setting the flag lets the spinning GuncellemeVarmi return, which lets
                // CheckModuleUpdate's continuation start the module.
                indirmeIslemiBitti = true;
            }
        }



        /// <summary>
        /// Callable from any thread. It grows the form to 592x366 to make room for the bar below
        /// the picture and shows the given percentage (0 to 100). It then pumps messages so the
        /// change paints while the UI thread is busy with blocking work.
        /// </summary>
        void ChangeProgressbarValue(int progresValue)
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.Size = new Size(592, 366);
                    
                }));
                
            }
            if (progressBar1.InvokeRequired)
            {
                progressBar1.Invoke(new MethodInvoker(() =>
                {
                    progressBar1.Visible = true;
                    progressBar1.Value = progresValue;
                }));
            }
            this.Size = new Size(592, 366);
            progressBar1.Visible = true;
            progressBar1.Value = progresValue;
            Application.DoEvents();
        }
        /// <summary>
        /// Sets the status text, marshalling through Invoke when called from another thread, then
        /// pumps messages so the new text paints during blocking steps.
        /// </summary>
        void ChangeProgressLabel(string value)
        {
            
            if (lblGuncelleniyor.InvokeRequired)
            {
                lblGuncelleniyor.Invoke(new MethodInvoker(() =>
                {
                    lblGuncelleniyor.Text = value;

                }));
            }
            lblGuncelleniyor.Text = value;
            Application.DoEvents();
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        private void Updater_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Ends the process at once, skipping form closing events and abandoning any download or
        /// extraction in progress.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Updater));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblGuncelleniyor = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar1.Location = new System.Drawing.Point(112, 414);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(580, 28);
            this.progressBar1.TabIndex = 9;
            this.progressBar1.UseWaitCursor = true;
            this.progressBar1.Value = 50;
            this.progressBar1.Visible = false;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(789, 373);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // lblGuncelleniyor
            // 
            this.lblGuncelleniyor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGuncelleniyor.AutoSize = true;
            this.lblGuncelleniyor.BackColor = System.Drawing.Color.Transparent;
            this.lblGuncelleniyor.Font = new System.Drawing.Font("Comic Sans MS", 10F, System.Drawing.FontStyle.Bold);
            this.lblGuncelleniyor.ForeColor = System.Drawing.Color.Blue;
            this.lblGuncelleniyor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGuncelleniyor.Location = new System.Drawing.Point(201, 379);
            this.lblGuncelleniyor.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGuncelleniyor.Name = "lblGuncelleniyor";
            this.lblGuncelleniyor.Size = new System.Drawing.Size(252, 25);
            this.lblGuncelleniyor.TabIndex = 11;
            this.lblGuncelleniyor.Text = "Güncelleme Kontrol Ediliyor..";
            this.lblGuncelleniyor.UseWaitCursor = true;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblVersion.Location = new System.Drawing.Point(713, 384);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(17, 15);
            this.lblVersion.TabIndex = 12;
            this.lblVersion.Text = "V:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(742, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(35, 25);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "X";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Updater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(789, 410);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblGuncelleniyor);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Updater";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Updater";
            this.Shown += new System.EventHandler(this.Updater_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Updater_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblGuncelleniyor;
        private System.Windows.Forms.Label lblVersion;
        private Button btnClose;
    }
}
