/*
 * Declares P/Invoke bindings to the Windows multimedia mixer API in winmm.dll, together with the
 * flag, type and error constants and the sequential-layout structs those calls read and write.
 * Under the winmm contract a caller counts devices with mixerGetNumDevs and reads their caps. It
 * then opens a handle with mixerOpen, finds lines with mixerGetLineInfoA and their controls with
 * mixerGetLineControlsA. Values are read or written through MIXERCONTROLDETAILS, and the handle is
 * released with mixerClose. Each call returns an MMSYSERR code that MMSYSERR2String turns into
 * text. The structs carry cbStruct size fields and pointers to unmanaged buffers that the caller
 * allocates and frees, and the class itself has no instance state.
 */
using System;
using System.Runtime.InteropServices;

namespace Rentavan {
    public class WinMixer {
        /// <summary>
        /// Return codes of the winmm calls below; zero means success, so a result is compared with
        /// MMSYSERR_NOERROR before any output is used.
        /// </summary>
        public const int MMSYSERR_NOERROR = 0;
        public const int MMSYSERR_ERROR = 1;
        public const int MMSYSERR_BADDEVICEID = 2;
        public const int MMSYSERR_NOTENABLED = 3;
        public const int MMSYSERR_ALLOCATED = 4;
        public const int MMSYSERR_INVALHANDLE = 5;
        public const int MMSYSERR_NODRIVER = 6;
        public const int MMSYSERR_NOMEM = 7;
        public const int MMSYSERR_NOTSUPPORTED = 8;
        public const int MMSYSERR_BADERRNUM = 9;
        public const int MMSYSERR_INVALFLAG = 10;
        public const int MMSYSERR_INVALPARAM = 11;
        public const int MMSYSERR_HANDLEBUSY = 12;
        public const int MMSYSERR_INVALIDALIAS = 13;
        public const int MMSYSERR_BADDB = 14;
        public const int MMSYSERR_KEYNOTFOUND = 15;
        public const int MMSYSERR_READERROR = 16;
        public const int MMSYSERR_WRITEERROR = 17;
        public const int MMSYSERR_DELETEERROR = 18;
        public const int MMSYSERR_VALNOTFOUND = 19;
        public const int MMSYSERR_NODRIVERCB = 20;
        public const int MMSYSERR_MOREDATA = 21;
        public const int MMSYSERR_LASTERROR = 21;
        /// <summary>
        /// These go in fdwOpen, fdwInfo, fdwControls or fdwId to say what kind of ID or handle the
        /// object argument carries. HANDLE is the top bit (0x80000000, which as a signed int is
        /// int.MinValue), and each H variant is its base value plus that bit: HWAVEOUT = 268435456
        /// + (-2147483648) = -1879048192.
        /// </summary>
        public const int MIXER_OBJECTF_HANDLE = -2147483648;
        /// <summary>
        /// MIXER (zero) marks the argument as a device index from 0 to mixerGetNumDevs() - 1, while
        /// HMIXER marks it as a handle returned by mixerOpen.
        /// </summary>
        public const int MIXER_OBJECTF_MIXER = 0;
        public const int MIXER_OBJECTF_HMIXER = -2147483648;
        public const int MIXER_OBJECTF_WAVEOUT = 268435456;
        public const int MIXER_OBJECTF_HWAVEOUT = -1879048192;
        public const int MIXER_OBJECTF_WAVEIN = 536870912;
        public const int MIXER_OBJECTF_HWAVEIN = -1610612736;
        public const int MIXER_OBJECTF_MIDIOUT = 805306368;
        public const int MIXER_OBJECTF_HMIDIOUT = -1342177280;
        public const int MIXER_OBJECTF_MIDIIN = 1073741824;
        public const int MIXER_OBJECTF_HMIDIIN = -1073741824;
        public const int MIXER_OBJECTF_AUX = 1342177280;
        /// <summary>
        /// FIRST and LAST bound each group inclusively; DST runs 0 to 8, SRC 4096 to 4106.
        /// </summary>
        public const int MIXERLINE_COMPONENTTYPE_DST_FIRST = 0;
        public const int MIXERLINE_COMPONENTTYPE_DST_UNDEFINED = 0;
        public const int MIXERLINE_COMPONENTTYPE_DST_DIGITAL = 1;
        public const int MIXERLINE_COMPONENTTYPE_DST_LINE = 2;
        public const int MIXERLINE_COMPONENTTYPE_DST_MONITOR = 3;
        public const int MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = 4;
        public const int MIXERLINE_COMPONENTTYPE_DST_HEADPHONES = 5;
        public const int MIXERLINE_COMPONENTTYPE_DST_TELEPHONE = 6;
        public const int MIXERLINE_COMPONENTTYPE_DST_WAVEIN = 7;
        public const int MIXERLINE_COMPONENTTYPE_DST_VOICEIN = 8;
        public const int MIXERLINE_COMPONENTTYPE_DST_LAST = 8;
        public const int MIXERLINE_COMPONENTTYPE_SRC_FIRST = 4096;
        public const int MIXERLINE_COMPONENTTYPE_SRC_UNDEFINED = 4096;
        public const int MIXERLINE_COMPONENTTYPE_SRC_DIGITAL = 4097;
        public const int MIXERLINE_COMPONENTTYPE_SRC_LINE = 4098;
        public const int MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = 4099;
        public const int MIXERLINE_COMPONENTTYPE_SRC_SYNTHESIZER = 4100;
        public const int MIXERLINE_COMPONENTTYPE_SRC_COMPACTDISC = 4101;
        public const int MIXERLINE_COMPONENTTYPE_SRC_TELEPHONE = 4102;
        public const int MIXERLINE_COMPONENTTYPE_SRC_PCSPEAKER = 4103;
        public const int MIXERLINE_COMPONENTTYPE_SRC_WAVEOUT = 4104;
        public const int MIXERLINE_COMPONENTTYPE_SRC_AUXILIARY = 4105;
        public const int MIXERLINE_COMPONENTTYPE_SRC_ANALOG = 4106;
        public const int MIXERLINE_COMPONENTTYPE_SRC_LAST = 4106;
        /// <summary>
        /// Sizes, in ANSI characters, of the fixed inline name arrays in the structs below; they
        /// set each struct's marshaled layout and so its cbStruct value.
        /// </summary>
        public const int MAXPNAMELEN = 32;
        public const int MIXER_SHORT_NAME_CHARS = 16;
        public const int MIXER_LONG_NAME_CHARS = 64;
        /// <summary>
        /// Values of MIXERLINE.Target.dwType naming the waveform, MIDI or auxiliary device a line
        /// is bound to; they are also looked up with MIXER_GETLINEINFOF_TARGETTYPE.
        /// </summary>
        public const int MIXERLINE_TARGETTYPE_UNDEFINED = 0;
        public const int MIXERLINE_TARGETTYPE_WAVEOUT = 1;
        public const int MIXERLINE_TARGETTYPE_WAVEIN = 2;
        public const int MIXERLINE_TARGETTYPE_MIDIOUT = 3;
        public const int MIXERLINE_TARGETTYPE_MIDIIN = 4;
        public const int MIXERLINE_TARGETTYPE_AUX = 5;
        /// <summary>
        /// Selectors for mixerGetLineControlsA: ALL fills pamxctrl with every control on dwLineID,
        /// ONEBYID fetches one control by its ID, and ONEBYTYPE fetches the first control of
        /// dwControlType on the line.
        /// </summary>
        public const int MIXER_GETLINECONTROLSF_ALL = 0;
        public const int MIXER_GETLINECONTROLSF_ONEBYID = 1;
        public const int MIXER_GETLINECONTROLSF_ONEBYTYPE = 2;
        /// <summary>
        /// Selectors for mixerGetLineInfoA, each naming the MIXERLINE fields read as input:
        /// DESTINATION reads dwDestination, SOURCE reads dwDestination and dwSource, LINEID reads
        /// dwLineID, COMPONENTTYPE reads dwComponentType, TARGETTYPE reads Target.
        /// </summary>
        public const int MIXER_GETLINEINFOF_DESTINATION = 0;
        public const int MIXER_GETLINEINFOF_SOURCE = 1;
        public const int MIXER_GETLINEINFOF_LINEID = 2;
        public const int MIXER_GETLINEINFOF_COMPONENTTYPE = 3;
        public const int MIXER_GETLINEINFOF_TARGETTYPE = 4;
        /// <summary>
        /// Both are zero, meaning paDetails holds the control's values rather than list item text.
        /// </summary>
        public const int MIXER_GETCONTROLDETAILSF_VALUE = 0;
        public const int MIXER_SETCONTROLDETAILSF_VALUE = 0;
        /// <summary>
        /// A control type packs three bit fields: class in the top nibble (mask 0xF0000000),
        /// subclass in the next nibble (0x0F000000) and units in the next byte (0x00FF0000). The
        /// low 16 bits tell apart types that share all three, and masking a type with CLASS_MASK
        /// then comparing with a CLASS_* value gives its class.
        /// </summary>
        public const int MIXERCONTROL_CT_CLASS_MASK = -268435456;
        public const int MIXERCONTROL_CT_CLASS_CUSTOM = 0;
        public const int MIXERCONTROL_CT_CLASS_METER = 268435456;
        public const int MIXERCONTROL_CT_CLASS_SWITCH = 536870912;
        public const int MIXERCONTROL_CT_CLASS_NUMBER = 805306368;
        public const int MIXERCONTROL_CT_CLASS_SLIDER = 1073741824;
        public const int MIXERCONTROL_CT_CLASS_FADER = 1342177280;
        public const int MIXERCONTROL_CT_CLASS_TIME = 1610612736;
        public const int MIXERCONTROL_CT_CLASS_LIST = 1879048192;
        public const int MIXERCONTROL_CT_SUBCLASS_MASK = 251658240;
        /// <summary>
        /// Subclass values mean something only within their class, and several are zero, so a
        /// subclass test holds only after the class test.
        /// </summary>
        public const int MIXERCONTROL_CT_SC_SWITCH_BOOLEAN = 0;
        public const int MIXERCONTROL_CT_SC_SWITCH_BUTTON = 16777216;
        public const int MIXERCONTROL_CT_SC_METER_POLLED = 0;
        public const int MIXERCONTROL_CT_SC_TIME_MICROSECS = 0;
        public const int MIXERCONTROL_CT_SC_TIME_MILLISECS = 16777216;
        public const int MIXERCONTROL_CT_SC_LIST_SINGLE = 0;
        public const int MIXERCONTROL_CT_SC_LIST_MULTIPLE = 16777216;
        public const int MIXERCONTROL_CT_UNITS_MASK = 16711680;
        public const int MIXERCONTROL_CT_UNITS_CUSTOM = 0;
        public const int MIXERCONTROL_CT_UNITS_BOOLEAN = 65536;
        public const int MIXERCONTROL_CT_UNITS_SIGNED = 131072;
        public const int MIXERCONTROL_CT_UNITS_UNSIGNED = 196608;
        public const int MIXERCONTROL_CT_UNITS_DECIBELS = 262144;
        public const int MIXERCONTROL_CT_UNITS_PERCENT = 327680;
        /// <summary>
        /// Concrete types are class + subclass + units + an index: VOLUME = FADER 1342177280 +
        /// UNSIGNED 196608 + 1 = 1342373889, and MUTE = SWITCH 536870912 + BOOLEAN 65536 + 2 =
        /// 536936450.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_CUSTOM = 0;
        public const int MIXERCONTROL_CONTROLTYPE_BOOLEANMETER = 268500992;
        public const int MIXERCONTROL_CONTROLTYPE_SIGNEDMETER = 268566528;
        public const int MIXERCONTROL_CONTROLTYPE_PEAKMETER = 268566529;
        public const int MIXERCONTROL_CONTROLTYPE_UNSIGNEDMETER = 268632064;
        public const int MIXERCONTROL_CONTROLTYPE_BOOLEAN = 536936448;
        public const int MIXERCONTROL_CONTROLTYPE_ONOFF = 536936449;
        public const int MIXERCONTROL_CONTROLTYPE_MUTE = 536936450;
        public const int MIXERCONTROL_CONTROLTYPE_MONO = 536936451;
        public const int MIXERCONTROL_CONTROLTYPE_LOUDNESS = 536936452;
        public const int MIXERCONTROL_CONTROLTYPE_STEREOENH = 536936453;
        public const int MIXERCONTROL_CONTROLTYPE_BASS_BOOST = 536945271;
        /// <summary>
        /// BUTTON adds the button subclass to a boolean switch: 536870912 + 16777216 + 65536 =
        /// 553713664.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_BUTTON = 553713664;
        public const int MIXERCONTROL_CONTROLTYPE_DECIBELS = 805568512;
        public const int MIXERCONTROL_CONTROLTYPE_SIGNED = 805437440;
        public const int MIXERCONTROL_CONTROLTYPE_UNSIGNED = 805502976;
        public const int MIXERCONTROL_CONTROLTYPE_PERCENT = 805634048;
        public const int MIXERCONTROL_CONTROLTYPE_SLIDER = 1073872896;
        public const int MIXERCONTROL_CONTROLTYPE_PAN = 1073872897;
        public const int MIXERCONTROL_CONTROLTYPE_QSOUNDPAN = 1073872898;
        public const int MIXERCONTROL_CONTROLTYPE_FADER = 1342373888;
        public const int MIXERCONTROL_CONTROLTYPE_VOLUME = 1342373889;
        public const int MIXERCONTROL_CONTROLTYPE_BASS = 1342373890;
        public const int MIXERCONTROL_CONTROLTYPE_TREBLE = 1342373891;
        public const int MIXERCONTROL_CONTROLTYPE_EQUALIZER = 1342373892;
        /// <summary>
        /// List controls such as MUX and MIXER have cMultipleItems entries, so their detail buffers
        /// hold one value per item.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_SINGLESELECT = 1879113728;
        public const int MIXERCONTROL_CONTROLTYPE_MUX = 1879113729;
        public const int MIXERCONTROL_CONTROLTYPE_MULTIPLESELECT = 1895890944;
        public const int MIXERCONTROL_CONTROLTYPE_MIXER = 1895890945;
        /// <summary>
        /// MILLITIME = TIME 1610612736 + millisecond subclass 16777216 + UNSIGNED 196608 =
        /// 1627586560.
        /// </summary>
        public const int MIXERCONTROL_CONTROLTYPE_MICROTIME = 1610809344;
        public const int MIXERCONTROL_CONTROLTYPE_MILLITIME = 1627586560;
        /// <summary>
        /// Window message that a window registered through mixerOpen with CALLBACK_WINDOW receives
        /// when a control value changes; lParam carries the control's ID.
        /// </summary>
        public const int MM_MIXM_CONTROL_CHANGE = 977;
        /// <summary>
        /// Set in fdwOpen so that dwCallback is read as a window handle to receive
        /// MM_MIXM_CONTROL_CHANGE.
        /// </summary>
        public const int CALLBACK_WINDOW = 65536;

