using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZalriDor.TextToVoipStandalone.SpeechToText;

namespace ZalriDor.TextToVoipStandalone.Tests
{
    public class SpeechToTextTests
    {
        [Fact]
        public void ProgramShowsTheWordsOfTheUsersVocabularyAsRows()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnvironment.NewTempDirectory());
            File.WriteAllText(Path.Combine(STTHandler.Instance.GetDirectory(true), "STTGrammarEN.txt"), "banana\r\n");
            Console.SetIn(new StringReader("hello\nbanana\n"));
            string rows = null;
            int ticks = 0;
            using (Timer timer = new Timer { Interval = 100 }) {
                // hello is heard before banana, so once banana is a row hello has been passed over.
                timer.Tick += delegate {
                    DataGridView grid = (DataGridView)TalkGrid.Instance.Controls[0];
                    if (grid.Rows.Count > 0 || ++ticks > 100) {
                        timer.Stop();
                        string[] words = new string[grid.Rows.Count];
                        for (int i = 0; i < words.Length; i++) {
                            words[i] = (string)grid.Rows[i].Cells[0].Value;
                        }
                        rows = string.Join(",", words);
                        TalkGrid.Instance.Close();
                    }
                };
                timer.Start();
                Program.Main();
            }
            Assert.Equal("banana", rows);
            Assert.False(LibWrap.IsRunning());
            // Recognition is already running, so a second Load only loads the vocabulary again.
            STTHandler.Instance.Load();
        }

        [Fact]
        public void ProgramHoldsTheBuiltInVocabulary()
        {
            Assert.NotNull(typeof(Program).Assembly.GetManifestResourceStream("ZalriDor.TextToVoipStandalone.SpeechToText.STTGrammar.txt"));
        }
    }
}
