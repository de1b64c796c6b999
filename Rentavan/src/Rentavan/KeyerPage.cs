/*
 * A tab page of keyer settings: _grabControls finds the page's named controls and hooks their
 * change events, and each of those events calls Save, which copies every control into the
 * application settings store and raises KeyerSettingsChanged. Load does the reverse and sets
 * SkipSave while it writes the controls, so the change events those writes fire don't save
 * half-loaded values. GetKeyerSettingsSYTEDEX reads the store, not the controls, and narrows each
 * value to a byte or 16-bit field. OnConnected and OnDisconnected lock or unlock controls and
 * switch Io1274 audio control.
 */
using System;
using System.Windows.Forms;

namespace Rentavan
{
    /// <summary>
    /// Settings page for the keyer. Every control change is written straight to the stored
    /// settings, and GetKeyerSettingsSYTEDEX builds the unit's settings from that store.
    /// </summary>
    class KeyerPage : Page
    {
        /// <summary>
        /// A public delegate field that is raised with a null sender and null args after every
        /// completed Save; listeners must read the settings themselves.
        /// </summary>
        public EventHandler KeyerSettingsChanged;

        /// <summary>
        /// True only while Load writes the controls; Load clears it on both its success and failure
        /// paths.
        /// </summary>
        bool SkipSave = false;

        private CheckBox _checkBoxEnable = null;
        private NumericUpDown _numericUpDownWPM = null;
        private ComboBox _comboBoxIambic = null;
        private NumericUpDown _numericUpDownKeyDelay = null;
        private NumericUpDown _numericUpDownWeight = null;
        private NumericUpDown _numericUpDownLfDelay = null;
        private CheckBox _checkBoxPaddleReverse = null;
        private NumericUpDown _numericUpDownSideToneDb = null;
        private NumericUpDown _numericUpDownSideToneHz = null;
        private Button _buttonToggleTone = null;

        public KeyerPage(TabPage page)
            : base(page)
        {
        }

        /// <summary>
        /// Covers every control except _checkBoxEnable, so the enable box stays usable to turn the
        /// others back on.
        /// </summary>
        private void setControlsEnable(bool enable)
        {
            Helpers.SetEnable(_numericUpDownWPM, enable);
            Helpers.SetEnable(_comboBoxIambic, enable);
            Helpers.SetEnable(_numericUpDownKeyDelay, enable);
            Helpers.SetEnable(_numericUpDownWeight, enable);
            Helpers.SetEnable(_numericUpDownLfDelay, enable);
            Helpers.SetEnable(_checkBoxPaddleReverse, enable);
            Helpers.SetEnable(_numericUpDownSideToneDb, enable);
            Helpers.SetEnable(_numericUpDownSideToneHz, enable);
            Helpers.SetEnable(_buttonToggleTone, enable);
        }

