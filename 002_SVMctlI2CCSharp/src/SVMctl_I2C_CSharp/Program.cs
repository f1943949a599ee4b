/*
 * Starts the Windows Forms app, picking the first window from how many boards the hardware probe
 * finds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SVMctl_I2C_CSharp
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A null list counts as empty. More than one board opens the selection form, exactly
            // one goes straight to the control form, and none opens it with null.
            var bdList = SVIControl.GetBoardInformationList() ?? new List<BoardInformation>();
            if (bdList.Count > 1)
            {
                Application.Run(new FormSelectBoard(bdList));
            }
            else if(bdList.Count == 1)
            {
                Application.Run(new FormSVMCtl(bdList[0]));
            }
            else
            {
                Application.Run(new FormSVMCtl(null));
            }
        }
    }
}
