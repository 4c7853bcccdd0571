#pragma warning disable 1591

namespace VELRINIX
{
	partial class VELRINIXBackupSettingsForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (m_fdToFolder != null)
				{
					m_fdToFolder.Dispose();
					m_fdToFolder = null;
				}

				if (m_lstExecButton != null)
				{
					for (int iIndex = 0; m_lstExecButton.Count > iIndex; iIndex++)
					{
						if (m_lstExecButton[iIndex] != null)
						{
							m_lstExecButton[iIndex].Dispose();
							m_lstExecButton[iIndex] = null;
						}
					}
					m_lstExecButton = null;
				}
				if (m_frmBackupTimingInput != null)
				{
					m_frmBackupTimingInput.Dispose();
					m_frmBackupTimingInput = null;
				}
				if (m_frmToFolderInput != null)
				{
					m_frmToFolderInput.Dispose();
					m_frmToFolderInput = null;
				}
				if (m_frmFromFolderInput != null)
				{
					m_frmFromFolderInput.Dispose();
					m_frmFromFolderInput = null;
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXBackupSettingsForm));
			this.label1 = new VELRINIXLabel();
			this.lblBackupTiming = new VELRINIXLabel();
			this.lblToFolderPath = new VELRINIXLabel();
			this.label4 = new VELRINIXLabel();
			this.label5 = new VELRINIXLabel();
			this.label6 = new VELRINIXLabel();
			this.label7 = new VELRINIXLabel();
			this.pnlFromFolderList = new System.Windows.Forms.Panel();
			this.bwFileDetail = new System.ComponentModel.BackgroundWorker();
			this.tmrCheckAutobackup = new System.Windows.Forms.Timer(this.components);
			this.btnBackupOnOff = new System.Windows.Forms.Button();
			this.btnChangeBackupTiming = new VELRINIXImageButton();
			this.btnHideFileBackupYesNo = new System.Windows.Forms.Button();
			this.btnChangeToFolder = new VELRINIXImageButton();
			this.btnBackupSettings = new System.Windows.Forms.Button();
			this.btnBackupState = new System.Windows.Forms.Button();
			this.btnRestoreSettings = new System.Windows.Forms.Button();
			this.btnRestoreState = new System.Windows.Forms.Button();
			this.btnTop = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(20, 60);
			this.label1.Name = "label1";
			this.label1.ReadOnly = true;
			this.label1.Size = new System.Drawing.Size(134, 12);
			this.label1.TabIndex = 4;
			this.label1.TabStop = false;
			this.label1.Text = "自動バックアップ：";
			// 
			// lblBackupTiming
			// 
			this.lblBackupTiming.BackColor = System.Drawing.Color.Transparent;
			this.lblBackupTiming.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblBackupTiming.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblBackupTiming.Location = new System.Drawing.Point(408, 96);
			this.lblBackupTiming.Name = "lblBackupTiming";
			this.lblBackupTiming.ReadOnly = true;
			this.lblBackupTiming.Size = new System.Drawing.Size(250, 12);
			this.lblBackupTiming.TabIndex = 5;
			this.lblBackupTiming.TabStop = false;
			this.lblBackupTiming.Text = "毎月10日 6時00分";
			this.lblBackupTiming.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblToFolderPath
			// 
			this.lblToFolderPath.BackColor = System.Drawing.Color.Transparent;
			this.lblToFolderPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblToFolderPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblToFolderPath.Location = new System.Drawing.Point(408, 171);
			this.lblToFolderPath.Name = "lblToFolderPath";
			this.lblToFolderPath.ReadOnly = true;
			this.lblToFolderPath.Size = new System.Drawing.Size(250, 12);
			this.lblToFolderPath.TabIndex = 6;
			this.lblToFolderPath.TabStop = false;
			this.lblToFolderPath.Text = "フォルダパス";
			this.lblToFolderPath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label4.Location = new System.Drawing.Point(20, 204);
			this.label4.Name = "label4";
			this.label4.ReadOnly = true;
			this.label4.Size = new System.Drawing.Size(183, 12);
			this.label4.TabIndex = 7;
			this.label4.TabStop = false;
			this.label4.Text = "バックアップするフォルダ：";
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label5.Location = new System.Drawing.Point(20, 168);
			this.label5.Name = "label5";
			this.label5.ReadOnly = true;
			this.label5.Size = new System.Drawing.Size(187, 12);
			this.label5.TabIndex = 8;
			this.label5.TabStop = false;
			this.label5.Text = "バックアップ先のフォルダ：";
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label6.Location = new System.Drawing.Point(20, 132);
			this.label6.Name = "label6";
			this.label6.ReadOnly = true;
			this.label6.Size = new System.Drawing.Size(267, 12);
			this.label6.TabIndex = 9;
			this.label6.TabStop = false;
			this.label6.Text = "隠しフォルダ・ファイルのバックアップ：";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label7.Location = new System.Drawing.Point(20, 96);
			this.label7.Name = "label7";
			this.label7.ReadOnly = true;
			this.label7.Size = new System.Drawing.Size(164, 12);
			this.label7.TabIndex = 10;
			this.label7.TabStop = false;
			this.label7.Text = "バックアップタイミング：";
			// 
			// pnlFromFolderList
			// 
			this.pnlFromFolderList.AutoScroll = true;
			this.pnlFromFolderList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.pnlFromFolderList.Location = new System.Drawing.Point(20, 228);
			this.pnlFromFolderList.Name = "pnlFromFolderList";
			this.pnlFromFolderList.Size = new System.Drawing.Size(638, 180);
			this.pnlFromFolderList.TabIndex = 15;
			// 
			// bwFileDetail
			// 
			this.bwFileDetail.WorkerReportsProgress = true;
			this.bwFileDetail.WorkerSupportsCancellation = true;
			this.bwFileDetail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileDetail_DoWork);
			this.bwFileDetail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileDetail_RunWorkerCompleted);
			// 
			// tmrCheckAutobackup
			// 
			this.tmrCheckAutobackup.Interval = 10000;
			this.tmrCheckAutobackup.Tick += new System.EventHandler(this.tmrCheckAutobackup_Tick);
			// 
			// btnBackupOnOff
			// 
			this.btnBackupOnOff.AutoSize = true;
			this.btnBackupOnOff.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnBackupOnOff.BackColor = System.Drawing.Color.Transparent;
			this.btnBackupOnOff.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBackupOnOff.FlatAppearance.BorderSize = 0;
			this.btnBackupOnOff.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBackupOnOff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBackupOnOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupOnOff.Image = ((System.Drawing.Image)(resources.GetObject("btnBackupOnOff.Image")));
			this.btnBackupOnOff.Location = new System.Drawing.Point(213, 50);
			this.btnBackupOnOff.Name = "btnBackupOnOff";
			this.btnBackupOnOff.Size = new System.Drawing.Size(136, 32);
			this.btnBackupOnOff.TabIndex = 17;
			this.btnBackupOnOff.UseVisualStyleBackColor = false;
			this.btnBackupOnOff.Click += new System.EventHandler(this.btnBackupOnOff_Click);
			// 
			// btnChangeBackupTiming
			// 
			this.btnChangeBackupTiming.AutoSize = true;
			this.btnChangeBackupTiming.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnChangeBackupTiming.BackColor = System.Drawing.Color.Transparent;
			this.btnChangeBackupTiming.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnChangeBackupTiming.FlatAppearance.BorderSize = 0;
			this.btnChangeBackupTiming.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnChangeBackupTiming.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnChangeBackupTiming.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnChangeBackupTiming.Image = ((System.Drawing.Image)(resources.GetObject("btnChangeBackupTiming.Image")));
			this.btnChangeBackupTiming.ImageHover = null;
			this.btnChangeBackupTiming.ImageNormal = null;
			this.btnChangeBackupTiming.Location = new System.Drawing.Point(213, 86);
			this.btnChangeBackupTiming.Name = "btnChangeBackupTiming";
			this.btnChangeBackupTiming.Size = new System.Drawing.Size(72, 32);
			this.btnChangeBackupTiming.TabIndex = 18;
			this.btnChangeBackupTiming.UseVisualStyleBackColor = false;
			this.btnChangeBackupTiming.Click += new System.EventHandler(this.btnChangeBackupTiming_Click);
			// 
			// btnHideFileBackupYesNo
			// 
			this.btnHideFileBackupYesNo.AutoSize = true;
			this.btnHideFileBackupYesNo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnHideFileBackupYesNo.BackColor = System.Drawing.Color.Transparent;
			this.btnHideFileBackupYesNo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnHideFileBackupYesNo.FlatAppearance.BorderSize = 0;
			this.btnHideFileBackupYesNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnHideFileBackupYesNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnHideFileBackupYesNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHideFileBackupYesNo.Image = ((System.Drawing.Image)(resources.GetObject("btnHideFileBackupYesNo.Image")));
			this.btnHideFileBackupYesNo.Location = new System.Drawing.Point(213, 122);
			this.btnHideFileBackupYesNo.Name = "btnHideFileBackupYesNo";
			this.btnHideFileBackupYesNo.Size = new System.Drawing.Size(136, 32);
			this.btnHideFileBackupYesNo.TabIndex = 19;
			this.btnHideFileBackupYesNo.UseVisualStyleBackColor = false;
			this.btnHideFileBackupYesNo.Click += new System.EventHandler(this.btnHideFileBackupYesNo_Click);
			// 
			// btnChangeToFolder
			// 
			this.btnChangeToFolder.AutoSize = true;
			this.btnChangeToFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnChangeToFolder.BackColor = System.Drawing.Color.Transparent;
			this.btnChangeToFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnChangeToFolder.FlatAppearance.BorderSize = 0;
			this.btnChangeToFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnChangeToFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnChangeToFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnChangeToFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnChangeToFolder.Image")));
			this.btnChangeToFolder.ImageHover = null;
			this.btnChangeToFolder.ImageNormal = null;
			this.btnChangeToFolder.Location = new System.Drawing.Point(213, 158);
			this.btnChangeToFolder.Name = "btnChangeToFolder";
			this.btnChangeToFolder.Size = new System.Drawing.Size(72, 32);
			this.btnChangeToFolder.TabIndex = 20;
			this.btnChangeToFolder.UseVisualStyleBackColor = false;
			this.btnChangeToFolder.Click += new System.EventHandler(this.btnChangeToFolder_Click);
			// 
			// btnBackupSettings
			// 
			this.btnBackupSettings.BackColor = System.Drawing.Color.Transparent;
			this.btnBackupSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBackupSettings.BackgroundImage")));
			this.btnBackupSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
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
			this.btnBackupSettings.TabIndex = 28;
			this.btnBackupSettings.TabStop = false;
			this.btnBackupSettings.Text = "バックアップ設定";
			this.btnBackupSettings.UseVisualStyleBackColor = false;
			this.btnBackupSettings.Click += new System.EventHandler(this.btnBackupSettings_Click);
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
			this.btnBackupState.TabIndex = 29;
			this.btnBackupState.TabStop = false;
			this.btnBackupState.Text = "バックアップ状況";
			this.btnBackupState.UseVisualStyleBackColor = false;
			this.btnBackupState.Click += new System.EventHandler(this.btnBackupState_Click);
			// 
			// btnRestoreSettings
			// 
			this.btnRestoreSettings.BackColor = System.Drawing.Color.Transparent;
			this.btnRestoreSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreSettings.BackgroundImage")));
			this.btnRestoreSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRestoreSettings.Cursor = System.Windows.Forms.Cursors.Hand;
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
			this.btnRestoreSettings.TabIndex = 30;
			this.btnRestoreSettings.TabStop = false;
			this.btnRestoreSettings.Text = "復元設定";
			this.btnRestoreSettings.UseVisualStyleBackColor = false;
			this.btnRestoreSettings.Click += new System.EventHandler(this.btnRestoreSettings_Click);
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
			this.btnRestoreState.TabIndex = 31;
			this.btnRestoreState.TabStop = false;
			this.btnRestoreState.Text = "復元状況";
			this.btnRestoreState.UseVisualStyleBackColor = false;
			this.btnRestoreState.Click += new System.EventHandler(this.btnRestoreState_Click);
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
			this.btnTop.TabIndex = 32;
			this.btnTop.TabStop = false;
			this.btnTop.UseVisualStyleBackColor = false;
			this.btnTop.Click += new System.EventHandler(this.btnTop_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(9, 84);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(660, 2);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 33;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(9, 120);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(660, 2);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 34;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(9, 156);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(660, 2);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox3.TabIndex = 35;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(9, 192);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(660, 2);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox4.TabIndex = 36;
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
			this.pictureBox5.Location = new System.Drawing.Point(218, 203);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(11, 11);
			this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox5.TabIndex = 37;
			this.pictureBox5.TabStop = false;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.linkLabel1.Location = new System.Drawing.Point(230, 200);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(99, 16);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "フォルダを追加";
			this.linkLabel1.Click += new System.EventHandler(this.lnkAddFolder_Click);
			// 
			// VELRINIXBackupSettingsForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(678, 420);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnTop);
			this.Controls.Add(this.btnRestoreState);
			this.Controls.Add(this.btnRestoreSettings);
			this.Controls.Add(this.btnBackupState);
			this.Controls.Add(this.btnBackupSettings);
			this.Controls.Add(this.btnChangeToFolder);
			this.Controls.Add(this.btnHideFileBackupYesNo);
			this.Controls.Add(this.btnChangeBackupTiming);
			this.Controls.Add(this.btnBackupOnOff);
			this.Controls.Add(this.pnlFromFolderList);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblToFolderPath);
			this.Controls.Add(this.lblBackupTiming);
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VELRINIXBackupSettingsForm";
			this.ShowIcon = true;
			this.Text = "フレッツ・あずけ～る 自動バックアップツール";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXBackupSettingsForm_FormClosed);
			this.Load += new System.EventHandler(this.VELRINIXBackupSettingsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
