/*
 * Configures a serial-attached board through a text protocol in which each command is written as
 * one "\r"-terminated line and one reply line is read back within 300 ms. Connecting, either to
 * the chosen port or by probing every port with "ver", reads the board's current settings into the
 * controls. Only after that does _hasStartupCompleted make IsReady true, so the change events
 * fired while the controls are filled send nothing. After that, each control change sends a "set"
 * command, and Save sends "save" and, when needed, "reset". A read timeout after startup closes
 * the port and puts the form back in its unconnected state.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;

namespace TorleTro
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set only at the end of ConnectButton_Click. It gates IsReady and decides whether a
        /// timeout or a lost port tears the form down.
        /// </summary>
        private Boolean _hasStartupCompleted = false;
        /// <summary>
        /// Raised by a successful cabinet type or start/credit change; only then does a successful
        /// save go on to send "reset", after which it is cleared.
        /// </summary>
        private Boolean _resetAfterSave = false;

        private Boolean IsReady
        {
            get { return serialPort1.IsOpen && _hasStartupCompleted;  }
        }

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            PortsComboBox.Items.Add("AUTO");
            foreach (string s in SerialPort.GetPortNames())
            {
                PortsComboBox.Items.Add(s);
            }
            // Index 0 is "AUTO", which ConnectButton_Click treats as "probe all ports".
            PortsComboBox.SelectedIndex = 0;

            // Item index equals the value, so a reply such as "2" from "get brightness" maps
            // straight to SelectedIndex 2.
            for (int i = 0; i <= 3; i++)
            {
                BrightnessComboBox.Items.Add(i);
            }

            for (int i = 0; i <= 7; i++)
            {
                VerticalFilterComboBox.Items.Add(i);
            }

            // Order matters: ConnectButton_Click maps controller mode 2 to index 0 and any other
            // value to index 1.
            JoysticksComboBox.Items.Add("2 Player, 6 Button");
            JoysticksComboBox.Items.Add("4 Player, 4 Button");

            StartAndCreditComboBox.Items.Add("Keys");
            StartAndCreditComboBox.Items.Add("Buttons");
            AudioComboBox.Items.Add("Auto Switch");
            AudioComboBox.Items.Add("Force Analog");

            // These assignments raise SelectedIndexChanged, but IsReady is still false, so no
            // command is sent. AudioComboBox keeps index -1 until a connect reads "get audio".
            BrightnessComboBox.SelectedIndex = 0;
            VerticalFilterComboBox.SelectedIndex = 0;
            JoysticksComboBox.SelectedIndex = 0;
            StartAndCreditComboBox.SelectedIndex = 0;
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            if (_hasStartupCompleted)
                return;

            if (PortsComboBox.SelectedIndex == 0)
            {
                // Automatically figure out what port
                AutoConnect();
            }
            else
            {
                string port = PortsComboBox.Text;
                if (String.IsNullOrEmpty(port))
                    return;

                ConnectToPort(port);
                SendSerialCommand("ver");
            }

            // ConnectToPort writes "Connected on ..." before trying Open, so this overwrites the
            // label when the open failed.
            if (!serialPort1.IsOpen)
            {
                PortStatusLabel.Text = "Not Connected";
                return;
            }

            ConnectButton.Enabled = false;
            PortsComboBox.Enabled = false;
            
            string version = SendSerialCommand("ver");
            if (null != version)
            {
                fwVer.Text = version;
            }

            string brightness = SendSerialCommand("get brightness");
            if (null != brightness)
            {
                BrightnessComboBox.SelectedIndex = int.Parse(brightness);
            }

            string verticalfilter = SendSerialCommand("get vert filter");
            if (null != verticalfilter)
            {
                VerticalFilterComboBox.SelectedIndex = int.Parse(verticalfilter);
            }

            string cabinetConfig = SendSerialCommand("get controller mode");
            if (null != cabinetConfig)
            {
                // A reply of "2" selects "2 Player, 6 Button"; any other number, such as "4",
                // selects index 1.
                JoysticksComboBox.SelectedIndex = (int.Parse(cabinetConfig) == 2) ? 0 : 1;
            }

            string startandcredit = SendSerialCommand("get start and credit");
            if (null != startandcredit)
            {
                // Only the exact lowercase reply "keys" selects Keys; every other reply selects
                // Buttons.
                StartAndCreditComboBox.SelectedIndex = (startandcredit == "keys") ? 0 : 1;
            }

            string videomode = SendSerialCommand("get video mode");
            if (null != videomode)
            {
                VideoModeLabel.Text = "Video Mode: " + videomode;
                // For example, "60" shows "Video Mode: 60Hz", while "Not Detected" gets no unit.
                if (videomode != "Not Detected")
                {
                    VideoModeLabel.Text += "Hz";
                }
            }

            string audio = SendSerialCommand("get audio");
            if (null != audio)
            {
                AudioComboBox.SelectedIndex = (audio == "auto") ? 0 : 1;
            }

            // Set last, so the SelectedIndex assignments above don't echo "set" commands back to
            // the board.
            _hasStartupCompleted = true;
        }

        private void AutoConnect()
        {
            // Ports are tried in turn, and the first one that answers "ver" before the timeout is
            // left open. Because startup isn't complete, a timeout here just returns null rather
            // than showing the error dialog.
            foreach (string p in SerialPort.GetPortNames())
            {
                ConnectToPort(p);
                var response = SendSerialCommand("ver");
                if(null != response)
                {
                    // We found a PC-JAMMA on that port.
                    return;
                }
                serialPort1.Close();
            }

            MessageBox.Show("Failed to find PC-JAMMA!");
        }

        private void ConnectToPort(String port)
        {
            PortStatusLabel.Text = "Connected on " + port;
            
            serialPort1.PortName = port;
            serialPort1.BaudRate = 19200;
            serialPort1.Parity = Parity.None;
            serialPort1.DataBits = 8;
            serialPort1.StopBits = StopBits.One;
            serialPort1.Handshake = Handshake.None;
            
            // Each command waits at most 300 ms for its reply. NewLine "\r" both ends written
            // commands and splits incoming replies.
            serialPort1.ReadTimeout = 300;
            serialPort1.NewLine = "\r";
            try
            {
                serialPort1.Open();
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                // A busy or vanished port stays closed: AutoConnect tries the next one, and
                // ConnectButton_Click reports "Not Connected".
                return;
            }
            // Drops bytes left over from before the open, so the next ReadLine pairs with the next
            // command sent.
            serialPort1.DiscardInBuffer();
        }

        private Boolean TryReadLineFromSerialPort(out String response)
        {
            try
            {
                response = serialPort1.ReadLine();
                return true;
            }
            catch (System.TimeoutException)
            {
                // Before startup, a timeout only yields false. After startup, the connection is
                // treated as lost and the connect controls are re-enabled.
                if (this._hasStartupCompleted)
                {
                    serialPort1.Close();
                    
                    MessageBox.Show("PC-JAMMA has stopped responding!.", "Serial Timeout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    PortStatusLabel.Text = "Not Connected";
                    ConnectButton.Enabled = true;
                    PortsComboBox.Enabled = true;
                    _hasStartupCompleted = false;
                }
                response = null;
                return false;
            }
        }

        private void BrightnessComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            // SelectedItem is the int itself, giving for example "set brightness 2". The reply is
            // not checked.
            TryExecuteCommand("set brightness " + BrightnessComboBox.SelectedItem);
        }

        private void VerticalFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            TryExecuteCommand("set vert filter " + VerticalFilterComboBox.SelectedItem);
        }

        private void JoysticksComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            // The item text is sent as is, for example "set controller mode 4 Player, 4 Button".
            // Only an "OK" reply marks a reset as due after saving.
            if (TryExecuteCommand("set controller mode " + JoysticksComboBox.SelectedItem))
            {
                _resetAfterSave = true;
            }
        }

        private String SendSerialCommand(String commandString)
        {
            String response;

            // Callers treat null as "no reply", which covers both a closed port and a timed-out
            // read.
            if (!serialPort1.IsOpen)
                return null;

            serialPort1.WriteLine(commandString);

            // Debugging
            Debug.WriteLine("TX: " + commandString);

            if (!TryReadLineFromSerialPort(out response))
                return null;

            // Debugging
            Debug.WriteLine("RX: " + response);

            return response;
        }

        private void StartAndCreditComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            // Produces for example "set start and credit to Buttons".
            if (TryExecuteCommand("set start and credit to " + StartAndCreditComboBox.SelectedItem))
            {
                _resetAfterSave = true;
            }
        }

        private void SaveConfigButton_Click(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            String response = SendSerialCommand("save");
            // Only the exact reply "Saving OK" continues; a null reply from a timeout also stops
            // here.
            if (response != "Saving OK")
                return;

            if (!_resetAfterSave)
                return;

            if (TryExecuteCommand("reset"))
            {
                // Blocks the UI thread for 4 s while the board resets, then drops whatever it
                // printed meanwhile. If "reset" did not return "OK", the flag stays set, so the
                // next save tries the reset again.
                System.Threading.Thread.Sleep(1000 * 4);
                serialPort1.DiscardInBuffer();
                _resetAfterSave = false;
            }
        }

        private Boolean TryExecuteCommand(String commandString)
        {
            // Only the exact reply "OK" counts as success; null and any other text give false.
            return SendSerialCommand(commandString) == "OK";
        }

        private void AudioComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkForSeveredSerialConnection();

            if (!IsReady)
                return;

            TryExecuteCommand("set audio to " + AudioComboBox.SelectedItem);
        }

        private void checkForSeveredSerialConnection()
        { 
            // This case means startup finished but the port is no longer open. A timeout in
            // TryReadLineFromSerialPort clears _hasStartupCompleted first, so that path does not
            // lead here.
            if (_hasStartupCompleted && !IsReady)
            {
                serialPort1.Close();
                MessageBox.Show("Connection with PC-JAMMA Severed!\nCheck Connection and restart this application", "Comms", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }
    }
}