        /// <summary>
        /// The string indexer of _page.Controls searches only the page's direct children; a missing
        /// or mistyped control gives null from as, and the following += then throws
        /// NullReferenceException.
        /// </summary>
        protected override void _grabControls()
        {
            _checkBoxEnable = _page.Controls["checkBoxEnable"] as CheckBox;
            // Click, not CheckedChanged, is hooked, so Load setting Checked in code doesn't
            // re-enter this handler; Load applies the enable state itself.
            _checkBoxEnable.Click += new EventHandler(_checkBoxEnable_Click);

            _numericUpDownWPM = _page.Controls["numericUpDownWPM"] as NumericUpDown;
            _numericUpDownWPM.ValueChanged += new EventHandler(_numericUpDownWPM_ValueChanged);

            _comboBoxIambic = _page.Controls["comboBoxIambic"] as ComboBox;
            _comboBoxIambic.SelectedIndexChanged += new EventHandler(_comboBoxIambic_SelectedIndexChanged);

            _numericUpDownKeyDelay = _page.Controls["numericUpDownKeyDelay"] as NumericUpDown;
            _numericUpDownKeyDelay.ValueChanged += new EventHandler(_numericUpDownKeyDelay_ValueChanged);

            _numericUpDownWeight = _page.Controls["numericUpDownWeight"] as NumericUpDown;
            _numericUpDownWeight.ValueChanged += new EventHandler(_numericUpDownWeight_ValueChanged);

            _numericUpDownLfDelay = _page.Controls["numericUpDownLfDelay"] as NumericUpDown;
            _numericUpDownLfDelay.ValueChanged += new EventHandler(_numericUpDownLfDelay_ValueChanged);

            _checkBoxPaddleReverse = _page.Controls["checkBoxPaddleReverse"] as CheckBox;
            _checkBoxPaddleReverse.Click += new EventHandler(_checkBoxPaddleReverse_Click);

            _numericUpDownSideToneDb = _page.Controls["numericUpDownSideToneDb"] as NumericUpDown;
            _numericUpDownSideToneDb.ValueChanged += new EventHandler(_numericUpDownSideToneDb_ValueChanged);

            _numericUpDownSideToneHz = _page.Controls["numericUpDownSideToneHz"] as NumericUpDown;
            _numericUpDownSideToneHz.ValueChanged += new EventHandler(_numericUpDownSideToneHz_ValueChanged);

            _buttonToggleTone = _page.Controls["buttonToggleTone"] as Button;
            _buttonToggleTone.Click += new EventHandler(_buttonToggleTone_Click);
        }

        private void _buttonToggleTone_Click(object sender, EventArgs e)
        {
            // The button's color is the tone's only on/off state: any color other than Red counts
            // as off, so the first click turns audio control on, then the tone.
            if (_buttonToggleTone.BackColor != System.Drawing.Color.Red)
            {
                Io1274.audioControl(1);
                Io1274.audioTone(1);
                _buttonToggleTone.BackColor = System.Drawing.Color.Red;
            }
            else
            {
                // Switches off in reverse order: tone first, then audio control.
                Io1274.audioTone(0);
                Io1274.audioControl(0);
                _buttonToggleTone.BackColor = System.Drawing.Color.Transparent;
            }
        }

        private void _numericUpDownSideToneHz_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _numericUpDownSideToneDb_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _checkBoxPaddleReverse_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void _numericUpDownLfDelay_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _numericUpDownWeight_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _numericUpDownKeyDelay_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _comboBoxIambic_SelectedIndexChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _numericUpDownWPM_ValueChanged(object sender, EventArgs e)
        {
            Save();
        }

        private void _checkBoxEnable_Click(object sender, EventArgs e)
        {
            // Controls are enabled or disabled before saving, so the page matches the stored
            // enable flag.
            setControlsEnable(_checkBoxEnable.Checked);
            Save();
        }

        public override void Save()
        {
            // Does nothing before the base page reports IsInitialized, or while Load is filling
            // the controls.
            if (IsInitialized && !SkipSave)
            {
                Properties.Settings settings = new Properties.Settings();

                settings.KeyerEnable = _checkBoxEnable.Checked;
                // NumericUpDown.Value is decimal and the int cast drops any fraction, e.g. 20.7 is
                // stored as 20.
                settings.KeyerWPM = (int)_numericUpDownWPM.Value;
                // SelectedIndex is -1 when nothing is selected, and -1 is stored as is.
                settings.KeyerIambic = _comboBoxIambic.SelectedIndex;
                settings.KeyerKeyDelay = (int)_numericUpDownKeyDelay.Value;
                settings.KeyerWeight = (int)_numericUpDownWeight.Value;
                settings.KeyerLfDelay = (int)_numericUpDownLfDelay.Value;
                settings.KeyerPaddleReverse = _checkBoxPaddleReverse.Checked;
                settings.KeyerSideToneDb = (int)_numericUpDownSideToneDb.Value;
                settings.KeyerSideToneHz = (int)_numericUpDownSideToneHz.Value;

                // Every control is written on every save, so one changed field persists the whole
                // page.
                settings.Save();

                if (KeyerSettingsChanged != null)
                    KeyerSettingsChanged(null, null);
            }
        }

