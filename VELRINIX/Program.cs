/*
 * Runs the tray-resident application only when no other process holds the lock on VELRINIX.lock in
 * the user's data folder. The lock lasts as long as the FileStream in the using block, so it is
 * released when Main returns.
 */
using System;
using System.IO;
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
            // 多重起動の確認：ユーザーのデータフォルダのロックファイルを排他ロックする
            // （名前付き Mutex は Mono ではプロセス間で共有されない）
            string strDirPath = Bratadex.TeltaNix.Path.GetAppDataDirPath();
            // On first start the folder may not exist yet; CreateDirectory does nothing when it
            // does.
            Directory.CreateDirectory(strDirPath);
            using (FileStream fsInstanceLock = new FileStream(System.IO.Path.Combine(strDirPath, "VELRINIX.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    // Only the first byte is locked. FileShare.ReadWrite lets a second process
                    // open the file, so its Lock call, not the open, throws IOException.
                    fsInstanceLock.Lock(0, 1);
                }
                catch (IOException)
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
            }
        }
    }
}
