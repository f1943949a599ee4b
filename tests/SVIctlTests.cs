/*
 * Tests SVIctl_CSharp's FormSVMCtl by setting SVIUSB20_BOARDS, building and showing the form in
 * Start, then driving its fields and buttons through the FormDriver helpers. The asserts check
 * ReadValue lines, message box texts and which buttons are enabled. xUnit builds a new instance
 * for each test and calls Dispose after it, so every test must call Start first, because Dispose
 * closes form without a null check. Board changes in the middle of a test go through the same
 * variable, followed by a scan or SVIControl.GetBoardNum.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SVIctl_CSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SVIctl_CSharp's jobs on the SVIUSB20 stand-in, through FormSVMCtl as Program creates it.
    /// The stand-in keeps its registers for the whole run, so each test has addresses of its own.
    /// </summary>
    public class SVIctlTests : IDisposable
    {
        private FormSVMCtl form;

        private void Start(int boards)
        {
            // Set before the form is built, because the board list checked right after Start is
            // the one taken while the form starts; later changes show only after a scan or
            // GetBoardNum.
            Environment.SetEnvironmentVariable("SVIUSB20_BOARDS", boards.ToString());
            form = new FormSVMCtl();
            // PerformClick raises Click only on a control that can be selected, which needs a
            // visible form.
            form.Show();
        }

        public void Dispose()
        {
            // Closing also runs the form's closing work, which SettingsTests shows saves the
            // fields.
            form.Close();
        }

        [Fact]
        public void StartListsEveryBoardAndOpensTheFirst()
        {
            Start(2);

            Assert.Equal(new[] { "0001", "0002" }, form.Get<ComboBox>("comboBoxSelectBoard").Items.Cast<string>());
            // A read that shows no message and gives 00 means the first board is already open.
            Assert.Equal("00", form.Read("3C", "01", "1"));
        }

        [Fact]
        public void StartWithNoBoardDisablesTheBoardButtons()
        {
            Start(0);

            Assert.False(form.Get<Button>("buttonSettingFileWrite").Enabled);
            Assert.False(form.Get<Button>("buttonWrite").Enabled);
            Assert.False(form.Get<Button>("buttonRead").Enabled);
        }

        [Fact]
        public void WriteThenReadShowsTheBytesAndPrintsThem()
        {
            Start(1);
            form.Write("3C", "10", "12,34");

            TextWriter console = Console.Out;
            var printed = new StringWriter();
            // Only the read is captured, so the printed bytes 12 and 34 come from it, as Data:
            // 1234 without the comma.
            Console.SetOut(printed);
            string line = form.Read("3C", "10", "2");
            Console.SetOut(console);

            Assert.Equal("12,34", line);
            Assert.Contains("Data: 1234", printed.ToString());
        }

        [Fact]
        public void ClearEmptiesReadValue()
        {
            Start(1);
            // One read adds a line, so the clear has something to remove.
            form.Read("3C", "11", "1");

            form.Press("buttonClear");

            Assert.Empty(form.ReadValue());
        }

        [Fact]
        public void ChoosingAnotherBoardOpensIt()
        {
            Start(2);
            form.Write("3C", "20", "56,78");

            form.Get<ComboBox>("comboBoxSelectBoard").SelectedIndex = 1;

            // The same address reads 00,00 here, so the earlier write reached the first board only
            // and the selection switched boards.
            Assert.Equal("00,00", form.Read("3C", "20", "2"));

            // The second board is gone when the driver next looks, so it can't be opened.
            Environment.SetEnvironmentVariable("SVIUSB20_BOARDS", "1");
            SVIControl.GetBoardNum();
            // Index 0 is chosen first because setting SelectedIndex to its current value raises no
            // SelectedIndexChanged; going back to 1 makes the form try to open the second board
            // again.
            form.Get<ComboBox>("comboBoxSelectBoard").SelectedIndex = 0;
            form.Get<ComboBox>("comboBoxSelectBoard").SelectedIndex = 1;
            Assert.False(SVIControl.deviceOpenFlag);
        }

        [Fact]
        public void ScanListsTheBoardsAgainAndOpensTheFirst()
        {
            Start(2);
            form.Write("3C", "28", "9A");
            // With the second board selected, reading 9A after the scan shows that the scan
            // reopened the first board.
            form.Get<ComboBox>("comboBoxSelectBoard").SelectedIndex = 1;

            form.Press("buttonScanSVI03");

            Assert.Equal(new[] { "0001", "0002" }, form.Get<ComboBox>("comboBoxSelectBoard").Items.Cast<string>());
            Assert.Equal("9A", form.Read("3C", "28", "1"));

            Environment.SetEnvironmentVariable("SVIUSB20_BOARDS", "0");
            form.Press("buttonScanSVI03");

            Assert.Empty(form.Get<ComboBox>("comboBoxSelectBoard").Items);
            Assert.False(form.Get<Button>("buttonWrite").Enabled);

            Environment.SetEnvironmentVariable("SVIUSB20_BOARDS", "1");
            form.Press("buttonScanSVI03");

            Assert.True(form.Get<Button>("buttonRead").Enabled);
        }

        [Fact]
        public void ByteModeSendsTheLowByteOfTheSubAddressAndWordModeBothBytesHighFirst()
        {
            Start(1);

            // In byte mode, sub address 1234 sends only 34, so the byte reads back at 34.
            form.Write("3D", "1234", "AB");
            Assert.Equal("AB", form.Read("3D", "34", "1"));

            // In word mode both bytes go out, 12 then 34: a two-byte read from 1233 gives 00 there
            // and CD at 1234.
            form.Write("3D", "1234", "CD", word: true);
            Assert.Equal("00,CD", form.Read("3D", "1233", "2", word: true));
        }

        [Fact]
        public void SettingFileWriteReplaysTheScriptAndTheBoardStaysOpen()
        {
            Start(1);

            // After UNIT 10, numbers are decimal, so SLAVE 63 is 3F and 80,255 writes FF at sub
            // 50.
            string messages = form.ReplayScript(
                "; a whole-line comment\n" +
                "# another\n" +
                "\n" +
                "slave 3e\n" +
                "40,01,02 ; a trailing comment\n" +
                "WT 1\n" +
                "WORD\n" +
                "6162,03 # a trailing comment\n" +
                "BYTE\n" +
                "UNIT 10\n" +
                "SLAVE 63\n" +
                "80,255\n");

            Assert.Empty(messages);
            Assert.Equal("01,02", form.Read("3E", "40", "2"));
            Assert.Equal("03", form.Read("3E", "6162", "1", word: true));
            Assert.Equal("FF", form.Read("3F", "50", "1"));
            // A write and a read after the replay succeed, so the board is still open.
            form.Write("3E", "44", "04");
            Assert.Equal("04", form.Read("3E", "44", "1"));
        }

        [Fact]
        public void SettingFileWriteStopsAtABadLineAndNamesIt()
        {
            Start(1);

            string messages = form.ReplayScript("SLAVE 3E\n48,05\nUNIT 8\n49,06\n");

            // UNIT 8 is refused, and the message gives the script line's number and text.
            Assert.Equal("Error:\n3: UNIT 8", messages);
            // The line before the failure was written and the line after was not, so 48 reads 05
            // and 49 reads 00.
            Assert.Equal("05,00", form.Read("3E", "48", "2"));

            // Hex letters in decimal: a sub address, a slave address and a data byte.
            Assert.Equal("Error:\n3: 4A,07", form.ReplayScript("SLAVE 3E\nUNIT 10\n4A,07\n"));
            Assert.Equal("00", form.Read("3E", "00", "1"));
            Assert.Equal("Error:\n2: SLAVE 3E", form.ReplayScript("UNIT 10\nSLAVE 3E\n"));
            // SLAVE 62 is decimal 3E and passes; 0F then fails, and a further message follows the
            // separator, so only the start is compared.
            Assert.StartsWith("Error:\n3: 75,0F|", form.ReplayScript("UNIT 10\nSLAVE 62\n75,0F\n"));
            Assert.True(form.Get<Button>("buttonSettingFileWrite").Enabled);
        }

        [Fact]
        public void WriteAndReadRefuseMissingOrBadFieldsWithAMessage()
        {
            Start(1);

            // Each field is checked before the board is used, and each bad field gets its own
            // message.
            form.Fill("", "10", "12", "1");
            Assert.Equal(new[] { "I2C Slave Addressが未設定です。設定してください。" }, form.Press("buttonWrite"));

            form.Fill("3C", "1G", "12", "1");
            Assert.Equal(new[] { "Sub Addressに16進数以外が設定されてます。再設定してください。" }, form.Press("buttonRead"));

            form.Fill("3C", "10", "12,XY", "1");
            Assert.Equal(new[] { "Write Valueに16進数以外が設定されてます。再設定してください。" }, form.Press("buttonWrite"));

            form.Fill("3C", "10", "123", "1");
            Assert.Equal(new[] { "Write Valueの値が不正です。確認してください。" }, form.Press("buttonWrite"));

            // A count of 0 gives the register read failure message instead of a field message.
            form.Fill("3C", "10", "12", "0");
            Assert.Equal(new[] { "カメラレジスタの読込に失敗しました。\n設定ファイルの内容、カメラやボードとの接続を確認してください。" }, form.Press("buttonRead"));
        }
    }
}
