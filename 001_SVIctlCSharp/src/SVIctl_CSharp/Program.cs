/*
 * Starts the Windows Forms message loop on an STA thread, with FormSVMCtl as its only window.
 */
using System;
using System.Windows.Forms;


namespace SVIctl_CSharp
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
            Application.Run(new FormSVMCtl());
        }
    }
}
