using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rentavan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a table path that no earlier test has written.
        /// </summary>
        readonly string _sprTable = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".state");
        readonly MainForm _form;

        public MainFormTests()
        {
            Environment.SetEnvironmentVariable("FTSPR_STATE", _sprTable);
            // Saved before the form is built, because the form shows these stored values. Slot 0
            // asks for COM3 in software mode, and the other two slots are off.
            var settings = new Rentavan.Properties.Settings
            {
                KeyerEnable = true, KeyerWPM = 27, KeyerIambic = 1, KeyerWeight = 50, KeyerSideToneHz = 700,
                SipContact = "127.0.0.1", RtpCommandPort = 11180,
                ComMode0 = ComPort.ComMode.SPR_COM_MODE_SOFTWARE, ComPort0 = "COM3",
                ComMode1 = ComPort.ComMode.SPR_COM_MODE_NONE, ComMode2 = ComPort.ComMode.SPR_COM_MODE_NONE,
            };
            settings.Save();
            _form = new MainForm();
            _form.Show();
        }

        public void Dispose()
        {
            // A form that a test has closed is already disposed, so only a live, connected form
            // needs the disconnect wait.
            if (!_form.IsDisposed && Get<CheckBox>("checkBoxConnect").Checked)
                Disconnect();
            _form.Dispose();
        }

        T Get<T>(string name) where T : Control
        {
            return (T)_form.Controls.Find(name, true)[0];
        }

        static void Click(Control control)
        {
            // OnClick is protected, so it is reached through reflection; on a CheckBox it toggles
            // the box the way a user's click does.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        static void WaitFor(Func<bool> done)
        {
            // Polls every 20 ms for up to 5 seconds and pumps the message loop each time, so form
            // events and timers run on this thread while it waits.
            for (DateTime end = DateTime.Now.AddSeconds(5); !done(); Thread.Sleep(20))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
            }
        }

        static TcpClient Connect()
        {
            TcpClient client = null;
            // Retries because the gateway's listener may not be open yet just after Connect is
            // ticked.
            WaitFor(() => !Throws<SocketException>(() => client = new TcpClient("127.0.0.1", 11182)));
            return client;
        }

        string Status
        {
            get { return Get<Label>("labelStatus").Text; }
        }

        void Disconnect()
        {
            Get<CheckBox>("checkBoxConnect").Checked = false;
            // The status reaching "COM2: closed" marks the shutdown, and the short sleep gives the
            // gateway time to finish before the next step.
            WaitFor(() => Status.Contains("COM2: closed"));
            Thread.Sleep(200);
        }

        static string Echo(TcpClient client, string text)
        {
            NetworkStream stream = client.GetStream();
            // ASCII gives one byte per character, so text.Length is the byte count.
            stream.Write(System.Text.Encoding.ASCII.GetBytes(text), 0, text.Length);
            stream.ReadTimeout = 5000;
            byte[] answer = new byte[100];
            // A single Read returns whatever has arrived, up to 100 bytes; the test relies on a
            // short reply arriving in one piece.
            return System.Text.Encoding.ASCII.GetString(answer, 0, stream.Read(answer, 0, answer.Length));
        }

        [Fact]
        public void KeyerTabShowsTheStoredSettingsAndKeepsAChange()
        {
            Assert.Equal("Keyer", Get<TabControl>("tabControl").SelectedTab.Text);
            Assert.Equal(27, Get<NumericUpDown>("numericUpDownWPM").Value);
            Assert.Equal("Iambic B", Get<ComboBox>("comboBoxIambic").Text);

            // The change must be saved at once, because a second form built afterwards reads 900.
            Get<NumericUpDown>("numericUpDownSideToneHz").Value = 900;

            using (var next = new MainForm())
                Assert.Equal(900, ((NumericUpDown)next.Controls.Find("numericUpDownSideToneHz", true)[0]).Value);
        }

        [Fact]
        public void AStoredValueOutOfRangeIsShownAndLaterChangesAreKept()
        {
            // A stored speed of 99 must make the new form show exactly one box, which Answering
            // closes.
            new Rentavan.Properties.Settings { KeyerWPM = 99 }.Save();
            MainForm form = null;

            Assert.Single(HelperTests.Answering(() => form = new MainForm()));
            using (form)
                ((NumericUpDown)form.Controls.Find("numericUpDownSideToneHz", true)[0]).Value = 900;

            // Changes are still saved after the bad value has been reported.
            Assert.Equal(900, new Rentavan.Properties.Settings().KeyerSideToneHz);
        }

        [Fact]
        public void UntickingEnableGreysTheSettingsAndIsPassedOn()
        {
            int changes = 0;
            _form.KeyerPage.KeyerSettingsChanged += (s, e) => changes++;

            // Enable starts ticked, so one click unticks it. That raises one KeyerSettingsChanged
            // and greys every setting except the Enable box itself.
            Click(Get<CheckBox>("checkBoxEnable"));

            Assert.Equal(1, changes);
            Assert.False(Get<NumericUpDown>("numericUpDownWPM").Enabled);
            Assert.False(Get<Button>("buttonToggleTone").Enabled);
            Assert.True(Get<CheckBox>("checkBoxEnable").Enabled);
            KEYER_SETTINGS_SYTEDEX keyer = _form.KeyerPage.GetKeyerSettingsSYTEDEX();
            // The settings block reports enable as 0, and the other stored values stay as they
            // were.
            Assert.Equal(new byte[] { 0, 27, 1, 50 }, new[] { keyer.enable, keyer.speedWpm, keyer.iambic, keyer.weight });
            Assert.Equal(700, keyer.sideToneHz);
        }

        [Fact]
        public void ToneButtonTurnsTheDeviceToneOnAndOff()
        {
            Button tone = Get<Button>("buttonToggleTone");

            // Each click switches both device outputs together and colours the button red while
            // the tone is on.
            tone.PerformClick();
            Assert.Equal(new[] { 1, 1 }, new[] { Io1274.AudioControl, Io1274.AudioTone });
            Assert.Equal(Color.Red, tone.BackColor);

            tone.PerformClick();
            Assert.Equal(new[] { 0, 0 }, new[] { Io1274.AudioControl, Io1274.AudioTone });
            Assert.NotEqual(Color.Red, tone.BackColor);
        }

        [Fact]
        public void ConnectLocksThePageAndDisconnectUnlocksIt()
        {
            // While connected, speed and side-tone level can still be changed, but Enable and
            // Iambic are locked and the device audio is on.
            Get<CheckBox>("checkBoxConnect").Checked = true;

            Assert.True(Get<NumericUpDown>("numericUpDownWPM").Enabled);
            Assert.True(Get<NumericUpDown>("numericUpDownSideToneDb").Enabled);
            Assert.False(Get<CheckBox>("checkBoxEnable").Enabled);
            Assert.False(Get<ComboBox>("comboBoxIambic").Enabled);
            Assert.Equal(1, Io1274.AudioControl);

            Disconnect();

            Assert.True(Get<CheckBox>("checkBoxEnable").Enabled);
            Assert.True(Get<ComboBox>("comboBoxIambic").Enabled);
            Assert.Equal(0, Io1274.AudioControl);
        }

        [Fact]
        public void GatewayBridgesComTrafficAndCwMessagesThroughTheUnit()
        {
            Get<CheckBox>("checkBoxConnect").Checked = true;

            using (TcpClient client = Connect())
            {
                // Each write is expected to come back unchanged over the same connection.
                Assert.Equal("hello", Echo(client, "hello"));
                Assert.Equal("!", Echo(client, "!"));
            }
            WaitFor(() => Status.StartsWith("COM0: traffic"));

            // radio data from the unit for the client that has gone
            Gateway.SendCwMessage(new byte[] { 0, 1 });
            Gateway.SendCwMessage(new byte[] { 0, 2 });
            // The status shows the last handled CW message as hex bytes, so the wait ends once the
            // third message has been handled.
            Gateway.SendCwMessage(new byte[] { 8, 1, 0xAB });
            WaitFor(() => Status.EndsWith("CW: 08 01 AB"));

            Disconnect();
            // After disconnecting, nothing listens on 11182.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 11182));
        }

        [Fact]
        public void ClosingWhileConnectedStopsTheGateway()
        {
            Get<CheckBox>("checkBoxConnect").Checked = true;
            Connect().Dispose();

            // Closing without unticking Connect must still switch the audio off and close the
            // listener.
            _form.Close();

            WaitFor(() => Io1274.AudioControl == 0 && Throws<SocketException>(() => new TcpClient("127.0.0.1", 11182)));
            // The pause lets the gateway finish stopping before Dispose runs.
            Thread.Sleep(300);
        }

        static bool Throws<T>(Action action) where T : Exception
        {
            try { action(); return false; }
            catch (T) { return true; }
        }

        [Fact]
        public void GatewayOutlivesAUnitThatRefusesItsMessages()
        {
            new Rentavan.Properties.Settings { SipContact = "127.0.0.2" }.Save();
            Get<CheckBox>("checkBoxConnect").Checked = true;

            using (TcpClient client = Connect())
                client.GetStream().Write(new byte[] { 1, 2 }, 0, 2);
            WaitFor(() => HelperTests.LastLogLine().EndsWith("comReadCallback: Connection refused"));
        }

        [Theory]
        [InlineData("broken", "COM0: error")]
        [InlineData("disconnected", "COM0: closed")]
        public void WatchdogReportsALostPortOnceAndListensAgain(string state, string status)
        {
            Get<CheckBox>("checkBoxConnect").Checked = true;
            Connect().Dispose();
            // Marks the port connected in the table, then waits so the watchdog sees that state
            // first.
            File.WriteAllText(_sprTable, File.ReadAllText(_sprTable).Replace("11182 disconnected", "11182 connected"));
            Thread.Sleep(300);

            // Moving the port to broken or disconnected must show the matching status.
            File.WriteAllText(_sprTable, File.ReadAllText(_sprTable).Replace("11182 connected", "11182 " + state));
            WaitFor(() => Status.StartsWith(status));

            // After the lost port, the gateway listens again and echoes as before.
            using (TcpClient client = Connect())
                Assert.Equal("again", Echo(client, "again"));
            WaitFor(() => Status.StartsWith("COM0: traffic"));
            // After a wait with the message loop pumped, the status still shows traffic, so the
            // lost port was reported only once.
            Thread.Sleep(500);
            Application.DoEvents();
            Assert.StartsWith("COM0: traffic", Status);
        }
    }
}
