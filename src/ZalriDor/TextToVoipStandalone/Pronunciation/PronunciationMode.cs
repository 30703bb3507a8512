/*
 * Declares a pronunciation mode whose only value is None.
 */
namespace ZalriDor.TextToVoipStandalone.Pronunciation
{
    public enum PronunciationMode
    {
        None
    }
}
