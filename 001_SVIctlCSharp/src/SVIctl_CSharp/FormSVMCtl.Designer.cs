namespace SVIctl_CSharp
{
    partial class FormSVMCtl
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSVMCtl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxI2CSlaveAddress = new System.Windows.Forms.TextBox();
            this.textBoxSubAddress = new System.Windows.Forms.TextBox();
            this.textBoxWriteValue = new System.Windows.Forms.TextBox();
            this.textBoxReadCounts = new System.Windows.Forms.TextBox();
            this.textBoxReadValue = new System.Windows.Forms.TextBox();
            this.buttonSettingFileWrite = new System.Windows.Forms.Button();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.checkBoxWordAddressMode = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSelectBoard = new System.Windows.Forms.ComboBox();
            this.buttonScanSVI03 = new System.Windows.Forms.Button();
            this.checkBoxRestartCondition = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 71);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "I2C Slave Address:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 115);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Sub Address:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 158);
            this.label3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 18);
            this.label3.TabIndex = 2;
            this.label3.Text = "Write Value:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32, 201);
            this.label4.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 18);
            this.label4.TabIndex = 3;
            this.label4.Text = "Read Counts:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 248);
            this.label5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 18);
            this.label5.TabIndex = 4;
            this.label5.Text = "Read Value:";
            // 
            // textBoxI2CSlaveAddress
            // 
            this.textBoxI2CSlaveAddress.Location = new System.Drawing.Point(224, 64);
            this.textBoxI2CSlaveAddress.Name = "textBoxI2CSlaveAddress";
            this.textBoxI2CSlaveAddress.Size = new System.Drawing.Size(148, 25);
            this.textBoxI2CSlaveAddress.TabIndex = 5;
            this.textBoxI2CSlaveAddress.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // textBoxSubAddress
            // 
            this.textBoxSubAddress.Location = new System.Drawing.Point(224, 108);
            this.textBoxSubAddress.Name = "textBoxSubAddress";
            this.textBoxSubAddress.Size = new System.Drawing.Size(148, 25);
            this.textBoxSubAddress.TabIndex = 6;
            this.textBoxSubAddress.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // textBoxWriteValue
            // 
            this.textBoxWriteValue.Location = new System.Drawing.Point(224, 151);
            this.textBoxWriteValue.Name = "textBoxWriteValue";
            this.textBoxWriteValue.Size = new System.Drawing.Size(148, 25);
            this.textBoxWriteValue.TabIndex = 7;
            this.textBoxWriteValue.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // textBoxReadCounts
            // 
            this.textBoxReadCounts.Location = new System.Drawing.Point(224, 194);
            this.textBoxReadCounts.Name = "textBoxReadCounts";
            this.textBoxReadCounts.Size = new System.Drawing.Size(148, 25);
            this.textBoxReadCounts.TabIndex = 8;
            this.textBoxReadCounts.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // textBoxReadValue
            // 
            this.textBoxReadValue.Location = new System.Drawing.Point(32, 282);
            this.textBoxReadValue.Multiline = true;
            this.textBoxReadValue.Name = "textBoxReadValue";
            this.textBoxReadValue.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxReadValue.Size = new System.Drawing.Size(340, 246);
            this.textBoxReadValue.TabIndex = 9;
            // 
            // buttonSettingFileWrite
            // 
            this.buttonSettingFileWrite.Location = new System.Drawing.Point(396, 65);
            this.buttonSettingFileWrite.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.buttonSettingFileWrite.Name = "buttonSettingFileWrite";
            this.buttonSettingFileWrite.Size = new System.Drawing.Size(220, 34);
            this.buttonSettingFileWrite.TabIndex = 10;
            this.buttonSettingFileWrite.Text = "Setting File Write...";
            this.buttonSettingFileWrite.UseVisualStyleBackColor = true;
            this.buttonSettingFileWrite.Click += new System.EventHandler(this.buttonSettingFileWrite_Click);
            // 
            // buttonWrite
            // 
            this.buttonWrite.Location = new System.Drawing.Point(396, 107);
            this.buttonWrite.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(220, 34);
            this.buttonWrite.TabIndex = 11;
            this.buttonWrite.Text = "&Write";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(396, 149);
            this.buttonRead.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(220, 34);
            this.buttonRead.TabIndex = 12;
            this.buttonRead.Text = "&Read";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(396, 496);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(196, 34);
            this.buttonClear.TabIndex = 15;
            this.buttonClear.Text = "&Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // checkBoxWordAddressMode
            // 
            this.checkBoxWordAddressMode.AutoSize = true;
            this.checkBoxWordAddressMode.Location = new System.Drawing.Point(396, 209);
            this.checkBoxWordAddressMode.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.checkBoxWordAddressMode.Name = "checkBoxWordAddressMode";
            this.checkBoxWordAddressMode.Size = new System.Drawing.Size(181, 22);
            this.checkBoxWordAddressMode.TabIndex = 16;
            this.checkBoxWordAddressMode.Text = "Word Address &Mode";
            this.checkBoxWordAddressMode.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 26);
            this.label6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(167, 18);
            this.label6.TabIndex = 17;
            this.label6.Text = "Select SVI-03 Board:";
            // 
            // comboBoxSelectBoard
            // 
            this.comboBoxSelectBoard.FormattingEnabled = true;
            this.comboBoxSelectBoard.Location = new System.Drawing.Point(224, 23);
            this.comboBoxSelectBoard.Name = "comboBoxSelectBoard";
            this.comboBoxSelectBoard.Size = new System.Drawing.Size(148, 26);
            this.comboBoxSelectBoard.TabIndex = 18;
            this.comboBoxSelectBoard.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectBoard_SelectedIndexChanged);
            // 
            // buttonScanSVI03
            // 
            this.buttonScanSVI03.Location = new System.Drawing.Point(396, 23);
            this.buttonScanSVI03.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.buttonScanSVI03.Name = "buttonScanSVI03";
            this.buttonScanSVI03.Size = new System.Drawing.Size(220, 34);
            this.buttonScanSVI03.TabIndex = 19;
            this.buttonScanSVI03.Text = "Scan SVI-03";
            this.buttonScanSVI03.UseVisualStyleBackColor = true;
            this.buttonScanSVI03.Click += new System.EventHandler(this.buttonScanSVI03_Click);
            // 
            // checkBoxRestartCondition
            // 
            this.checkBoxRestartCondition.AutoSize = true;
            this.checkBoxRestartCondition.Location = new System.Drawing.Point(396, 249);
            this.checkBoxRestartCondition.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.checkBoxRestartCondition.Name = "checkBoxRestartCondition";
            this.checkBoxRestartCondition.Size = new System.Drawing.Size(220, 22);
            this.checkBoxRestartCondition.TabIndex = 20;
            this.checkBoxRestartCondition.Text = "Restart Condition Enable";
            this.checkBoxRestartCondition.UseVisualStyleBackColor = true;
            // 
            // FormSVMCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 562);
            this.Controls.Add(this.checkBoxRestartCondition);
            this.Controls.Add(this.buttonScanSVI03);
            this.Controls.Add(this.comboBoxSelectBoard);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.checkBoxWordAddressMode);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonRead);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.buttonSettingFileWrite);
            this.Controls.Add(this.textBoxReadValue);
            this.Controls.Add(this.textBoxReadCounts);
            this.Controls.Add(this.textBoxWriteValue);
            this.Controls.Add(this.textBoxSubAddress);
            this.Controls.Add(this.textBoxI2CSlaveAddress);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSVMCtl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SVICtl C#";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSVMCtl_FormClosing);
            this.Load += new System.EventHandler(this.FormSVMCtl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxI2CSlaveAddress;
        private System.Windows.Forms.TextBox textBoxSubAddress;
        private System.Windows.Forms.TextBox textBoxWriteValue;
        private System.Windows.Forms.TextBox textBoxReadCounts;
        private System.Windows.Forms.TextBox textBoxReadValue;
        private System.Windows.Forms.Button buttonSettingFileWrite;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.CheckBox checkBoxWordAddressMode;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxSelectBoard;
        private System.Windows.Forms.Button buttonScanSVI03;
        private System.Windows.Forms.CheckBox checkBoxRestartCondition;
    }
}
