/*
 * Settings screen for the widget: an on/off switch, three theme radio buttons, two yes/no switches
 * and a destination folder. Edits stay in the m_ fields until OK copies them into
 * VELRINIXGlobal.WidgetSettings and saves them for the account; Back discards them. The folder
 * path is fetched on a BackgroundWorker, from the stored folder ID or from the account's own
 * folder when the ID is empty, and the returned FileData is kept and disposed with the form.
 * Choosing another folder hides this form behind a second form, whose close handler reads the
 * choice and starts a new fetch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.Utils;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
    /// <summary>
    /// 簡単アップローダー（ウィジェット）設定画面
    /// </summary>
    public class VELRINIXWidgetSettingsForm : VELRINIXExForm
    {
        //------------------------------------------------------------
        // フィールド
        //------------------------------------------------------------
        private VELRINIXLabel label1;
        private VELRINIXLabel label2;
        private VELRINIXLabel label3;
        private VELRINIXLabel label4;
        private VELRINIXLabel label5;
        private Button btnWidgetOnOff;
        private RadioButton[] m_aryRdoTheme;
        /// <summary>
        /// Index i in both arrays stands for the theme character '1' + i.
        /// </summary>
        private PictureBox[] m_aryPicTheme;
        private Button btnWidgetPosYesNo;
        private Button btnUploadSettingYesNo;
        private TextBox txtToFolderPath;
        private VELRINIXImageButton btnSelectFolder;
        private VELRINIXImageButton btnOK;
        private VELRINIXImageButton btnPrev;
        private BackgroundWorker bwFileDetail;

        /// <summary>
        /// 編集中の設定値（OKボタンで VELRINIXGlobal.WidgetSettings へ反映する）
        /// </summary>
        private bool m_bWidgetVisible;
        /// <summary>
        /// The toggles write only '1' or '2'; '1' shows the Yes image.
        /// </summary>
        private char m_cWidgetPos;
        private char m_cUploadSetting;
        /// <summary>
        /// Empty until Load copies the stored ID; OK is refused while this is empty.
        /// </summary>
        private string m_strToFolderId;
        /// <summary>
        /// 保存先フォルダの情報（ワーカーで取得）
        /// </summary>
        private FileData m_dataToFolderFileData;
        /// <summary>
        /// 保存先フォルダ選択画面
        /// </summary>
        private VELRINIXWidgetSettings2Form m_frmWidgetSettings2;

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        //------------------------------------------------------------
        public VELRINIXWidgetSettingsForm() : base()
        {
            // Must run first: it creates the three-element arrays and the buttons that the code
            // below fills.
            InitializeComponent();

            m_bWidgetVisible = false;
            m_cWidgetPos = '1';
            m_cUploadSetting = '1';
            m_strToFolderId = string.Empty;
            m_dataToFolderFileData = null;
            m_frmWidgetSettings2 = null;

            // The loop bound 3 matches the array length set in InitializeComponent.
            for (int i = 0; i < 3; i++)
            {
                m_aryPicTheme[i].Image = Bratadex.Drawing.Image.LoadBmp("imgWidgetTheme" + (i + 1) + ".png");
            }
            btnSelectFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolder.png");
            btnSelectFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolderOver.png");
            btnSelectFolder.Image = btnSelectFolder.ImageNormal;
            btnOK.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonOK.png");
            btnOK.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonOKOver.png");
            btnOK.Image = btnOK.ImageNormal;
            btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
            btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            btnPrev.Image = btnPrev.ImageNormal;
        }

        /// <summary>
        /// リソースのクリーンアップを行います。
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The form owns the fetched FileData and the open child form, so both are
                    // released here; the finally block still disposes the base form if either
                    // throws.
                    if (null != m_dataToFolderFileData)
                    {
                        m_dataToFolderFileData.Dispose();
                        m_dataToFolderFileData = null;
                    }
                    if (null != m_frmWidgetSettings2)
                    {
                        m_frmWidgetSettings2.Dispose();
                        m_frmWidgetSettings2 = null;
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Adds the label to Controls as a side effect, so it is only called between SuspendLayout
        /// and ResumeLayout.
        /// </summary>
        private VELRINIXLabel NewLabel(string strName, string strText, int nY)
        {
            VELRINIXLabel label = new VELRINIXLabel();
            label.BackColor = Color.White;
            label.BorderStyle = BorderStyle.None;
            label.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
            label.Location = new Point(20, nY);
            label.Name = strName;
            label.ReadOnly = true;
            label.Size = new Size(250, 12);
            label.TabStop = false;
            label.Text = strText;
            this.Controls.Add(label);
            return label;
        }

        private Button NewSwitch(string strName, int nY, EventHandler handler)
        {
            // BackupSettingsForm のスイッチと同じ平らな画像ボタン
            Button button = new Button();
            button.BackColor = Color.Transparent;
            button.Cursor = Cursors.Hand;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button.FlatStyle = FlatStyle.Flat;
            // Moving the button up 8 pixels centres it on the label: a 12-pixel label at y is
            // centred at y + 6, and a 28-pixel button from y − 8 to y + 20 is also centred at y +
            // 6.
            button.Location = new Point(560, nY - 8);
            button.Name = strName;
            button.Size = new Size(98, 28);
            button.UseVisualStyleBackColor = false;
            button.Click += handler;
            this.Controls.Add(button);
            return button;
        }

        private VELRINIXImageButton NewImageButton(string strName, Point location, Size size, EventHandler handler)
        {
            VELRINIXImageButton button = new VELRINIXImageButton();
            button.BackColor = Color.Transparent;
            button.Cursor = Cursors.Hand;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button.FlatStyle = FlatStyle.Flat;
            button.Location = location;
            button.Name = strName;
            button.Size = size;
            button.UseVisualStyleBackColor = false;
            button.Click += handler;
            this.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Builds the controls through the New* helpers, each of which adds its control to the form
        /// as it is created.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.label1 = NewLabel("label1", "簡単アップローダーを表示する：", 40);
            this.btnWidgetOnOff = NewSwitch("btnWidgetOnOff", 40, this.btnWidgetOnOff_Click);
            this.label2 = NewLabel("label2", "デザイン：", 80);
            this.m_aryRdoTheme = new RadioButton[3];
            this.m_aryPicTheme = new PictureBox[3];
            for (int i = 0; i < 3; i++)
            {
                this.m_aryPicTheme[i] = new PictureBox();
                this.m_aryPicTheme[i].Location = new Point(300 + 120 * i, 70);
                this.m_aryPicTheme[i].Name = "picTheme" + (i + 1);
                this.m_aryPicTheme[i].Size = new Size(64, 64);
                this.m_aryPicTheme[i].SizeMode = PictureBoxSizeMode.Zoom;
                this.m_aryPicTheme[i].TabStop = false;
                this.Controls.Add(this.m_aryPicTheme[i]);
                this.m_aryRdoTheme[i] = new RadioButton();
                this.m_aryRdoTheme[i].Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
                this.m_aryRdoTheme[i].Location = new Point(300 + 120 * i, 138);
                this.m_aryRdoTheme[i].Name = "rdoTheme" + (i + 1);
                this.m_aryRdoTheme[i].Size = new Size(100, 20);
                this.m_aryRdoTheme[i].Text = "デザイン" + (i + 1);
                this.Controls.Add(this.m_aryRdoTheme[i]);
            }
            this.label3 = NewLabel("label3", "常に手前に表示する：", 180);
            this.btnWidgetPosYesNo = NewSwitch("btnWidgetPosYesNo", 180, this.btnWidgetPosYesNo_Click);
            this.label4 = NewLabel("label4", "アップロード時に確認画面を表示する：", 220);
            this.btnUploadSettingYesNo = NewSwitch("btnUploadSettingYesNo", 220, this.btnUploadSettingYesNo_Click);
            this.label5 = NewLabel("label5", "保存先のフォルダ：", 260);
            // 
            // txtToFolderPath
            // 
            this.txtToFolderPath = new TextBox();
            this.txtToFolderPath.BackColor = Color.White;
            this.txtToFolderPath.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
            this.txtToFolderPath.Location = new Point(20, 283);
            this.txtToFolderPath.Name = "txtToFolderPath";
            this.txtToFolderPath.ReadOnly = true;
            this.txtToFolderPath.Size = new Size(480, 19);
            this.txtToFolderPath.TabStop = false;
            this.Controls.Add(this.txtToFolderPath);
            this.btnSelectFolder = NewImageButton("btnSelectFolder", new Point(514, 270), new Size(144, 43), this.btnSelectFolder_Click);
            this.btnPrev = NewImageButton("btnPrev", new Point(64, 340), new Size(138, 43), this.btnPrev_Click);
            this.btnOK = NewImageButton("btnOK", new Point(476, 340), new Size(138, 43), this.btnOK_Click);
            // 
            // bwFileDetail
            // 
            this.bwFileDetail = new BackgroundWorker();
            this.bwFileDetail.WorkerSupportsCancellation = true;
            this.bwFileDetail.DoWork += new DoWorkEventHandler(this.bwFileDetail_DoWork);
            this.bwFileDetail.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwFileDetail_RunWorkerCompleted);
            // 
            // VELRINIXWidgetSettingsForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(678, 420);
            this.Name = "VELRINIXWidgetSettingsForm";
            this.Text = "簡単アップローダー";
            this.Load += new EventHandler(this.VELRINIXWidgetSettingsForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.VELRINIXWidgetSettingsForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// フォームのロード完了時処理。現在の設定を表示し、保存先フォルダのパスを取得する。
        /// </summary>
        private void VELRINIXWidgetSettingsForm_Load(object sender, EventArgs e)
        {
            WidgetSettings settings = VELRINIXGlobal.WidgetSettings;

            ChangeWidgetVisible(settings.WidgetVisible);
            // Maps the stored character to a radio index: '2' − '1' gives 1. Any value outside 0
            // to 2 selects the first theme.
            int nTheme = settings.WidgetTheme - '1';
            m_aryRdoTheme[(0 <= nTheme && nTheme < 3) ? nTheme : 0].Checked = true;
            ChangeWidgetPos(settings.WidgetPos);
            ChangeUploadSetting(settings.UploadSetting);
            // The ID is set before the fetch, because AsyncLoadFileDetail passes m_strToFolderId
            // to the worker.
            m_strToFolderId = settings.ToFolderId;

            AsyncLoadFileDetail();
        }

        private void VELRINIXWidgetSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cancellation is only seen when DoWork starts, so a fetch already running still
            // finishes.
            if (null != bwFileDetail && bwFileDetail.IsBusy)
            {
                bwFileDetail.CancelAsync();
            }
        }

        private void btnWidgetOnOff_Click(object sender, EventArgs e)
        {
            ChangeWidgetVisible(!m_bWidgetVisible);
        }

        private void btnWidgetPosYesNo_Click(object sender, EventArgs e)
        {
            // Any value other than '1', including an unexpected stored one, switches to '1'.
            ChangeWidgetPos(('1' == m_cWidgetPos) ? '2' : '1');
        }

        private void btnUploadSettingYesNo_Click(object sender, EventArgs e)
        {
            // Same toggle rule as the position switch.
            ChangeUploadSetting(('1' == m_cUploadSetting) ? '2' : '1');
        }

        /// <summary>
        /// 保存先フォルダ選択ボタンクリック時処理。
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            // At most one child form exists at a time; a second click while it is open does
            // nothing.
            if (null == m_frmWidgetSettings2)
            {
                m_frmWidgetSettings2 = new VELRINIXWidgetSettings2Form();
                m_frmWidgetSettings2.FormClosed += new FormClosedEventHandler(WidgetSettings2Form_FormClosed);
                m_frmWidgetSettings2.Location2 = Location;
                m_frmWidgetSettings2.ShowSelf();
                // The form is hidden only after the child is shown.
                HideSelf();
            }
        }

        /// <summary>
        /// OKボタンクリック時処理。設定を保存する。
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // 保存先フォルダ未確定
            if (string.IsNullOrEmpty(m_strToFolderId))
            {
                // OK is refused until a folder ID is known; a successful fetch supplies one even
                // when the stored ID was empty.
                VELRINIXCommon.DisplayError(8017);
                return;
            }

            WidgetSettings settings = VELRINIXGlobal.WidgetSettings;
            settings.WidgetVisible = m_bWidgetVisible;
            // The last checked radio button sets the theme; if none is checked, the previous theme
            // stays.
            for (int i = 0; i < m_aryRdoTheme.Length; i++)
            {
                if (m_aryRdoTheme[i].Checked)
                {
                    settings.WidgetTheme = (char)('1' + i);
                }
            }
            settings.WidgetPos = m_cWidgetPos;
            settings.UploadSetting = m_cUploadSetting;
            settings.ToFolderId = m_strToFolderId;

            int nRet = Dat.SaveWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, settings);
            if (0 != nRet)
            {
                // On a save failure the form stays open with its edits intact.
                VELRINIXCommon.DisplayError(nRet);
                return;
            }

            // 表示する場合はメニューを閉じてウィジェットを開く（CloseSelf が ID_FORM_WIDGETFORM にする）
            CloseSelf(m_bWidgetVisible);
        }

        /// <summary>
        /// 戻るボタンクリック時処理。保存せずにメニューへ戻る。
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            CloseSelf(false);
        }

        /// <summary>
        /// 保存先フォルダ選択画面終了時処理。
        /// </summary>
        private void WidgetSettings2Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Copies the child's position back so this form reappears where the user moved the
            // child.
            Location = m_frmWidgetSettings2.Location;

            if (m_frmWidgetSettings2.ParentClose)
            {
                // The child asked to close this form as well, and its OpenFormId is passed on as
                // the next screen.
                CloseSelf(true, m_frmWidgetSettings2.OpenFormId);
            }
            else
            {
                ShowSelf();

                string strFileId = m_frmWidgetSettings2.GetSelectedFileId();
                // A null ID means nothing was chosen, so the current folder and path are kept.
                if (null != strFileId)
                {
                    // 選択したフォルダのパスを取得し直す
                    m_strToFolderId = strFileId;
                    // The old path is cleared so it is not shown while the new one loads.
                    txtToFolderPath.Text = string.Empty;
                    AsyncLoadFileDetail();
                }
            }

            // Disposing and clearing the field lets the next click create a new child form.
            if (null != m_frmWidgetSettings2)
            {
                m_frmWidgetSettings2.Dispose();
                m_frmWidgetSettings2 = null;
            }
        }

        private void bwFileDetail_DoWork(object sender, DoWorkEventArgs e)
        {
            // As in the login worker, cancellation and application exit are checked only here,
            // before any call.
            if ((sender as BackgroundWorker).CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;
                return;
            }

            // The session must be recovered first; a nonzero code skips every API call and reaches
            // the throw below.
            int nRes = SessionKeeper.Recover();
            if (0 == nRes)
            {
                FileData fileData = FileData.Create();
                if (null == fileData)
                {
                    // A failed FileData.Create is turned into code 1002 and logged.
                    nRes = 1002;
                    BaseLog.WriteErrorLog("VELRINIXWidgetSettingsForm.cpp", "VELRINIX::VELRINIXWidgetSettingsForm::bwFileDetail_DoWork", 392, BaseError.GetErrorMessage(1002));
                }
                else
                {
                    // 未設定の場合はマイフォルダを保存先とする
                    string strFileId = e.Argument as string;
                    // An empty ID fetches the account's own folder instead of a specific one.
                    if (!string.IsNullOrEmpty(strFileId))
                    {
                        nRes = Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strFileId, fileData);
                    }
                    else
                    {
                        nRes = Api.GetMyFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, fileData);
                    }
                    if (0 == nRes)
                    {
                        // On success the completion handler takes ownership of fileData; on
                        // failure it is disposed here so it does not leak.
                        e.Result = fileData;
                    }
                    else
                    {
                        fileData.Dispose();
                    }
                }
            }

            if (0 != nRes)
            {
                // The code travels as the exception message and is parsed back in
                // bwFileDetail_RunWorkerCompleted.
                throw new Exception(Convert.ToString(nRes));
            }
        }

        private void bwFileDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int nRes = 0;

            if (IsDisposed)
            {
                return;
            }
            // The folder button is enabled again whatever the outcome, undoing the disable in
            // AsyncLoadFileDetail.
            btnSelectFolder.Enabled = true;

            if (null != e.Error)
            {
                if (!int.TryParse(e.Error.Message, out nRes))
                {
                    BaseLog.WriteErrorLog("VELRINIXWidgetSettingsForm.cpp", "VELRINIX::VELRINIXWidgetSettingsForm::bwFileDetail_RunWorkerCompleted", 428, e.Error.Message);
                    // A message that is not a number is logged and mapped to 9999,
                    // VELRINIXResult.ResultSystemError.
                    nRes = 9999;
                }
                else if (1802 == nRes)
                {
                    // 1802 is VELRINIXResult.ResultSessionIdNotFound; it resets the user state
                    // instead of showing an error.
                    SessionKeeper.InitializeUserState();
                    return;
                }
                VELRINIXCommon.DisplayError(nRes);
            }
            else if (!e.Cancelled)
            {
                // The previous FileData is disposed before it is replaced.
                if (null != m_dataToFolderFileData)
                {
                    m_dataToFolderFileData.Dispose();
                }
                m_dataToFolderFileData = e.Result as FileData;
                txtToFolderPath.Text = m_dataToFolderFileData.FilePath;
                // The returned ID replaces the stored one, so an empty ID becomes the account
                // folder's ID and OK is then allowed.
                m_strToFolderId = m_dataToFolderFileData.FileId;
            }
        }

        private void AsyncLoadFileDetail()
        {
            // A call while a fetch is running is ignored, not queued.
            if (!bwFileDetail.IsBusy)
            {
                // 取得中に別のフォルダを選ぶと古い結果で上書きされるため、完了まで選択させない
                btnSelectFolder.Enabled = false;
                bwFileDetail.RunWorkerAsync(m_strToFolderId);
            }
        }

        private void ChangeWidgetVisible(bool bWidgetVisible)
        {
            btnWidgetOnOff.Image = Bratadex.Drawing.Image.LoadBmp(bWidgetVisible ? "imgSwitchOnOffOn.png" : "imgSwitchOnOffOff.png");
            // The image and the field change together, so the switch always shows the value that
            // OK would save.
            m_bWidgetVisible = bWidgetVisible;
        }

        private void ChangeWidgetPos(char cWidgetPos)
        {
            btnWidgetPosYesNo.Image = Bratadex.Drawing.Image.LoadBmp(('1' == cWidgetPos) ? "imgSwitchYesNoYes.png" : "imgSwitchYesNoNo.png");
            // Any value other than '1' shows the No image.
            m_cWidgetPos = cWidgetPos;
        }

        private void ChangeUploadSetting(char cUploadSetting)
        {
            btnUploadSettingYesNo.Image = Bratadex.Drawing.Image.LoadBmp(('1' == cUploadSetting) ? "imgSwitchYesNoYes.png" : "imgSwitchYesNoNo.png");
            m_cUploadSetting = cUploadSetting;
        }
    }
}
