/*
 * Drives I2C block writes and reads through SVIControl from a single form. Load initialises the
 * API, lists the detected boards in the combo box and restores the last field values. Choosing a
 * board closes any open device and opens the chosen one, so Write, Read and settings-file runs go
 * to the board last opened. The settings-file button replays a text script line by line as block
 * writes; commands in the script change the wait, address width, number base and slave address as
 * it goes. Closing the form saves the field values, then closes the device and ends the API, in
 * that order.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using SVMctl_I2C_CSharp;

namespace SVIctl_CSharp
{
    public partial class FormSVMCtl : Form
    {
        /// <summary>
        /// Count from GetBoardNum; zero leaves the write, read and settings-file buttons disabled.
        /// </summary>
        private UInt32 boardNum;
        /// <summary>
        /// One entry per detected board. Its upper 16 bits are what the combo box shows, and the
        /// combo index picks the entry passed to DeviceOpen. It is not assigned when Load finds no
        /// board.
        /// </summary>
        private UInt32[] boardInfo;
        /// <summary>
        /// Entry of the board most recently passed to DeviceOpen.
        /// </summary>
        private UInt32 selectedBoardInfo;

        /// <summary>
        /// Last settings file chosen. It is restored from and saved to the ini settings so the file
        /// dialog starts there.
        /// </summary>
        private String settingFileName;

        public FormSVMCtl()
        {
            InitializeComponent();

            // DropDownList stops the user typing a board name, so a selection can come only from
            // the scanned list.
            comboBoxSelectBoard.DropDownStyle = ComboBoxStyle.DropDownList;
  
        }


        /// <summary>
        /// Loadイベント
        /// 画面展開完了時編集中データのロード
        /// </summary>
        private void FormSVMCtl_Load(object sender, EventArgs e)
        {
            // ApiInit runs before GetBoardNum and the other SVIControl calls; ApiEnd in
            // FormClosing pairs with it.
            SVIControl.ApiInit();

            boardNum = SVIControl.GetBoardNum();
            if (boardNum == 0)
            {
                buttonSettingFileWrite.Enabled = false;
                buttonWrite.Enabled = false;
                buttonRead.Enabled = false;

            }
            else
            {
                boardInfo = SVIControl.GetBoardInfo();

                foreach (UInt32 value in boardInfo)
                {
                    // Shows bits 31–16 as four hex digits, e.g. 0x00120003 becomes "0012".
                    comboBoxSelectBoard.Items.Add((value >> 16).ToString("X4"));
                }

                // Setting the index raises SelectedIndexChanged, which opens the first board.
                comboBoxSelectBoard.SelectedIndex = 0;
            }

            // Runs whether or not a board was found, so the fields are filled even when the
            // buttons are disabled.
            LoadSVMCtlSetting();

            // Each read is appended as one line, and turning wrapping off keeps it on one row.
            textBoxReadValue.WordWrap = false;

        }

        /// <summary>
        /// FormClosingイベント
        /// 終了時、設定を保存してデバイスを閉じる
        /// </summary>
        private void FormSVMCtl_FormClosing(object sender, FormClosingEventArgs e)
        {
  
            // 設定のセーブ
            SaveSVMCtlSetting();
  
            // The device is closed after the settings are saved and before ApiEnd.
            SVIControl.DeviceClose();
            SVIControl.ApiEnd();


        }

        private void comboBoxSelectBoard_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only one device is kept open: the previous one is closed before the new selection is
            // opened.
            if (SVIControl.deviceOpenFlag == true)
            {
                SVIControl.DeviceClose();
            }

            selectedBoardInfo = boardInfo[comboBoxSelectBoard.SelectedIndex];
            SVIControl.DeviceOpen(selectedBoardInfo);

        }

        private void buttonScanSVI03_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on each scan and replaces the entries read at Load.
            comboBoxSelectBoard.Text = "";
            comboBoxSelectBoard.Items.Clear();

            if (SVIControl.deviceOpenFlag == true)
            {
                SVIControl.DeviceClose();
            }
      
            // A rescan either disables the three action buttons and returns with an empty list, or
            // re-enables them, which also recovers from a Load that found no board.
            boardNum = SVIControl.GetBoardNum();
            if (boardNum == 0)
            {
                buttonSettingFileWrite.Enabled = false;
                buttonWrite.Enabled = false;
                buttonRead.Enabled = false;

                return;
            }
            else
            {
                buttonSettingFileWrite.Enabled = true;
                buttonWrite.Enabled = true;
                buttonRead.Enabled = true;
            }

            boardInfo = SVIControl.GetBoardInfo();

            foreach (UInt32 value in boardInfo)
            {
                comboBoxSelectBoard.Items.Add((value >> 16).ToString("X4"));
            }

            // As in Load, this opens the first board through SelectedIndexChanged.
            comboBoxSelectBoard.SelectedIndex = 0;


        }

        /// <summary>
        /// Replays a settings file as I2C block writes. Each line is handled as the first match of
        /// WT n (sleep n ms), BYTE/WORD (address width), UNIT 10/16 (number base), SLAVE addr, or
        /// subaddr,data (one block write). A line that matches none, a failed parse or a failed
        /// write ends the run, mostly with a message showing the line number and text. Earlier
        /// writes are not undone.
        /// </summary>
        private void buttonSettingFileWrite_Click(object sender, EventArgs e)
        {
            // Starts at 0, so data lines before any SLAVE line go to slave address 0.
            UInt32 slaveAddress = 0;
            UInt32 subAddress;
            Byte[] writeData;

            bool wordAddressMode;

            // Base for SLAVE, sub-address and data values. It resets to 16 on each run, whatever
            // an earlier file set.
            int conversionUnit = 16;

            // The checkbox gives only the starting width; BYTE and WORD lines change this local
            // copy, not the checkbox.
            wordAddressMode = checkBoxWordAddressMode.Checked;

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.FileName = settingFileName;
            fileDialog.Filter = "I2C通信用設定ファイル(*.txt)|*.txt";
            fileDialog.Title = "I2C通信用設定ファイルを指定してください。";

            if (DialogResult.OK != fileDialog.ShowDialog())
                return;

            // Remembered even if the run later stops on an error.
            settingFileName = fileDialog.FileName;

            // Disabled while the file runs and re-enabled after the using block, including after a
            // break.
            buttonSettingFileWrite.Enabled = false;
            buttonRead.Enabled = false;
            buttonWrite.Enabled = false;

            // Read as Shift_JIS; the using block closes the file however the loop ends.
            using (StreamReader settingFile = new System.IO.StreamReader(fileDialog.FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                string fileRead;

                int lineNum = 0;
                int waitTime = 0;

                while ((fileRead = settingFile.ReadLine()) != null)
                {
                    lineNum++;
                    // Upper-casing lets commands be written in any case and turns hex digits into
                    // A–F.
                    fileRead = fileRead.Trim().ToUpper();
                    // Blank lines and comment lines are skipped but still counted in lineNum, so
                    // error messages give the true line number.
                    if ((string.IsNullOrWhiteSpace(fileRead)) || (fileRead.StartsWith(";")) || (fileRead.StartsWith("#") == true))
                    {
                        continue;
                    }

                    // Trailing comments are cut after the whole-line check, so "10,20 ;note" keeps
                    // "10,20".
                    if (fileRead.Contains(";"))
                    {
                        fileRead = fileRead.Substring(0, fileRead.IndexOf(";")).Trim();
                    }

                    if (fileRead.Contains("#"))
                    {
                        fileRead = fileRead.Substring(0, fileRead.IndexOf("#")).Trim();
                    }

                    //WTフィールド検査
                    if (fileRead.StartsWith("WT") == true)
                    {
                        // Both "WT 100" and "WT,100" give 100. A value that does not parse ends
                        // the run without a message.
                        if (int.TryParse(fileRead.Replace("WT", "").Replace(",", "").Trim(), out waitTime) == false)
                        {
                            break;
                        }

                        // Sleeps on the form's thread, so the window does not respond during the
                        // wait.
                        Thread.Sleep(waitTime);
                        continue;
                    }

                    if (fileRead == "BYTE")
                    {
                        wordAddressMode = false;
                        continue;
                    }

                    if (fileRead == "WORD")
                    {
                        wordAddressMode = true;
                        continue;
                    }

                    // TryParse stores the parsed number in conversionUnit before the 10/16 check;
                    // only those two values end the line here, and any other falls through to the
                    // later checks.
                    if (fileRead.StartsWith("UNIT") == true)
                    {
                        if (int.TryParse(fileRead.Replace("UNIT", "").Replace(",", "").Trim(), out conversionUnit) == true)
                        {
                            if ((conversionUnit == 10) || (conversionUnit == 16))
                            {
                                continue;
                            }
                        }
                    }

                    if (fileRead.StartsWith("SLAVE") == true)
                    {
                        // In decimal mode the hex digits must also be decimal ones; the conversion
                        // uses the current unit.
                        if ((IsHex(fileRead.Replace("SLAVE", "").Replace(",", "").Trim()) == true) && ((conversionUnit == 16) || (UInt32.TryParse(fileRead.Replace("SLAVE", "").Replace(",", "").Trim(), out slaveAddress) == true)))
                        {
                            // Example: under UNIT 16, "SLAVE 50" sets 0x50; under UNIT 10, "SLAVE
                            // 80" sets 80. A value that fails the check falls through and ends as
                            // an error line.
                            slaveAddress = Convert.ToUInt32(fileRead.Replace("SLAVE", "").Replace(",", "").Trim(), conversionUnit);
                            continue;
                        }
                    }


                    // A data line is a sub-address, a comma, then byte values split by commas or
                    // spaces; e.g. under UNIT 16, "10,20 3F" writes bytes 0x20 and 0x3F at
                    // sub-address 0x10.
                    if (fileRead.Contains(","))
                    {

                        // A decimal-looking sub-address passes the first test in either base but
                        // is still converted with conversionUnit, so "10" is 0x10 under UNIT 16.
                        if ((UInt32.TryParse(fileRead.Substring(0, fileRead.IndexOf(",")), out subAddress) == true) || ((conversionUnit == 16) && (IsHex(fileRead.Substring(0, fileRead.IndexOf(","))) == true)))
                        {
                            subAddress = Convert.ToUInt32(fileRead.Substring(0, fileRead.IndexOf(",")), conversionUnit);
                        }
                        else
                        {
                            MessageBox.Show("Error:\n" + lineNum.ToString() + ": " + fileRead, "Settings File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        // Everything after the first comma is data. StringToByteArray gives null
                        // for empty data, a bad token or a value above 0xFF.
                        writeData = StringToByteArray(fileRead.Substring(fileRead.IndexOf(",") + 1, fileRead.Length - (fileRead.IndexOf(",") + 1)), conversionUnit);

                        // Here success means the result equals RET_NORMAL. The last argument turns
                        // the restart condition off for file writes, whatever the checkbox shows.
                        if (SVIControl.SVI_I2C_OneBlockWrite(slaveAddress, subAddress, writeData, wordAddressMode,false) != NativeMethods_SVI.RET_NORMAL)
                        {
                            MessageBox.Show("Error:\n" + lineNum.ToString() + ": " + fileRead, "Settings File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            MessageBox.Show("カメラレジスタの読込に失敗しました。\nボードとの接続や設定内容を確認してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        continue;

                    }

                    MessageBox.Show("Error:\n" + lineNum.ToString() + ": " + fileRead, "Settings File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;



                }


            }

            buttonSettingFileWrite.Enabled = true;
            buttonRead.Enabled = true;
            buttonWrite.Enabled = true;

        }


        /// <summary>
        /// Write処理
        /// </summary>
        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // Fields are checked in the order slave, sub-address, value. The first bad field gets
            // a message and focus, and nothing is sent.
            UInt32 slaveAddress;
            UInt32 subAddress;
            byte[] writeData;

            string tempString;

            tempString = textBoxI2CSlaveAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tempString))
            {
                MessageBox.Show("I2C Slave Addressが未設定です。設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            if (IsHex(tempString) != true)
            {
                MessageBox.Show("Slave Addressに16進数以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            // Addresses here are always hex, unlike the settings file's UNIT; a leading 0x is
            // accepted.
            slaveAddress = Convert.ToUInt32(tempString, 16);

            tempString = textBoxSubAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tempString))
            {
                MessageBox.Show("Sub Addressが未設定です。設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            if (IsHex(tempString) != true)
            {
                MessageBox.Show("Sub Addressに16進数以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }

            subAddress = Convert.ToUInt32(tempString, 16);

            if (string.IsNullOrWhiteSpace(textBoxWriteValue.Text))
            {
                MessageBox.Show("Write Valueが未設定です。設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxWriteValue.Focus();
                return;
            }

            // Commas are removed before the hex check but inner spaces are not, so "12 34" is
            // rejected here while "12,34" passes. Tokens longer than two digits get through to
            // StringToByteArray.
            if (IsHex(textBoxWriteValue.Text.Replace(",", "")) != true)
            {
                MessageBox.Show("Write Valueに16進数以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxWriteValue.Focus();
                return;
            }

            writeData = StringToByteArray(textBoxWriteValue.Text, 16);

            // Null here means a token above 0xFF, e.g. "100".
            if (writeData == null)
            {
                MessageBox.Show("Write Valueの値が不正です。確認してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxWriteValue.Focus();
                return;
            }

            // Unlike the settings-file path, only a null result is treated as failure here.
            if (SVIControl.SVI_I2C_OneBlockWrite(slaveAddress, subAddress, writeData, checkBoxWordAddressMode.Checked, checkBoxRestartCondition.Checked).HasValue == false)
            {
                MessageBox.Show("カメラレジスタへの設定に失敗しました。\n設定ファイルの内容、カメラやボードとの接続を確認してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }



        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            UInt32 slaveAddress;
            UInt32 subAddress;
            UInt32 readCounts;
            StringBuilder stringBuilder = new StringBuilder();

            string tempString;

            tempString = textBoxI2CSlaveAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tempString))
            {
                MessageBox.Show("I2C Slave Addressが未設定です。設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            if (IsHex(tempString) != true)
            {
                MessageBox.Show("I2C Slave Addressに16進数以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            slaveAddress = Convert.ToUInt32(tempString, 16);

            tempString = textBoxSubAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tempString))
            {
                MessageBox.Show("Sub Addressが未設定です。設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            if (IsHex(tempString) != true)
            {
                MessageBox.Show("Sub Addressに16進数以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }

            subAddress = Convert.ToUInt32(tempString, 16);

            // Read Counts is decimal, unlike the hex address fields.
            if (UInt32.TryParse(textBoxReadCounts.Text.Trim(), out readCounts) == false)
            {
                MessageBox.Show("Read Countsに数値以外が設定されてます。再設定してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxReadCounts.Focus();
                return;
            }

            Byte[] readData = SVIControl.SVI_I2C_OneBlockRead(slaveAddress, subAddress, readCounts, checkBoxWordAddressMode.Checked, checkBoxRestartCondition.Checked);

            // A null or empty result counts as a failed read.
            if ((readData == null) || (readData.Length == 0))
            {
                MessageBox.Show("カメラレジスタの読込に失敗しました。\n設定ファイルの内容、カメラやボードとの接続を確認してください。", "SVMctl", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Each of the readCounts bytes becomes two hex digits plus a comma; e.g. 0x01, 0xAB
            // gives "01,AB,". The Length-- then drops the final comma before the newline.
            for (int i = 0; i < readCounts; i++)
            {
                stringBuilder.Append(readData[i].ToString("X2"));
                stringBuilder.Append(",");
            }
            stringBuilder.Length--;
            stringBuilder.AppendLine();

            // Appended, so earlier reads stay until Clear; moving the caret to the end scrolls to
            // the new line.
            textBoxReadValue.Text += stringBuilder.ToString();

            textBoxReadValue.SelectionStart = textBoxReadValue.Text.Length;
            textBoxReadValue.ScrollToCaret();


        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            textBoxReadValue.Text = "";
        }

        /// <summary>
        /// Shared Enter handler for the four input boxes: selecting all lets typing replace the old
        /// value.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }


        /// <summary>
        /// Restores the fields from the ini store; the restart-condition checkbox is neither loaded
        /// nor saved.
        /// </summary>
        private void LoadSVMCtlSetting()
        {
            textBoxI2CSlaveAddress.Text = IniFileController.GetString(IniFileController.Keys.SlaveAddress);
            textBoxSubAddress.Text = IniFileController.GetString(IniFileController.Keys.SubAddress);
            textBoxWriteValue.Text = IniFileController.GetString(IniFileController.Keys.WriteValue);
            textBoxReadCounts.Text = IniFileController.GetString(IniFileController.Keys.ReadCounts);

            checkBoxWordAddressMode.Checked = IniFileController.GetBool(IniFileController.Keys.WordAddressMode);

            settingFileName = IniFileController.GetString(IniFileController.Keys.SettingFileName);

        }
        /// <summary>
        /// Writes the same keys that LoadSVMCtlSetting reads, taking each field's text as it
        /// stands, valid or not.
        /// </summary>
        private void SaveSVMCtlSetting()
        {
            IniFileController.WriteString(IniFileController.Keys.SlaveAddress, textBoxI2CSlaveAddress.Text);
            IniFileController.WriteString(IniFileController.Keys.SubAddress, textBoxSubAddress.Text);
            IniFileController.WriteString(IniFileController.Keys.WriteValue, textBoxWriteValue.Text);
            IniFileController.WriteString(IniFileController.Keys.ReadCounts, textBoxReadCounts.Text);

            IniFileController.WriteBool(IniFileController.Keys.WordAddressMode, checkBoxWordAddressMode.Checked);

            IniFileController.WriteString(IniFileController.Keys.SettingFileName, settingFileName);

        }


        /// <summary>
        /// Returns true when the text, after trimming, lower-casing and removing every "0x", is
        /// non-empty and made only of hex digits; e.g. " 0x1F " passes, while "0x" and "1G" fail.
        /// Only the digits are checked, not the size of the value.
        /// </summary>
        private bool IsHex(string target)
        {
            target =target.Trim().ToLower().Replace("0x", "");

            if (string.IsNullOrWhiteSpace(target)) return false;

            foreach (Char c in target)
            {
                if (Uri.IsHexDigit(c) == false)
                {
                    return false;
                }
            }

            return true;

        }


        /// <summary>
        /// 文字配列をByte配列に変換
        /// </summary>
        private Byte[] StringToByteArray(string stringData, int conversionUnit = 16)
        {
            // Splits on commas and spaces and drops empty pieces, so "0A, 1F" and "0A 1F" both
            // give two bytes. Each token must pass IsHex and, in base 10, also parse as decimal.
            // Any failing token or any value above 0xFF makes the whole result null, as does blank
            // input.
            char[] trimChar = { ',', ' ' };
            if (string.IsNullOrWhiteSpace(stringData)) return null;

            stringData = stringData.Trim();

            string[] hexValues = stringData.Split(trimChar, StringSplitOptions.RemoveEmptyEntries);

            Byte[] returnByte = new Byte[hexValues.Length];

            for (int index = 0; index < hexValues.Length; index++)
            {
                UInt32 tempData;

                if ((IsHex(hexValues[index]) == true) && ((conversionUnit == 16) || (UInt32.TryParse(hexValues[index], out tempData) == true)))
                {
                    tempData = Convert.ToUInt32(hexValues[index], conversionUnit);

                    // E.g. "256" in base 10 or "100" in base 16 is more than one byte.
                    if (tempData > 0xFF)
                    {
                        return null;
                    }

                    returnByte[index] = (Byte)tempData;
                }
                else
                {
                    return null;

                }
            }
            return returnByte;
        }


    }
}
