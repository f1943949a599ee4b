/*
 * Lets the user pick one connected board from a drop-down list. It then opens the register control
 * window for that board as a modal dialog and closes this form when that window is closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SVMctl_I2C_CSharp
{
    public partial class FormSelectBoard : Form
    {
        private List<BoardInformation> boardInformationList;


        public FormSelectBoard(List<BoardInformation> boardInformationList = null)
        {
            InitializeComponent();

            comboBoxConnectedBoards.DropDownStyle = ComboBoxStyle.DropDownList;

            if (boardInformationList == null || boardInformationList.Count == 0)
            {
                Close();
            }

            this.boardInformationList = boardInformationList;
        }



        private void FormSelectBoard_Load(object sender, EventArgs e)
        {
            foreach (var board in boardInformationList)
            {
                // Items are added in list order, so the selected index is also the index into
                // boardInformationList.
                comboBoxConnectedBoards.Items.Add(board.DeviceId + ": " + board.BoardName);
            }

            comboBoxConnectedBoards.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Hide();
            FormSVMCtl formSVMCtl = new FormSVMCtl(boardInformationList[comboBoxConnectedBoards.SelectedIndex]);
            formSVMCtl.ShowDialog();
            Close();
        }
    }
}
