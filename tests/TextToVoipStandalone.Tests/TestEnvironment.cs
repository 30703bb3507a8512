using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests change the process's environment, console input and WinForms state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriDor.TextToVoipStandalone.Tests
{
    static class TestEnvironment
    {
        public static string NewTempDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Puts a command of this name first on PATH; it writes the arguments it gets to the returned file.
        /// </summary>
        public static string FakeCommand(string name)
        {
            string dir = NewTempDirectory();
            string output = Path.Combine(dir, name + ".out");
            string script = Path.Combine(dir, name);
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s' \"$*\" > \"" + output + ".tmp\" && mv \"" + output + ".tmp\" \"" + output + "\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return output;
        }

        public static string ReadWhenWritten(string output)
        {
            for (int i = 0; i < 100 && !File.Exists(output); i++) {
                Thread.Sleep(100);
            }
            return File.ReadAllText(output);
        }

        /// <summary>
        /// Runs show, answers the message box it opens with answer, and returns the box's title.
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer, Action show)
        {
            string title = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 }) {
                timer.Tick += delegate {
                    foreach (Form form in Application.OpenForms) {
                        if (form.Modal) {
                            title = form.Text;
                            form.DialogResult = answer;
                            timer.Stop();
                            break;
                        }
                    }
                };
                timer.Start();
                show();
            }
            return title;
        }
    }
}
