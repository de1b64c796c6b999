using System;
using System.Windows.Forms;

namespace Rentavan
{
    /// <summary>
    /// The main window: the settings pages and Connect, which starts the Gateway with the profile
    /// built from the settings. The status line shows each COM slot's last event and the unit's
    /// last CW message.
    /// </summary>
    partial class MainForm : Form, IGateWayListener, ICwKeyListener
    {
        private KeyerPage _keyerPage;
        private string[] _comEvents = { "-", "-", "-" };
        private string _cwMessage = "-";

        public MainForm()
        {
            InitializeComponent();

            _keyerPage = new KeyerPage(tabPageKeyer);
            _keyerPage.GrabControls();
            _keyerPage.Load();
        }

        internal KeyerPage KeyerPage
        {
            get { return _keyerPage; }
        }

        private void checkBoxConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxConnect.Checked)
            {
                Profile profile = new Profile();
                Gateway.GatewayListener = this;
                Gateway.CwKeyListener = this;
                new Gateway().Start(profile);
                _keyerPage.OnConnected();
            }
            else
            {
                Gateway.Stop = true;
                _keyerPage.OnDisconnected();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            checkBoxConnect.Checked = false;
        }

        public void OnComportTraffic(ComPort.Com com)
        {
            _showStatus(() => _comEvents[(int)com] = "traffic");
        }

        public void OnComportError(ComPort.Com com)
        {
            _showStatus(() => _comEvents[(int)com] = "error");
        }

        public void OnComportClosed(ComPort.Com com)
        {
            _showStatus(() => _comEvents[(int)com] = "closed");
        }

        public void OnCwKeyMessage(byte[] message)
        {
            _showStatus(() => _cwMessage = BitConverter.ToString(message).Replace('-', ' '));
        }

        // The Gateway calls from its own threads; the status line is set on the UI thread.
        private void _showStatus(Action change)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() =>
                {
                    change();
                    labelStatus.Text = "COM0: " + _comEvents[0] + "   COM1: " + _comEvents[1] + "   COM2: " + _comEvents[2]
                        + "   CW: " + _cwMessage;
                }));
        }
    }
}
