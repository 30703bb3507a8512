// Stand-in for System.Speech's recognizer, which is Windows-only. Its default audio device is the
// process's standard input, one utterance a line; a line is recognized when a loaded grammar's
// choices hold it.
using System.Collections.Generic;
using System.Threading;

namespace System.Speech.Recognition
{
    public enum RecognizeMode
    {
        /// <summary>
        /// Only Multiple exists in this stub; System.Speech also defines Single.
        /// </summary>
        Multiple
    }

    public class Choices
    {
        internal readonly string[] Phrases;

        public Choices(params string[] phrases)
        {
            Phrases = phrases;
        }
    }

    public class GrammarBuilder
    {
        internal readonly Choices Choices;

        public GrammarBuilder(Choices alternateChoices)
        {
            Choices = alternateChoices;
        }
    }

    public class Grammar
    {
        internal readonly GrammarBuilder Builder;

        public Grammar(GrammarBuilder builder)
        {
            Builder = builder;
        }
    }

    public class RecognitionResult
    {
        public string Text { get; internal set; }
    }

    public class SpeechDetectedEventArgs : EventArgs
    {
    }

    public class SpeechRecognizedEventArgs : EventArgs
    {
        public RecognitionResult Result { get; internal set; }
    }

    public class SpeechRecognitionEngine
    {
        private readonly List<Grammar> m_Grammars = new List<Grammar>();
        private bool m_DefaultAudioDevice;
        private Thread m_Thread;

        public event EventHandler<SpeechDetectedEventArgs> SpeechDetected;
        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

        public void SetInputToDefaultAudioDevice()
        {
            m_DefaultAudioDevice = true;
        }

        public void LoadGrammar(Grammar grammar)
        {
            lock (m_Grammars) {
                m_Grammars.Add(grammar);
            }
        }

        public void UnloadAllGrammars()
        {
            lock (m_Grammars) {
                m_Grammars.Clear();
            }
        }

        /// <summary>
        /// Like the real engine, this fails without an input or while recognition is running.
        /// </summary>
        public void RecognizeAsync(RecognizeMode mode)
        {
            // The mode argument is ignored and Listen reads until input ends, as in Multiple mode,
            // whereas the real engine's Single mode stops after one recognition.
            if (!m_DefaultAudioDevice || m_Thread != null) {
                throw new InvalidOperationException("Recognition cannot start now.");
            }
            m_Thread = new Thread(Listen);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        private void Listen()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) {
                if (SpeechDetected != null) {
                    SpeechDetected(this, new SpeechDetectedEventArgs());
                }
                if (Holds(line) && SpeechRecognized != null) {
                    SpeechRecognized(this, new SpeechRecognizedEventArgs { Result = new RecognitionResult { Text = line } });
                }
            }
        }

        private bool Holds(string line)
        {
            lock (m_Grammars) {
                return m_Grammars.Exists(g => Array.IndexOf(g.Builder.Choices.Phrases, line) >= 0);
            }
        }
    }
}
