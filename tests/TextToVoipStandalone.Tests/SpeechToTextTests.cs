/*
 * Runs the whole program end to end. A vocabulary file sits in a temporary config directory, and
 * console input comes through an anonymous pipe that the stub recognizer reads. A WinForms timer
 * runs inside Program.Main's message loop, reads the grid and then closes the window.
 */
using System;
using System.IO;
using System.IO.Pipes;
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
            string vocabulary = Path.Combine(STTHandler.Instance.GetDirectory(true), "STTGrammarEN.txt");
            File.WriteAllText(vocabulary, "banana\r\n");
            // The pipe holds no data yet, so the recognizer's reads wait until the first tick
            // writes the words.
            AnonymousPipeServerStream input = new AnonymousPipeServerStream();
            Console.SetIn(new StreamReader(new AnonymousPipeClientStream(PipeDirection.In, input.ClientSafePipeHandle)));
            string rows = null;
            int ticks = 0;
            // Ticks run on the UI thread once Application.Run starts; giving up after 100 ticks,
            // about ten seconds, ends the test even if no row appears.
            using (Timer timer = new Timer { Interval = 100 }) {
                // Recognition runs; a second Load replaces banana by apple before anything is heard.
                // banana is heard before apple, so once apple is a row banana has been passed over.
                timer.Tick += delegate {
                    if (ticks == 0) {
                        File.WriteAllText(vocabulary, "apple\n");
                        STTHandler.Instance.Load();
                        // Disposing the writer closes the pipe, so ReadLine returns null after
                        // apple and the recognizer's loop ends.
                        using (StreamWriter writer = new StreamWriter(input)) {
                            writer.Write("banana\napple\n");
                        }
                    }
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
            Assert.Equal("apple", rows);
            // Closing the window returns from Application.Run, after which Main closes the audio
            // handler.
            Assert.False(LibWrap.IsRunning());
        }

        [Fact]
        public void ProgramHoldsTheBuiltInVocabulary()
        {
            Assert.NotNull(typeof(Program).Assembly.GetManifestResourceStream("ZalriDor.TextToVoipStandalone.SpeechToText.STTGrammar.txt"));
        }
    }
}
