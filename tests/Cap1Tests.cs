/*
 * Tests for Cap1 that drive the window through the Flash control, which reads "command args" lines
 * from standard input. Run feeds those lines in and answers each message box by pressing its
 * buttons from a timer on the window's thread. Other tests start TH as its own process, or set
 * registry values and check what the movie is given. Small shell scripts act as the programs TH
 * starts and leave marker files behind, and WaitFor polls for those files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TH.Tests
{
    // One class, so that no two windows run at once.
    public class Cap1Tests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own fresh temporary
        /// folder.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        // Runs a Cap1 as Main does, with input typed to the stand-in, and clicks the next answer in each dialog.
        // Returns the dialogs' messages, then "closed" if no dialog came for two seconds and the test closed the window.
        static List<string> Run(string input, params string[] answers)
        {
            // This must come before the Cap1 is built, because the control captures Console.In
            // when its handle is created.
            Console.SetIn(new StringReader(input));
            var form = new Cap1();
            var seen = new List<string>();
            Form last = null;
            int idle = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Excluding the last dialog answered keeps a box that is still closing from being
                // read and clicked a second time.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f != last);
                if (dialog != null)
                {
                    last = dialog;
                    idle = 0;
                    // The dialog's type must have a private msgbox_text field; otherwise GetField
                    // returns null and this throws.
                    seen.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                    // Answers are used in the order the dialogs appear, and First throws if no
                    // button carries that text.
                    dialog.Controls.OfType<Button>().First(b => b.Text == answers[seen.Count - 1]).PerformClick();
                }
                else if (++idle == 20)
                {
                    seen.Add("closed");
                    form.Close();
                }
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
            return seen;
        }

        static void Sh(string script)
        {
            // The script goes inside double quotes for sh -c, so it must not contain any of its
            // own.
            Process.Start(new ProcessStartInfo("sh", "-c \"" + script + "\"") { UseShellExecute = false }).WaitForExit();
        }

        // Writes a program that leaves NAME.ran beside itself when it runs, then fails.
        string Script(string name)
        {
            string script = Path.Combine(dir, name);
            // "$0.ran" names the marker after the script's own path, so Script("cmd") leaves
            // cmd.ran.
            File.WriteAllText(script, "#!/bin/sh\ntouch \"$0.ran\"\nexit 1\n");
            Sh("chmod +x " + script);
            return script;
        }

        static void WaitFor(Func<bool> done)
        {
            // It polls up to 100 times, 100 ms apart, which is about ten seconds, then asserts one
            // last time.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100);
            Assert.True(done());
        }

        static void Put(RegistryKey key, string name, object value)
        {
            // A null value deletes the entry, so restoring a value that was absent at the start
            // removes it again.
            if (value == null) key.DeleteValue(name, false);
            else key.SetValue(name, value);
        }

        [Fact]
        public void StartGivesTheMovieItsPathAndTheInstalledPrograms()
        {
            using (var vr = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{AD288EE8-34B2-4331-A122-4817193673D0}"))
            using (var hiteach = Registry.LocalMachine.CreateSubKey(@"Software\Aclass\Hiteach"))
            {
                // The values already present are kept here and put back in finally, even when an
                // assertion fails.
                object location = vr.GetValue("InstallLocation"), path = hiteach.GetValue("Path");
                try
                {
                    Put(vr, "InstallLocation", @"C:\VR");
                    Put(hiteach, "Path", @"C:\Hiteach\");
                    // Controls[0] is taken to be the Flash control, whose Text collects the movie
                    // path and each variable set.
                    string movie = new Cap1().Controls[0].Text;
                    Assert.Contains(@"\TH.swf", movie);
                    Assert.Contains(@"application1 = C:\VR\VR_JUNIOR.exe", movie);
                    Assert.Contains(@"application2 = C:\Hiteach\Hiteach.exe", movie);
                    Put(vr, "InstallLocation", null);
                    Put(hiteach, "Path", null);
                    // With both registry values gone, no application variable may be set.
                    Assert.DoesNotContain("application", new Cap1().Controls[0].Text);
                }
                finally
                {
                    Put(vr, "InstallLocation", location);
                    Put(hiteach, "Path", path);
                }
            }
            // A user who may not write the machine's registry starts TH, with a registry of its own, and opens a book
            // that fails to unzip: TH must only read the registry, and go on.
            string registry = Directory.CreateDirectory(Path.Combine(dir, "LocalMachine")).FullName, cmd = Script("cmd");
            var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TH.exe")) { UseShellExecute = false, RedirectStandardInput = true };
            // This points Mono's registry at the test folder, so any write TH made would show up
            // under LocalMachine.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = dir;
            start.EnvironmentVariables["COMSPEC"] = cmd;
            var th = Process.Start(start);
            th.StandardInput.WriteLine("exec book.zip");
            WaitFor(() => File.Exists(cmd + ".ran"));
            // A false result means TH was still running one second after the failure.
            Assert.False(th.WaitForExit(1000));
            th.Kill();
            Assert.Empty(Directory.GetFileSystemEntries(registry));
        }

        [Fact]
        public void QuitEndsTheProgramOnlyOnYes()
        {
            string ask = "Bạn thật sự muốn thoát?";
            // No keeps the window open for the second quit, and Yes ends it, so no "closed" entry
            // follows.
            Assert.Equal(new[] { ask, ask }, Run("quit\nquit\n", "No", "Yes"));
        }

        [Fact]
        public void OptionSaysWhenNotInstalledAndStartsTheProgramOnYes()
        {
            string program = Script("program");
            Assert.Equal(new[] { "Phần mềm này chưa được cài đặt!", "Bạn muốn khởi động chương trình này?", "closed" },
                Run("option \noption " + program + "\n", "OK", "Yes"));
            WaitFor(() => File.Exists(program + ".ran"));
        }

        [Fact]
        public void ExecOpensTheBookAndDeletesItsFolderWhenThePlayerEnds()
        {
            string seen = Path.Combine(dir, "seen");
            File.WriteAllText(Path.Combine(dir, "page.txt"), "page");
            // The player records its own folder and that folder's listing, then sleeps so the
            // folder still exists while it runs.
            File.WriteAllText(Path.Combine(dir, "Player.exe"), "#!/bin/sh\nd=$(dirname \"$0\")\n(echo \"$d\"; ls \"$d\") > " + seen + "\nsleep 1\n");
            Sh("cd " + dir + " && chmod +x Player.exe && zip -q -P ZIP_PASSWORD_PLACEHOLDER book.zip Player.exe page.txt");
            Run("exec \"" + dir + "/book.zip\"\n");
            WaitFor(() => File.Exists(seen));
            string[] lines = File.ReadAllLines(seen);
            // The book must be unpacked under the temp path and hold just the two packed files,
            // listed by ls in sorted order.
            Assert.StartsWith(Path.GetTempPath(), lines[0]);
            Assert.Equal(new[] { "Player.exe", "page.txt" }, lines.Skip(1));
            WaitFor(() => !Directory.Exists(lines[0]));
        }
    }
}