        /// <summary>
        /// Opens the mixer named by uMxId, read according to the MIXER_OBJECTF_* flag in fdwOpen;
        /// phmx is a usable handle only when the result is MMSYSERR_NOERROR, and it must later go
        /// to mixerClose.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerOpen(out int phmx, int uMxId, int dwCallback, int dwInstance, int fdwOpen);

        /// <summary>
        /// Releases a handle from mixerOpen; the handle must not be used afterwards.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerClose(int hmx);

        /// <summary>
        /// Fills the buffer at pmxcd.paDetails with the current values of the control named by
        /// dwControlID; cbStruct, cChannels and cbDetails must be set first.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerGetControlDetails(int hmxobj, ref MIXERCONTROLDETAILS pmxcd, int fdwDetails);

        /// <summary>
        /// Copies control descriptions into the MIXERCONTROL array at pmxlc.pamxctrl, chosen by the
        /// GETLINECONTROLSF selector in fdwControls.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerGetLineControlsA(int hmxobj, ref MIXERLINECONTROLS pmxlc, int fdwControls);

        /// <summary>
        /// Fills pmxl for the line chosen by fdwInfo; cbStruct and the input fields that the
        /// GETLINEINFOF selector names must be set beforehand.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerGetLineInfoA(int hmxobj, ref MIXERLINE pmxl, int fdwInfo);

