using System.Windows.Forms;

namespace ZalriDor.TextToVoipStandalone
{
    /// <summary>
    /// The main window: a grid of the words that were recognized.
    /// </summary>
    public class TalkGrid : Form
    {
        private static TalkGrid _Instance;
        static TalkGrid()
        {
            _Instance = new TalkGrid();
        }

        DataGridView m_Grid = new DataGridView();

        private TalkGrid()
        {
            Text = "TextToVoipStandalone";
            m_Grid.Dock = DockStyle.Fill;
            m_Grid.AllowUserToAddRows = false;
            m_Grid.Columns.Add("Word", "Word");
            Controls.Add(m_Grid);
            // The handle exists from the start, so a word recognized before the window is shown
            // waits in this thread's queue instead of being lost.
            CreateHandle();
        }

        public static TalkGrid Instance
        {
            get { return _Instance; }
        }

        public void Recognized(object sender, string word)
        {
            BeginInvoke((MethodInvoker)delegate { m_Grid.Rows.Add(word); });
        }
    }
}
