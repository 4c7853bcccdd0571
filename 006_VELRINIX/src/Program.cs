using System;
using System.Threading;
using System.Windows.Forms;

namespace VELRINIX
{
    /// <summary>
    /// アプリケーションのエントリポイント
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 多重起動を確認し、タスクトレイ常駐のアプリケーションコンテキストを実行する
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool bCreatedNew;
            using (Mutex mtxSingleInstance = new Mutex(true, "VELRINIX-" + Environment.UserName, out bCreatedNew))
            {
                if (!bCreatedNew)
                {
                    // 既に起動されている
                    VELRINIXCommon.DisplayError(9007);
                    return;
                }

                Application.EnableVisualStyles();
                VELRINIXApp app = new VELRINIXApp();
                VELRINIXGlobal.AppContext = app;
                app.Execute();
                // タスクトレイアイコンが作成できた場合のみ常駐する
                if (null != app.TaskTrayIcon)
                {
                    Application.Run(app);
                }
                app.Dispose();
                mtxSingleInstance.ReleaseMutex();
            }
        }
    }
}