        /// <summary>
        /// Writes the values in paDetails to the control; the buffer layout must match what
        /// mixerGetControlDetails returns for that control.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerSetControlDetails(int hmxobj, ref MIXERCONTROLDETAILS pmxcd, int fdwDetails);

        /// <summary>
        /// Bound to the mixerGetID export; turns the object in hmxobj, described by the
        /// MIXER_OBJECTF_* flag in fdwId, into a mixer device ID written to mixer.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mixerGetID", CharSet = CharSet.Ansi)]
        public static extern int mixerGetIDW(int hmxobj, ref uint mixer, int fdwId);

        /// <summary>
        /// Valid device IDs run from 0 to one less than this count, so a result of zero leaves no
        /// valid ID.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern uint mixerGetNumDevs();

        /// <summary>
        /// Fills pmxcaps for device uMxId; cbmxcaps must be the marshaled size of MIXERCAPS.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        public static extern int mixerGetDevCapsA(uint uMxId, ref MIXERCAPS pmxcaps, uint cbmxcaps);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCAPS {
            public short wMid;
            public short wPid;
            public UInt32 vDriverVersion;
            /// <summary>
            /// Product name held as a fixed inline array of MAXPNAMELEN ANSI characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
            public string szPname;
            public int fdwSupport;
            /// <summary>
            /// Destination indices 0 to cDestinations - 1 go into MIXERLINE.dwDestination with
            /// MIXER_GETLINEINFOF_DESTINATION.
            /// </summary>
            public int cDestinations;
        }

