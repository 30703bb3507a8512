/*
 * Holds one word paired with an audio file path, as two plain settable properties.
 */
namespace ZalriDor.TextToVoipStandalone.Sounds {
	public class EmoteItem {

		public EmoteItem() {
		}

		private string __Word;
		public string Word { get { return __Word; } set { __Word = value; } }

		private string __AudioFile;
		public string AudioFile { get { return __AudioFile; } set { __AudioFile = value; } }
	}
}
