/*
 * Lets the user pick one restore point for a source file and then opens the next settings page for
 * it. The constructor stores the file id, path, folder flag and the caller's restore-point list,
 * and Load shows the path and fills the combo box from that list. Next creates a
 * VELRINIXRestoreSettings3Form for the selected point's TargetDate, places it at this form's
 * position and hides this form. When that form closes, RestoreSettings3Form_FormClosed either
 * closes this form too or shows it again, then disposes the child. The header buttons and Prev
 * close this form through CloseSelf.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.Drawing;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    /// <summary>
    /// [画面] 復元設定２
    /// </summary>
    public class VELRINIXRestoreSettings2Form : VELRINIXExForm
    {
        #region プライベートメンバ変数
        /// <summary>
        /// 復元元ファイルＩＤ
        /// </summary>
        private string m_strFromFileId;

        /// <summary>
        /// 復元元ファイルパス
        /// </summary>
        private string m_strFromFilePath;

        /// <summary>
        /// フォルダー指定フラグ
        /// </summary>
        private char m_cFolderFlag;

        /// <summary>
        /// 復元ポイントデータリスト
        /// </summary>
        private RestorePointDataList m_lstRestorePointDataList;

        /// <summary>
        /// [画面] 復元設定３
        /// </summary>
        private VELRINIXRestoreSettings3Form m_frmRestoreSettings3;
        #endregion

        #region コントロール
        private VELRINIXLabel label1;
        /// <summary>
        /// Items are added in the same order as m_lstRestorePointDataList, so SelectedIndex doubles
        /// as an index into that list; DropDownList style keeps the user from typing text that has
        /// no list entry.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbRestorePoint;
        private VELRINIXLabel label2;
        /// <summary>
        /// Filled from m_strFromFilePath in the Load handler, replacing the blank design-time text.
        /// </summary>
        private VELRINIXLabel lblRestorePath;
        /// <summary>
        /// Configured to support cancellation, which CancelAsync in the FormClosed handler
        /// requires; without it that call throws InvalidOperationException.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwRestorePoint;
        /// <summary>
        /// Disabled at design time and enabled only by cmbRestorePoint_SelectedIndexChanged, so
        /// Next cannot be clicked before a point is chosen.
        /// </summary>
        private VELRINIXImageButton btnNext;
        private System.Windows.Forms.Button btnTop;
        private System.Windows.Forms.Button btnRestoreState;
        private System.Windows.Forms.Button btnRestoreSettings;
        private System.Windows.Forms.Button btnBackupState;
        private System.Windows.Forms.Button btnBackupSettings;
        private System.Windows.Forms.PictureBox pictureBox1;
        private VELRINIXImageButton btnPrev;
        private System.ComponentModel.Container components;
        #endregion

        #region フォームイベント
        /// <summary>
        /// フォームロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXRestoreSettings2Form_Load(object sender, EventArgs e)
        {
            //復元情報表示
            lblRestorePath.Text = m_strFromFilePath;

            // A zero result means success; any other value is passed to DisplayError as an error
            // code.
            int iRet = this.DispRestorePoint();
            if (0 != iRet)
            {
                VELRINIXCommon.DisplayError(iRet);
            }
        }

        /// <summary>
        /// フォームクローズ時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXRestoreSettings2Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            //バックグラウンド処理取消
            if (this.bwRestorePoint != null && this.bwRestorePoint.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the worker's own code has to check it
                // and stop.
                this.bwRestorePoint.CancelAsync();
            }
        }

        /// <summary>
        /// リストコンボボックスの選択したイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbRestorePoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so this keeps btnNext enabled exactly
            // while an entry is chosen.
            if (0 <= cmbRestorePoint.SelectedIndex)
            {
                //進むボタン活性
                btnNext.Enabled = true;
            }
            else
            {
                //進むボタン非活性
                btnNext.Enabled = false;
            }
        }
        #endregion

        #region 各処理
        /// <summary>
        /// [トップページ]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTop_Click(object sender, EventArgs e)
        {
            //画面終了
            CloseSelf(true, FormId.Widget);
        }
        /// <summary>
        /// [バックアップ設定]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackupSettings_Click(object sender, EventArgs e)
        {
            //画面終了
            CloseSelf(true, FormId.BackupSetting);
        }
        /// <summary>
        /// [バックアップ状況]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackupState_Click(object sender, EventArgs e)
        {
            //画面終了
            CloseSelf(true, FormId.BackupState);
        }
        /// <summary>
        /// [復元設定]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestoreSettings_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// [復元状況]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestoreState_Click(object sender, EventArgs e)
        {
            //画面終了
            CloseSelf(true, FormId.RestoreState);
        }
        /// <summary>
        /// [次へ]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            //選択項目あり
            if (0 <= cmbRestorePoint.SelectedIndex)
            {
                //[画面]復元設定３オープン
                this.OpenRestoreSettings3Form();
                // The form is hidden rather than closed so it can be shown again when the child
                // closes without asking for the chain to close.
                HideSelf();
                return;
            }
        }
        /// <summary>
        /// [戻る]クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            //画面終了
            CloseSelf(false);
        }
        #endregion

        #region 各画面イベント
        /// <summary>
        /// ３ページ【フォームクローズ】
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RestoreSettings3Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            //子画面より親画面の位置設定
            this.Location = m_frmRestoreSettings3.Location;

            //親画面連鎖
            if (m_frmRestoreSettings3.ParentClose)
            {
                //画面終了
                if (0 != m_frmRestoreSettings3.OpenFormId)
                {
                    //[画面]トップ、バックアップ画面１〜２オープン
                    CloseSelf(true, m_frmRestoreSettings3.OpenFormId);
                }
                else
                {
                    // The child asked this form to close but gave no screen id (OpenFormId 0), so
                    // CloseSelf gets only true, unlike btnPrev_Click, which passes false.
                    CloseSelf(true);
                }
            }
            else
            {
                //自画面再表示
                ShowSelf();
            }

            //フォームの破棄
            if (null != m_frmRestoreSettings3)
            {
                // The child's Location, ParentClose and OpenFormId have all been read above, so it
                // can be disposed now; setting the field to null lets the next Next click build a
                // fresh instance and lets ReleaseMembers skip it.
                m_frmRestoreSettings3.Dispose();
                m_frmRestoreSettings3 = null;
            }
        }
        #endregion

        #region 各画面関数
        /// <summary>
        /// [画面]復元設定３オープン
        /// </summary>
        private void OpenRestoreSettings3Form()
        {
            // Prevents a second child form while one exists; the field goes back to null only in
            // RestoreSettings3Form_FormClosed or ReleaseMembers.
            if (null == m_frmRestoreSettings3)
            {
                // The caller's SelectedIndex check guarantees a valid index, and the combo order
                // matches the list, so this picks the TargetDate of the point the user chose.
                m_frmRestoreSettings3 = new VELRINIXRestoreSettings3Form(m_strFromFileId, m_strFromFilePath, m_cFolderFlag, m_lstRestorePointDataList[cmbRestorePoint.SelectedIndex].TargetDate);

                // Subscribing before the form is shown ensures its closing always returns control
                // to this form.
                m_frmRestoreSettings3.FormClosed +=
                    new System.Windows.Forms.FormClosedEventHandler(RestoreSettings3Form_FormClosed);

                //親画面の位置で表示
                this.m_frmRestoreSettings3.Location2 = this.Location;
                // Location2 is set before showing so the child opens where this form is; on close
                // the child's Location is copied back, keeping the window in place across pages.
                this.m_frmRestoreSettings3.ShowSelf();
            }
        }
        #endregion

        #region 共通関数
        /// <summary>
        /// 復元ポイント表示
        /// </summary>
        /// <returns></returns>
        private int DispRestorePoint()
        {
            string strDisp = null;

            // The list must not be null; an empty list leaves the combo box empty, so btnNext
            // stays disabled.
            if (0 < m_lstRestorePointDataList.Count)
            {
                for (int i = 0; i < m_lstRestorePointDataList.Count; i++)
                {
                    strDisp = m_lstRestorePointDataList[i].TargetDate;
                    // TargetDate needs at least 12 characters or Substring throws; characters 0-3,
                    // 4-5, 6-7, 8-9 and 10-11 become the parts, so "123456789012" displays as
                    // "1234年56月78日 90時12分 時点".
                    strDisp = strDisp.Substring(0, 4) + "年" + strDisp.Substring(4, 2) + "月" + strDisp.Substring(6, 2) + "日 " + strDisp.Substring(8, 2) + "時" + strDisp.Substring(10, 2) + "分 時点";
                    // Appending in loop order keeps the item index equal to the list index used in
                    // OpenRestoreSettings3Form.
                    cmbRestorePoint.Items.Add(strDisp);
                }
            }

            // The return value is read by the Load handler, where zero means nothing to report.
            return 0;
        }
        #endregion


        #region アクセッサ
        /// <summary>
        /// Init
        /// </summary>
        public VELRINIXRestoreSettings2Form(string strFromFileId, string strFromFilePath,
            Char cFolderFlag, ref RestorePointDataList lstRestorePointDataList)
        {
            // If InitializeComponent or an image load throws, the catch releases what was already
            // created before the exception leaves the constructor.
            try
            {
                //コンポーネント初期化
                InitializeComponent();

                //メンバ変数の初期化/////////////////////
                m_lstRestorePointDataList = null;

                //[画面]復元設定３
                m_frmRestoreSettings3 = null;

                //復元元ファイルＩＤ
                m_strFromFileId = strFromFileId;

                //復元元ファイルパス
                m_strFromFilePath = strFromFilePath;

                //フォルダー指定フラグ
                m_cFolderFlag = cFolderFlag;

                //復元ポイントデータリスト
                m_lstRestorePointDataList = lstRestorePointDataList;

                //ボタン画像読み込み//////////////////////
                this.btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
                // LoadBmp replaces the null ImageNormal and ImageHover values set in
                // InitializeComponent.
                this.btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");

                this.btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
                this.btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            }
            catch
            {
                base.Dispose(true);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
        #endregion

        #region リソース解放
        /// <summary>
        /// メンバ変数の解放
        /// </summary>
        private void ReleaseMembers()
        {
            // Clears the stored values so the form holds no references to caller data after
            // disposal; the list is only dropped here, because it belongs to the caller, who
            // passed it by ref.
            m_strFromFileId = null;
            m_strFromFilePath = null;
            m_cFolderFlag = '\0';
            m_lstRestorePointDataList = null;

            //[画面]復元設定３の破棄
            if (null != m_frmRestoreSettings3)
            {
                // A child form still open at disposal is disposed here, because the closed handler
                // will not run for it.
                m_frmRestoreSettings3.Dispose();
                m_frmRestoreSettings3 = null;
            }

            // Guards against components never having been assigned.
            if (null != components)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit Dispose, not when disposal comes
            // from the finalizer.
            if (disposing)
            {
                try
                {
                    // The finally block below makes sure base disposal still runs if releasing
                    // members throws.
                    ReleaseMembers();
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
        #endregion

        #region コンポーネント初期化
        /// <summary>
        /// コンポーネント初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXRestoreSettings2Form));
            this.label1 = new VELRINIXLabel();
            this.cmbRestorePoint = new System.Windows.Forms.ComboBox();
            this.label2 = new VELRINIXLabel();
            this.lblRestorePath = new VELRINIXLabel();
            this.bwRestorePoint = new System.ComponentModel.BackgroundWorker();
            this.btnNext = new VELRINIXImageButton();
            this.btnTop = new System.Windows.Forms.Button();
            this.btnRestoreState = new System.Windows.Forms.Button();
            this.btnRestoreSettings = new System.Windows.Forms.Button();
            this.btnBackupState = new System.Windows.Forms.Button();
            this.btnBackupSettings = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnPrev = new VELRINIXImageButton();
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
            this.label1.Size = new System.Drawing.Size(290, 14);
            this.label1.TabIndex = 12;
            this.label1.TabStop = false;
            this.label1.Text = "復元タイミングを選択してください。";
            // 
            // cmbRestorePoint
            // 
            this.cmbRestorePoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRestorePoint.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.cmbRestorePoint.FormattingEnabled = true;
            this.cmbRestorePoint.Location = new System.Drawing.Point(94, 155);
            this.cmbRestorePoint.Name = "cmbRestorePoint";
            this.cmbRestorePoint.Size = new System.Drawing.Size(300, 20);
            this.cmbRestorePoint.TabIndex = 13;
            this.cmbRestorePoint.SelectedIndexChanged += new System.EventHandler(this.cmbRestorePoint_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(82, 167, 52);
            this.label2.Location = new System.Drawing.Point(94, 205);
            this.label2.Name = "label2";
            this.label2.ReadOnly = true;
            this.label2.Size = new System.Drawing.Size(80, 12);
            this.label2.TabIndex = 14;
            this.label2.TabStop = false;
            this.label2.Text = "復元対象：";
            // 
            // lblRestorePath
            // 
            this.lblRestorePath.BackColor = System.Drawing.Color.Transparent;
            this.lblRestorePath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblRestorePath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblRestorePath.Location = new System.Drawing.Point(160, 205);
            this.lblRestorePath.Name = "lblRestorePath";
            this.lblRestorePath.ReadOnly = true;
            this.lblRestorePath.Size = new System.Drawing.Size(424, 12);
            this.lblRestorePath.TabIndex = 15;
            this.lblRestorePath.TabStop = false;
            this.lblRestorePath.Text = "                              ";
            // 
            // bwRestorePoint
            // 
            this.bwRestorePoint.WorkerReportsProgress = true;
            this.bwRestorePoint.WorkerSupportsCancellation = true;
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNext.BackColor = System.Drawing.Color.Transparent;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.Enabled = false;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageHover = null;
            this.btnNext.ImageNormal = null;
            this.btnNext.Location = new System.Drawing.Point(476, 243);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(138, 43);
            this.btnNext.TabIndex = 43;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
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
            this.btnTop.TabIndex = 64;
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
            this.btnRestoreState.TabIndex = 63;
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
            this.btnRestoreSettings.TabIndex = 62;
            this.btnRestoreSettings.TabStop = false;
            this.btnRestoreSettings.Text = "復元設定";
            this.btnRestoreSettings.UseVisualStyleBackColor = false;
            this.btnRestoreSettings.Click += new System.EventHandler(this.btnRestoreSettings_Click);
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
            this.btnBackupState.TabIndex = 61;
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
            this.btnBackupSettings.TabIndex = 60;
            this.btnBackupSettings.TabStop = false;
            this.btnBackupSettings.Text = "バックアップ設定";
            this.btnBackupSettings.UseVisualStyleBackColor = false;
            this.btnBackupSettings.Click += new System.EventHandler(this.btnBackupSettings_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 100);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(550, 137);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 65;
            this.pictureBox1.TabStop = false;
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
            this.btnPrev.Location = new System.Drawing.Point(64, 243);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(138, 43);
            this.btnPrev.TabIndex = 66;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // VELRINIXRestoreSettings2Form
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
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblRestorePath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbRestorePoint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXRestoreSettings2Form";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 自動バックアップツール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreSettings2Form_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXRestoreSettings2Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
