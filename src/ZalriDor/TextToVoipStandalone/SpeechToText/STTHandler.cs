/*
 * Runs one shared speech recognizer on the default audio device that listens for a fixed list of
 * phrases and forwards each match to TalkGrid. The static constructor creates the instance and
 * wires its events. Load must then read the phrase list, from a per-user settings file or else an
 * embedded resource, install it as the only grammar and start continuous recognition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Speech.Recognition;
using System.Reflection;


namespace ZalriDor.TextToVoipStandalone.SpeechToText {
	public class STTHandler {

		const string m_GrammarFileName = "STTGrammarEN.txt";

        SpeechRecognitionEngine m_SpeechRecognizer;
        /// <summary>
        /// Set once recognition has started, so later Load calls only replace the grammar instead
        /// of starting a second asynchronous recognition.
        /// </summary>
        bool m_Recognizing;

        private static STTHandler _Instance;
        static STTHandler() {
            _Instance = new STTHandler();
        }

        List<string> m_Words = new List<string>();
        
        
        private STTHandler(){
            m_SpeechRecognizer = new SpeechRecognitionEngine();
            m_SpeechRecognizer.SpeechDetected += m_SpeechRecognizer_SpeechDetected;
            m_SpeechRecognizer.SpeechRecognized += m_SpeechRecognizer_SpeechRecognized;
            m_SpeechRecognizer.SetInputToDefaultAudioDevice();
        }

        public static STTHandler Instance {
            get { return _Instance; }
        }

        /// <summary>
        /// Returns AppData\FenvoTra.ZalriDor\Settings\Text; with createDirs false the path is
        /// returned even if it does not exist.
        /// </summary>
        public string GetDirectory(bool createDirs) {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string projectDir = Path.Combine(appDataDir, "FenvoTra.ZalriDor");
            if (createDirs) {
                if (!Directory.Exists(projectDir)) {
                    Directory.CreateDirectory(projectDir);
                }
            }
            string userSettingsDir = Path.Combine(projectDir, "Settings");
            if (createDirs && !Directory.Exists(userSettingsDir)) {
                Directory.CreateDirectory(userSettingsDir);
            }
            string directory = Path.Combine(userSettingsDir, "Text");
            if (createDirs) {
                if (!Directory.Exists(directory)) {
                    Directory.CreateDirectory(directory);
                }
            }
            return directory;
        }

        public void Load() {

            // Passing false means a missing folder is not created here; File.Exists then fails and
            // the embedded list is used.
            string directory = GetDirectory(false);
            
            string fileName = Path.Combine(directory, m_GrammarFileName);

            m_Words.Clear();

            string fileText = null;

			if (File.Exists(fileName)) {
				fileText = File.ReadAllText(fileName);
			} else {
				// GetCallingAssembly means the resource is looked up in the assembly that called
				// Load.
				using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream("ZalriDor.TextToVoipStandalone.SpeechToText.STTGrammar.txt")) {
					if (stream != null) {
						using (StreamReader reader = new StreamReader(stream, Encoding.Default)) {
							fileText = reader.ReadToEnd();
						}
					}
				}
			}

            if (fileText != null) {

                // Stripping carriage returns lets both CRLF and LF files split on newline; e.g.
                // "hi\r\n\r\nbye" yields "hi" and "bye", the blank line being skipped and lines
                // left untrimmed.
                fileText = fileText.Replace("\r", "");

                foreach (string line in fileText.Split('\n')) {
                    if (!string.IsNullOrEmpty(line)) {
                        m_Words.Add(line);
                    }
                }
            }

			Choices choices = new Choices(m_Words.ToArray());
			GrammarBuilder gb = new GrammarBuilder(choices);
			Grammar grammar = new Grammar(gb);

            // Unloading first keeps the new list as the only active grammar when Load runs again.
            m_SpeechRecognizer.UnloadAllGrammars();
            m_SpeechRecognizer.LoadGrammar(grammar);
            if (!m_Recognizing) {
                // Multiple mode keeps recognizing after each match until stopped.
                m_SpeechRecognizer.RecognizeAsync(RecognizeMode.Multiple);
                m_Recognizing = true;
            }


        }


		void m_SpeechRecognizer_SpeechDetected(object sender, SpeechDetectedEventArgs e) {


		}

        void m_SpeechRecognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e) {

            // Only the recognized text is passed on; confidence and alternates in the result are
            // not used.
            Recognized(e.Result.Text);
        }

        private void Recognized(string word) {
            TalkGrid.Instance.Recognized(this, word);
        }


	}
}
