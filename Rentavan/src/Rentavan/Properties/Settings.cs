/*
 * Each property wraps one user-scoped entry in the base class's name-keyed store. Its default is
 * given as text, which the settings system converts to the property's type when nothing is stored.
 * Save walks Properties by name, so each indexer key must equal its property's name.
 */
using System.Configuration;

namespace Rentavan.Properties
{
    /// <summary>
    /// User settings of the keyer page and of the Profile; Save() keeps them for the next start.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        // Mono writes each setting that this instance has not set as empty, so all are set first.
        public override void Save()
        {
            // Reading this[name] loads the stored or default value, and writing it back marks the
            // entry as set on this instance.
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            // Runs after the loop, so every entry counts as set when the values are written.
            base.Save();
        }

        /// <summary>
        /// Each getter casts the stored object, so a value of another type throws
        /// InvalidCastException; the default text "True" becomes true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool KeyerEnable { get { return (bool)this["KeyerEnable"]; } set { this["KeyerEnable"] = value; } }

        /// <summary>
        /// The default of 20 matches the WPM box's designer value and lies in its 5 to 60 range.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("20")]
        public int KeyerWPM { get { return (int)this["KeyerWPM"]; } set { this["KeyerWPM"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int KeyerIambic { get { return (int)this["KeyerIambic"]; } set { this["KeyerIambic"] = value; } }

        /// <summary>
        /// The default of 0 is the key delay box's minimum; that box allows 0 to 1000.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int KeyerKeyDelay { get { return (int)this["KeyerKeyDelay"]; } set { this["KeyerKeyDelay"] = value; } }

        /// <summary>
        /// The default of 50 is the middle of the weight box's 25 to 75 range and matches its
        /// designer value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("50")]
        public int KeyerWeight { get { return (int)this["KeyerWeight"]; } set { this["KeyerWeight"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int KeyerLfDelay { get { return (int)this["KeyerLfDelay"]; } set { this["KeyerLfDelay"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool KeyerPaddleReverse { get { return (bool)this["KeyerPaddleReverse"]; } set { this["KeyerPaddleReverse"] = value; } }

        /// <summary>
        /// The default of 10 matches the sidetone level box's designer value; that box allows 0 to
        /// 60.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public int KeyerSideToneDb { get { return (int)this["KeyerSideToneDb"]; } set { this["KeyerSideToneDb"] = value; } }

        /// <summary>
        /// The default of 600 lies in the pitch box's 300 to 1200 range.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("600")]
        public int KeyerSideToneHz { get { return (int)this["KeyerSideToneHz"]; } set { this["KeyerSideToneHz"] = value; } }

        // The unit's address and UDP port; the Gateway listens on the same port.
        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string SipContact { get { return (string)this["SipContact"]; } set { this["SipContact"] = value; } }

        /// <summary>
        /// The default of 11180 lies just below the COM slots' TCP ports, 11182 to 11184.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("11180")]
        public int RtpCommandPort { get { return (int)this["RtpCommandPort"]; } set { this["RtpCommandPort"] = value; } }

        /// <summary>
        /// Enum defaults are written by member name. SPR_COM_MODE_SOFTWARE makes ComPool set up the
        /// slot; SPR_COM_MODE_NONE makes ComPool skip it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("SPR_COM_MODE_SOFTWARE")]
        public ComPort.ComMode ComMode0 { get { return (ComPort.ComMode)this["ComMode0"]; } set { this["ComMode0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("SPR_COM_MODE_SOFTWARE")]
        public ComPort.ComMode ComMode1 { get { return (ComPort.ComMode)this["ComMode1"]; } set { this["ComMode1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("SPR_COM_MODE_SOFTWARE")]
        public ComPort.ComMode ComMode2 { get { return (ComPort.ComMode)this["ComMode2"]; } set { this["ComMode2"] = value; } }

        /// <summary>
        /// ComStringToValue parses whatever follows the first three characters, so "COM3" gives 3,
        /// and a name without a number there throws.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("COM3")]
        public string ComPort0 { get { return (string)this["ComPort0"]; } set { this["ComPort0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("COM4")]
        public string ComPort1 { get { return (string)this["ComPort1"]; } set { this["ComPort1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("COM5")]
        public string ComPort2 { get { return (string)this["ComPort2"]; } set { this["ComPort2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DebugEnable { get { return (bool)this["DebugEnable"]; } set { this["DebugEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DebugCOM0 { get { return (bool)this["DebugCOM0"]; } set { this["DebugCOM0"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DebugCOM1 { get { return (bool)this["DebugCOM1"]; } set { this["DebugCOM1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DebugCOM2 { get { return (bool)this["DebugCOM2"]; } set { this["DebugCOM2"] = value; } }
    }
}
