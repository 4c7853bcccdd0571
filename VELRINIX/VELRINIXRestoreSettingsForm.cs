/*
 * Drives choosing what to restore. A child picker form supplies a file or folder id, one
 * background worker fetches that item's details and shows its path, and the Next button starts a
 * second worker that fetches the item's restore points before opening the restore-settings child
 * form. Both workers report failure by throwing an exception whose message is a numeric code. The
 * completion handlers parse that code back and either pass it to SessionKeeper.InitializeUserState
 * or display it. The fields restoreFileId, restoreFileData and restorePointDataList carry state
 * between these steps, so details must be loaded before restore points.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bratadex;
using Bratadex.Utils;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    public partial class VELRINIXRestoreSettingsForm : VELRINIXExForm
    {
        /// <summary>
        /// Id of the item picked in the child picker form. It is set when that form closes with a
        /// selection, read by the file-detail worker, and checked by the Next button, which does
        /// nothing while it is null or empty.
        /// </summary>
        private String restoreFileId;
        /// <summary>
        /// Details of the picked item, replaced on each file-detail fetch. It stays null when no id
        /// is picked or creation fails, and its FileId, FilePath and FolderFlag feed the
        /// restore-point fetch and the restore-settings form.
        /// </summary>
        private FileData restoreFileData;
        /// <summary>
        /// Restore points fetched for restoreFileData. The list is handed to the restore-settings
        /// form by ref, so that form's constructor may reassign this field.
        /// </summary>
        private RestorePointDataList restorePointDataList;
        /// <summary>
        /// Non-null while a picker form exists, which keeps OpenRestoreSettings4Form from making a
        /// second one.
        /// </summary>
        private VELRINIXRestoreSettings4Form restoreSettings4Form;
        /// <summary>
        /// Plays the same guard role for the restore-settings form; it is disposed and cleared each
        /// time that form closes.
        /// </summary>
        private VELRINIXRestoreSettings2Form restoreSettings2Form;

        public VELRINIXRestoreSettingsForm()
        {
            // Set only after every step below finishes. If any step throws, the finally block sees
            // false and disposes the partly built form before the exception leaves the
            // constructor.
            bool bSucceeded = false;

            try
            {
                /// デザイン サポートに必要なメソッドです。このメソッドの内容を
                /// コード エディターで変更しないでください。
                InitializeComponent();

                /// メンバー変数を初期化します。
                restoreFileId = null;
                restoreFileData = null;
                restorePointDataList = null;
                restoreSettings4Form = null;
                restoreSettings2Form = null;

                /// ボタンの画像を設定します。
                this.btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
                // Each image button gets a normal and a hover image, loaded by file name through
                // LoadBmp.
                this.btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");

                this.btnSelectFileOrFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFileOrFolder.png");
                this.btnSelectFileOrFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFileOrFolderOver.png");

                bSucceeded = true;
            }
            finally
            {
                if (!bSucceeded)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Running workers are asked to stop when the form closes. CancelAsync only sets
        /// CancellationPending, and each DoWork checks it once at its start, so a request already
        /// past that check runs to completion and its completion handler still fires.
        /// </summary>
        private void VELRINIXRestoreSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            /// このフォームのバックグラウンド処理をキャンセルします。
            if (null != this.bwFileDetail && this.bwFileDetail.IsBusy)
            {
                this.bwFileDetail.CancelAsync();
            }
            if (null != this.bwRestorePoint && this.bwRestorePoint.IsBusy)
            {
                this.bwRestorePoint.CancelAsync();
            }
        }

        /// <summary>
        /// [TOP] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnTop_Click(object sender, EventArgs e)
        {
            // Each header button passes false and a target FormId to CloseSelf; this one targets
            // Widget, and the others target BackupSetting, BackupState and RestoreState.
            this.CloseSelf(false, FormId.Widget);
        }

        /// <summary>
        /// [バックアップ設定] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnBackupSettings_Click(object sender, EventArgs e)
        {
            this.CloseSelf(false, FormId.BackupSetting);
        }

        /// <summary>
        /// [バックアップ状況] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnBackupState_Click(object sender, EventArgs e)
        {
            this.CloseSelf(false, FormId.BackupState);
        }

        /// <summary>
        /// [復元状況] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnRestoreState_Click(object sender, EventArgs e)
        {
            this.CloseSelf(false, FormId.RestoreState);
        }

        /// <summary>
        /// [対象のフォルダまたはファイルを選択] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnSelectFileOrFolder_Click(object sender, EventArgs e)
        {
            // If a picker form already exists, no new one is made, but this form is still hidden.
            // It comes back through ShowSelf in RestoreSettings4Form_FormClosed when the picker
            // closes without setting ParentClose.
            this.OpenRestoreSettings4Form();
            this.HideSelf();
            return;
        }

        /// <summary>
        /// [次へ] ボタンがクリックされた時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベントハンドラ。</param>
        /// <param name="e">イベント引数。</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Requires a picked id. Next is enabled only after a successful file-detail fetch that
            // produced details, so restoreFileData is filled by the time bwRestorePoint_DoWork
            // reads its FileId.
            if (null != this.restoreFileId && 0 < this.restoreFileId.Length)
            {
                // The processing screen shown here is hidden at the end of
                // bwRestorePoint_RunWorkerCompleted, whether that run ends in error, cancellation
                // or success.
                this.DispProcessingScreen("処理中", false);

                this.AsyncLoadRestorePoint();
            }

            return;
        }

        /// <summary>
        /// ファイル情報を取得します。
        /// </summary>
        /// <param name="sender">イベント発生の原因となったコンポーネント。</param>
        /// <param name="e">イベント引数。</param>
        private void bwFileDetail_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Cancellation and the global exit flag are checked once
            // here; when either is set, e.Cancel makes the completion handler take its Cancelled
            // branch and close the form.
            if (!(sender as BackgroundWorker).CancellationPending && !VELRINIXGlobal.ExitDoing)
            {
                int intRetVal = 0;
                bool bSucceeded = false;

                // do/while(false) is a breakable block. Each break leaves intRetVal holding the
                // code to report, and bSucceeded says whether to report it.
                do
                {
                    // A non-zero result from session recovery ends the fetch early and is thrown
                    // as is. For example, 1802 becomes Exception("1802"), which the completion
                    // handler routes to InitializeUserState.
                    intRetVal = SessionKeeper.Recover();

                    if (0 != intRetVal)
                    {
                        break;
                    }

                    // The previous details are disposed before any new fetch, so the earlier
                    // item's details do not outlive a new request.
                    if (null != this.restoreFileData)
                    {
                        this.restoreFileData.Dispose();
                        this.restoreFileData = null;
                    }

                    // Having no id yet counts as success with restoreFileData left null, which
                    // makes the completion handler clear the path and keep Next disabled.
                    if (String.IsNullOrEmpty(this.restoreFileId))
                    {
                        // ファイル情報を取得するフォルダまたはファイルを選択していない場合。
                        bSucceeded = true;
                        break;
                    }

                    FileData fileData = FileData.Create();
                    // Stored before the API call, so this field points to the new object even if
                    // the call then fails.
                    this.restoreFileData = fileData;

                    if (null == fileData)
                    {
                        // A creation failure is logged and reported with code 1002; the field is
                        // null in this case.
                        intRetVal = 1002;

                        BaseLog.WriteErrorLog
                        (
                            "VELRINIXRestoreSettingsForm.cpp",
                            "VELRINIX::VELRINIXRestoreSettingsForm::bwFileDetail_DoWork",
                            110,
                            BaseError.GetErrorMessage(intRetVal)
                        );
                    }
                    else
                    {
                        // GetFileDetail fills fileData in place. A non-zero return leaves
                        // bSucceeded false, and that code is thrown below.
                        intRetVal = Api.GetFileDetail
                        (
                            VELRINIXGlobal.ConnectSettings,
                            VELRINIXGlobal.ClientData,
                            VELRINIXGlobal.LoginSessionId,
                            this.restoreFileId,
                            fileData
                        );

                        if (0 == intRetVal)
                        {
                            bSucceeded = true;
                            break;
                        }
                    }
                }
                while (false);

                if (!bSucceeded)
                {
                    // The code travels as the exception message. BackgroundWorker catches the
                    // exception and hands it to the completion handler as e.Error, which parses it
                    // back to an integer.
                    throw new Exception(Convert.ToString(intRetVal));
                }
            }
            else
            {
                e.Cancel = true;
            }

            return;
        }

        /// <summary>
        /// ファイル情報の取得が完了した時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベント発生の原因となったコンポーネント。</param>
        /// <param name="e">イベント引数。</param>
        private void bwFileDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int intRetVal = 0;

            // Runs on the thread that started the worker. On error, the path box and Next are left
            // as RestoreSettings4Form_FormClosed set them before the fetch, so Next stays
            // disabled.
            if (null != e.Error)
            {
                string message = e.Error.Message;

                // Any message that is not an integer, such as one from an unexpected exception, is
                // logged and then shown as code 9999.
                if (false == Int32.TryParse(message, out intRetVal))
                {
                    BaseLog.WriteErrorLog
                    (
                        "VELRINIXRestoreSettingsForm.cpp",
                        "VELRINIX::VELRINIXRestoreSettingsForm::bwFileDetail_RunWorkerCompleted",
                        145,
                        message
                    );

                    intRetVal = 9999;
                }

                if (1802 == intRetVal)
                {
                    // クライアントのセッション情報の復元に失敗した時は、ログアウト状態に初期化します。
                    SessionKeeper.InitializeUserState();
                }
                else
                {
                    VELRINIXCommon.DisplayError(intRetVal);
                }
            }
            else if (e.Cancelled)
            {
                this.CloseSelf(false);
            }
            else
            {
                // A local copy keeps the null check and the reads below on the same object; a null
                // here comes from the no-id success path in DoWork.
                FileData restoreFileData = this.restoreFileData;

                if (null != restoreFileData)
                {
                    this.txtRestorePath.Text = restoreFileData.FilePath;

                    // Next becomes usable only once details exist, which is what lets the
                    // restore-point fetch read restoreFileData.FileId.
                    this.btnNext.Enabled = true;
                }
                else
                {
                    this.txtRestorePath.Text = String.Empty;

                    this.btnNext.Enabled = false;
                }
            }

            return;
        }

        /// <summary>
        /// 復元ポイント一覧を取得します。
        /// </summary>
        /// <param name="sender">イベント発生の原因となったコンポーネント。</param>
        /// <param name="e">イベント引数。</param>
        private void bwRestorePoint_DoWork(object sender, DoWorkEventArgs e)
        {
            // Uses the same checks and breakable-block pattern as bwFileDetail_DoWork; this worker
            // is started from the Next button.
            if (!(sender as BackgroundWorker).CancellationPending && !VELRINIXGlobal.ExitDoing)
            {
                int intRetVal = 0;
                bool bSucceeded = false;

                do
                {
                    intRetVal = SessionKeeper.Recover();

                    if (0 != intRetVal)
                    {
                        break;
                    }

                    // The old list is disposed only if its type implements IDisposable, and the
                    // field is cleared before a new list is made.
                    if (null != this.restorePointDataList)
                    {
                        IDisposable iDisposable = this.restorePointDataList as IDisposable;

                        if (iDisposable != null)
                        {
                            iDisposable.Dispose();
                        }

                        this.restorePointDataList = null;
                    }

                    RestorePointDataList lstRestorePointData = RestorePointDataList.Create();
                    this.restorePointDataList = lstRestorePointData;

                    if (null == lstRestorePointData)
                    {
                        intRetVal = 1002;

                        BaseLog.WriteErrorLog
                        (
                            "VELRINIXRestoreSettingsForm.cpp",
                            "VELRINIX::VELRINIXRestoreSettingsForm::bwRestorePoint_DoWork",
                            212,
                            BaseError.GetErrorMessage(intRetVal)
                        );
                    }
                    else
                    {
                        // Reads FileId from the details fetched earlier; the list is filled in
                        // place.
                        intRetVal = Api.GetRestorePointList
                        (
                            VELRINIXGlobal.ConnectSettings,
                            VELRINIXGlobal.ClientData,
                            VELRINIXGlobal.LoginSessionId,
                            this.restoreFileData.FileId,
                            lstRestorePointData
                        );

                        if (0 == intRetVal)
                        {
                            // An empty result counts as failure. Code 8007 is logged and thrown,
                            // so the restore-settings form is not opened for an item with no
                            // restore points.
                            if (lstRestorePointData.Count < 1)
                            {
                                intRetVal = 8007;

                                BaseLog.WriteErrorLog
                                (
                                    "VELRINIXRestoreSettingsForm.cpp",
                                    "VELRINIX::VELRINIXRestoreSettingsForm::bwRestorePoint_DoWork",
                                    225,
                                    BaseError.GetErrorMessage(intRetVal)
                                );
                                break;
                            }
                            bSucceeded = true;
                            break;
                        }
                    }
                }
                while (false);

                if (!bSucceeded)
                {
                    throw new Exception(Convert.ToString(intRetVal));
                }
            }
            else
            {
                e.Cancel = true;
            }

            return;
        }

        /// <summary>
        /// 復元ポイント一覧の取得が完了した時に呼び出されます。
        /// </summary>
        /// <param name="sender">イベント発生の原因となったコンポーネント。</param>
        /// <param name="e">イベント引数。</param>
        private void bwRestorePoint_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error and cancel handling match bwFileDetail_RunWorkerCompleted. On an error this
            // form stays shown with Next still enabled, so the fetch can be started again.
            int intRetVal = 0;

            if (null != e.Error)
            {
                string message = e.Error.Message;

                if (false == Int32.TryParse(message, out intRetVal))
                {
                    BaseLog.WriteErrorLog
                    (
                        "VELRINIXRestoreSettingsForm.cpp",
                        "VELRINIX::VELRINIXRestoreSettingsForm::bwRestorePoint_RunWorkerCompleted",
                        250,
                        message
                    );

                    intRetVal = 9999;
                }

                if (1802 == intRetVal)
                {
                    // クライアントのセッション情報の復元に失敗した時は、ログアウト状態に初期化します。
                    SessionKeeper.InitializeUserState();
                }
                else
                {
                    VELRINIXCommon.DisplayError(intRetVal);
                }
            }
            else if (e.Cancelled)
            {
                this.CloseSelf(false);
            }
            else
            {
                // On success, the restore-settings form opens with the fetched list, and this form
                // hides until that form closes.
                this.OpenRestoreSettings2Form();
                this.HideSelf();
                intRetVal = 0;
            }

            // Runs on every path, matching the DispProcessingScreen call in btnNext_Click.
            this.HideProcessingScreen();

            return;
        }
        /// <summary>
        /// Handles the picker closing. If the picker set ParentClose, this form closes too, passing
        /// on the picker's OpenFormId when it is non-zero. Otherwise this form reappears and, when
        /// a file id was selected, starts loading that item's details.
        /// </summary>
        private void RestoreSettings4Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // ファイルまたはフォルダ選択画面の位置情報を保存しておきます。
            // The child's position is copied back so this form reappears where the user left the
            // child window.
            this.Location = this.restoreSettings4Form.Location;

            // 対象を指定する画面から親画面に対して指示がありましたか？
            if (this.restoreSettings4Form.ParentClose)
            {
                // はい。

                // 親画面で別の画面を開く指示がありましたか？
                if (0 != this.restoreSettings4Form.OpenFormId)
                {
                    /// はい。
                    this.CloseSelf(false, this.restoreSettings4Form.OpenFormId);
                }
                else
                {
                    /// いいえ。
                    this.CloseSelf(true);
                }
            }
            else
            {
                // いいえ。

                // このフォームを最前面に表示します。
                this.ShowSelf();

                /// 対象のフォルダまたはファイルの ID を更新します。

                if (null != this.restoreSettings4Form.GetSelectedFileId())
                {
                    /// 選択されたフォルダまたはファイルの ID を取得します。

                    if (null != this.restoreFileId)
                    {
                        this.restoreFileId = null;
                    }

                    /// フォルダの情報を更新します。
                    this.restoreFileId = this.restoreSettings4Form.GetSelectedFileId();
                    // The path is cleared and Next disabled until bwFileDetail_RunWorkerCompleted
                    // refills them, so Next cannot act on the earlier item's details in the
                    // meantime.
                    this.txtRestorePath.Text = String.Empty;
                    this.btnNext.Enabled = false;
                    this.AsyncLoadFileDetail();
                }

                /// 対象のフォルダまたはファイルを再選択可能にします。

                if (this.restoreSettings4Form != null)
                {
                    // Disposing and clearing the field lets the next click on the select button
                    // build a new picker. On the ParentClose path, the picker is left to this
                    // form's own Dispose.
                    this.restoreSettings4Form.Dispose();
                    this.restoreSettings4Form = null;
                }
            }
        }
        /// <summary>
        /// Handles the restore-settings form closing the same way as the picker, except that the
        /// child is disposed on every path and no data is read back from it.
        /// </summary>
        private void RestoreSettings2Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 復元設定画面の位置情報を保存しておきます。
            this.Location = this.restoreSettings2Form.Location;

            // 復元設定画面から親画面に対して指示がありましたか？
            if (this.restoreSettings2Form.ParentClose)
            {
                // はい。

                // 親画面で別の画面を開く指示がありましたか？
                if (0 != this.restoreSettings2Form.OpenFormId)
                {
                    /// はい。
                    this.CloseSelf(false, this.restoreSettings2Form.OpenFormId);
                }
                else
                {
                    /// いいえ。
                    this.CloseSelf(true);
                }
            }
            else
            {
                // いいえ。

                // このフォームを最前面に表示します。
                this.ShowSelf();
            }

            if (this.restoreSettings2Form != null)
            {
                this.restoreSettings2Form.Dispose();
                this.restoreSettings2Form = null;
            }
        }
        /// <summary>
        /// Creates the picker only once. Its FormClosed is hooked before it is shown, so its close
        /// reaches RestoreSettings4Form_FormClosed, and it receives this form's location through
        /// Location2.
        /// </summary>
        private void OpenRestoreSettings4Form()
        {
            if (null == this.restoreSettings4Form)
            {
                this.restoreSettings4Form = new VELRINIXRestoreSettings4Form();
                this.restoreSettings4Form.FormClosed += new FormClosedEventHandler(RestoreSettings4Form_FormClosed);
                this.restoreSettings4Form.Location2 = this.Location;
                this.restoreSettings4Form.ShowSelf();
            }
        }
        private void OpenRestoreSettings2Form()
        {
            if (null == this.restoreSettings2Form)
            {
                // 復元設定画面を表示します。
                this.restoreSettings2Form = new VELRINIXRestoreSettings2Form
                (
                    this.restoreFileData.FileId,
                    this.restoreFileData.FilePath,
                    this.restoreFileData.FolderFlag,
                    ref this.restorePointDataList
                );

                this.restoreSettings2Form.FormClosed += new FormClosedEventHandler(RestoreSettings2Form_FormClosed);
                this.restoreSettings2Form.Location2 = this.Location;
                this.restoreSettings2Form.ShowSelf();
            }
        }
        /// <summary>
        /// RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException, so the call
        /// is skipped while a fetch is running; a request made then is dropped rather than queued.
        /// </summary>
        private void AsyncLoadFileDetail()
        {
            if (false == this.bwFileDetail.IsBusy)
            {
                this.bwFileDetail.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Applies the same busy guard to the restore-point fetch. A dropped request still leaves
        /// the processing screen up until the running fetch completes and hides it.
        /// </summary>
        private void AsyncLoadRestorePoint()
        {
            if (false == this.bwRestorePoint.IsBusy)
            {
                this.bwRestorePoint.RunWorkerAsync();
            }
        }
    }
}