        ;

        // Mixer Controls (returned by mixerGetLineControls)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROL {
            /// <summary>
            /// The array stride is MIXERLINECONTROLS.cbmxctrl, which must equal the marshaled size
            /// of this struct.
            /// </summary>
            public int cbStruct;
            /// <summary>
            /// This ID is what MIXERCONTROLDETAILS.dwControlID and the ONEBYID selector take.
            /// </summary>
            public int dwControlID;
            /// <summary>
            /// One of the CONTROLTYPE values above; it decides which details struct and value range
            /// apply.
            /// </summary>
            public int dwControlType;
            public int fdwControl;
            public int cMultipleItems;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            /// <summary>
            /// Values written through the details structs must lie between the minimum and maximum
            /// here.
            /// </summary>
            public tBounds Bounds;
            public tMetrics Metrics;

            [StructLayout(LayoutKind.Sequential)]
            public struct tBounds {
                public int dwMinimum; // Signed value
                public int dwMaximum; // Signed value
                /// <summary>
                /// Marshals the int as an unsigned 32-bit value of the same width, so the layout
                /// does not change.
                /// </summary>
                [MarshalAs(UnmanagedType.U4)]
                public int dwReserved;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct tMetrics {
                public int cSteps; // # of steps between Min and Max
                public int cbCustomData; // Size in Bytes of custom data
                [MarshalAs(UnmanagedType.U4)]
                public int dwReserved;
            }

        }

