/*
 * Forwards engine start, shutdown and raw buffer playback to LibWrap.
 */
using NAudio.Wave;

namespace ZalriDor.TextToVoipStandalone
{
    public class AudioHandler
    {
        public AudioHandler()
        {
           
        }

        public void Start()
        {
            LibWrap.Start();
        }

        public void Close()
        {
            LibWrap.ShutDownEngine();
        }

        public void WriteToDriver(byte[] buffer)
        {
            // Sends no end-of-playback callback; a null buffer throws at buffer.Length.
            LibWrap.PlaySoundEffect(buffer, buffer.Length, null);
        }
    }
}
