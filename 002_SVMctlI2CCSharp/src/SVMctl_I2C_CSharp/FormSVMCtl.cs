/*
 * Provides a window for writing and reading device registers on one board, either one value at a
 * time from the text boxes or as a batch run from a settings text file. Slave address 8 goes to
 * the board's FPGA register calls with a 32-bit value. Any other slave address goes to the I2C
 * block write and read calls with a byte array. Input text is checked by IsHex and turned into
 * bytes by StringToByteArray, and read results are appended to the multiline output box. Field
 * values and the last settings file path are loaded from IniFileController when the form loads and
 * written back when it closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace SVMctl_I2C_CSharp
{
    public partial class FormSVMCtl : Form
    {
        /// <summary>
        /// Board used by every device call. It is null when the form is opened without a device,
        /// and Load then disables the three hardware buttons.
        /// </summary>
        private BoardInformation boardInformation;
        /// <summary>
        /// Path of the last chosen settings file. It is loaded from and saved to the ini settings
        /// and is shown as the initial file name in the open dialog.
        /// </summary>
        private string settingFileName;


        //------------------------------------------------------------------------

        public FormSVMCtl(BoardInformation boardInformation = null)
        {
            InitializeComponent();

            this.boardInformation = boardInformation;
        }




        private void FormSVMCtl_Load(object sender, EventArgs e)
        {
            // Without a board, Clear is the only button left enabled, so the handlers that
            // dereference boardInformation cannot be reached from their buttons.
            if (boardInformation == null)
            {
                this.Text = "SVMCtl +[No Device]";
                buttonSettingFileWrite.Enabled = false;
                buttonWrite.Enabled = false;
                buttonRead.Enabled = false;

            }
            else
            {
                // The title reads, for example, "SVMCtl [name] (USB3.0)", built from the board
                // name and its USB flag.
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("SVMCtl [");
                stringBuilder.Append(boardInformation.BoardName);
                stringBuilder.Append("] ");
                if (boardInformation.IsUSB3)
                {
                    stringBuilder.Append("(USB3.0)");
                }
                else
                {
                    stringBuilder.Append("(USB2.0)");
                }

                this.Text = stringBuilder.ToString();
            }


            // Fills the text boxes, the check box and settingFileName from saved settings, and the
            // handlers then start from those values.
            LoadSVMCtlSetting();

            // Keeps each appended read result on one line; the box already has both scroll bars.
            textBoxReadValue.WordWrap = false;
        }


        //------------------------------------------------------------------------

        private void FormSVMCtl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the current field values and the settings file path so the next Load restores
            // them.
            SaveSVMCtlSetting();
        }


        //------------------------------------------------------------------------

        /// <summary>
        /// Write Setting Fileボタン押下
        /// </summary>
        private void buttonSettingFileWrite_Click(object sender, EventArgs e)
        {
            // Carried across lines, so a data line that comes before any SLAVE line writes to
            // slave 0.
            uint slaveAddress = 0;
            uint subAddress;
            byte[] dataArray;
            uint writeValue;
            bool wordAddressMode;

            // Number base for SLAVE, sub-address and data values; it is 16 until a UNIT line sets
            // 10 or 16.
            int conversionUnit = 16;


            // Starts from the check box, but BYTE and WORD lines change it for the rest of this
            // file only; the check box itself is not updated.
            wordAddressMode = checkBoxWordAddressMode.Checked;

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.FileName = settingFileName;
            openFileDialog.Filter = "I2C通信用設定ファイル(*.txt)|*.txt";
            openFileDialog.Title = "I2C通信用設定ファイルを指定してください。";
            if (DialogResult.OK != openFileDialog.ShowDialog())
            {
                return;
            }
            settingFileName = openFileDialog.FileName;

            // The device stays open for the whole file and is closed after the loop, whether the
            // loop reaches end of file or ends with a break.
            SVIControl.DeviceOpen(boardInformation.DeviceId, boardInformation.BoardType);

            // The three hardware buttons are disabled for the run and re-enabled once the device
            // is closed.
            buttonSettingFileWrite.Enabled = false;
            buttonRead.Enabled = false;
            buttonWrite.Enabled = false;


            // The settings file is read as Shift_JIS text, one command per line.
            using (StreamReader streamReader = new StreamReader(openFileDialog.FileName, Encoding.GetEncoding("Shift_JIS")))
            {
                string line;
                int lines = 0;
                int waitforNextStep = 0;

                while ((line = streamReader.ReadLine()) != null)
                {
                    // 1-based physical line number shown in error messages; it counts blank and
                    // comment lines too.
                    lines++;

                    // Upper-casing lets keywords such as slave or wt match in any case, and it
                    // turns hex digits into upper case as well.
                    line = line.Trim().ToUpper();

                    if (string.IsNullOrWhiteSpace(line))
                        continue;
                    // Lines that start with ; or # are whole-line comments.
                    if (line.StartsWith(";") || line.StartsWith("#"))
                        continue;
                    // Text after the first ; and then after the first # is a trailing comment and
                    // is cut off, so "10, 0A ; gain" becomes "10, 0A".
                    if (line.Contains(";"))
                    {
                        line = line.Substring(0, line.IndexOf(";")).Trim();
                    }
                    if (line.Contains("#"))
                    {
                        line = line.Substring(0, line.IndexOf("#")).Trim();
                    }

                    // WT gives a pause in milliseconds. Commas are removed first, so "WT 100" and
                    // "WT,100" both sleep 100 ms on the UI thread. A WT value that is not an
                    // integer ends the run without a message.
                    if (line.StartsWith("WT"))
                    {
                        if (int.TryParse(line.Replace("WT", "").Replace(",", "").Trim(), out waitforNextStep))
                        {
                            Thread.Sleep(waitforNextStep);
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // BYTE and WORD switch the address mode passed to the I2C block writes that
                    // follow.
                    if (line == "BYTE")
                    {
                        wordAddressMode = false;
                        continue;
                    }

                    if (line == "WORD")
                    {
                        wordAddressMode = true;
                        continue;
                    }

                    // UNIT 10 or UNIT 16 sets the base. Any other UNIT line falls through to the
                    // checks below and ends the run with an error message, because it is neither a
                    // SLAVE line nor a valid data line.
                    if (line.StartsWith("UNIT") &&
                        (int.TryParse(line.Replace("UNIT", "").Replace(",", "").Trim(), out conversionUnit) && (conversionUnit == 10 || conversionUnit == 16))
                        )
                    {
                        continue;
                    }

                    // A SLAVE value that is not a number in the current base falls through and,
                    // lacking a comma, stops the run as an error line.
                    if (line.StartsWith("SLAVE"))
                    {
                        if (IsHex(line.Replace("SLAVE", "").Replace(",", "").Trim()) && (conversionUnit == 16 || uint.TryParse(line.Replace("SLAVE", "").Replace(",", "").Trim(), out slaveAddress)))
                        {
                            // In base 16, "SLAVE 08" and "SLAVE 8" both give 8, which sends the
                            // following data lines to the FPGA register write.
                            slaveAddress = Convert.ToUInt32(line.Replace("SLAVE", "").Replace(",", "").Trim(), conversionUnit);
                            continue;
                        }
                    }

                    // A data line has the form "subaddress, byte, byte, ...": the text before the
                    // first comma is the sub-address, and everything after it is the data.
                    if (line.Contains(","))
                    {
                        // The sub-address is accepted if it parses as a decimal integer or, in
                        // base 16, passes IsHex. It is then converted in the current base, so "10"
                        // means 0x10 when the base is 16.
                        if (uint.TryParse(line.Substring(0, line.IndexOf(",")), out subAddress) || ((conversionUnit == 16) && IsHex(line.Substring(0, line.IndexOf(",")))))
                        {
                            subAddress = Convert.ToUInt32(line.Substring(0, line.IndexOf(",")), conversionUnit);
                        }
                        else
                        {
                            MessageBox.Show("Error:\n" + lines + ": " + line,
                                            "Settings File Write Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                            break;
                        }

                        // Slave 8 selects the FPGA register path, which needs at least four data
                        // bytes.
                        if (slaveAddress == 8)
                        {
                            dataArray = StringToByteArray(line.Substring(line.IndexOf(",") + 1, line.Length - (line.IndexOf(",") + 1)), conversionUnit);
                            if (dataArray == null || dataArray.Length < 4)
                            {
                                MessageBox.Show("Error:\n" + lines + ": " + line,
                                                "Settings File Write Error",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                break;
                            }
                            // The first four bytes form one big-endian 32-bit value, so
                            // "12,34,56,78" gives 0x12345678; any bytes after the fourth are
                            // ignored.
                            writeValue = ((uint)dataArray[0] << 24) | ((uint)dataArray[1] << 16) | ((uint)dataArray[2] << 8) | ((uint)dataArray[3]);

                            // Any result other than RET_NORMAL shows the failing line and stops
                            // the run.
                            if (SVIControl.FpgaRegisterWrite(boardInformation.DeviceId, boardInformation.BoardType, subAddress, writeValue, false, false) != NativeMethods.RET_NORMAL)
                            {
                                MessageBox.Show("Error:\n" + lines + ": " + line,
                                                "Settings File Write Error",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                MessageBox.Show("FPGAレジスタの読込に失敗しました。\nボードとの接続や設定内容を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                break;
                            }
                        }
                        else
                        {
                            // For any other slave, all data bytes on the line go to one block
                            // write at this sub-address, using the current BYTE or WORD mode.
                            dataArray = StringToByteArray(line.Substring(line.IndexOf(",") + 1, line.Length - (line.IndexOf(",") + 1)), conversionUnit);
                            if (SVIControl.I2C_BlockWrite(boardInformation.DeviceId, boardInformation.BoardType, slaveAddress, subAddress, dataArray, wordAddressMode, false) != NativeMethods.RET_NORMAL)
                            {
                                MessageBox.Show("Error:\n" + lines + ": " + line,
                                                "Settings File Write Error",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Warning);
                                MessageBox.Show("カメラレジスタの読込に失敗しました。\nボードとの接続や設定内容を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                break;
                            }
                        }
                        // A written data line moves on to the next line. A line that matches none
                        // of the forms above reaches the error below and ends the run.
                        continue;
                    }
                    MessageBox.Show("Error:\n" + lines + ": " + line,
                                    "Settings File Write Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    break;
                }
            }

            // Pairs with the DeviceOpen before the loop.
            SVIControl.DeviceClose();

            buttonSettingFileWrite.Enabled = true;
            buttonRead.Enabled = true;
            buttonWrite.Enabled = true;
        }




        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // Writes once from the text boxes. Slave and sub-address are always read as hex here,
            // whatever UNIT a settings file used.
            uint slaveAddress, subAddress;
            byte[] dataArray;
            uint writeValue;

            string tmpDataString;


            // Each address field is trimmed and must be non-empty and pass IsHex; on failure a
            // message is shown and focus moves to that field.
            tmpDataString = textBoxI2CSlaveAddress.Text.Trim();
            if(string.IsNullOrWhiteSpace(tmpDataString))
            {
                MessageBox.Show("I2C Slave Addressが未設定です。設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            if (!IsHex(tmpDataString))
            {
                MessageBox.Show("Slave Addressに16進数以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            slaveAddress = Convert.ToUInt32(tmpDataString, 16);


            tmpDataString = textBoxSubAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tmpDataString))
            {
                MessageBox.Show("Sub Addressが未設定です。設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            if (!IsHex(textBoxSubAddress.Text.Trim()))
            {
                MessageBox.Show("Sub Addressに16進数以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            subAddress = Convert.ToUInt32(tmpDataString, 16);


            if (string.IsNullOrWhiteSpace(textBoxWriteValue.Text))
            {
                MessageBox.Show("Write Valueが未設定です。設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxWriteValue.Focus();
                return;
            }
            // Commas are removed before the hex check, so "0A,1F" passes, but a space-separated
            // value fails even though StringToByteArray would also split on spaces.
            if (!IsHex(textBoxWriteValue.Text.Replace(",","")))
            {
                MessageBox.Show("Write Valueに16進数以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxWriteValue.Focus();
                return;
            }
            
            // For slave 8, a comma-separated value needs at least four bytes, packed big-endian. A
            // value without commas is parsed as one hex number, so "1234ABCD" writes 0x1234ABCD.
            if (slaveAddress == 8)
            {
                if (textBoxWriteValue.Text.Contains(","))
                {
                    dataArray = StringToByteArray(textBoxWriteValue.Text, 16);
                    if (dataArray == null || dataArray.Length < 4)
                    {
                        MessageBox.Show("Write Valueの値が不正です。確認してください。",
                                        "SVMctl",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                        textBoxWriteValue.Focus();
                        return;
                    }
                    writeValue = ((uint)dataArray[0] << 24) | ((uint)dataArray[1] << 16) | ((uint)dataArray[2] << 8) | ((uint)dataArray[3]);
                }
                else
                {
                    writeValue = Convert.ToUInt32(textBoxWriteValue.Text, 16);
                }

                if (SVIControl.FpgaRegisterWrite(boardInformation.DeviceId, boardInformation.BoardType, subAddress, writeValue, false, true) == null)
                {
                    MessageBox.Show("FPGAレジスタへの設定に失敗しました。\nWrite Valueやボードとの接続を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Each comma-separated token becomes one byte. A token above FF makes the whole
                // conversion null, and nothing is written.
                dataArray = StringToByteArray(textBoxWriteValue.Text, 16);
                if (dataArray == null)
                {
                    MessageBox.Show("Write Valueの値が不正です。確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    textBoxWriteValue.Focus();
                    return;
                }

                // The address mode comes from the check box here; BYTE and WORD lines in a
                // settings file do not affect it.
                if (SVIControl.I2C_BlockWrite(boardInformation.DeviceId, boardInformation.BoardType, slaveAddress, subAddress, dataArray, checkBoxWordAddressMode.Checked, true) == null)
                {
                    MessageBox.Show("カメラレジスタへの設定に失敗しました。\n設定ファイルの内容、カメラやボードとの接続を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            // Reads once and appends the result to the output box as comma-separated hex.
            uint slaveAddress, subAddress, readCounts;

            string tmpDataString;

            tmpDataString = textBoxI2CSlaveAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tmpDataString))
            {
                MessageBox.Show("I2C Slave Addressが未設定です。設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            if (!IsHex(tmpDataString))
            {
                MessageBox.Show("I2C Slave Addressに16進数以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxI2CSlaveAddress.Focus();
                return;
            }
            slaveAddress = Convert.ToUInt32(tmpDataString, 16);


            tmpDataString = textBoxSubAddress.Text.Trim();
            if (string.IsNullOrWhiteSpace(tmpDataString))
            {
                MessageBox.Show("Sub Addressが未設定です。設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            if (!IsHex(tmpDataString))
            {
                MessageBox.Show("Sub Addressに16進数以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxSubAddress.Focus();
                return;
            }
            subAddress = Convert.ToUInt32(tmpDataString, 16);


            // Read Counts is parsed as decimal, unlike the hex address fields.
            if (!uint.TryParse(textBoxReadCounts.Text.Trim(), out readCounts))
            {
                MessageBox.Show("Read Countsに数値以外が設定されてます。再設定してください。",
                                "SVMctl",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                textBoxReadCounts.Focus();
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            // Slave 8 reads one 32-bit FPGA register and ignores Read Counts.
            if (slaveAddress == 8)
            {
                uint? registerValue;

                registerValue= SVIControl.FpgaRegisterRead(boardInformation.DeviceId, boardInformation.BoardType, subAddress, false, true);

                if(registerValue == null)
                {
                    MessageBox.Show("FPGAレジスタの読込に失敗しました。\nボードとの接続や設定内容を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }

                // X8 gives eight hex digits, and the inserts put a comma after each pair, so
                // 0x12345678 becomes "12,34,56,78," with a trailing comma for the trim below.
                stringBuilder.Append(
                    registerValue.Value.ToString("X8").Insert(2, ",").Insert(5, ",").Insert(8, ",").Insert(11, ",")
                    );
            }
            else
            {
                byte[] data;

                data = SVIControl.I2C_BlockRead(boardInformation.DeviceId, boardInformation.BoardType, slaveAddress, subAddress, readCounts, checkBoxWordAddressMode.Checked, true);
                if (data == null || data.Length == 0)
                {
                    MessageBox.Show("カメラレジスタの読込に失敗しました。\n設定ファイルの内容、カメラやボードとの接続を確認してください。",
                                    "SVMctl",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    return;
                }


                // Each of the first readCounts bytes is written as two hex digits followed by a
                // comma, so bytes 0x0A and 0xFF give "0A,FF,".
                for (int i = 0; i < readCounts; i++)
                {
                    stringBuilder.Append(data[i].ToString("X2"));
                    stringBuilder.Append(",");
                }
            }
            // Removes the trailing comma left by either branch before the line break.
            stringBuilder.Length--;
            stringBuilder.AppendLine();

            // Appending keeps earlier results. The caret then moves to the end and is scrolled
            // into view so the newest line shows.
            textBoxReadValue.Text += stringBuilder.ToString();
            textBoxReadValue.SelectionStart = textBoxReadValue.Text.Length;
            textBoxReadValue.ScrollToCaret();
        }


        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Only the output box is cleared; the input fields keep their values.
            textBoxReadValue.Text = "";
        }




        /// <summary>
        /// Shared Enter handler for the four input boxes. Selecting all the text lets a typed value
        /// replace the old one.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }



        //------------------------------------------------------------------------

        /// <summary>
        /// 設定ファイルから制御レジスタ制御アプリの状態を読み込む
        /// </summary>
        private void LoadSVMCtlSetting()
        {
            // Each control has its own key, and SaveSVMCtlSetting writes the same keys back.
            textBoxI2CSlaveAddress.Text = IniFileController.GetString(IniFileController.Keys.SlaveAddress);
            textBoxSubAddress.Text = IniFileController.GetString(IniFileController.Keys.SubAddress);
            textBoxWriteValue.Text = IniFileController.GetString(IniFileController.Keys.WriteValue);
            textBoxReadCounts.Text = IniFileController.GetString(IniFileController.Keys.ReadCounts);

            checkBoxWordAddressMode.Checked = IniFileController.GetBool(IniFileController.Keys.WordAddressMode);

            settingFileName = IniFileController.GetString(IniFileController.Keys.SettingFileName);
        }


        /// <summary>
        /// 制御レジスタ制御アプリ状態を設定ファイルに保存
        /// </summary>
        private void SaveSVMCtlSetting()
        {
            // Saves the raw box text without checking it, so the next Load shows exactly what was
            // typed.
            IniFileController.WriteString(IniFileController.Keys.SlaveAddress, textBoxI2CSlaveAddress.Text);
            IniFileController.WriteString(IniFileController.Keys.SubAddress, textBoxSubAddress.Text);
            IniFileController.WriteString(IniFileController.Keys.WriteValue, textBoxWriteValue.Text);
            IniFileController.WriteString(IniFileController.Keys.ReadCounts, textBoxReadCounts.Text);

            IniFileController.WriteBool(IniFileController.Keys.WordAddressMode, checkBoxWordAddressMode.Checked);

            IniFileController.WriteString(IniFileController.Keys.SettingFileName, settingFileName);
        }



        //------------------------------------------------------------------------

        // テキストボックスに入力された値が、16進かどうかの判定
        private bool IsHex(string target)
        {
            // Case is folded and every "0x" is removed, so "0x1F" and "0X1f" both reduce to "1f";
            // after that only hex digits may remain.
            target = target.Trim().ToLower().Replace("0x", "");

            // Empty text, or text that was only "0x", is not treated as hex.
            if(string.IsNullOrWhiteSpace(target))
            {
                return false;
            }

            foreach (var c in target)
            {
                if(!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }

            return true;
        }

        // Hex値をbyte型配列に変換
        private byte[] StringToByteArray(string stringData, int conversionUnit =16)
        {
            // Returns null for empty text, a token that is not a number in the base, or a value
            // above 0xFF.
            // Otherwise it returns one byte per token, so "0A, 1F 2" gives 0x0A, 0x1F, 0x02.
            char[] separator = { ',', ' ' };

            if(string.IsNullOrWhiteSpace(stringData))
            {
                return null;
            }

            stringData = stringData.Trim();

            // Commas and spaces both split tokens and empty entries are dropped, so "0A,,1F" gives
            // two bytes.
            string[] strArray = stringData.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            byte[] dataArray = new byte[strArray.Length];
            uint convertedValue;
            for (int i = 0; i < strArray.Length; i++)
            {
                // In base 10 a token must pass both IsHex and a decimal parse, which rejects
                // tokens such as "1A"; in base 16, IsHex alone decides.
                if (IsHex(strArray[i]) && (conversionUnit == 16 || uint.TryParse(strArray[i], out convertedValue)))
                {
                    convertedValue = Convert.ToUInt32(strArray[i], conversionUnit);
                }
                else
                {
                    return null;
                }

                if (convertedValue > 0xFF)
                {
                    return null;
                }

                dataArray[i] = (byte)convertedValue;
            }

            return dataArray;
        }
    }
}
