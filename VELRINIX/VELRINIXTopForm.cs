/*
 * Shows the signed-in user's main menu and acts as the hub for the backup, restore, widget,
 * notice, About and connection screens. Each button or link calls an Open method, which creates
 * its sub-form only when that field is null, hooks the form's FormClosed handler, passes over the
 * menu's position and shows it; the menu then hides. When a sub-form closes, its handler copies
 * the sub-form's position back and then reads its ParentClose and OpenFormId. From these it either
 * closes the menu, opens the next sub-form, or shows the menu again; it then disposes the sub-form
 * and clears the field. Logout asks the user to confirm, stops the backup timer and cancels
 * backups and restores. It then hands the wait and the logout API call to the bwLogout worker,
 * whose completion handler closes the menu with FormId.SessionMgmtError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bratadex;
using Bratadex.Utils;
using VELRINIX;


namespace VELRINIX
{
	public partial class VELRINIXTopForm : VELRINIXExForm
	{
        #region 非公開フィールド
        /// <summary>
        /// バックアップ設定フォーム
        /// </summary>
        private VELRINIXBackupSettingsForm m_frmBackupSettings;
        
        /// <summary>
        /// バックアップ状況フォーム
        /// </summary>
        private VELRINIXBackupStateForm m_frmBackupState;

        /// <summary>
        /// リストア設定フォーム
        /// </summary>
        private VELRINIXRestoreSettingsForm m_frmRestoreSettings;
        
        /// <summary>
        /// リストア状況フォーム
        /// </summary>
        private VELRINIXRestoreStateForm m_frmRestoreState;
        
        /// <summary>
        /// ウィジェット設定フォーム
        /// </summary>
        private VELRINIXWidgetSettingsForm m_frmWidgetSettings;
        
        /// <summary>
        /// 通知設定フォーム
        /// </summary>
        private VELRINIXNoticeSettingsForm m_frmNoticeSettings;
        
        /// <summary>
        /// アバウトフォーム
        /// </summary>
        private VELRINIXAboutForm m_frmAbout;
        
        /// <summary>
        /// 接続設定フォーム
        /// </summary>
        private VELRINIXConnectionSettingsForm m_frmConnectionSettings;
        #endregion

        #region ユーザーイベント処理
        /// <summary>
        /// The label reads nickname, "さん(", login id, ")". For example, nickname "nick" and login
        /// id "id01" give "nickさん(id01)", which replaces the designer's placeholder text.
        /// </summary>
        private void VELRINIXTopForm_Load(object sender, EventArgs e)
        {
            // LoginData is read here without a null check, so it must be set before the form
            // loads. It is cleared again only by the logout worker.
            lblNickname.Text = VELRINIXGlobal.LoginData.Nickname + "さん(" + VELRINIXGlobal.LoginData.LoginId + ")";
        }

        /// <summary>
        /// Runs after the menu has closed, whatever the cause: CloseSelf from a sub-form handler,
        /// the logout completion, or the window being closed directly.
        /// </summary>
        private void VELRINIXTopForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Only asks the worker to stop. The worker checks the request only before it
                // begins waiting, so a logout already under way still finishes.
                if (null != bwLogout)
                {
                    if (bwLogout.IsBusy)
                    {
                        // This call does not throw because InitializeComponent sets
                        // WorkerSupportsCancellation to true. Without that setting, CancelAsync
                        // would raise InvalidOperationException.
                        bwLogout.CancelAsync();
                    }
                }
                //ウィジェット開いてる場合にフォーム不活性の場合は、フォームが表示されたらウィジェットを開くようにフラグ立てる
                if(VELRINIXGlobal.WidgetSettings != null)
                {
                    // The widget-open request is stored in m_nOpenFormId when no other screen (such
                    // as the logout's SessionMgmtError) was requested, so the widget opens again.
                    if(VELRINIXGlobal.WidgetSettings.WidgetVisible == true && 0 == m_nOpenFormId)
                    {
                        m_nOpenFormId = FormId.WidgetOpen;
                    }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// The sub-form is shown first, then the menu is hidden, so some window is always on
        /// screen. The close handler of the sub-form brings the menu back.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            OpenBackupSettingsForm();
            HideSelf();
        }

        /// <summary>
        /// Follows the same open-then-hide order as the backup button. The Widget close handler
        /// never chains to another form; it either exits or shows the menu again.
        /// </summary>
        private void btnWidget_Click(object sender, EventArgs e)
        {
            // If the widget settings form is already open, OpenWidgetSettingsForm returns without
            // showing anything, but HideSelf on the next line still hides the menu.
            OpenWidgetSettingsForm();
            HideSelf();
        }

        /// <summary>
        /// The notice settings form's close handler ignores OpenFormId, so closing it either ends
        /// the application or brings this menu back.
        /// </summary>
        private void btnIndicator_Click(object sender, EventArgs e)
        {
            OpenNoticeSettingsForm();
            HideSelf();
        }

        /// <summary>
        /// About is one of the two sub-forms whose close can take the menu to another screen
        /// without ending the application. See AboutForm_Closed.
        /// </summary>
        private void lnkAbout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenAboutForm();
            HideSelf();
        }

        /// <summary>
        /// Connection Settings shares the About form's close rules: with ParentClose set, a
        /// non-NONE OpenFormId closes the menu toward that screen instead of exiting.
        /// </summary>
        private void lnkConnectionSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenConnectionSettingsForm();
            HideSelf();
        }

        private void lnkLogout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The checks run in order: running backup, then running restore, then neither. Only
            // one prompt is shown. When a backup is running, the backup warning is shown even if a
            // restore is also running. Both warnings default to the second button, so pressing
            // Enter does not log out.
            if ((null != VELRINIXGlobal.BackupManagement) && (VELRINIXGlobal.BackupManagement.CheckBackupExec()))
            {
                // DisplayWarningConfirm returns false when the user declines. The handler then
                // returns before the processing screen is shown, so the menu stays usable and
                // nothing is cancelled.
                if (!VELRINIXCommon.DisplayWarningConfirm(
                    BaseError.GetErrorMessage((int)VELRINIXErrorCodes.W_VELRINIX_9008_BEFORE_LOGOUT),
                    MessageBoxDefaultButton.Button2))
                {
                    // An early return here means no timer change, no cancel and no worker start.
                    // The running backup continues untouched.
                    return;
                }
            }
            else if ((null != VELRINIXGlobal.RestoreManagement) && (VELRINIXGlobal.RestoreManagement.CheckRestoreExec()))
            {
                // This branch is reached only when no backup is running, or when BackupManagement
                // is null, and a restore is running.
                if (!VELRINIXCommon.DisplayWarningConfirm(
                    BaseError.GetErrorMessage((int)VELRINIXErrorCodes.W_VELRINIX_9009_BEFORE_LOGOUT),
                    MessageBoxDefaultButton.Button2))
                {
                    return;
                }
            }
            else
            {
                // The plain confirmation passes no default-button argument, unlike the two
                // warnings above.
                if (!VELRINIXCommon.DisplayConfirm("ログアウトしますか？"))
                {
                    return;
                }
            }
            
            // 画面中央に処理中ウインドウを表示して、
            // 他画面は非活性化して、操作できなくする。
            DispProcessingScreen("ログアウト中", false);

            try
            {
                // The backup timer is stopped before the cancel. Otherwise a scheduled backup
                // could start again while the worker waits for backups to end.
                if ((null != VELRINIXGlobal.AppContext.BackupTimer)
                    && (VELRINIXGlobal.AppContext.BackupTimer.Enabled))
                {
                    // The timer is disabled only if it exists and is currently enabled. A null
                    // timer is skipped.
                    VELRINIXGlobal.AppContext.BackupTimer.Enabled = false;
                }

                if (VELRINIXGlobal.BackupManagement != null)
                {
                    // CancelBackupAll only starts the cancel on the UI thread. Whether it has
                    // finished is found out by the polling loop in bwLogout_DoWork through
                    // CheckBackupExec.
                    VELRINIXGlobal.BackupManagement.CancelBackupAll();
                }

                if (VELRINIXGlobal.RestoreManagement != null)
                {
                    // The restore cancel is requested right after the backup cancel, so both can
                    // wind down while the worker waits on the backup first.
                    VELRINIXGlobal.RestoreManagement.CancelRestoreAll();
                }

                // Returns at once. The actual sign-out and closing the form happen in
                // bwLogout_DoWork and bwLogout_RunWorkerCompleted.
                AsyncLogout();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread, not the UI thread. It checks cancellation only
        /// once, at the start. After that it always runs to the end: it waits for the cancels,
        /// calls the logout API and clears the login data. A CancelAsync issued from FormClosed
        /// during the waits does not stop it.
        /// </summary>
        private void bwLogout_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sender is bwLogout, the only worker wired to this handler in
            // InitializeComponent.
            BackgroundWorker worker = sender as BackgroundWorker;

            // Both conditions are read once, here. If either is set, e.Cancel is set, and
            // RunWorkerCompleted then leaves the form open and calls no logout API.
            if (!worker.CancellationPending && !VELRINIXGlobal.ExitDoing)
            {
                // バックアップ　キャンセル完了まで待つ
                int i = 0;

                // Waits at most 10 polls of 1000 ms, about 10 seconds, for the backup cancel
                // requested on the UI thread to finish. A null BackupManagement also counts as
                // still running, so when it is null the loop always uses the full 10 seconds.
                // After the limit, logout goes ahead even if the backup has not stopped.
                while (VELRINIXGlobal.BackupManagement == null || VELRINIXGlobal.BackupManagement.CheckBackupExec() == true)
                {
                    // Blocks only the worker thread, so the UI thread, which is showing the
                    // processing window, keeps pumping messages during the wait.
                    Module1.Sleep(1000);
                    i++;
                    // Example: if CheckBackupExec returns true three times and then false, the
                    // loop sleeps three times and i ends at 3. If it never returns false, the
                    // tenth sleep makes i 10 and the break ends the loop.
                    if (i >= 10)
                    {
                        break;
                    }
                }
                // リストア　キャンセル完了まで待つ
                int j = 0;

                // Waits for the restore the same way, for another 10 seconds at most. The two
                // waits run one after the other, so the worker can block for about 20 seconds
                // before the logout API is called.
                while (VELRINIXGlobal.RestoreManagement == null || VELRINIXGlobal.RestoreManagement.CheckRestoreExec() == true)
                {
                    // The restore loop starts only after the backup loop has ended, whether by
                    // completion or by its limit.
                    Module1.Sleep(1000);
                    j++;
                    // Uses its own counter j, so time spent in the backup wait does not shorten
                    // the restore wait.
                    if (j >= 10)
                    {
                        break;
                    }
                }
                // ログアウトAPI呼び出し
                Api.Logout(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId);
                // LoginDataの情報をクリア
                if (VELRINIXGlobal.LoginData != null)
                {
                    // This is reached only if Api.Logout returns normally. If Api.Logout throws,
                    // LoginData is left as it was and the exception reaches RunWorkerCompleted as
                    // e.Error.
                    VELRINIXGlobal.LoginData.Clear();
                }
            }
            else
            {
                // Setting e.Cancel here is what makes e.Cancelled true in
                // bwLogout_RunWorkerCompleted.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raised on the thread that called RunWorkerAsync, the UI thread in AsyncLogout, so it may
        /// touch the form and call CloseSelf directly.
        /// </summary>
        private void bwLogout_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // An exception from DoWork arrives here as e.Error. Its Message is taken as a
                // numeric error code. If the message is not numeric, Convert.ToInt32 throws a
                // FormatException inside this handler.
                if (null != e.Error)
                {
                    // Example: if DoWork threw an exception whose Message is "1234", this shows
                    // the error for code 1234.
                    VELRINIXCommon.DisplayError(System.Convert.ToInt32(e.Error.Message));

                    // After an error the menu stays open and is not closed toward the session
                    // screen.
                    return;
                }

                // Set only when DoWork saw a pending cancel or ExitDoing at the start. In that
                // case the form stays open and nothing is signed out.
                if (e.Cancelled)
                {
                    // キャンセルされた
                    // 何もしない
                    return;
                }

                // 自フォームクローズ
                CloseSelf(false, FormId.SessionMgmtError);
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// バックアップ設定フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackupSettingsForm_Closed(object sender, FormClosedEventArgs e)
        {
            // The position is copied first because every Open method below passes this.Location to
            // the next form, so a chained form appears where the closed one was.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmBackupSettings.Location;
                
                // ParentClose wins over OpenFormId. The application exits even if the closing form
                // also asked for another screen.
                if (m_frmBackupSettings.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true);
                }
                else if (FormId.NONE != m_frmBackupSettings.OpenFormId)
                {
                    // Lets one sub-form chain to another without showing the menu in between. An
                    // OpenFormId with no branch below leaves the menu hidden and opens nothing.
                    if (FormId.BackupSetting == m_frmBackupSettings.OpenFormId)
                    {
                        // The four Open calls here run before the finally block disposes the
                        // closing form, so the closing form is still assigned while the next form
                        // is created.
                        OpenBackupSettingsForm();
                    }
                    else if (FormId.BackupState == m_frmBackupSettings.OpenFormId)
                    {
                        // Opening the backup state screen from the settings screen happens without
                        // the menu ever becoming visible, because HideSelf already ran when
                        // settings opened.
                        OpenBackupStateForm();
                    }
                    else if (FormId.RestoreSetting == m_frmBackupSettings.OpenFormId)
                    {
                        OpenRestoreSettingsForm();
                    }
                    else if (FormId.RestoreState == m_frmBackupSettings.OpenFormId)
                    {
                        OpenRestoreStateForm();
                    }
                    else if (FormId.Widget == m_frmBackupSettings.OpenFormId)
                    {
                        // Widget is handled here by only showing the menu again.
                        ShowSelf();
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmBackupSettings != null)
                {
                    // Disposal sits in finally, so the form is released and the field cleared even
                    // if CloseSelf or an Open call throws. The next Open call then creates a fresh
                    // instance.
                    m_frmBackupSettings.Dispose();
                    m_frmBackupSettings = null;
                }
            }
        }
        
        /// <summary>
        /// バックアップ状況フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackupStateForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Follows the same order as BackupSettingsForm_Closed: take the position, check
            // ParentClose, then OpenFormId, then show the menu; disposal comes last.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmBackupState.Location;

                // ParentClose is read before OpenFormId, so a request to exit wins over a request
                // for another screen.
                if (m_frmBackupState.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true);
                }
                else if (FormId.NONE != m_frmBackupState.OpenFormId)
                {
                    if (FormId.BackupSetting == m_frmBackupState.OpenFormId)
                    {
                        OpenBackupSettingsForm();
                    }
                    else if (FormId.BackupState == m_frmBackupState.OpenFormId)
                    {
                        OpenBackupStateForm();
                    }
                    else if (FormId.RestoreSetting == m_frmBackupState.OpenFormId)
                    {
                        OpenRestoreSettingsForm();
                    }
                    else if (FormId.RestoreState == m_frmBackupState.OpenFormId)
                    {
                        OpenRestoreStateForm();
                    }
                    else if (FormId.Widget == m_frmBackupState.OpenFormId)
                    {
                        // A Widget request brings back the menu instead of opening the widget
                        // settings form.
                        ShowSelf();
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmBackupState != null)
                {
                    // Clearing the field is what lets OpenBackupStateForm create the form again on
                    // a later click.
                    m_frmBackupState.Dispose();
                    m_frmBackupState = null;
                }
            }
        }
        
        /// <summary>
        /// リストア設定フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RestoreSettingsForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Same branching as the backup handlers; the restore settings form can chain to any of
            // the four backup and restore screens.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmRestoreSettings.Location;

                // Exit takes priority here too; CloseSelf(true) is called without a screen id.
                if (m_frmRestoreSettings.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true);
                }
                else if (FormId.NONE != m_frmRestoreSettings.OpenFormId)
                {
                    if (FormId.BackupSetting == m_frmRestoreSettings.OpenFormId)
                    {
                        OpenBackupSettingsForm();
                    }
                    else if (FormId.BackupState == m_frmRestoreSettings.OpenFormId)
                    {
                        OpenBackupStateForm();
                    }
                    else if (FormId.RestoreSetting == m_frmRestoreSettings.OpenFormId)
                    {
                        // OpenRestoreSettingsForm creates a form only while m_frmRestoreSettings
                        // is null.
                        OpenRestoreSettingsForm();
                    }
                    else if (FormId.RestoreState == m_frmRestoreSettings.OpenFormId)
                    {
                        OpenRestoreStateForm();
                    }
                    else if (FormId.Widget == m_frmRestoreSettings.OpenFormId)
                    {
                        ShowSelf();
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmRestoreSettings != null)
                {
                    // Released in finally after any chained form has been opened from this
                    // handler.
                    m_frmRestoreSettings.Dispose();
                    m_frmRestoreSettings = null;
                }
            }
        }
        
        /// <summary>
        /// リストア状況フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RestoreStateForm_Closed(object sender, FormClosedEventArgs e)
        {
            // The restore state form offers the same five targets as the other backup and restore
            // handlers.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmRestoreState.Location;

                // When ParentClose is false and OpenFormId is NONE, control reaches the final else
                // and the menu is shown.
                if (m_frmRestoreState.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true);
                }
                else if (FormId.NONE != m_frmRestoreState.OpenFormId)
                {
                    if (FormId.BackupSetting == m_frmRestoreState.OpenFormId)
                    {
                        OpenBackupSettingsForm();
                    }
                    else if (FormId.BackupState == m_frmRestoreState.OpenFormId)
                    {
                        OpenBackupStateForm();
                    }
                    else if (FormId.RestoreSetting == m_frmRestoreState.OpenFormId)
                    {
                        OpenRestoreSettingsForm();
                    }
                    else if (FormId.RestoreState == m_frmRestoreState.OpenFormId)
                    {
                        OpenRestoreStateForm();
                    }
                    else if (FormId.Widget == m_frmRestoreState.OpenFormId)
                    {
                        // As in the other handlers, Widget only shows the menu again.
                        ShowSelf();
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmRestoreState != null)
                {
                    // Released last, after its Location and flags have been read above.
                    m_frmRestoreState.Dispose();
                    m_frmRestoreState = null;
                }
            }
        }
        
        /// <summary>
        /// ウィジェット設定フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WidgetSettingsForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Unlike the backup and restore handlers, this one reads OpenFormId only when
            // ParentClose is set.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmWidgetSettings.Location;

                // The requested screen id goes to CloseSelf together with the exit flag true. When
                // ParentClose is false, any OpenFormId is ignored and the menu is shown.
                if (m_frmWidgetSettings.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true, m_frmWidgetSettings.OpenFormId);
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmWidgetSettings != null)
                {
                    // The field is cleared so a later widget button click builds a new form.
                    m_frmWidgetSettings.Dispose();
                    m_frmWidgetSettings = null;
                }
            }
        }
        
        /// <summary>
        /// タスクエリア通知設定フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NoticeSettingsForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Only ParentClose decides the outcome here; OpenFormId is never read.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmNoticeSettings.Location;

                // True means application exit through CloseSelf(true); false shows the menu again.
                if (m_frmNoticeSettings.ParentClose)
                {
                    // 自フォーム終了処理（アプリケーション終了）
                    CloseSelf(true);
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmNoticeSettings != null)
                {
                    // Freed in finally so an exception from CloseSelf or ShowSelf cannot leave the
                    // field set, which would block OpenNoticeSettingsForm.
                    m_frmNoticeSettings.Dispose();
                    m_frmNoticeSettings = null;
                }
            }
        }
        
        /// <summary>
        /// アバウトフォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutForm_Closed(object sender, FormClosedEventArgs e)
        {
            // The position is taken before ParentClose is checked, so even a menu that is about to
            // close has its Location updated first.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmAbout.Location;

                if (m_frmAbout.ParentClose)
                {
                    // Only About and Connection Settings can close the menu without ending the
                    // application. This happens when they request another screen, for example
                    // after a change that needs the user to sign in again.
                    if (FormId.NONE != m_frmAbout.OpenFormId)
                    {
                        // The exit flag false closes the menu but does not end the application,
                        // and passes the requested screen id on.
                        CloseSelf(false, m_frmAbout.OpenFormId);
                    }
                    else
                    {
                        // 自フォーム終了処理（アプリケーション終了）
                        CloseSelf(true);
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmAbout != null)
                {
                    // Disposed after CloseSelf or ShowSelf, since both branches above still read
                    // m_frmAbout.
                    m_frmAbout.Dispose();
                    m_frmAbout = null;
                }
            }
        }
        
        /// <summary>
        /// 接続設定フォーム終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectionSettingsForm_Closed(object sender, FormClosedEventArgs e)
        {
            // Same three outcomes as AboutForm_Closed: move to another screen, exit, or show the
            // menu.
            try
            {
                // フォーム位置を引き継ぐ
                this.Location = m_frmConnectionSettings.Location;

                // Without ParentClose, this form's OpenFormId is not read and the menu simply
                // returns.
                if (m_frmConnectionSettings.ParentClose)
                {
                    if (FormId.NONE != m_frmConnectionSettings.OpenFormId)
                    {
                        // For example, after a connection change that asks for another screen, the
                        // menu closes without ending the application and CloseSelf receives that
                        // screen's id.
                        CloseSelf(false, m_frmConnectionSettings.OpenFormId);
                    }
                    else
                    {
                        // 自フォーム終了処理（アプリケーション終了）
                        CloseSelf(true);
                    }
                }
                else
                {
                    // 自フォーム活性化
                    ShowSelf();
                }
            }
            finally
            {
                // フォーム解放
                if (m_frmConnectionSettings != null)
                {
                    // Clearing the field allows the link to open a fresh connection settings form
                    // next time.
                    m_frmConnectionSettings.Dispose();
                    m_frmConnectionSettings = null;
                }
            }
        }
        #endregion

		#region 非公開メソッド

        /// <summary>
        /// バックアップ設定フォームを開きます。
        /// </summary>
        private void OpenBackupSettingsForm()
        {
            // At most one instance of each sub-form. If the form is already open, the call does
            // nothing and the form is not brought to the front.
            if (null == m_frmBackupSettings)
            {
                m_frmBackupSettings = new VELRINIXBackupSettingsForm();
                // The handler is attached before the form is shown, so the close is always seen.
                // That handler is what disposes the form and clears the field.
                m_frmBackupSettings.FormClosed += new FormClosedEventHandler(BackupSettingsForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmBackupSettings.Location2 = this.Location;
                // 表示
                m_frmBackupSettings.ShowSelf();
            }
        }

        /// <summary>
        /// バックアップ状況フォームを開きます。
        /// </summary>
        private void OpenBackupStateForm()
        {
            // The single-instance check matters for chaining: when a close handler opens this
            // form, the check stops a second copy if one already exists.
            if (null == m_frmBackupState)
            {
                m_frmBackupState = new VELRINIXBackupStateForm();
                // The close handler is attached before ShowSelf, as in OpenBackupSettingsForm, so
                // closing is never missed.
                m_frmBackupState.FormClosed += new FormClosedEventHandler(BackupStateForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmBackupState.Location2 = this.Location;
                // 表示
                m_frmBackupState.ShowSelf();
            }
        }

        /// <summary>
        /// リストア設定フォームを開きます。
        /// </summary>
        private void OpenRestoreSettingsForm()
        {
            // Same steps as the other Open methods: create, hook the close handler, pass the
            // position, show.
            if (null == m_frmRestoreSettings)
            {
                m_frmRestoreSettings = new VELRINIXRestoreSettingsForm();
                // RestoreSettingsForm_Closed is the handler that disposes this form and clears the
                // field.
                m_frmRestoreSettings.FormClosed += new FormClosedEventHandler(RestoreSettingsForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmRestoreSettings.Location2 = this.Location;
                // 表示
                m_frmRestoreSettings.ShowSelf();
            }
        }

        /// <summary>
        /// リストア状況フォームを開きます。
        /// </summary>
        private void OpenRestoreStateForm()
        {
            // The form can be reached from any of the four backup and restore close handlers as
            // well as directly.
            if (null == m_frmRestoreState)
            {
                m_frmRestoreState = new VELRINIXRestoreStateForm();
                // The handler is attached before the form is shown.
                m_frmRestoreState.FormClosed += new FormClosedEventHandler(RestoreStateForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmRestoreState.Location2 = this.Location;
                // 表示
                m_frmRestoreState.ShowSelf();
            }
        }

        /// <summary>
        /// ウィジェット設定フォームを開きます。
        /// </summary>
        private void OpenWidgetSettingsForm()
        {
            // Reached only from btnWidget_Click; no close handler in this file chains to the
            // widget settings form.
            if (null == m_frmWidgetSettings)
            {
                m_frmWidgetSettings = new VELRINIXWidgetSettingsForm();
                // WidgetSettingsForm_Closed is the one handler that passes OpenFormId to CloseSelf
                // when exiting.
                m_frmWidgetSettings.FormClosed += new FormClosedEventHandler(WidgetSettingsForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmWidgetSettings.Location2 = this.Location;
                // 表示
                m_frmWidgetSettings.ShowSelf();
            }
        }

        /// <summary>
        /// タスクエリア通知設定フォームを開きます。
        /// </summary>
        private void OpenNoticeSettingsForm()
        {
            // Reached only from btnIndicator_Click.
            if (null == m_frmNoticeSettings)
            {
                m_frmNoticeSettings = new VELRINIXNoticeSettingsForm();
                // NoticeSettingsForm_Closed releases the form and clears the field.
                m_frmNoticeSettings.FormClosed += new FormClosedEventHandler(NoticeSettingsForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmNoticeSettings.Location2 = this.Location;
                // 表示
                m_frmNoticeSettings.ShowSelf();
            }
        }

        /// <summary>
        /// アバウトフォームを開きます。
        /// </summary>
        private void OpenAboutForm()
        {
            // Reached only from lnkAbout_LinkClicked.
            if (null == m_frmAbout)
            {
                m_frmAbout = new VELRINIXAboutForm();
                // AboutForm_Closed can close the menu toward another screen instead of exiting.
                m_frmAbout.FormClosed += new FormClosedEventHandler(AboutForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmAbout.Location2 = this.Location;
                // 表示
                m_frmAbout.ShowSelf();
            }
        }

        /// <summary>
        /// 接続設定フォームを開きます。
        /// </summary>
        private void OpenConnectionSettingsForm()
        {
            // Reached only from lnkConnectionSettings_LinkClicked.
            if (null == m_frmConnectionSettings)
            {
                m_frmConnectionSettings = new VELRINIXConnectionSettingsForm();
                // ConnectionSettingsForm_Closed has the same close rules as AboutForm_Closed.
                m_frmConnectionSettings.FormClosed += new FormClosedEventHandler(ConnectionSettingsForm_Closed);
                // フォーム位置を引き継ぐ
                m_frmConnectionSettings.Location2 = this.Location;
                // 表示
                m_frmConnectionSettings.ShowSelf();
            }
        }

        /// <summary>
        /// 非同期ログアウトを実行します。
        /// </summary>
        private void AsyncLogout()
        {
            // A second logout click while the worker is busy is ignored. Calling RunWorkerAsync on
            // a busy worker would throw InvalidOperationException.
            if (!bwLogout.IsBusy)
            {
                // Raises bwLogout_DoWork on a background thread and returns at once to the click
                // handler.
                bwLogout.RunWorkerAsync();
            }
        }

		#endregion

		#region 構築・破棄

		/// <summary>
		///  コンストラクタです。
		/// </summary>
		public VELRINIXTopForm()
		{
			// Set to true only on the last line of the try. If anything above fails, for example a
			// missing image file, the finally block disposes the half-built form before the
			// exception leaves the constructor.
			bool bRet = false;

			// InitializeComponent runs inside the try, so a failure while building controls also
			// leads to the Dispose(true) cleanup.
			try
			{
				// Creates the controls and wires every event handler in this file, including those
				// of bwLogout, before the image assignments below.
				InitializeComponent();

                // The fields already start null. Setting them here makes every Open method begin
                // with no sub-form recorded.
                m_frmBackupSettings = null;
                m_frmBackupState = null;
                m_frmRestoreSettings = null;
                m_frmRestoreState = null;
                m_frmWidgetSettings = null;
                m_frmNoticeSettings = null;
                m_frmAbout = null;
                m_frmConnectionSettings = null;

                // コントロールに背景画像割り当て
                btnBackup.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBackup.png");
                // InitializeComponent sets ImageNormal and ImageHover to null, so these loads must
                // come after it or they would be overwritten.
                btnBackup.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackupOver.png");
                
                // The widget button gets its own normal and hover pair, loaded the same way.
                btnWidget.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonWidget.png");
                btnWidget.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonWidgetOver.png");

                // The indicator button is the last to load; if any load throws, bRet stays false.
                btnIndicator.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonIndicator.png");
                btnIndicator.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonIndicatorOver.png");

				// Reached only after every load has succeeded.
				bRet = true;
			}
			finally
			{
				// True only when an exception is leaving the try, because bRet becomes true on its
				// last line.
				if (false == bRet)
				{
					// Calls the override below, which releases any sub-forms and the base form
					// before the exception propagates.
					Dispose(true);
				}
			}
		}

        /// <summary>
        /// 破棄処理です。
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Sub-forms still open when the menu is disposed are disposed here. Each field is
            // checked for null first, because the close handlers may already have freed and
            // cleared it.
            if (disposing)
            {
                // The base form is disposed in the finally below even if one sub-form's Dispose
                // throws, though any sub-forms after it in this list are then skipped.
                try
                {
                    // Covers a sub-form that is still open, for example when the menu is disposed
                    // while a settings screen is showing.
                    if (m_frmBackupSettings != null)
                    {
                        m_frmBackupSettings.Dispose();
                        m_frmBackupSettings = null;
                    }
                    if (m_frmBackupState != null)
                    {
                        m_frmBackupState.Dispose();
                        m_frmBackupState = null;
                    }
                    if (m_frmRestoreSettings != null)
                    {
                        m_frmRestoreSettings.Dispose();
                        m_frmRestoreSettings = null;
                    }
                    if (m_frmRestoreState != null)
                    {
                        m_frmRestoreState.Dispose();
                        m_frmRestoreState = null;
                    }
                    if (m_frmWidgetSettings != null)
                    {
                        m_frmWidgetSettings.Dispose();
                        m_frmWidgetSettings = null;
                    }
                    if (m_frmNoticeSettings != null)
                    {
                        m_frmNoticeSettings.Dispose();
                        m_frmNoticeSettings = null;
                    }
                    if (m_frmAbout != null)
                    {
                        m_frmAbout.Dispose();
                        m_frmAbout = null;
                    }
                    if (m_frmConnectionSettings != null)
                    {
                        m_frmConnectionSettings.Dispose();
                        m_frmConnectionSettings = null;
                    }

                    // In the shown code components is never assigned by InitializeComponent, so it
                    // stays null and this check skips it.
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // Called from finally, so the base form is always disposed even if a sub-form
                    // throws while being disposed.
                    base.Dispose(disposing);
                }
            }
            else
            {
                // When disposing is false, only the base form is called; the managed sub-form
                // fields are not touched.
                base.Dispose(disposing);
            }
        }
        
        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXTopForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblNickname = new VELRINIX.VELRINIXLabel();
            this.lnkLogout = new System.Windows.Forms.LinkLabel();
            this.bwLogout = new System.ComponentModel.BackgroundWorker();
            this.lnkAbout = new System.Windows.Forms.LinkLabel();
            this.lnkConnectionSettings = new System.Windows.Forms.LinkLabel();
            this.btnWidget = new VELRINIX.VELRINIXImageButton();
            this.btnIndicator = new VELRINIX.VELRINIXImageButton();
            this.btnBackup = new VELRINIX.VELRINIXImageButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 27);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(257, 52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblNickname
            // 
            this.lblNickname.BackColor = System.Drawing.Color.Transparent;
            this.lblNickname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblNickname.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblNickname.Location = new System.Drawing.Point(312, 12);
            this.lblNickname.Name = "lblNickname";
            this.lblNickname.ReadOnly = true;
            this.lblNickname.Size = new System.Drawing.Size(354, 12);
            this.lblNickname.TabIndex = 6;
            this.lblNickname.TabStop = false;
            this.lblNickname.Text = "●●●さん(abcde123)";
            this.lblNickname.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lnkLogout
            // 
            this.lnkLogout.AutoSize = true;
            this.lnkLogout.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lnkLogout.Location = new System.Drawing.Point(617, 27);
            this.lnkLogout.Name = "lnkLogout";
            this.lnkLogout.Size = new System.Drawing.Size(49, 12);
            this.lnkLogout.TabIndex = 6;
            this.lnkLogout.TabStop = true;
            this.lnkLogout.Text = "ログアウト";
            this.lnkLogout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLogout_LinkClicked);
            // 
            // bwLogout
            // 
            this.bwLogout.WorkerReportsProgress = true;
            this.bwLogout.WorkerSupportsCancellation = true;
            this.bwLogout.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLogout_DoWork);
            this.bwLogout.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwLogout_RunWorkerCompleted);
            // 
            // lnkAbout
            // 
            this.lnkAbout.AutoSize = true;
            this.lnkAbout.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lnkAbout.Location = new System.Drawing.Point(496, 326);
            this.lnkAbout.Name = "lnkAbout";
            this.lnkAbout.Size = new System.Drawing.Size(85, 12);
            this.lnkAbout.TabIndex = 4;
            this.lnkAbout.TabStop = true;
            this.lnkAbout.Text = "このアプリについて";
            this.lnkAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAbout_LinkClicked);
            // 
            // lnkConnectionSettings
            // 
            this.lnkConnectionSettings.AutoSize = true;
            this.lnkConnectionSettings.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lnkConnectionSettings.Location = new System.Drawing.Point(613, 326);
            this.lnkConnectionSettings.Name = "lnkConnectionSettings";
            this.lnkConnectionSettings.Size = new System.Drawing.Size(53, 12);
            this.lnkConnectionSettings.TabIndex = 5;
            this.lnkConnectionSettings.TabStop = true;
            this.lnkConnectionSettings.Text = "接続設定";
            this.lnkConnectionSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConnectionSettings_LinkClicked);
            // 
            // btnWidget
            // 
            this.btnWidget.AutoSize = true;
            this.btnWidget.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnWidget.BackColor = System.Drawing.Color.Transparent;
            this.btnWidget.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnWidget.FlatAppearance.BorderSize = 0;
            this.btnWidget.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnWidget.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnWidget.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWidget.Image = ((System.Drawing.Image)(resources.GetObject("btnWidget.Image")));
            this.btnWidget.ImageHover = null;
            this.btnWidget.ImageNormal = null;
            this.btnWidget.Location = new System.Drawing.Point(231, 104);
            this.btnWidget.Name = "btnWidget";
            this.btnWidget.Size = new System.Drawing.Size(216, 186);
            this.btnWidget.TabIndex = 2;
            this.btnWidget.UseVisualStyleBackColor = false;
            this.btnWidget.Click += new System.EventHandler(this.btnWidget_Click);
            // 
            // btnIndicator
            // 
            this.btnIndicator.AutoSize = true;
            this.btnIndicator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnIndicator.BackColor = System.Drawing.Color.Transparent;
            this.btnIndicator.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIndicator.FlatAppearance.BorderSize = 0;
            this.btnIndicator.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnIndicator.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnIndicator.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndicator.Image = ((System.Drawing.Image)(resources.GetObject("btnIndicator.Image")));
            this.btnIndicator.ImageHover = null;
            this.btnIndicator.ImageNormal = null;
            this.btnIndicator.Location = new System.Drawing.Point(455, 104);
            this.btnIndicator.Name = "btnIndicator";
            this.btnIndicator.Size = new System.Drawing.Size(216, 186);
            this.btnIndicator.TabIndex = 3;
            this.btnIndicator.UseVisualStyleBackColor = false;
            this.btnIndicator.Click += new System.EventHandler(this.btnIndicator_Click);
            // 
            // btnBackup
            // 
            this.btnBackup.AutoSize = true;
            this.btnBackup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBackup.BackColor = System.Drawing.Color.Transparent;
            this.btnBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBackup.FlatAppearance.BorderSize = 0;
            this.btnBackup.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackup.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackup.Image = ((System.Drawing.Image)(resources.GetObject("btnBackup.Image")));
            this.btnBackup.ImageHover = null;
            this.btnBackup.ImageNormal = null;
            this.btnBackup.Location = new System.Drawing.Point(7, 104);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(216, 186);
            this.btnBackup.TabIndex = 1;
            this.btnBackup.UseVisualStyleBackColor = false;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(479, 327);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(11, 11);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 59;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(596, 327);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(11, 11);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 60;
            this.pictureBox4.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(182, 397);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(314, 14);
            this.label1.TabIndex = 61;
            this.label1.Text = "Copyright (C) 2014　サンプル通信株式会社";
            // 
            // VELRINIXTopForm
            // 
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnIndicator);
            this.Controls.Add(this.btnWidget);
            this.Controls.Add(this.lnkConnectionSettings);
            this.Controls.Add(this.lnkAbout);
            this.Controls.Add(this.lnkLogout);
            this.Controls.Add(this.lblNickname);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXTopForm";
            this.ShowIcon = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXTopForm_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXTopForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion 
        
        #region フィールド
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        /// <summary>
        /// pictureBox1 is an auto-sized image near the top left.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Filled in by VELRINIXTopForm_Load from LoginData; it is read-only and right-aligned.
        /// </summary>
        private VELRINIX.VELRINIXLabel lblNickname;
        private System.Windows.Forms.LinkLabel lnkLogout;
        /// <summary>
        /// Set up in InitializeComponent with cancellation support, and wired to bwLogout_DoWork
        /// and bwLogout_RunWorkerCompleted.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwLogout;
        private System.Windows.Forms.LinkLabel lnkAbout;
        private System.Windows.Forms.LinkLabel lnkConnectionSettings;
        /// <summary>
        /// The three image buttons get their normal and hover images in the constructor, after
        /// InitializeComponent.
        /// </summary>
        private VELRINIXImageButton btnWidget;
        private VELRINIXImageButton btnIndicator;
        private VELRINIXImageButton btnBackup;
		#endregion 
        /// <summary>
        /// pictureBox3 and pictureBox4 are 11-by-11 images placed just left of the About and
        /// connection settings links.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        /// <summary>
        /// label1 is a fixed text line near the bottom of the form.
        /// </summary>
        private System.Windows.Forms.Label label1;
	}
}