        // Mixer Control Instance Data (passed to or from mixerGetControlDetails or mixerSetControlDetails)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROLDETAILS {
            /// <summary>
            /// Must hold the marshaled size of this struct before either details call.
            /// </summary>
            public int cbStruct;
            public int dwControlID;
            /// <summary>
            /// Number of channel values in paDetails; 1 treats all channels as one uniform value.
            /// </summary>
            public int cChannels;
            /// <summary>
            /// Number of items for a multiple-item control, otherwise zero.
            /// </summary>
            public int item;
            /// <summary>
            /// Byte size of one paDetails element, for example 4 for MIXERCONTROLDETAILS_UNSIGNED,
            /// which holds a single UInt32.
            /// </summary>
            public int cbDetails;
            /// <summary>
            /// Points to unmanaged memory of cChannels elements of cbDetails bytes (times item when
            /// item is nonzero), which the caller allocates before the call and frees after; stereo
            /// volume needs 2 × 4 = 8 bytes.
            /// </summary>
            public IntPtr paDetails;
        }

        // Structure for passing MixerControlDetails of type Boolean (MIXERCONTROL_CT_UNITS_BOOLEAN)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROLDETAILS_BOOL {
            /// <summary>
            /// Zero means off and nonzero means on, as for MUTE.
            /// </summary>
            public int fValue;
        }

        // Structure for passing MixerControlDetails of type Signed (MIXERCONTROL_CT_SIGNED)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROLDETAILS_SIGNED {
            public int lValue;
        }

        // Structure for passing MixerControlDetails of type Unsigned: (MIXERCONTROL_CT_UNITS_UNSIGNED)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERCONTROLDETAILS_UNSIGNED {
            /// <summary>
            /// Used for unsigned units such as VOLUME, within the control's Bounds.
            /// </summary>
            public UInt32 dwValue;
        }

        // MixerLine structures (returned by mixerGetLineInfoA)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERLINE {
            public int cbStruct; // Size in Bytes of MIXERLINE structure
            public int dwDestination; // Zero based destination index
            public int dwSource; // Zero based source index (if source)
            public int dwLineID; // unique line ID for this line
            public int fdwLine; // State/information about line
            public int dwUser; // Driver specific information
            public int dwComponentType; // Component type line connects to
            public int cChannels; // # of channels line supports
            public int cConnections; // # if source line connections device destinations
            public int cControls; // # if controls at this line
            /// <summary>
            /// These fixed inline arrays set the marshaled size of MIXERLINE, which cbStruct must
            /// hold.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            public tTarget Target;

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct tTarget {
                public int dwType; // MIXERLINE_TARGETTYPE_xxxx
                public int dwDeviceID; // Output device ID
                public short wMid; // Target manufacturer ID
                public short wPid; // Target product ID
                public UInt32 vDriverVersion; // Target device driver version
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
                public string szPname; // Target product name
            }

        }

        // MixerLineControls structures (passed into or fromMixerGetLineControls)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MIXERLINECONTROLS {
            /// <summary>
            /// Must hold the marshaled size of this struct; dwLineID comes from MIXERLINE.dwLineID.
            /// </summary>
            public int cbStruct;
            public int dwLineID;
            /// <summary>
            /// Read as a control type with ONEBYTYPE; the native struct shares this slot with a
            /// control ID, which ONEBYID reads instead.
            /// </summary>
            public int dwControlType;
            /// <summary>
            /// 1 for ONEBYID or ONEBYTYPE, or MIXERLINE.cControls for ALL.
            /// </summary>
            public int cControls;
            public int cbmxctrl;
            /// <summary>
            /// Unmanaged buffer of cControls × cbmxctrl bytes, allocated by the caller; entries are
            /// copied out after the call and the caller frees it.
            /// </summary>
            public IntPtr pamxctrl;
        }

        /// <summary>
        /// Turns an MMSYSERR result into text for messages, and values outside 0 to 21 fall to the
        /// default case; LASTERROR has no case of its own because it shares 21 with MOREDATA.
        /// </summary>
        public static string MMSYSERR2String(int err) {
            switch (err) {
            case MMSYSERR_NOERROR:
                return "No error";
            case MMSYSERR_ERROR:
                return "Unspecified error";
            case MMSYSERR_BADDEVICEID:
                return "Device ID out of range";
            case MMSYSERR_NOTENABLED:
                return "Driver failed enable";
            case MMSYSERR_ALLOCATED:
                return "Device already allocated";
            case MMSYSERR_INVALHANDLE:
                return "Device handle is invalid";
            case MMSYSERR_NODRIVER:
                return "No _device driver present";
            case MMSYSERR_NOMEM:
                return "Memory allocation error";
            case MMSYSERR_NOTSUPPORTED:
                return "Function isn't supported";
            case MMSYSERR_BADERRNUM:
                return "Error value out of range";
            case MMSYSERR_INVALFLAG:
                return "Invalid flag passed";
            case MMSYSERR_INVALPARAM:
                return "Invalid parameter passed";
            case MMSYSERR_HANDLEBUSY:
                return "Handle being used simultaneously on another " +
                       "thread (eg callback;";
            case MMSYSERR_INVALIDALIAS:
                return "Specified alias not found";
            case MMSYSERR_BADDB:
                return "Bad registry database";
            case MMSYSERR_KEYNOTFOUND:
                return "Registry key not found";
            case MMSYSERR_READERROR:
                return "Registry read error";
            case MMSYSERR_WRITEERROR:
                return "Registry write error";
            case MMSYSERR_DELETEERROR:
                return "Registry delete error";
            case MMSYSERR_VALNOTFOUND:
                return "Registry value not found";
            case MMSYSERR_NODRIVERCB:
                return "Driver does not call DriverCallback";
            case MMSYSERR_MOREDATA:
                return "More data to be returned";
            default:
                return "Uknown error";
            }
        }
    }
}
