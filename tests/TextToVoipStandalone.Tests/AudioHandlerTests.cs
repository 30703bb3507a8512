/*
 * Checks AudioHandler and LibWrap against the engine, which the tests expect to write every byte
 * it is given, in call order, to the file named by GIGGLETYPESUPPORT_OUT.
 */
using System;
using System.IO;
using Xunit;

namespace ZalriDor.TextToVoipStandalone.Tests
{
    public class AudioHandlerTests
    {
        [Fact]
        public void WriteToDriverHandsTheBytesToTheRunningEngine()
        {
            string output = Path.Combine(TestEnvironment.NewTempDirectory(), "engine.out");
            // A fresh file per test means the bytes compared at the end come only from this test's
            // calls.
            Environment.SetEnvironmentVariable("GIGGLETYPESUPPORT_OUT", output);
            AudioHandler audioHandler = new AudioHandler();

            audioHandler.Start();
            Assert.True(LibWrap.IsRunning());
            audioHandler.WriteToDriver(new byte[] { 1, 2, 3 });
            audioHandler.Close();

            Assert.False(LibWrap.IsRunning());
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(output));
        }

        [Fact]
        public void LibWrapsOtherEntryPointsBindToTheEngine()
        {
            string output = Path.Combine(TestEnvironment.NewTempDirectory(), "engine.out");
            Environment.SetEnvironmentVariable("GIGGLETYPESUPPORT_OUT", output);
            bool ended = false;
            SFXEOFCallbackDelegate callback = () => ended = true;

            LibWrap.PlaySoundEffect(new byte[] { 1 }, 1, callback);
            LibWrap.StopSoundEffect();
            LibWrap.PlayBufferAsync(IntPtr.Zero, Guid.NewGuid(), new byte[] { 2, 3 }, 2, 0.5);
            Assert.True(LibWrap.IsPlayingAsync());
            LibWrap.StopAllAsync();

            Assert.False(LibWrap.IsPlayingAsync());
            Assert.True(ended);
            // The sound-effect byte comes before the two buffer bytes, and the end callback must
            // have run once StopAllAsync returns.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(output));
        }
    }
}
