using System;
using System.Windows.Forms;
using ZalriDor.TextToVoipStandalone.SpeechToText;

namespace ZalriDor.TextToVoipStandalone
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            AudioHandler audioHandler = new AudioHandler();
            audioHandler.Start();
            // The window is created on this thread before recognition can deliver a word to it.
            TalkGrid talkGrid = TalkGrid.Instance;
            STTHandler.Instance.Load();
            Application.Run(talkGrid);
            audioHandler.Close();
        }
    }
}
