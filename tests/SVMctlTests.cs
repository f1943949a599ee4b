/*
 * Tests SVMctl_I2C_CSharp by setting SVI05API_BOARDS to a list of board entries. Start builds
 * FormSVMCtl on the first entry of SVIControl.GetBoardInformationList. RunProgram instead calls
 * the private Program.Main by reflection inside FormDriver.Answering, so every window Main opens
 * reaches a callback that can answer or close it, and Main returns once its last window closes.
 * The tests cover board choice and window titles, four-byte registers at slave 8, byte and word
 * I2C access, script replay, field checks and board naming.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SVMctl_I2C_CSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SVMctl_I2C_CSharp's jobs on the SVI05API stand-in, through Program.Main and FormSVMCtl as
    /// Program opens it. The stand-in keeps its registers for the whole run, so each test has
    /// addresses of its own.
    /// </summary>
    public class SVMctlTests : IDisposable
    {
        /// <summary>
        /// Null in tests that only use RunProgram, hence the null check in Dispose.
        /// </summary>
        private FormSVMCtl form;

        private void Start(string boards = "0:SM:3")
        {
            Environment.SetEnvironmentVariable("SVI05API_BOARDS", boards);
            // Read after the variable is set, so the list holds the boards the test just gave.
            form = new FormSVMCtl(SVIControl.GetBoardInformationList()[0]);
            form.Show();
        }

        public void Dispose()
        {
            form?.Close();
        }

        private static void RunProgram(string boards, Action<Form> answer)
        {
            Environment.SetEnvironmentVariable("SVI05API_BOARDS", boards);
            // Main is nonpublic and static, so it is looked up by name with those flags; Invoke
            // passes no arguments.
            MethodInfo main = typeof(FormSVMCtl).Assembly.GetType("SVMctl_I2C_CSharp.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Windows without an AcceptButton go to answer, which must close the main window or
            // Main never returns.
            FormDriver.Answering(() => main.Invoke(null, null), answer);
        }

        [Fact]
        public void StartWithSeveralBoardsOffersThemAndOpensTheChosenOne()
        {
            string[] offered = null;
            string title = null;

            // The first window offers the boards; the answer picks the second and clicks OK, and
            // the window that follows is the main one, whose title is kept before it is closed.
            RunProgram("0:SM:3 1:KR:2 0:OV:3", window =>
            {
                if (window is FormSelectBoard)
                {
                    var boards = window.Get<ComboBox>("comboBoxConnectedBoards");
                    offered = boards.Items.Cast<string>().ToArray();
                    boards.SelectedIndex = 1;
                    window.Get<Button>("buttonOK").PerformClick();
                }
                else
                {
                    title = window.Text;
                    window.Close();
                }
            });

            // Each entry is its index, a colon and the board's name.
            Assert.Equal(new[] { "0: SVM-03-MIPI (HDMI)", "1: SVI-09 (LAN)", "2: SVO-03 (HDMI-UVC)" }, offered);
            Assert.Equal("SVMCtl [SVI-09 (LAN)] (USB2.0)", title);
        }

        [Fact]
        public void StartWithOneBoardOpensItsWindowAndWithNoneAWindowWithoutBoardButtons()
        {
            string title = null;
            bool[] enabled = null;
            // Records the title and the three board buttons' states, then closes the window so
            // Main can return.
            Action<Form> look = window =>
            {
                title = window.Text;
                enabled = new[] { "buttonSettingFileWrite", "buttonWrite", "buttonRead" }.Select(name => window.Get<Button>(name).Enabled).ToArray();
                window.Close();
            };

            RunProgram("1:Ub:3", look);
            Assert.Equal("SVMCtl [SVM-06 Updater] (USB3.0)", title);
            Assert.Equal(new[] { true, true, true }, enabled);

            // With no board the program still opens its window, titled for no device and with the
            // board buttons disabled.
            RunProgram("none", look);
            Assert.Equal("SVMCtl +[No Device]", title);
            Assert.Equal(new[] { false, false, false }, enabled);
        }

        [Fact]
        public void FpgaWriteThenReadShowsTheRegisterHighByteFirst()
        {
            Start();

            // At slave 8 a count of 1 reads one register of four bytes.
            form.Write("8", "10", "12,34,56,78");
            Assert.Equal("12,34,56,78", form.Read("8", "10", "1"));

            // A single value is stored as a four-byte register, high byte first: 1234 reads back
            // as 00,00,12,34.
            form.Write("8", "14", "1234");
            Assert.Equal("00,00,12,34", form.Read("8", "14", "1"));
            Assert.Equal("00,00,00,53", form.Read("8", "8000010", "1"));
        }

        [Fact]
        public void I2CWriteThenReadShowsTheBytesInByteAndWordMode()
        {
            Start();

            form.Write("3C", "3A", "AA");
            Assert.Equal("AA", form.Read("3C", "3A", "1"));

            form.Write("3C", "3A", "BB,CC", word: true);
            Assert.Equal("BB,CC", form.Read("3C", "3A", "2", word: true));
            // The word-mode write at 3A left the byte-mode register at 3A unchanged.
            Assert.Equal("AA", form.Read("3C", "3A", "1"));
        }

        [Fact]
        public void ClearEmptiesReadValue()
        {
            Start();
            form.Read("3C", "3B", "1");

            form.Press("buttonClear");

            Assert.Empty(form.ReadValue());
        }

        [Fact]
        public void SettingFileWriteReplaysFpgaAndThenI2CLinesAtHexSubAddresses()
        {
            Start();

            // Sub addresses stay hex until UNIT 10, so after it 77,255 writes FF at sub 4D.
            string messages = form.ReplayScript(
                "; FPGA registers first\n" +
                "SLAVE 8\n" +
                "20,11,22,33,44\n" +
                "SLAVE 3C\n" +
                "4A,01 # a hex sub address\n" +
                "WORD\n" +
                "4B4C,02,03\n" +
                "UNIT 10\n" +
                "BYTE\n" +
                "77,255\n");

            Assert.Empty(messages);
            Assert.Equal("11,22,33,44", form.Read("8", "20", "1"));
            Assert.Equal("01", form.Read("3C", "4A", "1"));
            Assert.Equal("02,03", form.Read("3C", "4B4C", "2", word: true));
            Assert.Equal("FF", form.Read("3C", "4D", "1"));
        }

        [Fact]
        public void SettingFileWriteStopsAtABadLineAndNamesIt()
        {
            Start();

            string messages = form.ReplayScript("SLAVE 3C\n5A,05\nSLAVE XY\n5B,06\n");

            Assert.Equal("Error:\n3: SLAVE XY", messages);
            // The line before the bad one was written and the one after was not.
            Assert.Equal("05,00", form.Read("3C", "5A", "2"));

            // Hex letters in decimal (a sub address, a slave address, a data byte), and an FPGA
            // value short of four bytes.
            Assert.Equal("Error:\n3: 5C,07", form.ReplayScript("SLAVE 3C\nUNIT 10\n5C,07\n"));
            Assert.Equal("00", form.Read("3C", "00", "1"));
            Assert.Equal("Error:\n2: SLAVE 3C", form.ReplayScript("UNIT 10\nSLAVE 3C\n"));
            Assert.StartsWith("Error:\n3: 93,0F|", form.ReplayScript("UNIT 10\nSLAVE 60\n93,0F\n"));
            // Three data bytes to slave 8 fall short of a four-byte register, so the line fails.
            Assert.Equal("Error:\n2: 30,11,22", form.ReplayScript("SLAVE 8\n30,11,22\n"));
            Assert.True(form.Get<Button>("buttonSettingFileWrite").Enabled);
        }

        [Fact]
        public void WriteAndReadRefuseMissingOrBadFieldsWithAMessage()
        {
            Start();

            form.Fill("3C", "", "12", "1");
            Assert.Equal(new[] { "Sub Addressが未設定です。設定してください。" }, form.Press("buttonRead"));

            form.Fill("3C", "10", "1G", "1");
            Assert.Equal(new[] { "Write Valueに16進数以外が設定されてます。再設定してください。" }, form.Press("buttonWrite"));

            form.Fill("3C", "10", "12", "x");
            Assert.Equal(new[] { "Read Countsに数値以外が設定されてます。再設定してください。" }, form.Press("buttonRead"));

            form.Fill("3C", "10", "100", "1");
            Assert.Equal(new[] { "Write Valueの値が不正です。確認してください。" }, form.Press("buttonWrite"));

            form.Fill("8", "10", "12,34", "1");
            // At slave 8 two comma-separated bytes are refused, while the single value 1234 above
            // is accepted.
            Assert.Equal(new[] { "Write Valueの値が不正です。確認してください。" }, form.Press("buttonWrite"));
        }

        [Fact]
        public void GetBoardNameChecksTheCustomCodeInOrderBeforeTheFirmwareVersion()
        {
            // Board 0 must exist here; board 5, below, is never given.
            Environment.SetEnvironmentVariable("SVI05API_BOARDS", "0:SM:3");

            // Both characters count: W after X gives the MIPI name while W after O does not, and
            // an unknown pair falls back to SVM-03U (?) instead of null.
            Assert.Equal("SVM-03U-MIPI (UVC)", SVIControl.GetBoardName(0, 0, new uint[] { 'S', 'U' }));
            Assert.Equal("SVM-03W-MIPI", SVIControl.GetBoardName(0, 0, new uint[] { 'X', 'W' }));
            Assert.Equal("SVM-03W", SVIControl.GetBoardName(0, 0, new uint[] { 'O', 'W' }));
            Assert.Equal("SVO-03 (HDMI-UVC)", SVIControl.GetBoardName(0, 0, new uint[] { 'O', 'V' }));
            Assert.Equal("SVO-03", SVIControl.GetBoardName(0, 0, new uint[] { 'O', 'M' }));
            Assert.Equal("SVM-03U (?)", SVIControl.GetBoardName(0, 0, new uint[] { 'A', 'A' }));

            // No board 5 answers, so its firmware version can't be read.
            Assert.Null(SVIControl.GetBoardName(5, 0, new uint[] { 'K', 'R' }));
        }
    }
}
