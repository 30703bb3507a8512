/*
 * Declares cdecl P/Invoke bindings into a native support library that starts and shuts down an
 * audio engine, plays or stops a single sound effect, plays buffers asynchronously against a
 * window handle with a per-play Guid and volume factor, and reports running and async-playing
 * state. Byte arrays are passed together with their length.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Any delegate passed to native code must stay referenced on the managed side for as long as
/// native code may call it, or the garbage collector can reclaim it.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate void SFXEOFCallbackDelegate();

public class LibWrap
{
    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void ShutDownEngine();

    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void Start();

    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void PlaySoundEffect(byte[] soundData, int bufferSize, SFXEOFCallbackDelegate pFunc);
    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void StopSoundEffect();
    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void PlayBufferAsync(IntPtr hwndMain, Guid playID, byte[] soundData, int bufferSize, double adjustVolume);
    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern void StopAllAsync();

    /// <summary>
    /// Without a MarshalAs attribute, a bool return is marshaled as a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern bool IsRunning();

    [DllImport("GiggleTypeSupport.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    public static extern bool IsPlayingAsync();

}
