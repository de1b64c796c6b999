/*
 * Takes a snapshot of the stored user settings at construction. Later changes to the settings do
 * not alter an existing Profile. ComPool reads the ComMode and ComPort triples in slot order, so
 * index 0 here is slot COM0.
 */
namespace Rentavan
{
    /// <summary>
    /// The unit's address and the use of the three COM slots, filled from the user settings.
    /// </summary>
    class Profile
    {
        public Profile()
        {
            // A new Settings instance reads the stored user values, or the defaults declared in
            // Settings where none are stored.
            Properties.Settings settings = new Properties.Settings();

            SipContact = settings.SipContact;
            RtpCommandPort = settings.RtpCommandPort;
            ComMode0 = settings.ComMode0;
            ComMode1 = settings.ComMode1;
            ComMode2 = settings.ComMode2;
            // Port names must be "COM" followed by a number, because ComPool turns them into port
            // numbers with ComStringToValue.
            ComPort0 = settings.ComPort0;
            ComPort1 = settings.ComPort1;
            ComPort2 = settings.ComPort2;
            DebugEnable = settings.DebugEnable;
            DebugCOM0 = settings.DebugCOM0;
            DebugCOM1 = settings.DebugCOM1;
            DebugCOM2 = settings.DebugCOM2;
        }

        public string SipContact { get; set; }
        public int RtpCommandPort { get; set; }
        public ComPort.ComMode ComMode0 { get; set; }
        public ComPort.ComMode ComMode1 { get; set; }
        public ComPort.ComMode ComMode2 { get; set; }
        public string ComPort0 { get; set; }
        public string ComPort1 { get; set; }
        public string ComPort2 { get; set; }
        public bool DebugEnable { get; set; }
        public bool DebugCOM0 { get; set; }
        public bool DebugCOM1 { get; set; }
        public bool DebugCOM2 { get; set; }
    }
}
