/*
 * Tests MainForm by opening it in this process and acting as a user would. Each test starts
 * python3 board processes, each with a settings file in a temporary directory, and every line a
 * board prints is collected as a command it received. Private controls are reached by reflection,
 * so the tests can pick ports, change boxes, press buttons and read labels. STOP and CONT signals
 * freeze and resume a board, which gives a port that stays listed but never answers. Dispose
 * closes the forms, ends the boards and removes the directory and the extra /dev link.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TorleTro.Tests
{
    /// <summary>
    /// Drives MainForm as a person would, against stand-in boards (stubs/board.py) on links in the
    /// private /dev that stubs/privdev.sh gives the test run. One class, so the tests run one by one.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own random directory, so settings files from different runs
        /// never collide.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Boards and forms are kept here so Dispose can clean them up even when an assertion
        /// fails.
        /// </summary>
        private readonly List<Board> _boards = new List<Board>();
        private readonly List<MainForm> _forms = new List<MainForm>();

        /// <summary>
        /// One running board process, the path of its settings file, and the lines it has printed.
        /// </summary>
        private class Board
        {
            public Process Process;
            public string Settings;
            /// <summary>
            /// Filled by the output event on another thread, so every read and write locks it.
            /// </summary>
            public readonly List<string> Commands = new List<string>();

            public void Signal(string signal)
            {
                // Runs, for example, "kill -STOP 1234" and waits for kill to exit before the test
                // goes on.
                Process.Start("kill", "-" + signal + " " + Process.Id).WaitForExit();
            }

            /// <summary>The commands received, once the last one expected is among them.</summary>
            public string[] Received(string last)
            {
                // Polls up to 50 times, 100 ms apart, for about 5 seconds. If the line never
                // arrives, it returns whatever did arrive, so the caller's assertions report the
                // mismatch.
                for (int i = 0; i < 50; i++)
                {
                    lock (Commands)
                        if (Commands.Contains(last))
                            break;
                    Thread.Sleep(100);
                }
                // Returns a copy, so lines that arrive later do not change what the caller checks.
                lock (Commands)
                    return Commands.ToArray();
            }
        }

        public MainFormTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _forms.ForEach(form => form.Dispose());
            foreach (Board board in _boards)
            {
                // A stopped process does not act on TERM until it is resumed, so CONT is sent
                // first or a board frozen by a test would outlast the wait.
                board.Signal("CONT");
                board.Signal("TERM");
                // The wait is bounded, so a board that hangs cannot hang the run.
                board.Process.WaitForExit(5000);
            }
            Directory.Delete(_dir, true);
            // The ttyUSB2 symlink made by one test lives outside the temporary directory.
            // File.Delete does nothing if it is absent.
            File.Delete("/dev/ttyUSB2");
        }

        private Board StartBoard(string link, string settings = null, string video = null)
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory until it finds stubs/board.py.
            while (!File.Exists(Path.Combine(stubs, "stubs", "board.py")))
                stubs = Path.GetDirectoryName(stubs);
            // The file is named after the link, so ttyUSB0 gives ttyUSB0.txt in the temporary
            // directory. It is only written when content is given, so with null the board starts
            // without one.
            var board = new Board { Settings = Path.Combine(_dir, link + ".txt") };
            if (settings != null)
                File.WriteAllText(board.Settings, settings);
            string args = Path.Combine(stubs, "stubs", "board.py") + " " + link + " --settings " + board.Settings;
            // Gives, for example, "board.py ttyUSB0 --settings .../ttyUSB0.txt --video 60".
            board.Process = Process.Start(new ProcessStartInfo("python3", args + (video == null ? "" : " --video " + video))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // A null line marks the end of output and is skipped.
            board.Process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (board.Commands) board.Commands.Add(e.Data); };
            // The handler is attached before reading starts, so no early line is lost.
            board.Process.BeginOutputReadLine();
            _boards.Add(board);
            // The board creates /dev/<link> itself; there is no timeout here.
            while (!File.Exists("/dev/" + link))
                Thread.Sleep(50);
            return board;
        }

        private MainForm OpenForm()
        {
            var form = new MainForm();
            _forms.Add(form);
            form.Show();
            // Lets the form handle its pending show and load messages before the test reads its
            // controls.
            Application.DoEvents();
            return form;
        }

        private static T Get<T>(MainForm form, string name)
        {
            // If no private instance field has this name, GetField gives null and the call throws.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static object[] Items(MainForm form, string comboBox)
        {
            return Get<ComboBox>(form, comboBox).Items.Cast<object>().ToArray();
        }

        private static void Connect(MainForm form, string port)
        {
            ComboBox ports = Get<ComboBox>(form, "PortsComboBox");
            // Matches the exact item text, such as "/dev/ttyUSB0" or "AUTO". A missing item gives
            // -1, which clears the selection.
            ports.SelectedIndex = ports.Items.IndexOf(port);
            // PerformClick raises Click synchronously, so the connect attempt has finished by the
            // time this returns.
            Get<Button>(form, "ConnectButton").PerformClick();
        }

        /// <summary>Runs the action, closing each message box it shows; returns their texts (Mono's
        /// message box form keeps its text in msgbox_text).</summary>
        private static List<string> ClosingMessageBoxes(Action action)
        {
            var texts = new List<string>();
            // A WinForms timer ticks on the UI thread, so while the action sits inside a modal
            // box's message loop, that loop fires the tick and the box gets closed.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Every open form other than MainForm counts as a box. The list is copied
                    // because closing a form changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                // The using block disposes the timer once the action returns, so no tick runs
                // afterwards.
                action();
            }
            return texts;
        }

        [Fact]
        public void WindowOpensWithPortsAndChoices()
        {
            MainForm form = OpenForm();

            Assert.EndsWith("Configuration Tool Rev 1.1", form.Text);
            // AUTO comes first, then the system's port names in the order they are returned.
            Assert.Equal(new object[] { "AUTO" }.Concat(SerialPort.GetPortNames()), Items(form, "PortsComboBox"));
            Assert.Equal(0, Get<ComboBox>(form, "PortsComboBox").SelectedIndex);
            Assert.Equal(new object[] { 0, 1, 2, 3 }, Items(form, "BrightnessComboBox"));
            Assert.Equal(Enumerable.Range(0, 8).Cast<object>(), Items(form, "VerticalFilterComboBox"));
            Assert.Equal(new object[] { "2 Player, 6 Button", "4 Player, 4 Button" }, Items(form, "JoysticksComboBox"));
            Assert.Equal(new object[] { "Keys", "Buttons" }, Items(form, "StartAndCreditComboBox"));
            Assert.Equal(new object[] { "Auto Switch", "Force Analog" }, Items(form, "AudioComboBox"));
        }

        [Fact]
        public void ConnectOnPickedPortShowsTheBoardsSettings()
        {
            // ttyUSB0 has every setting plus a 60 video mode. ttyUSB1 has neither, so its form
            // should show the first choice of each box.
            StartBoard("ttyUSB0", "brightness=2\nvert filter=5\ncontroller mode=4\nstart and credit=buttons\naudio=analog\n", "60");
            StartBoard("ttyUSB1");
            // Two forms stay open at once, each connected to its own port.
            MainForm form = OpenForm(), defaults = OpenForm();

            Connect(form, "/dev/ttyUSB0");
            Connect(defaults, "/dev/ttyUSB1");

            Assert.Equal("Stand-in board 1.0", Get<Label>(form, "fwVer").Text);
            Assert.Equal("Connected on /dev/ttyUSB0", Get<Label>(form, "PortStatusLabel").Text);
            Assert.Equal("Video Mode: 60Hz", Get<Label>(form, "VideoModeLabel").Text);
            Assert.Equal("2", Get<ComboBox>(form, "BrightnessComboBox").Text);
            Assert.Equal("5", Get<ComboBox>(form, "VerticalFilterComboBox").Text);
            Assert.Equal("4 Player, 4 Button", Get<ComboBox>(form, "JoysticksComboBox").Text);
            Assert.Equal("Buttons", Get<ComboBox>(form, "StartAndCreditComboBox").Text);
            Assert.Equal("Force Analog", Get<ComboBox>(form, "AudioComboBox").Text);
            Assert.False(Get<Button>(form, "ConnectButton").Enabled);
            Assert.False(Get<ComboBox>(form, "PortsComboBox").Enabled);

            Assert.Equal("Video Mode: Not Detected", Get<Label>(defaults, "VideoModeLabel").Text);
            Assert.Equal("2 Player, 6 Button", Get<ComboBox>(defaults, "JoysticksComboBox").Text);
            Assert.Equal("Keys", Get<ComboBox>(defaults, "StartAndCreditComboBox").Text);
            Assert.Equal("Auto Switch", Get<ComboBox>(defaults, "AudioComboBox").Text);
        }

        [Fact]
        public void AutoFindsTheBoardPastASilentPortAndReportsWhenNoneAnswers()
        {
            // ttyUSB0 answers, ttyUSB1 is frozen and so stays silent, and ttyUSB2 points at a path
            // that does not exist.
            Board board = StartBoard("ttyUSB0");
            StartBoard("ttyUSB1").Signal("STOP");
            Process.Start("ln", "-s /dev/pts/gone /dev/ttyUSB2").WaitForExit();
            // The newest link is listed first, so AUTO tries the gone and the silent port before the board.
            Assert.Equal("/dev/ttyUSB2", SerialPort.GetPortNames()[0]);
            MainForm form = OpenForm();

            Connect(form, "AUTO");
            Assert.Equal("Connected on /dev/ttyUSB0", Get<Label>(form, "PortStatusLabel").Text);

            // With the answering board ended, no listed port can reply.
            form.Dispose();
            board.Signal("TERM");
            board.Process.WaitForExit();
            MainForm alone = OpenForm();
            // This call is not wrapped in ClosingMessageBoxes, so it would block here if choosing
            // the dead link directly showed a box.
            Connect(alone, "/dev/ttyUSB2");
            Assert.Equal("Not Connected", Get<Label>(alone, "PortStatusLabel").Text);
            // AUTO with nothing answering must show a box starting "Failed to find" and leave the
            // form ready to retry.
            List<string> messages = ClosingMessageBoxes(() => Connect(alone, "AUTO"));

            Assert.Contains(messages, text => text.StartsWith("Failed to find"));
            Assert.Equal("Not Connected", Get<Label>(alone, "PortStatusLabel").Text);
            Assert.True(Get<Button>(alone, "ConnectButton").Enabled);
        }

        [Theory]
        [InlineData("BrightnessComboBox", 3, "set brightness 3")]
        [InlineData("VerticalFilterComboBox", 7, "set vert filter 7")]
        [InlineData("JoysticksComboBox", 1, "set controller mode 4 Player, 4 Button")]
        [InlineData("StartAndCreditComboBox", 1, "set start and credit to Buttons")]
        [InlineData("AudioComboBox", 1, "set audio to Force Analog")]
        public void ChangeAfterConnectReachesTheBoard(string comboBox, int index, string command)
        {
            Board board = StartBoard("ttyUSB0");
            MainForm form = OpenForm();

            // The assertions expect exactly one set command, from the assignment after connecting.
            // So a change made before connecting must send nothing.
            Get<ComboBox>(form, comboBox).SelectedIndex = index;
            Connect(form, "/dev/ttyUSB0");
            Get<ComboBox>(form, comboBox).SelectedIndex = index;

            // For example, BrightnessComboBox at index 3 must send "set brightness 3".
            string[] received = board.Received(command);
            Assert.Equal("ver", received[0]);
            Assert.Equal(new[] { command }, received.Where(line => line.StartsWith("set ")));
            Assert.Equal(command, received.Last());
        }

        [Theory]
        [InlineData("JoysticksComboBox", "set controller mode 4 Player, 4 Button", "controller mode=4")]
        [InlineData("StartAndCreditComboBox", "set start and credit to Buttons", "start and credit=buttons")]
        public void SaveWritesTheSettingsAndResetsAfterACabinetOrStartChange(string comboBox, string command, string saved)
        {
            Board board = StartBoard("ttyUSB0");
            MainForm form = OpenForm();
            Connect(form, "/dev/ttyUSB0");
            Button save = Get<Button>(form, "SaveConfigButton");

            // Changing brightness alone must be followed by a save but no reset.
            Get<ComboBox>(form, "BrightnessComboBox").SelectedIndex = 2;
            save.PerformClick();
            Assert.Contains("brightness=2", File.ReadAllLines(board.Settings));

            Get<ComboBox>(form, comboBox).SelectedIndex = 1;
            save.PerformClick();
            Assert.Contains(saved, File.ReadAllLines(board.Settings));
            string[] received = board.Received("reset");
            // The last five lines must match exactly, so only the joystick or start-and-credit
            // change adds "reset", sent after its "save".
            Assert.Equal(new[] { "set brightness 2", "save", command, "save", "reset" }, received.Skip(received.Length - 5));
        }

        [Fact]
        public void BoardThatStopsAnsweringDisconnectsUntilConnectedAgain()
        {
            // Brightness 1 is stored on the board, so reconnecting can show that the board's value
            // wins over a local change.
            Board board = StartBoard("ttyUSB0", "brightness=1\n");
            MainForm form = OpenForm();
            Connect(form, "/dev/ttyUSB0");

            board.Signal("STOP");
            // The board is frozen, so "set vert filter 3" gets no answer, and the form must report
            // that and return to the disconnected state.
            List<string> messages = ClosingMessageBoxes(() => Get<ComboBox>(form, "VerticalFilterComboBox").SelectedIndex = 3);

            Assert.Contains(messages, text => text.Contains("stopped responding"));
            Assert.Equal("Not Connected", Get<Label>(form, "PortStatusLabel").Text);
            Assert.True(Get<Button>(form, "ConnectButton").Enabled);
            Assert.True(Get<ComboBox>(form, "PortsComboBox").Enabled);

            board.Signal("CONT");
            // Lets the board answer the command it got while stopped, before Connect discards the answer.
            board.Received("set vert filter 3");
            // A short extra pause after the command shows up in the board's output, so its answer
            // is in place before Connect runs.
            Thread.Sleep(300);
            Assert.Empty(ClosingMessageBoxes(() =>
            {
                // Changed to 0 while disconnected, yet the check below expects 1, the board's
                // stored value, once connected.
                Get<ComboBox>(form, "BrightnessComboBox").SelectedIndex = 0;
                Connect(form, "/dev/ttyUSB0");
            }));

            Assert.Equal("Connected on /dev/ttyUSB0", Get<Label>(form, "PortStatusLabel").Text);
            Assert.Equal("1", Get<ComboBox>(form, "BrightnessComboBox").Text);
            // After a successful reconnect, connecting is locked again.
            Assert.False(Get<Button>(form, "ConnectButton").Enabled);
        }
    }
}
