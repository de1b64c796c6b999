using System.Runtime.InteropServices;
using Rentavan;

/// <summary>
/// Called when status changes
/// </summary>
/// <param name="status">STATUS_CODES bitset shows current state</param>
[UnmanagedFunctionPointer(CallingConvention.StdCall)]
public delegate void AudioCallback(STATUS_CODES status);

/// <summary>
/// StdCall must match the native caller, or the stack is left unbalanced after each callback.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.StdCall)]
public delegate void DongleCallback([In] [MarshalAs(UnmanagedType.LPTStr)] string message);

public struct KEYER_SETTINGS_DLL
{
    public uint playBackDevice;
}
