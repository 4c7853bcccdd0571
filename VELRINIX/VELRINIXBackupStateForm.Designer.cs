using System.ComponentModel;
namespace VELRINIX
{
	public partial class VELRINIXBackupStateForm
	{
		private char[] m_aryStatusList;
		private global::System.Windows.Forms.Panel pnlHistoryList;
		private global::System.ComponentModel.BackgroundWorker bwAutobackupHistory;
		private global::System.Windows.Forms.Button btnTop;
		private global::System.Windows.Forms.Button btnRestoreState;
		private global::System.Windows.Forms.Button btnRestoreSettings;
		private global::System.Windows.Forms.Button btnBackupState;
		private global::System.Windows.Forms.Button btnBackupSettings;
		private global::System.Windows.Forms.Panel panel1;
		private global::System.Windows.Forms.Label label3;
		private global::System.Windows.Forms.Label label1;
		private global::System.Windows.Forms.Label label2;
		private global::System.Windows.Forms.Label label6;
		private global::System.Windows.Forms.Label label5;
		private global::System.Windows.Forms.Label label4;
		private global::System.Windows.Forms.Timer tmrCheckAutobackup;
		private global::System.ComponentModel.IContainer components;
		
		private void AsyncLoadAutobackupHistory()
		{
			if (!this.bwAutobackupHistory.IsBusy)
				this.bwAutobackupHistory.RunWorkerAsync();
		}
		
		private int DispScreen()
		{
			global::System.Drawing.Color color = default(global::System.Drawing.Color);
			int count = 0;
			int left = 0;
			int rowIndex = 0;
			string dateText  = null;
			int result = 0;
			int top = 0;
			global::System.Windows.Forms.Panel panel = null;
			
			while (this.pnlHistoryList.Controls.Count > 0)
				this.pnlHistoryList.Controls[0].Dispose();
			this.pnlHistoryList.Controls.Clear();
			count = 0;
			if (null != VELRINIXGlobal.BackupHistoryList)
			{
				count = VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count;
			}
			
			top = 0;
			this.m_aryStatusList = new char[count];
			rowIndex = 0;
			if (0 < count)
			{
				while (rowIndex < 20)
				{
					color = new global::System.Drawing.Color();
					if ('0' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						color = global::System.Drawing.Color.FromArgb(255, 245, 215);
					}
					else
					{
						if (0 == rowIndex % 2)
						{
							color = global::System.Drawing.Color.FromArgb(238, 247, 248);
						}
						else
						{
							color = global::System.Drawing.Color.FromArgb(255, 255, 255);
						}
					}
					            		
					panel = new global::System.Windows.Forms.Panel();
					panel.BackColor = color;
					panel.BorderStyle = System.Windows.Forms.BorderStyle.None;
					panel.Location = new System.Drawing.Point(0, top);
					panel.Name = "pnlRow" + rowIndex;
					panel.Size = new System.Drawing.Size(this.pnlHistoryList.Width - 21, 35);
					panel.TabIndex = 0;
					this.pnlHistoryList.Controls.Add(panel);
					
			    	dateText = string.Empty;
					result = global::Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].StartAt, ref dateText);
					if (0 != result)
					{
						return result;
					}

					global::System.Windows.Forms.Label statusDateStart = new global::System.Windows.Forms.Label();
					statusDateStart.BackColor = color;
					statusDateStart.AutoSize = false;
					statusDateStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					statusDateStart.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
					statusDateStart.Location = new System.Drawing.Point(0, 0);
					statusDateStart.Name = "lblBackupStartAt" + rowIndex;
					statusDateStart.Size = new System.Drawing.Size(80, panel.Height);
					statusDateStart.Text = dateText;
					statusDateStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					panel.Controls.Add(statusDateStart);
					left = statusDateStart.Width - 1;
					
					dateText = string.Empty;
					result = global::Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].EndAt, ref dateText);
					if (0 != result)
					{
						return result;
					}

