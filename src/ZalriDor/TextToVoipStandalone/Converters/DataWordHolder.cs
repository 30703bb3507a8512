/*
 * Two mutable data holders with no validation or logic. A DataWordHolder pairs a Word and a
 * Trigger value with a list of DataTargetHolder entries. Each entry carries a target Word, a
 * Weight, a pronunciation mode with its content, and a SkipReplace flag.
 */
using System.Collections.Generic;

namespace ZalriDor.TextToVoipStandalone.Converters
{
    public class DataTargetHolder
    {
        private string word;
        private double weight;
        private ZalriDor.TextToVoipStandalone.Pronunciation.PronunciationMode pronunciationMode;
        private string pronunciationContent;
        private bool skipReplace;
        /// <summary>
        /// Sets only the pronunciation mode, to None, and leaves Word null, Weight 0 and
        /// SkipReplace false. This differs from the word constructor, which sets Weight to 1.
        /// </summary>
        public DataTargetHolder()
        {
            PronunciationMode = ZalriDor.TextToVoipStandalone.Pronunciation.PronunciationMode.None;
        }

        public DataTargetHolder(string word)
        {
            Word = word;
            Weight = 1;
            PronunciationMode =
                ZalriDor.TextToVoipStandalone.Pronunciation.PronunciationMode.None;
            SkipReplace = false;
        }

        public string Word
        {
            get { return word; }
            set { word = value; }
        }

        public double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public ZalriDor.TextToVoipStandalone.Pronunciation.PronunciationMode PronunciationMode
        {
            get { return pronunciationMode; }
            set { pronunciationMode = value; }
        }

        public string ProunciationContent
        {
            get { return pronunciationContent; }
            set { pronunciationContent = value; }
        }

        public bool SkipReplace
        {
            get { return skipReplace; }
            set { skipReplace = value; }
        }
    }

    public class DataWordHolder
    {
        private string word;
        private double trigger;
        private List<DataTargetHolder> targets;
        /// <summary>
        /// Both constructors start Targets as an empty list and Trigger at 1. The parameterless one
        /// leaves Word null.
        /// </summary>
        public DataWordHolder()
        {
            Targets = new List<DataTargetHolder>();
            Trigger = 1;
        }

        public DataWordHolder(string word)
        {
            Word = word;
            Targets = new List<DataTargetHolder>();
            Trigger = 1;
        }

        public string Word
        {
            get { return word; }
            set { word = value; }
        }

        public double Trigger
        {
            get { return trigger; }
            set { trigger = value; }
        }

        public List<DataTargetHolder> Targets
        {
            get { return targets; }
            // The setter accepts any list, including null, and keeps the reference it is given, so
            // later changes to that list show through Targets.
            set { targets = value; }
        }
    }
}
