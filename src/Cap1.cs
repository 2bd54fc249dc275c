/*
 * Hosts a Flash movie that fills the form and hands it the executable's folder plus the paths of
 * two optional programs read from the machine registry. It then reacts to commands the movie sends
 * back. "quit" confirms before ending the application, "option" starts the program path passed as
 * its argument, and "exec" hands an archive path to a background thread. That thread unpacks the
 * archive into a new temporary folder through a batch script, runs the player it contains until it
 * closes, then deletes the folder.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
namespace TH
{
    public partial class Cap1 : Form
    {
        private string appPath;
        /// <summary>
        /// Shared base folder; each OpenBookExec call works in its own randomly named subfolder
        /// beneath it.
        /// </summary>
        string temp = Path.GetTempPath();
        public Cap1()
        {
            InitializeComponent();
            
            appPath = Path.GetDirectoryName(
                   System.Windows.Forms.Application.ExecutablePath);
            axShockwaveFlash1.LoadMovie(0, appPath + @"\TH.swf");
            // The trailing backslash lets the movie append file names directly.
            axShockwaveFlash1.SetVariable("appPath", appPath + @"\");
            RegistryKey baseRegistryKey = Registry.LocalMachine;
            RegistryKey subKey = baseRegistryKey.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{AD288EE8-34B2-4331-A122-4817193673D0}");
            // subKey is null when the key is missing, so path stays null and application1 is never
            // set.
            string path = (string)subKey?.GetValue("InstallLocation");
            if (null != path) path += @"\VR_JUNIOR.exe";
            subKey?.Close();
            subKey = baseRegistryKey.OpenSubKey(@"Software\Aclass\Hiteach");
            string pathHITEACH = (string)subKey?.GetValue("Path");
            if (null != pathHITEACH) pathHITEACH += @"Hiteach.exe";
            subKey?.Close();
            if (null != path) axShockwaveFlash1.SetVariable("application1", path);
            if (null != pathHITEACH) axShockwaveFlash1.SetVariable("application2", pathHITEACH);
        }

        private void axShockwaveFlash1_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
        {
            if( e.command == "quit")
            {
                if (MessageBox.Show("Bạn thật sự muốn thoát?", "Confirm exit", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Application.Exit();
                }
            }
            if (e.command == "option")
            {
                // An empty argument means the movie has no path for the chosen program.
                if(e.args == "")
                    MessageBox.Show("Phần mềm này chưa được cài đặt!");
                else
                if (MessageBox.Show("Bạn muốn khởi động chương trình này?", "Confirm start program", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process.Start(e.args);
                }
            }
            if (e.command == "exec")
            {
                // A separate thread keeps the form responsive, since OpenBookExec blocks until the
                // player exits.
                Thread objThread = new Thread(new ParameterizedThreadStart(OpenBookExec));
                objThread.Start(e.args);
            }
        }


        private void OpenBookExec(object pathzipfile)
        {
            var tempPath = Path.Combine(temp, Path.GetRandomFileName());
            var playerPath = tempPath + @"\Player.exe";

            Directory.CreateDirectory(tempPath);

            var password = "ZIP_PASSWORD_PLACEHOLDER";

            // Quotes are stripped because the path is quoted again in the command line below.
            var sourceZipPath = pathzipfile.ToString().Replace("\"", string.Empty);
            var cmd_unzip = "unzip.bat";
            Process p = new Process();
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = Environment.GetEnvironmentVariable("COMSPEC");
            // cmd runs the batch script with the password, target folder and archive as three
            // quoted arguments.
            info.Arguments = string.Format(@"/C {0} ""{1}"" ""{2}"" ""{3}""", cmd_unzip, password, tempPath, sourceZipPath);
            info.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo = info;
            p.Start();
            p.WaitForExit();

            Process open_player = new Process();
            ProcessStartInfo info_open_player = new ProcessStartInfo(playerPath);
            info_open_player.WindowStyle = ProcessWindowStyle.Maximized;
            open_player.StartInfo = info_open_player;
            // The player starts only when the script exits with 0; the folder is removed either
            // way.
            if (p.ExitCode == 0)
            {
                open_player.Start();
                open_player.WaitForExit();
            }
            p.Dispose();
            open_player.Dispose();

            if (Directory.Exists(tempPath)) {
                Directory.Delete(tempPath, true);
            }
        }
    }
}
