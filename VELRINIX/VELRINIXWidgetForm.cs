/*
 * Runs a small borderless desktop widget that takes dropped files or folders and uploads them in
 * the background while an animation plays. DragDrop checks every dropped path and then either
 * opens an input form that collects tags or calls AsyncUpload directly. AsyncUpload sets the
 * upload flag, starts the animation timer and starts the BackgroundWorker. DoWork builds a tag
 * list from m_strTag and uploads each path in m_aryPath, reporting failure by throwing an
 * exception whose message is a numeric code. RunWorkerCompleted turns that code back into a
 * message and clears the flag, and the context menu handlers cancel a running upload and wait for
 * it before they close, hide or exit.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Bratadex.Utils;
using Bratadex.Velrinix;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    public partial class VELRINIXWidgetForm : VELRINIXExForm
    {
        /// <summary>
        /// Cursor position inside the widget when the left button went down. MouseMove uses it as
        /// the offset that keeps the same point of the widget under the cursor.
        /// </summary>
        private System.Drawing.Point m_ptTmpLocation;

        /// <summary>
        /// ドロップしたパス
        /// </summary>
        private String[] m_aryPath;

        /// <summary>
        /// 転送タグ
        /// </summary>
        private String m_strTag;

        /// <summary>
        /// Null until OpenWidgetSettingsForm creates the settings form.
        /// WidgetSettingsForm_FormClosed and ReleaseResources dispose it and set it back to null,
        /// which lets a later call create a new one.
        /// </summary>
        private VELRINIXWidgetSettingsForm m_frmWidgetSettings;

        /// <summary>
        /// 転送情報入力フォーム
        /// </summary>
        private VELRINIXUploadInputForm m_frmUploadInput;

        /// <summary>
        /// True while a drag is over the widget and the over image is showing. DragOver fires on
        /// every mouse move, so this flag limits the image load to once per entry.
        /// </summary>
        private Boolean m_bDragOverFlag;

        /// <summary>
        /// Set by AsyncUpload and cleared only in bwUpload_RunWorkerCompleted. DragDrop, the drag
        /// handlers and the menu handlers all read it through IsUploading.
        /// </summary>
        private Boolean m_bUploadFlag;

        /// <summary>
        /// Current animation frame. It is 0 after construction, DoWork sets it to 1, and for a
        /// known theme tmrPerformance_Tick keeps it between 1 and 30.
        /// </summary>
        private Int32 m_nPerformanceFrameNo;

        /// <summary>
        /// Widget position saved by OpenUploadInputForm. UploadInputForm_FormClosed puts the widget
        /// back here when the input form closes.
        /// </summary>
        private System.Drawing.Point m_ptBackLocation;

        private System.Windows.Forms.ContextMenuStrip cmsFormMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmConnectSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmWeb;
        private System.Windows.Forms.ToolStripMenuItem tsmVersion;
        private System.Windows.Forms.ToolStripMenuItem tsmWidget;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        /// <summary>
        /// Created in InitializeComponent with cancellation enabled. Its DoWork handler runs off
        /// the UI thread, and RunWorkerCompleted is raised back on the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwUpload;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread. AsyncUpload sets its interval to
        /// 100 ms before starting it.
        /// </summary>
        private System.Windows.Forms.Timer tmrPerformance;
        private System.ComponentModel.IContainer components;

#region イベント処理
        /// <summary>
        /// The normal image is drawn first, which sizes the form to the theme bitmap, or hides it
        /// when the theme is not 1, 2 or 3. Only the setting value '1' makes the widget topmost,
        /// and any other value leaves it a normal window. The version shown in the menu is the file
        /// version read from the running executable.
        /// </summary>
        private void VELRINIXWidgetForm_Load(object sender, EventArgs e)
        {
            // ウィジェット画像表示
            DispWidgetNormalImage();

            // ウィジェット位置
            if ('1' == VELRINIXGlobal.WidgetSettings.WidgetPos)
            {
                TopMost = true;
            }
            else
            {
                TopMost = false;
            }

            // ドラッグドロップ設定
            SetAllowDrop();

            // バージョン取得
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);

            // バージョンを表示する
            tsmVersion.Text = "バージョン：v" + info.FileVersion;
        }

        /// <summary>
        /// Stops the animation and asks the worker to stop. CancelAsync only sets
        /// CancellationPending, and DoWork sees it at its own checks, before it starts and before
        /// each path.
        /// </summary>
        private void VELRINIXWidgetForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // アニメーションタイマー
            if (tmrPerformance != null && tmrPerformance.Enabled)
            {
                tmrPerformance.Enabled = false;
            }

            // バックグラウンド処理（転送）
            if (bwUpload != null && bwUpload.IsBusy)
            {
                bwUpload.CancelAsync();
            }
        }

        /// <summary>
        /// Every dropped path must pass three checks in order: it is not a drive root, its last
        /// path part has no forbidden character, and it resolves to a long path. The first failure
        /// shows a code and returns, so a drop uploads either all of its paths or none of them. On
        /// success the paths stay in m_aryPath for DoWork.
        /// </summary>
        private void VELRINIXWidgetForm_DragDrop(object sender, DragEventArgs e)
        {
            Int32 nErrorCode;

            // Holds only the last path part (file or folder name) of the path being checked, not
            // the full path.
            String strFilePath = null;

            // 最前面にしておく
            ActivateSelf();

            // 転送中は処理しない
            if (IsUploading())
            {
                return;
            }

            // フラグ
            m_bDragOverFlag = false;

            // アイコン表示
            DispWidgetNormalImage();

            // ドロップしたパスを取得
            String[] aryPath = (String[])e.Data.GetData(DataFormats.FileDrop, false);
            // The paths are stored before validation, so m_aryPath may hold a rejected drop until
            // the next one. DoWork reads this field later.
            m_aryPath = aryPath;
            // GetData returns null when the drop holds no file list, for example dragged text.
            // That case shows the same code, 8014, as a dropped drive.
            if (null == aryPath)
            {
                VELRINIXCommon.DisplayError(8014);
                return;
            }

            // 既に存在するドライブを転送しようとして失敗した場合とそうでない場合を判別する
            String[] aryDrivePath = Environment.GetLogicalDrives();

            for (Int32 nPathIndex = 0; nPathIndex < m_aryPath.Length; nPathIndex++)    // 複数のファイル/フォルダが入ってくる可能性がある
            {
                // ドライブかどうかのチェック
                for (Int32 nDriveIndex = 0; nDriveIndex < aryDrivePath.Length; nDriveIndex++)
                {
                    // The drive check is an exact string match against GetLogicalDrives entries
                    // such as "C:\". Any match rejects the whole drop with 8014.
                    if (aryDrivePath[nDriveIndex] == m_aryPath[nPathIndex])
                    {
                        nErrorCode = 8014;
                        VELRINIXCommon.DisplayError(nErrorCode);
                        return;
                    }
                }

                // ファイル名を取得
                Int32 nIndex = m_aryPath[nPathIndex].LastIndexOfAny(new char[] { '\\', System.IO.Path.DirectorySeparatorChar });
                // The name is the text after the last backslash, so "D:\docs\report.txt" gives
                // "report.txt". With no separator at all, the whole string is used.
                if (0 <= nIndex)
                {
                    strFilePath = m_aryPath[nPathIndex].Substring(nIndex + 1);
                }
                else
                {
                    strFilePath = m_aryPath[nPathIndex].Substring(0);
                }

                // ファイル名チェック
                if (0 == strFilePath.IndexOf(".")
                    || 0 <= strFilePath.IndexOf("\\")
                    || 0 <= strFilePath.IndexOf("/")
                    || 0 <= strFilePath.IndexOf(":")
                    || 0 <= strFilePath.IndexOf(",")    // カンマ(,)チェック
                    || 0 <= strFilePath.IndexOf(";")
                    || 0 <= strFilePath.IndexOf("*")
                    || 0 <= strFilePath.IndexOf("?")
                    || 0 <= strFilePath.IndexOf("\"")
                    || 0 <= strFilePath.IndexOf("<")
                    || 0 <= strFilePath.IndexOf(">")
                    || 0 <= strFilePath.IndexOf("|"))
                {
                    // A name is rejected if it starts with a dot, for example ".profile", or if it
                    // holds any of the listed characters anywhere. A dot later in the name, as in
                    // "a.txt", passes because only index 0 is tested for it.
                    nErrorCode = 8029;
                    VELRINIXCommon.DisplayError(nErrorCode);
                    return;
                }

                // GetLongPath receives the full dropped path. It returns its results through
                // strShortName and bLongPathFlag by ref.
                String strWork = m_aryPath[nPathIndex];
                String strShortName = String.Empty;
                Boolean bLongPathFlag = false;
                // Each path must resolve to its long form before the upload starts. bLongPathFlag
                // chooses between 1703 and the generic 9999.
                if (!Bratadex.Api.Path.GetLongPath(strWork, ref strShortName, ref bLongPathFlag))
                {
                    if (bLongPathFlag)
                    {
                        nErrorCode = 1703;
                        BaseLog2.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::VELRINIXWidgetForm_DragDrop", 162, BaseError.GetErrorMessage(1703), null, "filePath", strWork);
                    }
                    else
                    {
                        nErrorCode = 9999;
                        BaseLog2.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::VELRINIXWidgetForm_DragDrop", 166, BaseError.GetErrorMessage(9999), null, "filePath", strWork);
                    }

                    // エラーコードの表示
                    VELRINIXCommon.DisplayError(nErrorCode);

                    // Returning here also skips every path after the failing one.
                    return;
                }
            }

            // 転送情報入力画面を開く、または、非同期転送する
            if ('1' == VELRINIXGlobal.WidgetSettings.UploadSetting)
            {
                // 転送情報入力
                OpenUploadInputForm();

                // The widget hides while the input form is open. UploadInputForm_FormClosed shows
                // it again.
                HideSelf();
            }
            else
            {
                // フォームは開かないので、タグ名をクリアしておく
                m_strTag = null;

                // 非同期転送開始
                AsyncUpload();
            }
        }

        /// <summary>
        /// Every effect is allowed only while no upload runs. DragDrop checks IsUploading again, so
        /// a drop made during an upload is ignored there too.
        /// </summary>
        private void VELRINIXWidgetForm_DragEnter(object sender, DragEventArgs e)
        {
            // 転送中は処理しない
            if (false == IsUploading())
            {
                // 全部可とする
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Draws the over image only on the first DragOver after an entry. Later events see the
        /// flag already set and do nothing.
        /// </summary>
        private void VELRINIXWidgetForm_DragOver(object sender, DragEventArgs e)
        {
            // 転送中は処理しない
            if (false == IsUploading())
            {
                if (false == m_bDragOverFlag)
                {
                    // フラグ
                    m_bDragOverFlag = true;

                    // アイコン表示
                    DispWidgetOverImage();
                }
            }
        }

        /// <summary>
        /// While uploading, the flag and image are left alone so the running animation frame is not
        /// replaced by the normal image.
        /// </summary>
        private void VELRINIXWidgetForm_DragLeave(object sender, EventArgs e)
        {
            // 転送中は処理しない
            if (IsUploading())
            {
                return;
            }

            // フラグ
            m_bDragOverFlag = false;

            // アイコン表示
            DispWidgetNormalImage();
        }

        /// <summary>
        /// The DoEvents loop keeps messages flowing, so bwUpload_RunWorkerCompleted, which runs on
        /// the UI thread, can clear the upload flag. Without pumping, IsUploading would never turn
        /// false and the loop would never end. Answering no to the confirmation leaves both the
        /// upload and the widget as they are.
        /// </summary>
        private void tsmSettings_Click(object sender, EventArgs e)
        {
            // 転送中ならキャンセル確認
            if (IsUploading())
            {
                Boolean bConfirm = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");

                if (false == bConfirm)
                {
                    return;
                }

                // 転送キャンセル
                CancelUploading();

                // 転送の終了を待つ
                do
                {
                    Application.DoEvents();
                } while (IsUploading());
            }

            // 画面を閉じるが、アプリケーションは終了しない
            CloseSelf(true, FormId.Widget);
        }

        /// <summary>
        /// Same confirm, cancel and wait sequence as tsmSettings_Click. It differs only in passing
        /// FormId.ConnectSettings to CloseSelf.
        /// </summary>
        private void tsmConnectSettings_Click(object sender, EventArgs e)
        {
            // 転送中ならキャンセル確認
            if (IsUploading())
            {
                Boolean bConfirm = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");

                if (false == bConfirm)
                {
                    return;
                }

                // 転送キャンセル
                CancelUploading();

                // 転送の終了を待つ
                do
                {
                    Application.DoEvents();
                } while (IsUploading());
            }

            // 画面を閉じるが、アプリケーションは終了しない
            CloseSelf(true, FormId.ConnectSettings);
        }

        /// <summary>
        /// Opens a fixed web address with the system's default handler. Only Win32Exception is
        /// caught.
        /// </summary>
        private void tsmWeb_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://service.example/login/download/");
            }
            catch (Win32Exception ex)
            {
                // ブラウザを起動できない環境（記録のみ。未処理のままだとアプリが終了する）
                BaseLog.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::tsmWeb_Click", 318, ex.Message);
            }
        }

        /// <summary>
        /// Waits for any upload to end, then saves WidgetVisible = false for the logged-in account
        /// and stops the animation. DispWidgetNormalImage sets Visible to true when a theme
        /// matches, so HideSelf must come after it for the widget to end up hidden.
        /// </summary>
        private void tsmWidget_Click(object sender, EventArgs e)
        {
            Int32 nErrorCode;

            // 転送中ならキャンセル確認
            if (IsUploading())
            {
                Boolean bConfirm = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");

                if (false == bConfirm)
                {
                    return;
                }

                // 転送キャンセル
                CancelUploading();

                // 転送の終了を待つ
                do
                {
                    Application.DoEvents();
                } while (IsUploading());
            }

            // ウィジェットを表示しない
            VELRINIXGlobal.WidgetSettings.WidgetVisible = false;
            // The hidden state is saved per account. A save failure is shown, but the widget is
            // still hidden.
            nErrorCode = Bratadex.Velrinix.Utils.Dat.SaveWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.WidgetSettings);
            // エラー表示
            if (nErrorCode != 0)
            {
                // The save error is shown, but the in-memory setting is already false and hiding
                // still goes ahead.
                VELRINIXCommon.DisplayError(nErrorCode);
            }

            // アニメーションタイマー
            tmrPerformance.Enabled = false;

            // 通常に戻しておく
            DispWidgetNormalImage();

            // 画面を閉じるが、アプリケーションは終了しない
            HideSelf();
        }

        /// <summary>
        /// Checks are made in a fixed order: running backup (1705), then running restore (1706),
        /// then upload (1708). Only the first match is shown. With no activity the code stays 0,
        /// and the app exits without asking.
        /// </summary>
        private void tsmExit_Click(object sender, EventArgs e)
        {
            Int32 nErrorCode = 0;

            if (VELRINIXGlobal.BackupManagement != null && VELRINIXGlobal.BackupManagement.CheckBackupExec())
            {
                nErrorCode = 1705;
            }
            else if (VELRINIXGlobal.RestoreManagement != null && VELRINIXGlobal.RestoreManagement.CheckRestoreExec())
            {
                nErrorCode = 1706;
            }
            else if(IsUploading())
            {
                nErrorCode = 1708;
            }

            // 実行中ならキャンセル確認
            if (nErrorCode == 0 || VELRINIXCommon.DisplayWarningConfirm(BaseError.GetErrorMessage(nErrorCode), MessageBoxDefaultButton.Button2))
            {
                // 常駐処理終了
                VELRINIXGlobal.AppContext.StopBackgroundTask();

                // アプリケーション終了
                ExitApplication();
            }
        }

        /// <summary>
        /// Only the left button records a grab point. Right clicks are left to the context menu.
        /// </summary>
        private void picWidget_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Left) != 0)
            {
                // ドラッグ位置取得
                m_ptTmpLocation.X = e.X;
                m_ptTmpLocation.Y = e.Y;
            }
        }

        private void picWidget_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & System.Windows.Forms.MouseButtons.Left) != 0)
            {
                // 座標移動
                Int32 nX = Left - m_ptTmpLocation.X;
                // The offset of the press point inside the form is kept, so the widget follows the
                // cursor without jumping. e.X is relative to the form, so new Left = old Left +
                // (e.X - press X).
                Left = e.X + nX;
                // Same calculation as for Left. For example, with Top 300, a press at Y 40 and a
                // move to Y 55, nY is 260 and the new Top is 315.
                Int32 nY = Top - m_ptTmpLocation.Y;
                Top = e.Y + nY;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It creates the error collector, restores the session, builds
        /// the tag list, then uploads each path in m_aryPath in order. Every failure is thrown as
        /// an exception whose message is only the numeric code, which bwUpload_RunWorkerCompleted
        /// parses back. Cancellation is reported by setting e.Cancel and returning.
        /// </summary>
        private void bwUpload_DoWork(object sender, DoWorkEventArgs e)
        {
            Int32 nErrorCode = 0;

            String strFileId = null;
            Boolean bErrorFlag = false;
            ErrorInfo cErrorInfo;

            // sender is bwUpload. It is used for the CancellationPending checks and is passed on
            // to Api.Upload.
            BackgroundWorker bwWork = sender as BackgroundWorker;

            bErrorFlag = false;
            strFileId = String.Empty;

            // アイコンを転送中にする (UIスレッドで)
            BeginInvoke(new MethodInvoker(ChangeIconUpload));

            // Restarts the animation at frame 1 for each new upload.
            m_nPerformanceFrameNo = 1;

            // エラー出力初期化
            cErrorInfo = ErrorInfo.Create();
            // Failure to create the collector is thrown as 1002 before any upload starts, so no
            // path has been sent yet.
            if (null == cErrorInfo)
            {
                nErrorCode = 1002;
                BaseLog.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::bwUpload_DoWork", 454, BaseError.GetErrorMessage(1002));
                throw new System.Exception(nErrorCode.ToString());
            }

            // 中断チェック
            if (bwWork.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;
                return;
            }

            // セッション復元
            nErrorCode = SessionKeeper.Recover();
            // A nonzero code from Recover is thrown unchanged. If it is 1802, the completion
            // handler resets the user state instead of showing a message.
            if (nErrorCode != 0)
            {
                throw new System.Exception(nErrorCode.ToString());
            }

            TagDataList cTagList = TagDataList.Create();
            if (null == cTagList)
            {
                nErrorCode = 1002;
                BaseLog.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::bwUpload_DoWork", 477, BaseError.GetErrorMessage(1002));
                throw new System.Exception(nErrorCode.ToString());
            }
            // With no tag text, cTagList stays empty but is still passed to every Api.Upload call.
            if (!String.IsNullOrEmpty(m_strTag))
            {
                // Tags are comma separated. Empty entries are dropped here, and entries made only
                // of blanks are dropped below. A kept entry is stored untrimmed: "a, b" gives "a"
                // and " b".
                String[] aryTag = m_strTag.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                for (Int32 nIndex = 0; nIndex < aryTag.Length; nIndex++)
                {
                    TagData cTag = TagData.Create();
                    if (null == cTag)
                    {
                        nErrorCode = 1002;
                        BaseLog.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::bwUpload_DoWork", 492, BaseError.GetErrorMessage(1002));
                        throw new System.Exception(nErrorCode.ToString());
                    }
                    if (aryTag[nIndex].Trim().Length != 0)
                    {
                        cTag.TagName = aryTag[nIndex];
                        // Every tag built here has a null UseTime. Only the name comes from the
                        // input.
                        cTag.UseTime = null;

                        cTagList.Add(cTag);
                    }
                }
            }

            // Cancellation is checked before each path, so a cancel request takes effect between
            // paths and the rest are skipped.
            for (Int32 nIndex = 0; nIndex < m_aryPath.Length; nIndex++)
            {
                // 中断チェック
                if (bwWork.CancellationPending || VELRINIXGlobal.ExitDoing)
                {
                    e.Cancel = true;
                    return;
                }
                // The same strFileId, bErrorFlag and cErrorInfo are passed by ref or by reference
                // to every call, so the flag is read only once, after the loop.
                nErrorCode = Api.Upload(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, 
                    VELRINIXGlobal.WidgetSettings.ToFolderId, m_aryPath[nIndex], cTagList, ref strFileId, ref bErrorFlag, cErrorInfo, bwWork);
                // 1803 from Api.Upload is treated as a cancellation, the same as a pending cancel,
                // so no error is shown.
                if (nErrorCode == 1803)
                {
                    e.Cancel = true;
                    return;
                }
                else if (nErrorCode != 0)
                {
                    // Any other nonzero code writes the collected error log and stops, so the
                    // paths after this one are not uploaded.
                    cErrorInfo.WriteErrorLog();
                    throw new System.Exception(nErrorCode.ToString());
                }
            }

            // Api.Upload can return 0 and still record a failure through bErrorFlag. Those
            // recorded failures are reported once, as 8030, after every path has been tried.
            if (bErrorFlag)     // エラーを保持していたら
            {
                cErrorInfo.WriteErrorLog();
                nErrorCode = 8030;
                throw new System.Exception(nErrorCode.ToString());
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends in any way. A cancelled run has no Error, so it
        /// shows nothing and only restores the icon and flag.
        /// </summary>
        private void bwUpload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Int32 nErrorCode = 0;

            if (e.Error != null)
            {
                String strErrorMessage = e.Error.Message;

                // DoWork reports failures by throwing an exception whose message is the numeric
                // error code. A message that does not parse as a number came from some other
                // exception, so it is logged and shown as 9005.
                if (!Int32.TryParse(strErrorMessage, out nErrorCode))
                {
                    // This handles exceptions that DoWork did not throw itself, for example one
                    // from inside a library call. Their text is logged before the generic code
                    // 9005 is shown.
                    BaseLog.WriteErrorLog("VELRINIXWidgetForm.cpp", "VELRINIX::VELRINIXWidgetForm::bwUpload_RunWorkerCompleted", 582, strErrorMessage);
                    nErrorCode = 9005;
                    VELRINIXCommon.DisplayError(nErrorCode);
                }
                else if (nErrorCode == 1802)
                {
                    // ユーザー状態を初期化
                    SessionKeeper.InitializeUserState();
                }
                else
                {
                    VELRINIXCommon.DisplayError(nErrorCode);
                }
            }           

            // アイコンを通常に戻す
            ChangeIconNormal();
            // The flag is cleared only here, after the worker has finished, so IsUploading stays
            // true until the completion handler has run. The menu handlers' DoEvents loops wait on
            // this.
            m_bUploadFlag = false;
        }

        /// <summary>
        /// Moves one frame per tick and wraps from 30 back to 1. The timer stops only when the
        /// upload flag is clear and the frame just shown is the last one. If an upload ends on
        /// frame 12, frames 13 to 30 still play, which is 18 ticks or about 1.8 s at 100 ms, before
        /// the normal image returns.
        /// </summary>
        private void tmrPerformance_Tick(object sender, EventArgs e)
        {
            // When the theme is not 1, 2 or 3, nFrameCount stays 0. The counter then resets to 1
            // on every tick, and DispWidgetUploadImage gets a null name, so the widget is hidden.
            Int32 nFrameCount = 0;

            if ('1' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                nFrameCount = 30;
            }
            else if ('2' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                nFrameCount = 30;
            }
            else if ('3' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                nFrameCount = 30;
            }

            // フレーム番号を加算
            if (1 <= m_nPerformanceFrameNo && m_nPerformanceFrameNo < nFrameCount)
            {
                // For example, frame 29 becomes 30. Frame 30 fails the test above and wraps to 1
                // in the else branch.
                m_nPerformanceFrameNo += 1;
            }
            else
            {
                m_nPerformanceFrameNo = 1;
            }

            // 画像表示
            DispWidgetUploadImage(m_nPerformanceFrameNo);

            // 最終フレーム
            if (false == m_bUploadFlag && nFrameCount == m_nPerformanceFrameNo)
            {
                // アニメーションタイマー
                if (tmrPerformance != null && tmrPerformance.Enabled)
                {
                    tmrPerformance.Enabled = false;
                }

                // 通常に戻しておく
                DispWidgetNormalImage();
            }
        }

        /// <summary>
        /// The widget takes the settings form's last position, so it reappears where the user moved
        /// that form. ParentClose decides between closing with the form id the settings form chose
        /// and showing the widget again.
        /// </summary>
        private void WidgetSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // フォーム位置
            Location = m_frmWidgetSettings.Location;

            // アプリケーション終了
            if (m_frmWidgetSettings.ParentClose)
            {
                CloseSelf(true, m_frmWidgetSettings.OpenFormId);
            }
            else
            {
                // フォーム表示
                ShowSelf();
            }

            // 解放
            if (m_frmWidgetSettings != null)
            {
                m_frmWidgetSettings.Dispose();
                m_frmWidgetSettings = null;
            }
        }

        /// <summary>
        /// The widget first goes back to the position saved before the input form opened. On a
        /// normal close, the upload choice and the tag text must be read before Dispose. A
        /// ParentClose close starts no upload and leaves m_strTag as it was.
        /// </summary>
        private void UploadInputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Boolean bUploadExec;

            // フォーム位置
            Location = m_ptBackLocation;

            // アプリケーション終了
            if (m_frmUploadInput.ParentClose)
            {
                // 解放
                if (m_frmUploadInput != null)
                {
                    m_frmUploadInput.Dispose();
                    m_frmUploadInput = null;
                }

                // フォーム表示
                ShowSelf();
            }
            else
            {
                // フォーム表示
                ShowSelf();

                // 転送実行有無取得
                bUploadExec = m_frmUploadInput.GetUploadExec();
                // The tag text may be null or empty. DoWork then builds an empty tag list.
                m_strTag = m_frmUploadInput.GetTag();

                // 解放
                if (m_frmUploadInput != null)
                {
                    m_frmUploadInput.Dispose();
                    m_frmUploadInput = null;
                }

                // 転送実行なら
                if (bUploadExec)
                {
                    // 非同期転送開始
                    AsyncUpload();
                }
            }
        }
#endregion

#region private
        /// <summary>
        /// Creates the settings form only when none exists. Unlike OpenUploadInputForm, it does
        /// nothing when one is already open.
        /// </summary>
        private void OpenWidgetSettingsForm()
        {
            // ウィジェット設定画面
            if (null == m_frmWidgetSettings)
            {
                m_frmWidgetSettings = new VELRINIXWidgetSettingsForm();
                m_frmWidgetSettings.FormClosed += new FormClosedEventHandler(WidgetSettingsForm_FormClosed);
                m_frmWidgetSettings.Location2 = Location;
                m_frmWidgetSettings.ShowSelf();
            }
        }

        /// <summary>
        /// The position is saved even when an existing input form is only activated, so a later
        /// close always returns the widget here.
        /// </summary>
        private void OpenUploadInputForm()
        {
            // フォーム位置
            m_ptBackLocation = Location;

            // アップロード情報入力画面
            if (null == m_frmUploadInput)
            {
                m_frmUploadInput = new VELRINIXUploadInputForm();
                m_frmUploadInput.FormClosed += new FormClosedEventHandler(UploadInputForm_FormClosed);
                m_frmUploadInput.Location2 = Location;
                m_frmUploadInput.ShowSelf();
            }
            else
            {
                m_frmUploadInput.ActivateSelf();
            }
        }

        /// <summary>
        /// The flag is set before RunWorkerAsync, so IsUploading is true at once and further drops
        /// are ignored. At 100 ms per frame, a 30-frame cycle takes about 3 s.
        /// </summary>
        private void AsyncUpload()
        {
            // A second request made while the worker is busy is ignored.
            if (false == bwUpload.IsBusy)
            {
                // 転送中フラグ
                m_bUploadFlag = true;

                // アニメーションタイマー
                tmrPerformance.Interval = 100;
                tmrPerformance.Enabled = true;

                // 非同期転送開始
                bwUpload.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Loads the named bitmap from the assembly's embedded resources and resizes the form to
        /// it. It then copies the bitmap into a new bitmap and hands that to SetLayeredWindow. A
        /// null or empty name hides the form instead.
        /// </summary>
        private void DispWidgetImage(String strImageName)
        {
            // 画像名が設定に入っていなければ、画像消す
            if (!String.IsNullOrEmpty(strImageName))
            {
                // The name must match a manifest resource name exactly. The form is resized to the
                // bitmap each time it is drawn.
                using (System.IO.Stream srcStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(strImageName))
                using (Bitmap srcBmp = new Bitmap(srcStream))
                {
                    // These override the 128 by 128 client size set in InitializeComponent, so the
                    // widget always matches the current frame.
                    this.Width = srcBmp.Width;
                    this.Height = srcBmp.Height;

                    // 色深度を32bit（ARGB各8bit）にして合成する
                    // destBmp is handed on to SetLayeredWindow, which keeps it and releases it when replaced.
                    Bitmap destBmp = new Bitmap(this.Width, this.Height);
                    // The default Bitmap constructor gives 32-bit ARGB pixels, so drawing the
                    // source at the origin keeps its alpha for the layered window.
                    using (Graphics g = Graphics.FromImage(destBmp))
                    {
                        g.DrawImage(srcBmp, new Point(0, 0));

                        // ウィンドウに表示する
                        SetLayeredWindow(destBmp);
                    }
                }

                // 表示する
                Visible = true;
            }
            else
            {
                // No theme matched, so there is no image and the widget is hidden.
                Visible = false;
            }
        }

        /// <summary>
        /// Theme '1', '2' or '3' picks a still image. Any other value leaves the name null, so
        /// DispWidgetImage hides the widget.
        /// </summary>
        private void DispWidgetNormalImage()
        {
            String strImageName = null;

            if ('1' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme1.png";
            }
            else if ('2' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme2.png";
            }
            else if ('3' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme3.png";
            }

            DispWidgetImage(strImageName);
        }

        /// <summary>
        /// Same theme choice as DispWidgetNormalImage, but picks the drag-over image.
        /// </summary>
        private void DispWidgetOverImage()
        {
            String strImageName = null;

            if ('1' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme1Over.png";
            }
            else if ('2' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme2Over.png";
            }
            else if ('3' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme3Over.png";
            }

            DispWidgetImage(strImageName);
        }

        /// <summary>
        /// Builds the frame name from the theme and the frame number. Frame 7 of theme 2 gives
        /// "imgWidgetTheme2Upload7.png".
        /// </summary>
        private void DispWidgetUploadImage(Int32 nNo)
        {
            String strImageName = null;

            // 画像データ取得
            if ('1' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                // Frame names run from ...Upload1.png to ...Upload30.png, matching the range kept
                // by tmrPerformance_Tick.
                strImageName = "imgWidgetTheme1Upload" + nNo + ".png";
            }
            else if ('2' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme2Upload" + nNo + ".png";
            }
            else if ('3' == VELRINIXGlobal.WidgetSettings.WidgetTheme)
            {
                strImageName = "imgWidgetTheme3Upload" + nNo + ".png";
            }

            // アイコンセット
            DispWidgetImage(strImageName);
        }

        /// <summary>
        /// Called from Dispose(true). Child forms are disposed and set to null. components owns the
        /// context menu and the timer created with it.
        /// </summary>
        private void ReleaseResources()
        {
            m_aryPath = null;
            m_strTag = null;

            if (m_frmWidgetSettings != null)
            {
                m_frmWidgetSettings.Dispose();
                m_frmWidgetSettings = null;
            }

            if (m_frmUploadInput != null)
            {
                m_frmUploadInput.Dispose();
                m_frmUploadInput = null;
            }

            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Builds the context menu, worker and timer and wires every event handler used in this
        /// class. The menu becomes the form's ContextMenuStrip, so a right click anywhere on the
        /// widget opens it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXWidgetForm));
            this.cmsFormMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConnectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWidget = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.bwUpload = new System.ComponentModel.BackgroundWorker();
            this.tmrPerformance = new System.Windows.Forms.Timer(this.components);
            this.cmsFormMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsFormMenu
            // 
            this.cmsFormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSettings,
            this.tsmConnectSettings,
            this.tsmWeb,
            this.tsmVersion,
            this.tsmWidget,
            this.tsmExit});
            this.cmsFormMenu.Name = "contextMenuStrip1";
            this.cmsFormMenu.Size = new System.Drawing.Size(221, 136);
            // 
            // tsmSettings
            // 
            this.tsmSettings.Name = "tsmSettings";
            this.tsmSettings.Size = new System.Drawing.Size(220, 22);
            this.tsmSettings.Text = "アプリを表示する";
            this.tsmSettings.Click += new System.EventHandler(this.tsmSettings_Click);
            // 
            // tsmConnectSettings
            // 
            this.tsmConnectSettings.Name = "tsmConnectSettings";
            this.tsmConnectSettings.Size = new System.Drawing.Size(220, 22);
            this.tsmConnectSettings.Text = "接続設定を表示する";
            this.tsmConnectSettings.Click += new System.EventHandler(this.tsmConnectSettings_Click);
            // 
            // tsmWeb
            // 
            this.tsmWeb.Name = "tsmWeb";
            this.tsmWeb.Size = new System.Drawing.Size(220, 22);
            this.tsmWeb.Text = "Webページを開く";
            this.tsmWeb.Click += new System.EventHandler(this.tsmWeb_Click);
            // 
            // tsmVersion
            // 
            this.tsmVersion.Name = "tsmVersion";
            this.tsmVersion.Size = new System.Drawing.Size(220, 22);
            this.tsmVersion.Text = "バージョン";
            // 
            // tsmWidget
            // 
            this.tsmWidget.Name = "tsmWidget";
            this.tsmWidget.Size = new System.Drawing.Size(220, 22);
            this.tsmWidget.Text = "簡単アップローダーを隠す";
            this.tsmWidget.Click += new System.EventHandler(this.tsmWidget_Click);
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            this.tsmExit.Size = new System.Drawing.Size(220, 22);
            this.tsmExit.Text = "終了する";
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // bwUpload
            // 
            this.bwUpload.WorkerReportsProgress = true;
            this.bwUpload.WorkerSupportsCancellation = true;
            this.bwUpload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwUpload_DoWork);
            this.bwUpload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwUpload_RunWorkerCompleted);
            // 
            // tmrPerformance
            // 
            this.tmrPerformance.Tick += new System.EventHandler(this.tmrPerformance_Tick);
            // 
            // VELRINIXWidgetForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(128, 128);
            this.ContextMenuStrip = this.cmsFormMenu;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = resources.GetObject("$this.Icon") as System.Drawing.Icon;
            this.Name = "VELRINIXWidgetForm";
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXWidgetForm_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXWidgetForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.VELRINIXWidgetForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.VELRINIXWidgetForm_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.VELRINIXWidgetForm_DragOver);
            this.DragLeave += new System.EventHandler(this.VELRINIXWidgetForm_DragLeave);
            this.cmsFormMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
#endregion
#region public
        /// <summary>
        /// Returns the flag, not bwUpload.IsBusy. The flag stays true until the completion handler
        /// has run, which ends a little after the worker stops being busy.
        /// </summary>
        public Boolean IsUploading()
        {
            return m_bUploadFlag;
        }

        /// <summary>
        /// Returns true only when a running worker was asked to stop. It does not wait, so callers
        /// loop on IsUploading to learn when the upload has finished.
        /// </summary>
        public Boolean CancelUploading()
        {
            if (null == bwUpload)
            {
                return false;
            }

            if (false == bwUpload.IsBusy)
            {
                return false;
            }

            // 中断する
            bwUpload.CancelAsync();

            return true;
        }

        /// <summary>
        /// Fields are set after InitializeComponent. The frame number starts at 0 and is first set
        /// to 1 by DoWork.
        /// </summary>
        public VELRINIXWidgetForm()
        {
            Boolean bSucceeded = false;

            try
            {
                InitializeComponent();

                m_aryPath = null;
                m_strTag = null;
                m_frmWidgetSettings = null;
                m_frmUploadInput = null;
                m_bDragOverFlag = false;
                m_bUploadFlag = false;
                m_nPerformanceFrameNo = 0;
                m_bFormMoved = true;
                m_bHideControlBox = true;

                bSucceeded = true;
            }
            finally
            {
                // If InitializeComponent throws, the partly built components are disposed here
                // before the exception leaves the constructor.
                if (!bSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// With disposing true, the base dispose runs in finally, so it still happens if
        /// ReleaseResources throws. The finalizer path skips managed cleanup and only calls the
        /// base with false.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        protected override CreateParams CreateParams 
        {
            // レイヤードウィンドウの効果を得る
            get
            {

                // The base parameters come first, so the styles Windows Forms sets are kept and
                // only the flags below are changed.
                CreateParams cp = base.CreateParams;
                // WS_EX_LAYERED has to be present when the window is created. Without it, the
                // layered bitmap update has no window to draw to.
                cp.ExStyle |= 0x00080000;   // WS_EX_LAYERED

                // With the border style None from InitializeComponent, this branch does not run.
                // It strips the frame styles only if a border style has been set.
                if (FormBorderStyle.None != FormBorderStyle)
                {
                    cp.Style &= ~0x00800000;    // WS_BORDER

                    cp.Style &= ~0x00400000;    // WS_DLGFRAME

                    cp.Style &= ~0x00040000;    // WS_THICKFRAME
                }

                // Returns the extended styles with WS_EX_LAYERED set, so the per-pixel alpha image
                // handed to SetLayeredWindow is what the desktop shows. Frame styles are stripped
                // only when a border style is in use.
                return cp;
            }
        }
        #endregion
    }
}