					global::System.Windows.Forms.Label statusDateEnd = new global::System.Windows.Forms.Label();
					statusDateEnd.BackColor = color;
					statusDateEnd.AutoSize = false;
					statusDateEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					statusDateEnd.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
					statusDateEnd.Location = new System.Drawing.Point(left, 0);
					statusDateEnd.Name = "lblBackupEndAt" + rowIndex;
					statusDateEnd.Size = new System.Drawing.Size(80, panel.Height);
					statusDateEnd.Text = dateText;
					statusDateEnd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					panel.Controls.Add(statusDateEnd);
					left = statusDateEnd.Width + left - 1;
					
					global::VELRINIX.VELRINIXLabel lblFromFolder = new global::VELRINIX.VELRINIXLabel();
					lblFromFolder.BackColor = color;
					lblFromFolder.AutoSize = false;
					lblFromFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					lblFromFolder.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
					lblFromFolder.Location = new System.Drawing.Point(left, 0);
					lblFromFolder.Name = "lblFromFolder" + rowIndex;
					lblFromFolder.Size = new System.Drawing.Size(106, panel.Height);
					lblFromFolder.Text = VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].FromFolder;
					lblFromFolder.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					panel.Controls.Add(lblFromFolder);
					left = lblFromFolder.Width + left - 1;
					
					global::VELRINIX.VELRINIXLabel lblFileCount = new global::VELRINIX.VELRINIXLabel();
					lblFileCount.BackColor = color;
					lblFileCount.AutoSize = false;
					lblFileCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					lblFileCount.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
					lblFileCount.Location = new System.Drawing.Point(left, 0);
					lblFileCount.Name = "lblBackupFileCount" + rowIndex;
					lblFileCount.Size = new System.Drawing.Size(80, panel.Height);
					if ('3' != VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						lblFileCount.Text = VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].FileCount + "ファイル";
					}
					else
					{
						lblFileCount.Text = string.Empty;
					}
					lblFileCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					panel.Controls.Add(lblFileCount);
					left = lblFileCount.Width + left - 1;
					
					global::VELRINIX.VELRINIXLabel lblFileSize = new global::VELRINIX.VELRINIXLabel();
					lblFileSize.BackColor = color;
					lblFileSize.AutoSize = false;
					lblFileSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					lblFileSize.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
					lblFileSize.Location = new System.Drawing.Point(left, 0);
					lblFileSize.Name = "lblBackupFileSizeText" + rowIndex;
					lblFileSize.Size = new System.Drawing.Size(80, panel.Height);
					if ('3' != VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						lblFileSize.Text = VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].FileSizeText;
					}
					else
					{
						lblFileSize.Text = string.Empty;
					}
					lblFileSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
					panel.Controls.Add(lblFileSize);
					left = lblFileSize.Width + left - 1;
					
					global::VELRINIX.VELRINIXStatusLabel statusLabel = new global::VELRINIX.VELRINIXStatusLabel(120, panel.Height);
					statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					statusLabel.Name= "lblStatus" + rowIndex;
					statusLabel.Location = new System.Drawing.Point(left, 0);
					if ('0' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_RUNNING);
					}
					else if ('1' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_DONE);
					}
					else if ('2' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_ERROR, VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].ErrorStatus);
					}
					else if ('3' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NOEXEC);
					}
					panel.Controls.Add(statusLabel);
					this.m_aryStatusList[rowIndex] = VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status;
					left = statusLabel.Width + left - 1;
					
					global::System.Windows.Forms.Label lblLink =  new global::System.Windows.Forms.Label();
					lblLink.AutoSize = false;
					lblLink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					lblLink.Location = new System.Drawing.Point(left, 0);
					lblLink.Name = "lblLink" + rowIndex;
					lblLink.Size = new System.Drawing.Size(panel.Width - left, panel.Height);
					lblLink.Text = string.Empty;
					lblLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					panel.Controls.Add(lblLink);
					
					if ('3' != VELRINIXGlobal.BackupHistoryList.HistoryDataList[rowIndex].Status)
					{
						global::VELRINIX.VELRINIXImageButton btnDetail = new global::VELRINIX.VELRINIXImageButton();
					btnDetail .ImageNormal = global::Bratadex.Drawing.Image.LoadBmp("imgButtonDetail.png");
					btnDetail .ImageHover = global::Bratadex.Drawing.Image.LoadBmp("imgButtonDetailOver.png");
					btnDetail .BackColor = global::System.Drawing.Color.Transparent;
					btnDetail .FlatStyle = System.Windows.Forms.FlatStyle.Flat;
					btnDetail .FlatAppearance.BorderSize = 0;
					btnDetail .FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
					btnDetail .FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
					btnDetail .Image = global::Bratadex.Drawing.Image.LoadBmp("imgButtonDetail.png");
					btnDetail .Name = "btnDetail" + rowIndex;
					btnDetail .AutoSize = true;
					btnDetail .TabStop = false;
					btnDetail .Tag = rowIndex;
					btnDetail .UseVisualStyleBackColor = false;
					btnDetail .Cursor = System.Windows.Forms.Cursors.Hand;
					btnDetail .Click += new global::System.EventHandler(this.btnDetail_Click);
					lblLink.Controls.Add(btnDetail);
					}
					
					top = panel.Height + top - 1;
					rowIndex = rowIndex + 1;
					if (count <= rowIndex)
					{
						break;
					}
				}
			}
			
			this.pnlHistoryList.Focus();
			result = 0;
			
			return result;
		}
		
		private void OpenBackupState2Form(global::Bratadex.TeltaNix.HistoryData datHistoryData)
		{
    		this.m_frmVisible = VELRINIXGlobal.BackupManagement.DispBackup(datHistoryData, this.Location, new global::System.Windows.Forms.FormClosedEventHandler(this.BackupState2Form_FormClosed), new global::System.EventHandler(this.BackupState2Form_VisibleChanged));
		}
		
		private void VELRINIXBackupStateForm_Load(object sender, global::System.EventArgs e)
		{
			this.tmrCheckAutobackup.Enabled = true;
		}
		
		
		private void VELRINIXBackupStateForm_FormClosed(object sender, global::System.Windows.Forms.FormClosedEventArgs e)
		{
			if (null != this.tmrCheckAutobackup && this.tmrCheckAutobackup.Enabled)
				this.tmrCheckAutobackup.Enabled = false;
			
			if (null != this.bwAutobackupHistory && this.bwAutobackupHistory.IsBusy)
				this.bwAutobackupHistory.CancelAsync();
		}
		
		private void VELRINIXBackupStateForm_VisibleChanged(object sender, global::System.EventArgs e)
		{
			if (this.Visible)
				this.AsyncLoadAutobackupHistory();
		}
		
		private void btnTop_Click(object sender, global::System.EventArgs e)
		{
			this.CloseSelf(false, FormId.Widget);
		}
		
		private void btnBackupSettings_Click(object sender, global::System.EventArgs e)
		{
			this.CloseSelf(false, FormId.BackupSetting);
		}
		
		private void btnBackupState_Click(object sender, global::System.EventArgs e)
		{
			
		}
		
		private void btnRestoreSettings_Click(object sender, global::System.EventArgs e)
		{
			this.CloseSelf(false, FormId.RestoreSetting);
		}
		
		private void btnRestoreState_Click(object sender, global::System.EventArgs e)
		{
			this.CloseSelf(false, FormId.RestoreState);
		}
		
		private void btnListPrev_Click(object sender, global::System.EventArgs e)
		{
			
		}
		
		private void btnListNext_Click(object sender, global::System.EventArgs e)
		{
			
		}
		
		private void btnDetail_Click(object sender, global::System.EventArgs e)
		{
			int index = (int)((global::System.Windows.Forms.Button)sender).Tag;
			this.OpenBackupState2Form(VELRINIXGlobal.BackupHistoryList.HistoryDataList[index]);
			this.HideSelf();
		}
		
		private void tmrCheckAutobackup_Tick(object sender, global::System.EventArgs e)
		{
			int index = 0;
			int result = 0;
			bool bChanged = false;
			
			// The list has not been drawn yet, so there is nothing to compare against.
			if (null == this.m_aryStatusList)
				return;
			if (this.m_aryStatusList.Length != VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count)
			{
				result = this.DispScreen();
				if (0 != result)
				{
					VELRINIXCommon.DisplayError(result);
				}
				return;
			}
		
			for (index = 0; index < VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count; index = index + 1)
			{
				if ('0' == this.m_aryStatusList[index] && '0' == VELRINIXGlobal.BackupManagement.CheckExecBackup(VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].ClientAutobackupId))
				{
					if ('1' == VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].Status)
					{
						VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].Status = '1';
					}
					else
					{
						VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].Status = '2';
						if (0 == VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].ErrorStatus)
						{
							VELRINIXGlobal.BackupHistoryList.HistoryDataList[index].ErrorStatus = '9';
						}
					}
					bChanged = true;
				}
			}
			
			if (!bChanged)
			{
				return;
			}
			
			result = this.DispScreen();
			if (0 != result)
			{
				VELRINIXCommon.DisplayError(result);
			}
		}
		
		private void bwAutobackupHistory_DoWork(object sender, global::System.ComponentModel.DoWorkEventArgs e)
		{
			global::System.ComponentModel.BackgroundWorker bw = sender as global::System.ComponentModel.BackgroundWorker;
			if (!bw.CancellationPending && !VELRINIXGlobal.ExitDoing)
		    {
				int result = 0;
				int index = 0;
				global::Bratadex.TeltaNix.HistoryData histData = null;
				bool bUpdated = false;
				
				for (index = 0; index < VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count; index = index + 1)
				{
					histData = VELRINIXGlobal.BackupHistoryList.HistoryDataList[index];
					if ('0' == histData.Status)
					{
						if ('0' == VELRINIXGlobal.BackupManagement.CheckExecBackup(histData.ClientAutobackupId))
						{
							histData.Status = '2';
							histData.ErrorStatus = '9';
							bUpdated = true;
						}
					}
				}
				
				if (!bUpdated)
				{
					return;
				}
				
				result = global::Bratadex.Velrinix.Utils.Dat.SaveBackupHistoryList(global::Bratadex.TeltaNix.Enum.DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupHistoryList);
				if (0 != result)
				{
					throw new System.Exception(global::System.Convert.ToString(result));
				}
		    }
			else
			{
				e.Cancel = true;
			}
		}
		
		private void bwAutobackupHistory_RunWorkerCompleted(object sender, global::System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			int errorCode = 0;
			if (null != e.Error)
			{
				string message = e.Error.Message;
				if (!int.TryParse(message, out errorCode))
				{
					global::Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXBackupStateForm.cpp", "VELRINIX::VELRINIXBackupStateForm::bwAutobackupHistory_RunWorkerCompleted", 181, message);
					errorCode = 9999;
				}
			}
			else
			{
				if (e.Cancelled)
				{
					this.CloseSelf(false);
					return;
				}
				
				errorCode = this.DispScreen();
				if (0 == errorCode)
				{
					return;
				}
			}
			VELRINIXCommon.DisplayError(errorCode);
		}
		
		private void BackupState2Form_FormClosed(object sender, global::System.Windows.Forms.FormClosedEventArgs e)
		{
			if (!this.IsDisposed)
			{
				global::VELRINIX.VELRINIXBackupState2Form 		frmBackupState2 		= sender as global::VELRINIX.VELRINIXBackupState2Form;
				this.Location = frmBackupState2.Location;
				
				if (frmBackupState2.ParentClose)
				{
					if (FormId.NONE != frmBackupState2.OpenFormId)
					{
						this.CloseSelf(false, frmBackupState2.OpenFormId);
					}
					else
					{
						this.CloseSelf(true);
					}
				}
				else
				{
					this.ShowSelf();
				}
			}
		}
		private void BackupState2Form_VisibleChanged(object sender, global::System.EventArgs e)
		{
			if (!this.IsDisposed)
			{
				global::VELRINIX.VELRINIXBackupState2Form frmBackupState2 = sender as global::VELRINIX.VELRINIXBackupState2Form;
				if (!frmBackupState2.Visible)
				{
					this.Location = frmBackupState2.Location;
					
					if (frmBackupState2.ParentClose)
					{
						if (FormId.NONE != frmBackupState2.OpenFormId)
						{
							this.CloseSelf(false, frmBackupState2.OpenFormId);
						}
						else
						{
							this.CloseSelf(true);
						}
					}
					else
					{
						this.ShowSelf();
					}
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (null != this.m_frmVisible && this.m_frmVisible.Visible)
					{
						if ('4' == ((global::VELRINIX.VELRINIXBackupState2Form)this.m_frmVisible).GetOperationMode())
						{
							this.m_frmVisible.CloseSelf();
						}
						else
						{
							this.m_frmVisible.HideSelf();
						}
						this.m_frmVisible = null;
					}
					
					if (null != this.components)
					{
						this.components.Dispose();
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
		
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::VELRINIX.VELRINIXBackupStateForm));
			this.pnlHistoryList = new global::System.Windows.Forms.Panel();
			this.bwAutobackupHistory = new global::System.ComponentModel.BackgroundWorker();
			this.btnTop = new global::System.Windows.Forms.Button();
			this.btnRestoreState = new global::System.Windows.Forms.Button();
			this.btnRestoreSettings = new global::System.Windows.Forms.Button();
			this.btnBackupState = new global::System.Windows.Forms.Button();
			this.btnBackupSettings = new global::System.Windows.Forms.Button();
			this.panel1 = new global::System.Windows.Forms.Panel();
			this.label6 = new global::System.Windows.Forms.Label();
			this.label5 = new global::System.Windows.Forms.Label();
			this.label4 = new global::System.Windows.Forms.Label();
			this.label3 = new global::System.Windows.Forms.Label();
			this.label1 = new global::System.Windows.Forms.Label();
			this.label2 = new global::System.Windows.Forms.Label();
			this.tmrCheckAutobackup = new global::System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlHistoryList
			// 
			this.pnlHistoryList.AutoScroll = true;
			this.pnlHistoryList.Location = new global::System.Drawing.Point(20, 69);
			this.pnlHistoryList.Name = "pnlHistoryList";
			this.pnlHistoryList.Size = new global::System.Drawing.Size(638, 340);
			this.pnlHistoryList.TabIndex = 0;
			// 
			// bwAutobackupHistory
			// 
			this.bwAutobackupHistory.WorkerReportsProgress = true;
			this.bwAutobackupHistory.WorkerSupportsCancellation = true;
			this.bwAutobackupHistory.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.bwAutobackupHistory_DoWork);
			this.bwAutobackupHistory.RunWorkerCompleted += new global::System.ComponentModel.RunWorkerCompletedEventHandler(this.bwAutobackupHistory_RunWorkerCompleted);
			// 
			// btnTop
			// 
			this.btnTop.BackColor = global::System.Drawing.Color.Transparent;
			this.btnTop.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("btnTop.BackgroundImage");
			this.btnTop.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
			this.btnTop.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnTop.FlatAppearance.BorderSize = 0;
			this.btnTop.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
			this.btnTop.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
			this.btnTop.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnTop.ForeColor = global::System.Drawing.Color.White;
			this.btnTop.Location = new global::System.Drawing.Point(0, 0);
			this.btnTop.Margin = new global::System.Windows.Forms.Padding(0);
			this.btnTop.Name = "btnTop";
			this.btnTop.Size = new global::System.Drawing.Size(38, 39);
			this.btnTop.TabIndex = 37;
			this.btnTop.TabStop = false;
			this.btnTop.UseVisualStyleBackColor = false;
			this.btnTop.Click += new global::System.EventHandler(this.btnTop_Click);
			// 
			// btnRestoreState
			// 
			this.btnRestoreState.BackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreState.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("btnRestoreState.BackgroundImage");
			this.btnRestoreState.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
			this.btnRestoreState.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnRestoreState.FlatAppearance.BorderSize = 0;
			this.btnRestoreState.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreState.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreState.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnRestoreState.Font = new global::System.Drawing.Font("MS UI Gothic", 14F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnRestoreState.ForeColor = global::System.Drawing.Color.White;
			this.btnRestoreState.Location = new global::System.Drawing.Point(518, 0);
			this.btnRestoreState.Margin = new global::System.Windows.Forms.Padding(0);
			this.btnRestoreState.Name = "btnRestoreState";
			this.btnRestoreState.Size = new global::System.Drawing.Size(160, 39);
			this.btnRestoreState.TabIndex = 36;
			this.btnRestoreState.TabStop = false;
			this.btnRestoreState.Text = "復元状況";
			this.btnRestoreState.UseVisualStyleBackColor = false;
			this.btnRestoreState.Click += new global::System.EventHandler(this.btnRestoreState_Click);
			// 
			// btnRestoreSettings
			// 
			this.btnRestoreSettings.BackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreSettings.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("btnRestoreSettings.BackgroundImage");
			this.btnRestoreSettings.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
			this.btnRestoreSettings.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnRestoreSettings.FlatAppearance.BorderSize = 0;
			this.btnRestoreSettings.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreSettings.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
			this.btnRestoreSettings.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnRestoreSettings.Font = new global::System.Drawing.Font("MS UI Gothic", 14F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnRestoreSettings.ForeColor = global::System.Drawing.Color.White;
			this.btnRestoreSettings.Location = new global::System.Drawing.Point(358, 0);
			this.btnRestoreSettings.Margin = new global::System.Windows.Forms.Padding(0);
			this.btnRestoreSettings.Name = "btnRestoreSettings";
			this.btnRestoreSettings.Size = new global::System.Drawing.Size(160, 39);
			this.btnRestoreSettings.TabIndex = 35;
			this.btnRestoreSettings.TabStop = false;
			this.btnRestoreSettings.Text = "復元設定";
			this.btnRestoreSettings.UseVisualStyleBackColor = false;
			this.btnRestoreSettings.Click += new global::System.EventHandler(this.btnRestoreSettings_Click);
			// 
			// btnBackupState
			// 
			this.btnBackupState.BackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupState.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("btnBackupState.BackgroundImage");
			this.btnBackupState.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
			this.btnBackupState.Cursor = global::System.Windows.Forms.Cursors.Default;
			this.btnBackupState.FlatAppearance.BorderSize = 0;
			this.btnBackupState.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupState.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupState.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupState.Font = new global::System.Drawing.Font("MS UI Gothic", 14F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnBackupState.ForeColor = global::System.Drawing.Color.White;
			this.btnBackupState.Location = new global::System.Drawing.Point(198, 0);
			this.btnBackupState.Margin = new global::System.Windows.Forms.Padding(0);
			this.btnBackupState.Name = "btnBackupState";
			this.btnBackupState.Size = new global::System.Drawing.Size(160, 39);
			this.btnBackupState.TabIndex = 34;
			this.btnBackupState.TabStop = false;
			this.btnBackupState.Text = "バックアップ状況";
			this.btnBackupState.UseVisualStyleBackColor = false;
			this.btnBackupState.Click += new global::System.EventHandler(this.btnBackupState_Click);
			// 
			// btnBackupSettings
			// 
			this.btnBackupSettings.BackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupSettings.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("btnBackupSettings.BackgroundImage");
			this.btnBackupSettings.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.None;
			this.btnBackupSettings.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.btnBackupSettings.FlatAppearance.BorderSize = 0;
			this.btnBackupSettings.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupSettings.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
			this.btnBackupSettings.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupSettings.Font = new global::System.Drawing.Font("MS UI Gothic", 14F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnBackupSettings.ForeColor = global::System.Drawing.Color.White;
			this.btnBackupSettings.Location = new global::System.Drawing.Point(38, 0);
			this.btnBackupSettings.Margin = new global::System.Windows.Forms.Padding(0);
			this.btnBackupSettings.Name = "btnBackupSettings";
			this.btnBackupSettings.Size = new global::System.Drawing.Size(160, 39);
			this.btnBackupSettings.TabIndex = 33;
			this.btnBackupSettings.TabStop = false;
			this.btnBackupSettings.Text = "バックアップ設定";
			this.btnBackupSettings.UseVisualStyleBackColor = false;
			this.btnBackupSettings.Click += new global::System.EventHandler(this.btnBackupSettings_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = global::System.Drawing.Color.FromArgb(242, 242, 242);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new global::System.Drawing.Point(20, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new global::System.Drawing.Size(617, 20);
			this.panel1.TabIndex = 38;
			// 
			// label6
			// 
			this.label6.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label6.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label6.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label6.Location = new global::System.Drawing.Point(421, 0);
			this.label6.Name = "label6";
			this.label6.Size = new global::System.Drawing.Size(196, 20);
			this.label6.TabIndex = 6;
			this.label6.Text = "ステータス";
			this.label6.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label5.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label5.Location = new global::System.Drawing.Point(342, 0);
			this.label5.Name = "label5";
			this.label5.Size = new global::System.Drawing.Size(80, 20);
			this.label5.TabIndex = 5;
			this.label5.Text = "容量";
			this.label5.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label4.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label4.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label4.Location = new global::System.Drawing.Point(263, 0);
			this.label4.Name = "label4";
			this.label4.Size = new global::System.Drawing.Size(80, 20);
			this.label4.TabIndex = 4;
			this.label4.Text = "ファイル数";
			this.label4.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label3.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label3.Location = new global::System.Drawing.Point(158, 0);
			this.label3.Name = "label3";
			this.label3.Size = new global::System.Drawing.Size(106, 20);
			this.label3.TabIndex = 3;
			this.label3.Text = "バックアップ元";
			this.label3.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label1.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label1.Location = new global::System.Drawing.Point(79, 0);
			this.label1.Name = "label1";
			this.label1.Size = new global::System.Drawing.Size(80, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "終了日時";
			this.label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.label2.Font = new global::System.Drawing.Font("MS UI Gothic", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label2.Location = new global::System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new global::System.Drawing.Size(80, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "開始日時";
			this.label2.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrCheckAutobackup
			// 
			this.tmrCheckAutobackup.Interval = 1000;
			this.tmrCheckAutobackup.Tick += new global::System.EventHandler(this.tmrCheckAutobackup_Tick);
			// 
			// VELRINIXBackupStateForm
			// 
			this.ClientSize = new global::System.Drawing.Size(678, 420);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnTop);
			this.Controls.Add(this.btnRestoreState);
			this.Controls.Add(this.btnRestoreSettings);
			this.Controls.Add(this.btnBackupState);
			this.Controls.Add(this.btnBackupSettings);
			this.Controls.Add(this.pnlHistoryList);
			this.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "VELRINIXBackupStateForm";
			this.ShowIcon = true;
			this.Text = "フレッツ・あずけ～る 自動バックアップツール";
			this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.VELRINIXBackupStateForm_FormClosed);
			this.Load += new global::System.EventHandler(this.VELRINIXBackupStateForm_Load);
			this.VisibleChanged += new global::System.EventHandler(this.VELRINIXBackupStateForm_VisibleChanged);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
