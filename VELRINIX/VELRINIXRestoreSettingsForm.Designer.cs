namespace VELRINIX
{
    partial class VELRINIXRestoreSettingsForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                restoreFileId = null;

                if (restoreFileData != null)
                {
                    restoreFileData.Dispose();
                    restoreFileData = null;
                }

                if (restorePointDataList != null)
                {
                    System.IDisposable iDisposable = restorePointDataList as System.IDisposable;

                    if (iDisposable != null)
                    {
                        iDisposable.Dispose();
                    }

                    restorePointDataList = null;
                }

                if (restoreSettings4Form != null)
                {
                    restoreSettings4Form.Dispose();
                    restoreSettings4Form = null;
                }

                if (restoreSettings2Form != null)
                {
                    restoreSettings2Form.Dispose();
                    restoreSettings2Form = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXRestoreSettingsForm));
            this.label1 = new VELRINIX.VELRINIXLabel();
            this.txtRestorePath = new System.Windows.Forms.TextBox();
            this.bwFileDetail = new System.ComponentModel.BackgroundWorker();
            this.bwRestorePoint = new System.ComponentModel.BackgroundWorker();
            this.btnSelectFileOrFolder = new VELRINIX.VELRINIXImageButton();
            this.btnNext = new VELRINIX.VELRINIXImageButton();
            this.btnTop = new System.Windows.Forms.Button();
            this.btnRestoreState = new System.Windows.Forms.Button();
            this.btnRestoreSettings = new System.Windows.Forms.Button();
            this.btnBackupState = new System.Windows.Forms.Button();
            this.btnBackupSettings = new System.Windows.Forms.Button();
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
            this.label1.Size = new System.Drawing.Size(421, 14);
            this.label1.TabIndex = 8;
            this.label1.TabStop = false;
            this.label1.Text = "復元するフォルダまたはファイルを選択してください。";
            // 
            // txtRestorePath
            // 
            this.txtRestorePath.BackColor = System.Drawing.Color.White;
            this.txtRestorePath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.txtRestorePath.ForeColor = System.Drawing.Color.Black;
            this.txtRestorePath.Location = new System.Drawing.Point(94, 210);
            this.txtRestorePath.Name = "txtRestorePath";
            this.txtRestorePath.ReadOnly = true;
            this.txtRestorePath.Size = new System.Drawing.Size(490, 19);
            this.txtRestorePath.TabIndex = 11;
            // 
            // bwFileDetail
            // 
            this.bwFileDetail.WorkerReportsProgress = true;
            this.bwFileDetail.WorkerSupportsCancellation = true;
            this.bwFileDetail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileDetail_DoWork);
            this.bwFileDetail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileDetail_RunWorkerCompleted);
            // 
            // bwRestorePoint
            // 
            this.bwRestorePoint.WorkerReportsProgress = true;
            this.bwRestorePoint.WorkerSupportsCancellation = true;
            this.bwRestorePoint.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestorePoint_DoWork);
            this.bwRestorePoint.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRestorePoint_RunWorkerCompleted);
            // 
            // btnSelectFileOrFolder
            // 
            this.btnSelectFileOrFolder.AutoSize = true;
            this.btnSelectFileOrFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSelectFileOrFolder.BackColor = System.Drawing.Color.White;
            this.btnSelectFileOrFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelectFileOrFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFileOrFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSelectFileOrFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSelectFileOrFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFileOrFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectFileOrFolder.Image")));
            this.btnSelectFileOrFolder.ImageHover = null;
            this.btnSelectFileOrFolder.ImageNormal = null;
            this.btnSelectFileOrFolder.Location = new System.Drawing.Point(94, 140);
            this.btnSelectFileOrFolder.Name = "btnSelectFileOrFolder";
            this.btnSelectFileOrFolder.Size = new System.Drawing.Size(248, 43);
            this.btnSelectFileOrFolder.TabIndex = 48;
            this.btnSelectFileOrFolder.UseVisualStyleBackColor = false;
            this.btnSelectFileOrFolder.Click += new System.EventHandler(this.btnSelectFileOrFolder_Click);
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
            this.btnNext.Location = new System.Drawing.Point(476, 276);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(138, 43);
            this.btnNext.TabIndex = 1;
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
            this.btnTop.TabIndex = 54;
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
            this.btnRestoreState.TabIndex = 53;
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
            this.btnRestoreSettings.TabIndex = 52;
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
            this.btnBackupState.TabIndex = 51;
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
            this.btnBackupSettings.TabIndex = 50;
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
            this.pictureBox1.Size = new System.Drawing.Size(550, 170);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            // 
            // VELRINIXRestoreSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.btnTop);
            this.Controls.Add(this.btnRestoreState);
            this.Controls.Add(this.btnRestoreSettings);
            this.Controls.Add(this.btnBackupState);
            this.Controls.Add(this.btnBackupSettings);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSelectFileOrFolder);
            this.Controls.Add(this.txtRestorePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXRestoreSettingsForm";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 自動バックアップツール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreSettingsForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VELRINIXLabel label1;
        private System.Windows.Forms.TextBox txtRestorePath;
        private System.ComponentModel.BackgroundWorker bwFileDetail;
        private System.ComponentModel.BackgroundWorker bwRestorePoint;
        private VELRINIXImageButton btnSelectFileOrFolder;
        private VELRINIXImageButton btnNext;
        private System.Windows.Forms.Button btnTop;
        private System.Windows.Forms.Button btnRestoreState;
        private System.Windows.Forms.Button btnRestoreSettings;
        private System.Windows.Forms.Button btnBackupState;
        private System.Windows.Forms.Button btnBackupSettings;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
