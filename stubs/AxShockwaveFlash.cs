// Stand-in for the Shockwave Flash ActiveX control (AxShockwaveFlashObjects), a renderer that Mono can't host.
// It plays nothing: it shows the movie's path and each variable it is given, and hands each line read from
// standard input ("command args") to FSCommand on the window's thread, as the movie's fscommand() calls would.
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class _IShockwaveFlashEvents_FSCommandEvent
    {
        public string command;
        public string args;
    }

    public delegate void _IShockwaveFlashEvents_FSCommandEventHandler(object sender, _IShockwaveFlashEvents_FSCommandEvent e);

    public class AxShockwaveFlash : Label, ISupportInitialize
    {
        public event _IShockwaveFlashEvents_FSCommandEventHandler FSCommand;

        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        public void LoadMovie(int layer, string url)
        {
            Text += "movie: " + url + "\n";
        }

        public void SetVariable(string name, string value)
        {
            Text += name + " = " + value + "\n";
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            TextReader input = Console.In;
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string[] parts = line.Split(new[] { ' ' }, 2);
                    var fs = new _IShockwaveFlashEvents_FSCommandEvent { command = parts[0], args = parts.Length > 1 ? parts[1] : "" };
                    Invoke(new Action(() => FSCommand?.Invoke(this, fs)));
                }
            }) { IsBackground = true }.Start();
        }
    }
}
