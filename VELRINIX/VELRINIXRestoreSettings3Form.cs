/*
 * A restore settings step (Back leads to step 2) in which the user picks a destination folder,
 * then a background worker fetches the list of files to restore for the source ID and target date
 * given to the constructor. A successful fetch leads to a history entry, which is saved and handed
 * to the restore manager along with the fetched list. Control runs from btnRestore_Click through
 * AsyncLoadRestoreFileList to bwRestoreFileList_DoWork on the worker thread, then back to
 * bwRestoreFileList_RunWorkerCompleted, which asks about downloading missing files and calls
 * Restore. The fetched list in m_datRestoreHistoryFileList is the shared state: DoWork fills it,
 * CheckNotExistFile and Restore read it, and it is disposed on a failed fetch, cleared once
 * ExecRestore accepts it, or disposed by Dispose if still held. Failures cross from the worker
 * thread as exceptions whose message is a numeric result code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.Drawing;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;
using Bratadex.Utils;

namespace VELRINIX
{
    /// <summary>
    /// 復元設定3フォーム
    /// </summary>
    public class VELRINIXRestoreSettings3Form : VELRINIXExForm
    {
        /// <summary>
        /// The four constructor arguments are kept unchanged: the ID and date go to the list
        /// request, and all four are copied into the history entry that Restore builds.
        /// </summary>
        private string m_strFromFileId;
        private string m_strFromFilePath;
        private char m_cFolderFlag;
        private string m_strTargetDate;

        /// <summary>
        /// 復元ファイルリスト
        /// </summary>
        private RestoreHistoryFileList m_datRestoreHistoryFileList;

        private VELRINIXLabel label1;
        private System.Windows.Forms.TextBox txtRestoreFolder;
        /// <summary>
        /// WorkerSupportsCancellation is set to true in InitializeComponent, which CancelAsync in
        /// the FormClosed handler depends on, and RunWorkerAsync receives the destination path as
        /// its argument.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwRestoreFileList;
        private VELRINIXImageButton btnSelectFolder;
        /// <summary>
        /// Starts disabled in InitializeComponent and is enabled only by a folder selection that
        /// ends with OK.
        /// </summary>
        private VELRINIXImageButton btnRestore;
        private System.Windows.Forms.Button btnTop;
        private System.Windows.Forms.Button btnRestoreState;
        private System.Windows.Forms.Button btnRestoreSettings;
        private System.Windows.Forms.Button btnBackupState;
        private System.Windows.Forms.Button btnBackupSettings;
        private VELRINIXImageButton btnPrev;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Initialize
        /// </summary>
        public VELRINIXRestoreSettings3Form(string strFromFileId, string strFromFilePath, char cFolderFlag, string strTargetDate)
        {
            try
            {
                // Must run first, because the image buttons assigned below are created here and
                // would still be null before it.
                this.InitializeComponent();

                m_datRestoreHistoryFileList = null;
                m_strFromFileId = strFromFileId;
                m_strFromFilePath = strFromFilePath;
                m_cFolderFlag = cFolderFlag;
                m_strTargetDate = strTargetDate;

                // InitializeComponent leaves ImageNormal and ImageHover null on the three image
                // buttons, and these loads replace them.
                btnRestore.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonRestore.png");
                btnRestore.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonRestoreOver.png");
                btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
                btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
                btnSelectFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolder.png");
                btnSelectFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolderOver.png");
            }
            catch
            {
                // If construction fails partway, whatever was created is released before the
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// If the form closes while the fetch is running, a cancel is requested; a worker that
        /// honours it ends with e.Cancel, so RunWorkerCompleted calls CloseSelf(false) and hides
        /// the processing screen.
        /// </summary>
        private void VELRINIXRestoreSettings3Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            BackgroundWorker bw = bwRestoreFileList;
            if (bw!=null && bw.IsBusy)
            {
                // Only a pending cancel is requested here. The worker sees it only if it has not
                // yet passed its initial check.
                bwRestoreFileList.CancelAsync();
            }
        }

        /// <summary>
        /// Each header button closes this form with true and the ControlId of the screen to open
        /// next; btnRestoreSettings gets no Click handler, so clicking it does nothing.
        /// </summary>
        private void btnTop_Click(object sender, EventArgs e)
        {
            this.CloseSelf(true, VELRINIXForm.ControlId.MAIN);
        }

        private void btnBackupSettings_Click(object sender, EventArgs e)
        {
            this.CloseSelf(true, VELRINIXForm.ControlId.BACKUP_SETTINGS);
        }

        private void btnBackupState_Click(object sender, EventArgs e)
        {
            this.CloseSelf(true, VELRINIXForm.ControlId.BACKUP_SETTING_STATUS);
        }

        private void btnRestoreState_Click(object sender, EventArgs e)
        {
            this.CloseSelf(true, VELRINIXForm.ControlId.RESTORE_SETTINGS_STATUS);
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "フォルダを指定してください。";
            // Browsing starts at the desktop, and the new-folder button is hidden, so the user can
            // only pick an existing folder.
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.ShowNewFolderButton = false;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                // This is the only place the read-only TextBox gets text; the path later becomes
                // the worker argument and the history entry's ToFolder.
                txtRestoreFolder.Text = fbd.SelectedPath;
                btnRestore.Enabled = true;
            }
            else
            {
                // Cancelling the folder dialog disables Restore even if a folder was chosen
                // earlier, although the old path stays in the TextBox.
                btnRestore.Enabled = false;
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // The Restore button is enabled only after a folder is chosen. The length check also
            // guards against an empty path.
            if (txtRestoreFolder.Text.Length>0 && VELRINIXCommon.DisplayWarningConfirm("復元を実行してよろしいですか？(MWPCE022)"))
            {
                // The processing screen is shown before the worker starts, and each return path of
                // RunWorkerCompleted hides it again.
                this.DispProcessingScreen("処理中", false);

                this.AsyncLoadRestoreFileList();
            }
        }

        /// <summary>
        /// 復元ファイルリスト取得
        /// </summary>
        private void bwRestoreFileList_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation and application exit are checked only once, before the network call. A
            // cancel requested later does not interrupt GetRestoreFileList.
            if (((BackgroundWorker)sender).CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                //キャンセル
                e.Cancel = true;
                return;
            }

            //セッションキープ
            int result = SessionKeeper.Recover();
            if (result == 0)
            {
                //復元リスト生成
                this.m_datRestoreHistoryFileList = RestoreHistoryFileList.Create();
                if (m_datRestoreHistoryFileList == null)
                {
                    result = 1002;
                    BaseLog.WriteErrorLog("VELRINIXRestoreSettings3Form.cpp", "VELRINIX::VELRINIXRestoreSettings3Form::bwRestoreFileList_DoWork", 152, BaseError.GetErrorMessage(1002));
                }
                else
                {
                    //復元情報を取得する
                    result = Api.GetRestoreFileList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, m_strFromFileId, m_strTargetDate, -1, 0, (string)e.Argument, m_datRestoreHistoryFileList);
                    if (result == 0)
                    {
                        // Returning normally leaves e.Error null and the filled list in the field
                        // for RunWorkerCompleted to use.
                        return;
                    }
                }
            }

            // The list is disposed here only on failure. On success, ownership stays with the form
            // until Restore hands it on.
            if (m_datRestoreHistoryFileList != null)
            {
                m_datRestoreHistoryFileList.Dispose();
                m_datRestoreHistoryFileList = null;
            }
            // Any failure, including a failed session recovery, leaves the worker as an exception
            // whose message is the numeric result code as text. RunWorkerCompleted parses it back,
            // so the message must stay a bare integer.
            throw new Exception(Convert.ToString(result));
        }

        /// <summary>
        /// 復元ファイルリスト取得終了
        /// </summary>
        private void bwRestoreFileList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int result = 0;

            if (e.Error != null)
            {
                // Example: DoWork throwing new Exception("1002") arrives here with Message "1002",
                // which parses to 1002 and reaches DisplayError below without being logged again.
                string strErrorMessage = e.Error.Message;
                // A non-numeric message means an unexpected exception rather than a result code.
                // It is logged and shown as 9999.
                if (!int.TryParse(strErrorMessage, out result))
                {
                    BaseLog.WriteErrorLog("VELRINIXRestoreSettings3Form.cpp", "VELRINIX::VELRINIXRestoreSettings3Form::bwRestoreFileList_RunWorkerCompleted", 192, strErrorMessage);
                    result = 9999;
                }
            }
            else
            {
                // Checked only when no error occurred, since DoWork's cancel path returns without
                // throwing.
                if (e.Cancelled)
                {
                    // A cancelled fetch closes the form without moving to another screen.
                    this.CloseSelf(false);
                    this.HideProcessingScreen();
                    return;
                }

                // Declining the download question still runs the restore, just with the flag
                // false.
                bool bNotExistDownloadFlg = false;
                // このパソコンに存在しないファイルがある場合はダウンロードするか確認する
                if (CheckNotExistFile() && VELRINIXCommon.DisplayWarningConfirm("復元するファイルの中に、このパソコンに存在しないファイルが含まれています。\nダウンロードしてよろしいですか？(MWPCE023)"))
                {
                    bNotExistDownloadFlg = true;
                }

                // A nonzero code from Restore falls through to the same handling as a worker
                // error; the file list then stays with the form until Dispose.
                result = Restore(bNotExistDownloadFlg);
                if (result == 0)
                {
                    // On success Restore has already closed the form and moved to the status
                    // screen, so only the processing screen is hidden here.
                    this.HideProcessingScreen();
                    return;
                }
            }

            // For code 1802 the user state is reset instead of showing an error dialog. Every
            // other nonzero code is displayed.
            if (result == 1802)
            {
                SessionKeeper.InitializeUserState();
            }
            else
            {
                VELRINIXCommon.DisplayError(result);
            }

            this.HideProcessingScreen();
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Going back passes false, unlike the header buttons, which pass true.
            this.CloseSelf(false, VELRINIXForm.ControlId.RESTORE_SETTINGS_STEP_2);
        }

        /// <summary>
        /// 復元ファイルリスト取得
        /// </summary>
        private void AsyncLoadRestoreFileList()
        {
            // A second click while the fetch is still running is ignored instead of starting
            // another worker.
            if (!bwRestoreFileList.IsBusy)
            {
                // The path is read here on the UI thread and passed as the argument, so the worker
                // never touches the TextBox from its own thread.
                bwRestoreFileList.RunWorkerAsync(txtRestoreFolder.Text);
            }
        }

        /// <summary>
        /// 復元リストを追加して復元を開始
        /// </summary>
        private int Restore(bool bNotExistDownloadFlg)
        {
            // Returns 0 on success, 1002 if the entry cannot be created, 1001 if no client restore
            // ID is made, or the nonzero code from saving the history or from ExecRestore.
            HistoryData datHistoryData;

            string strRestoreStartDatetime = null;

            String strClientRestoreId = null;
            
            //取得
            strRestoreStartDatetime = string.Empty;
            // GetNowDate writes the current time into the string by reference, and that value
            // becomes StartAt.
            Common.GetNowDate(ref strRestoreStartDatetime);

            datHistoryData = HistoryData.Create();
            if (datHistoryData == null)
            {
                BaseLog.WriteErrorLog("VELRINIXRestoreSettings3Form.cpp", "VELRINIX::VELRINIXRestoreSettings3Form::Restore", 262, BaseError.GetErrorMessage(1002));
                return 1002;
            }
            // Status '0' and ExecMode '2' are set to the same fixed values on every entry created
            // here.
            datHistoryData.StartAt = strRestoreStartDatetime;
            datHistoryData.FromFolder = m_strFromFilePath;
            datHistoryData.FromFileId = m_strFromFileId;
            datHistoryData.FromFolderFlag = m_cFolderFlag;
            datHistoryData.ToFolder = txtRestoreFolder.Text;
            datHistoryData.Status = '0';
            datHistoryData.ExecMode = '2';
            datHistoryData.TargetDate = m_strTargetDate;
            datHistoryData.NotExistDownloadFlag = bNotExistDownloadFlg;

            // Clientと対応したIDを作る
            strClientRestoreId = string.Empty;
            // Without a client restore ID the entry is never added to the history, and 1001 is
            // returned.
            if (!datHistoryData.MakeClientRestoreId(ref strClientRestoreId))
            {
				return 1001;
			}
            datHistoryData.ClientRestoreId = strClientRestoreId;

			// The new entry goes to index 0, and ExecRestore reads it back from index 0. Both must
			// agree on that position.
			VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Insert(0, datHistoryData);
			// The history is saved with the new entry before the restore starts. If saving fails,
			// ExecRestore is never called, but the entry stays in the in-memory list.
			int ret = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.RestoreHistoryList);
            if (ret == 0)
            {
                ret = VELRINIXGlobal.RestoreManagement.ExecRestore(VELRINIXGlobal.RestoreHistoryList.HistoryDataList[0], m_datRestoreHistoryFileList, null);
                if (ret == 0)
                {
                    // ExecRestore now owns the file list, so the field is cleared to keep Dispose
                    // from releasing it. On a nonzero return the form still owns and disposes it.
                    m_datRestoreHistoryFileList = null;
                    this.CloseSelf(true, VELRINIXForm.ControlId.RESTORE_SETTINGS_STATUS);
                    ret = 0;
                }
            }

			return ret;
        }

        /// <summary>
        /// 復元対象ファイル、フォルダの中にローカルファイルに存在しないファイルがあるかどうか
        /// </summary>
        /// <returns>存在しないファイルがある場合はtrue</returns>
        private bool CheckNotExistFile()
        {
            bool result = false;
            RestoreHistoryFileList list = m_datRestoreHistoryFileList;
            // 復元対象がいない場合はfalse
            if (list != null)
            {
                // Example: with Target values true, false, true the loop stops at index 1 and
                // returns true; an empty list, or one where every Target is true, returns false.
                for (int i = 0; i < list.BackupFileDataList.Count; ++i)
                {
                    // An entry whose Target is false counts as not present on this PC. One such
                    // entry is enough to ask about downloading.
                    if (list.BackupFileDataList[i].Target == false)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// With disposing true, the fields are cleared and owned resources are released, and the
        /// finally ensures base.Dispose(true) runs even if releasing the list throws; with false,
        /// only the base class is called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    m_strFromFileId = null;
                    m_strFromFilePath = null;
                    m_cFolderFlag = '\0';
                    m_strTargetDate = null;
                    // The list is still owned here if the restore never started or failed after
                    // the fetch.
                    if (m_datRestoreHistoryFileList != null)
                    {
                        m_datRestoreHistoryFileList.Dispose();
                        m_datRestoreHistoryFileList = null;
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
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

        /// <summary>
        /// Builds the header row of tab buttons, the folder label, the read-only path box, the
        /// image buttons and the background picture, and wires the Click, DoWork,
        /// RunWorkerCompleted and FormClosed handlers. pictureBox1 is added to Controls last, which
        /// puts it behind the earlier-added label, path box and buttons it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXRestoreSettings3Form));
            this.label1 = new VELRINIXLabel();
            this.txtRestoreFolder = new System.Windows.Forms.TextBox();
            this.bwRestoreFileList = new System.ComponentModel.BackgroundWorker();
            this.btnSelectFolder = new VELRINIXImageButton();
            this.btnRestore = new VELRINIXImageButton();
            this.btnTop = new System.Windows.Forms.Button();
            this.btnRestoreState = new System.Windows.Forms.Button();
            this.btnRestoreSettings = new System.Windows.Forms.Button();
            this.btnBackupState = new System.Windows.Forms.Button();
            this.btnBackupSettings = new System.Windows.Forms.Button();
            this.btnPrev = new VELRINIXImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(94, 120);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new System.Drawing.Size(314, 14);
            this.label1.TabIndex = 0;
            this.label1.TabStop = false;
            this.label1.Text = "復元先のフォルダを選択してください。";
            // 
            // txtRestoreFolder
            // 
            this.txtRestoreFolder.BackColor = System.Drawing.Color.White;
            this.txtRestoreFolder.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.txtRestoreFolder.ForeColor = System.Drawing.Color.Black;
            this.txtRestoreFolder.Location = new System.Drawing.Point(94, 210);
            this.txtRestoreFolder.Name = "txtRestoreFolder";
            this.txtRestoreFolder.ReadOnly = true;
            this.txtRestoreFolder.Size = new System.Drawing.Size(490, 19);
            this.txtRestoreFolder.TabIndex = 1;
            this.txtRestoreFolder.TabStop = false;
            // 
            // bwRestoreFileList
            // 
            this.bwRestoreFileList.WorkerReportsProgress = true;
            this.bwRestoreFileList.WorkerSupportsCancellation = true;
            this.bwRestoreFileList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestoreFileList_DoWork);
            this.bwRestoreFileList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRestoreFileList_RunWorkerCompleted);
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.AutoSize = true;
            this.btnSelectFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSelectFolder.BackColor = System.Drawing.Color.White;
            this.btnSelectFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelectFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSelectFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSelectFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectFolder.Image")));
            this.btnSelectFolder.ImageHover = null;
            this.btnSelectFolder.ImageNormal = null;
            this.btnSelectFolder.Location = new System.Drawing.Point(94, 140);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(144, 43);
            this.btnSelectFolder.TabIndex = 45;
            this.btnSelectFolder.UseVisualStyleBackColor = false;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.AutoSize = true;
            this.btnRestore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.Enabled = false;
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Image = ((System.Drawing.Image)(resources.GetObject("btnRestore.Image")));
            this.btnRestore.ImageHover = null;
            this.btnRestore.ImageNormal = null;
            this.btnRestore.Location = new System.Drawing.Point(476, 276);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(138, 43);
            this.btnRestore.TabIndex = 46;
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnTop
            // 
            this.btnTop.BackColor = System.Drawing.Color.Transparent;
            this.btnTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTop.BackgroundImage")));
            this.btnTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTop.FlatAppearance.BorderSize = 0;
            this.btnTop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTop.ForeColor = System.Drawing.Color.White;
            this.btnTop.Location = new System.Drawing.Point(0, 0);
            this.btnTop.Margin = new System.Windows.Forms.Padding(0);
            this.btnTop.Name = "btnTop";
            this.btnTop.Size = new System.Drawing.Size(38, 39);
            this.btnTop.TabIndex = 74;
            this.btnTop.TabStop = false;
            this.btnTop.UseVisualStyleBackColor = false;
            this.btnTop.Click += new System.EventHandler(this.btnTop_Click);
            // 
            // btnRestoreState
            // 
            this.btnRestoreState.BackColor = System.Drawing.Color.Transparent;
            this.btnRestoreState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreState.BackgroundImage")));
            this.btnRestoreState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRestoreState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestoreState.FlatAppearance.BorderSize = 0;
            this.btnRestoreState.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreState.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreState.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRestoreState.ForeColor = System.Drawing.Color.White;
            this.btnRestoreState.Location = new System.Drawing.Point(518, 0);
            this.btnRestoreState.Margin = new System.Windows.Forms.Padding(0);
            this.btnRestoreState.Name = "btnRestoreState";
            this.btnRestoreState.Size = new System.Drawing.Size(160, 39);
            this.btnRestoreState.TabIndex = 73;
            this.btnRestoreState.TabStop = false;
            this.btnRestoreState.Text = "復元状況";
            this.btnRestoreState.UseVisualStyleBackColor = false;
            this.btnRestoreState.Click += new System.EventHandler(this.btnRestoreState_Click);
            // 
            // btnRestoreSettings
            // 
            this.btnRestoreSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnRestoreSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreSettings.BackgroundImage")));
            this.btnRestoreSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRestoreSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRestoreSettings.FlatAppearance.BorderSize = 0;
            this.btnRestoreSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreSettings.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRestoreSettings.ForeColor = System.Drawing.Color.White;
            this.btnRestoreSettings.Location = new System.Drawing.Point(358, 0);
            this.btnRestoreSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnRestoreSettings.Name = "btnRestoreSettings";
            this.btnRestoreSettings.Size = new System.Drawing.Size(160, 39);
            this.btnRestoreSettings.TabIndex = 72;
            this.btnRestoreSettings.TabStop = false;
            this.btnRestoreSettings.Text = "復元設定";
            this.btnRestoreSettings.UseVisualStyleBackColor = false;
            // 
            // btnBackupState
            // 
            this.btnBackupState.BackColor = System.Drawing.Color.Transparent;
            this.btnBackupState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBackupState.BackgroundImage")));
            this.btnBackupState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBackupState.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBackupState.FlatAppearance.BorderSize = 0;
            this.btnBackupState.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupState.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupState.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnBackupState.ForeColor = System.Drawing.Color.White;
            this.btnBackupState.Location = new System.Drawing.Point(198, 0);
            this.btnBackupState.Margin = new System.Windows.Forms.Padding(0);
            this.btnBackupState.Name = "btnBackupState";
            this.btnBackupState.Size = new System.Drawing.Size(160, 39);
            this.btnBackupState.TabIndex = 71;
            this.btnBackupState.TabStop = false;
            this.btnBackupState.Text = "バックアップ状況";
            this.btnBackupState.UseVisualStyleBackColor = false;
            this.btnBackupState.Click += new System.EventHandler(this.btnBackupState_Click);
            // 
            // btnBackupSettings
            // 
            this.btnBackupSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnBackupSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBackupSettings.BackgroundImage")));
            this.btnBackupSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBackupSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBackupSettings.FlatAppearance.BorderSize = 0;
            this.btnBackupSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupSettings.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnBackupSettings.ForeColor = System.Drawing.Color.White;
            this.btnBackupSettings.Location = new System.Drawing.Point(38, 0);
            this.btnBackupSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnBackupSettings.Name = "btnBackupSettings";
            this.btnBackupSettings.Size = new System.Drawing.Size(160, 39);
            this.btnBackupSettings.TabIndex = 70;
            this.btnBackupSettings.TabStop = false;
            this.btnBackupSettings.Text = "バックアップ設定";
            this.btnBackupSettings.UseVisualStyleBackColor = false;
            this.btnBackupSettings.Click += new System.EventHandler(this.btnBackupSettings_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.AutoSize = true;
            this.btnPrev.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.ImageHover = null;
            this.btnPrev.ImageNormal = null;
            this.btnPrev.Location = new System.Drawing.Point(64, 276);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(138, 43);
            this.btnPrev.TabIndex = 75;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 100);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(550, 170);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 76;
            this.pictureBox1.TabStop = false;
            // 
            // VELRINIXRestoreSettings3Form
            // 
            this.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnTop);
            this.Controls.Add(this.btnRestoreState);
            this.Controls.Add(this.btnRestoreSettings);
            this.Controls.Add(this.btnBackupState);
            this.Controls.Add(this.btnBackupSettings);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnSelectFolder);
            this.Controls.Add(this.txtRestoreFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXRestoreSettings3Form";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 自動バックアップツール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreSettings3Form_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
