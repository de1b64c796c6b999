/*
 * Declares a keyer settings layout, mostly byte-wide fields plus three 16-bit ones, and a StdCall
 * callback type that native code can invoke.
 */
using System;
using System.Runtime.InteropServices;
using Rentavan;

public struct KEYER_SETTINGS_SYTEDEX
{
   public byte enable;
   public byte speedWpm;
   public byte iambic;
   public byte paddleReverse;
   public byte weight;
   public UInt16 sideToneHz;
   public byte sideToneDb;
   public UInt16 lfDelayMs;
   public UInt16 keyDelayMs;
};

[UnmanagedFunctionPointer(CallingConvention.StdCall)]
public unsafe delegate void KeyerCallback([In] STATUS_CODES status, byte * msg, int len);