        public override void Load()
        {
            if (IsInitialized)
            {
                try
                {
                    Properties.Settings settings = new Properties.Settings();

                    // Each assignment below can raise a handler that calls Save; this flag turns
                    // those calls into no-ops.
                    SkipSave = true;

                    _checkBoxEnable.Checked = settings.KeyerEnable;
                    // A stored value outside the control's Minimum–Maximum, or an index outside
                    // the combo's items, throws; controls set before that point keep new values
                    // and later ones keep their old ones.
                    _numericUpDownWPM.Value = settings.KeyerWPM;
                    _comboBoxIambic.SelectedIndex = settings.KeyerIambic;
                    _numericUpDownKeyDelay.Value = settings.KeyerKeyDelay;
                    _numericUpDownWeight.Value = settings.KeyerWeight;
                    _numericUpDownLfDelay.Value = settings.KeyerLfDelay;
                    _checkBoxPaddleReverse.Checked = settings.KeyerPaddleReverse;
                    _numericUpDownSideToneDb.Value = settings.KeyerSideToneDb;
                    _numericUpDownSideToneHz.Value = settings.KeyerSideToneHz;

                    // Needed because setting Checked above doesn't raise the Click handler that
                    // would otherwise do this.
                    setControlsEnable(_checkBoxEnable.Checked);

                    SkipSave = false;
                }
                catch (System.Exception ex)
                {
                    // Cleared here too, or later edits would never be saved.
                    SkipSave = false;
                    String message = "Failed loading keyer settings: " + ex.Message;
                    // The same message is logged and shown to the user.
                    MbLogger.Send(message, false);
                    System.Windows.Forms.MessageBox.Show(message, "Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Built from the stored settings rather than the controls, so it reflects the last
        /// completed Save.
        /// </summary>
        public KEYER_SETTINGS_SYTEDEX GetKeyerSettingsSYTEDEX()
        {
            Properties.Settings settings = new Properties.Settings();

            KEYER_SETTINGS_SYTEDEX keyerSettings = new KEYER_SETTINGS_SYTEDEX();

            keyerSettings.enable = (Byte)(settings.KeyerEnable ? 1 : 0);
            // In an unchecked context these Byte casts keep only the low 8 bits, e.g. a stored 300
            // becomes 44; booleans map to 1 or 0.
            keyerSettings.speedWpm = (Byte)settings.KeyerWPM;
            keyerSettings.iambic = (Byte)settings.KeyerIambic;
            // Delays and frequency get 16 bits, 0 to 65535, before wrapping.
            keyerSettings.keyDelayMs = (UInt16)settings.KeyerKeyDelay;
            keyerSettings.weight = (Byte)settings.KeyerWeight;
            keyerSettings.lfDelayMs = (UInt16)settings.KeyerLfDelay;
            keyerSettings.paddleReverse = (Byte)(settings.KeyerPaddleReverse ? 1 : 0);
            keyerSettings.sideToneDb = (Byte)settings.KeyerSideToneDb;
            keyerSettings.sideToneHz = (UInt16)settings.KeyerSideToneHz;

            return keyerSettings;
        }

        /// <summary>
        /// Locks everything, including the enable box; if the keyer is enabled, only speed and
        /// side-tone level and frequency are re-enabled, and the tone button stays disabled.
        /// </summary>
        public override void OnConnected()
        {
            setControlsEnable(false);
            Helpers.SetEnable(_checkBoxEnable, false);

            if (_checkBoxEnable.Checked)
            {
                Helpers.SetEnable(_numericUpDownWPM, true);
                Helpers.SetEnable(_numericUpDownSideToneDb, true);
                Helpers.SetEnable(_numericUpDownSideToneHz, true);
            }

            // Audio control is switched on for the whole connection, whatever the keyer enable
            // state.
            Io1274.audioControl(1);
        }

        public override void OnDisconnected()
        {
            // Restores the same enable pattern that Load and the enable box apply, then reopens
            // the enable box and switches audio control off.
            setControlsEnable(_checkBoxEnable.Checked);
            Helpers.SetEnable(_checkBoxEnable, true);
            Io1274.audioControl(0);
        }
    }
}
