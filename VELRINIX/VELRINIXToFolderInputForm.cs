/*
 * Collects a name for the backup destination folder, checks it, creates that folder on the server
 * and saves the resulting folder ID in the global backup settings. Loading the form starts
 * bwFileDetail, which fetches details of the current destination folder into m_fdToFolder; its
 * completion fills the text box, or uses the machine name if the box is still empty. Next trims
 * and checks the name, then runs bwCreateFolder with that text as its argument. Both workers
 * report failure by throwing an Exception whose message is a numeric code, and the completion
 * handlers parse that code back out. Skip appears only during initial setup and saves a schedule
 * with no destination folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bratadex.Drawing;
using Bratadex.Velrinix;
using Bratadex.Velrinix.Data;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using Bratadex.Utils;

namespace VELRINIX
{
	public class VELRINIXToFolderInputForm : VELRINIXExForm
	{
		private VELRINIXImageButton btnNext;

		private PictureBox pictureBox1;

		private VELRINIXImageButton btnSkip;

		private IContainer components = null;

		/// <summary>
		/// Replaced on each bwFileDetail run and released by DisposeOfOwnResources.
		/// </summary>
		private FileData m_fdToFolder;

		private VELRINIXLabel label1;

		private VELRINIXLabel label2;

		private TextBox txtFolderName;

		private BackgroundWorker bwCreateFolder;

		private BackgroundWorker bwFileDetail;

		public VELRINIXToFolderInputForm()
		{
			// Stays false if InitializeComponent or any image load throws, so the finally disposes
			// the half-built form before the exception leaves the constructor.
			bool bSucceeded = false;
			try
			{
				this.InitializeComponent();
				this.m_fdToFolder = null;
				this.btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
				this.btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");
				this.btnSkip.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSkip.png");
				this.btnSkip.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSkipOver.png");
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

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool bDisposing)
		{
			// When disposing, own resources are released first, and base.Dispose(true) still runs
			// in the finally if that throws; the return skips the base.Dispose(false) call below.
			if (bDisposing)
			{
				try
				{
					this.DisposeOfOwnResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

		private void DisposeOfOwnResources()
		{
			FileData fdToFolder = this.m_fdToFolder;
			if (fdToFolder != null)
			{
				fdToFolder.Dispose();
				this.m_fdToFolder = null;
			}
			IContainer container = this.components;
			if (container != null)
			{
				container.Dispose();
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(VELRINIXToFolderInputForm));
			this.label1 = new VELRINIXLabel();
			this.label2 = new VELRINIXLabel();
			this.txtFolderName = new TextBox();
			this.bwCreateFolder = new BackgroundWorker();
			this.bwFileDetail = new BackgroundWorker();
			this.btnNext = new VELRINIXImageButton();
			this.pictureBox1 = new PictureBox();
			this.btnSkip = new VELRINIXImageButton();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			this.SuspendLayout();
			this.label1.BackColor = Color.Transparent;
			this.label1.BorderStyle = BorderStyle.None;
			this.label1.Font = new Font("MS UI Gothic", 14f, FontStyle.Bold, GraphicsUnit.Pixel, 128);
			this.label1.Location = new Point(94, 120);
			this.label1.Name = "label1";
			this.label1.ReadOnly = true;
			this.label1.Size = new Size(450, 14);
			this.label1.TabIndex = 0;
			this.label1.TabStop = false;
			this.label1.Text = "バックアップ先のフレッツ・あずけ～る上のフォルダ名を入力してください。";
			this.label2.BackColor = Color.Transparent;
			this.label2.BorderStyle = BorderStyle.None;
			this.label2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.label2.Location = new Point(94, 179);
			this.label2.Name = "label2";
			this.label2.ReadOnly = true;
			this.label2.Size = new Size(357, 12);
			this.label2.TabIndex = 1;
			this.label2.TabStop = false;
			this.label2.Text = "例）仕事用ノートパソコン、家庭用パソコン等";
			this.txtFolderName.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.txtFolderName.Location = new Point(94, 154);
			this.txtFolderName.Name = "txtFolderName";
			this.txtFolderName.Size = new Size(490, 19);
			this.txtFolderName.TabIndex = 2;
			this.txtFolderName.TextChanged += new EventHandler(this.txtFolderName_TextChanged);
			this.bwCreateFolder.WorkerReportsProgress = true;
			this.bwCreateFolder.WorkerSupportsCancellation = true;
			this.bwCreateFolder.DoWork += new DoWorkEventHandler(this.bwCreateFolder_DoWork);
			this.bwCreateFolder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwCreateFolder_RunWorkerCompleted);
			this.bwFileDetail.DoWork += new DoWorkEventHandler(this.bwFileDetail_DoWork);
			this.bwFileDetail.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwFileDetail_RunWorkerCompleted);
			this.btnNext.AutoSize = true;
			this.btnNext.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnNext.BackColor = Color.Transparent;
			this.btnNext.Cursor = Cursors.Hand;
			this.btnNext.Enabled = false;
			this.btnNext.FlatAppearance.BorderSize = 0;
			this.btnNext.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnNext.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnNext.FlatStyle = FlatStyle.Flat;
			this.btnNext.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnNext.Image");
			this.btnNext.ImageHover = null;
			this.btnNext.ImageNormal = null;
			this.btnNext.Location = new Point(476, 234);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new Size(138, 43);
			this.btnNext.TabIndex = 53;
			this.btnNext.UseVisualStyleBackColor = false;
			this.btnNext.Click += new EventHandler(this.btnNext_Click);
			this.pictureBox1.Image = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
			this.pictureBox1.Location = new Point(64, 100);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(550, 128);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 54;
			this.pictureBox1.TabStop = false;
			this.btnSkip.AutoSize = true;
			this.btnSkip.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnSkip.BackColor = Color.Transparent;
			this.btnSkip.Cursor = Cursors.Hand;
			this.btnSkip.FlatAppearance.BorderSize = 0;
			this.btnSkip.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnSkip.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnSkip.FlatStyle = FlatStyle.Flat;
			this.btnSkip.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnSkip.Image");
			this.btnSkip.ImageHover = null;
			this.btnSkip.ImageNormal = null;
			this.btnSkip.Location = new Point(332, 234);
			this.btnSkip.Name = "btnSkip";
			this.btnSkip.Size = new Size(138, 43);
			this.btnSkip.TabIndex = 52;
			this.btnSkip.UseVisualStyleBackColor = false;
			this.btnSkip.Visible = false;
			this.btnSkip.Click += new EventHandler(this.btnSkip_Click);
			this.BackColor = Color.FromArgb(238, 238, 238);
			this.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("$this.BackgroundImage");
			base.ClientSize = new Size(678, 420);
			base.Controls.Add(this.btnSkip);
			base.Controls.Add(this.btnNext);
			base.Controls.Add(this.txtFolderName);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.pictureBox1);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "VELRINIXToFolderInputForm";
			this.ShowIcon = true;
			base.FormClosed += new FormClosedEventHandler(this.VELRINIXToFolderInput_FormClosed);
			base.Load += new EventHandler(this.VELRINIXToFolderInputForm_Load);
			((ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void DispScreen()
		{
			this.AsyncLoadFileDetail();
		}

		private void AsyncLoadFileDetail()
		{
			// RunWorkerAsync throws while the worker is already running, so a repeated request
			// during a load is ignored.
			if (!this.bwFileDetail.IsBusy)
			{
				this.bwFileDetail.RunWorkerAsync();
			}
		}

		private void AsyncCreateFolder()
		{
			if (!this.bwCreateFolder.IsBusy)
			{
				// The worker reads the name from e.Argument, not from the control.
				this.bwCreateFolder.RunWorkerAsync(this.txtFolderName.Text);
			}
		}

		private void VELRINIXToFolderInputForm_Load(object sender, EventArgs e)
		{
			this.DispScreen();
			// Skip is offered only when settings exist and initial setup is not yet complete.
			if (VELRINIXGlobal.BackupSettings != null && !VELRINIXGlobal.BackupSettings.CheckInitializeCompleted())
			{
				this.btnSkip.Visible = true;
			}
		}

		private void VELRINIXToFolderInput_FormClosed(object sender, FormClosedEventArgs e)
		{
			BackgroundWorker createFolderWorker = this.bwCreateFolder;
			// CancelAsync only sets CancellationPending, and each DoWork checks it only at its
			// start, so a call already under way runs to its end.
			if (null != createFolderWorker && createFolderWorker.IsBusy)
			{
				this.bwCreateFolder.CancelAsync();
			}
			BackgroundWorker fileDetailWorker = this.bwFileDetail;
			if (null != fileDetailWorker && fileDetailWorker.IsBusy)
			{
				this.bwFileDetail.CancelAsync();
			}
		}

		private void txtFolderName_TextChanged(object sender, EventArgs e)
		{
			// Whitespace-only text enables Next; btnNext_Click trims it and returns silently if
			// nothing remains.
			if (!string.IsNullOrEmpty(this.txtFolderName.Text))
			{
				this.btnNext.Enabled = true;
				return;
			}
			this.btnNext.Enabled = false;
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			this.txtFolderName.Text = this.txtFolderName.Text.Trim();
			int nRet;
			// A running backup blocks the change with 8005 before the name is checked.
			if (VELRINIXGlobal.BackupManagement != null && VELRINIXGlobal.BackupManagement.CheckBackupExec())
			{
				nRet = 8005;
			}
			else
			{
				if (string.IsNullOrEmpty(this.txtFolderName.Text))
				{
					return;
				}
				// Checks run in order: over 255 characters gives 8013, a leading dot 8012, any of
				// \ / : , ; * ? " < > | 8011. For example, ".a*" gives 8012 and "a:b" gives 8011.
				if (255 < this.txtFolderName.Text.Length)
				{
					nRet = 8013;
				}
				else if (Regex.IsMatch(this.txtFolderName.Text, "^[.]"))
				{
					nRet = 8012;
				}
				else if (Regex.IsMatch(this.txtFolderName.Text, "[\\\\/:,;*?\"<>|]"))
				{
					nRet = 8011;
				}
				else
				{
					this.AsyncCreateFolder();
					return;
				}
			}
			VELRINIXCommon.DisplayError(nRet);
		}

		private void btnSkip_Click(object sender, EventArgs e)
		{
			int nRet;
			DateTime now = DateTime.Now;
			// Takes day, hour and minute from the current time, so at 14:30 on the 5th the values
			// are 5, 14 and 30. The form closes to the widget only if both the save and the
			// schedule step return 0; otherwise the first nonzero code is shown.
			VELRINIXGlobal.BackupSettings.BackupTiming = '1';
			VELRINIXGlobal.BackupSettings.BackupTimingDayOfMonth = now.Day;
			VELRINIXGlobal.BackupSettings.BackupTimingHour = now.Hour;
			VELRINIXGlobal.BackupSettings.BackupTimingMin = now.Minute;
			VELRINIXGlobal.BackupSettings.ToFolderId = string.Empty;
			VELRINIXGlobal.BackupSettings.ToFolderPath = string.Empty;
			nRet = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
			if (nRet == 0)
			{
				nRet = Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);
				if (nRet == 0)
				{
					base.CloseSelf(false, FormId.Widget);
					return;
				}
			}
			VELRINIXCommon.DisplayError(nRet);
		}

		private void bwFileDetail_DoWork(object sender, DoWorkEventArgs e)
		{
			// A pending cancel or an exit in progress ends the job before any session or server
			// call.
			if ((sender as BackgroundWorker).CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				e.Cancel = true;
				return;
			}
			int nRet = SessionKeeper.Recover();
			if (nRet != 0)
			{
				throw new Exception(Convert.ToString(nRet));
			}
			// The previous FileData is disposed before it is replaced, so repeated loads do not
			// leave it behind.
			FileData fdOld = this.m_fdToFolder;
			if (fdOld != null)
			{
				fdOld.Dispose();
				this.m_fdToFolder = null;
			}
			this.m_fdToFolder = FileData.Create();
			if (this.m_fdToFolder == null)
			{
				nRet = 1002;
				BaseLog.WriteErrorLog("VELRINIXToFolderInputForm.cpp", "VELRINIX::VELRINIXToFolderInputForm::bwFileDetail_DoWork", 207, BaseError.GetErrorMessage(1002));
			}
			else
			{
				// Without a stored ToFolderId, nRet stays 0 from Recover and the freshly created
				// FileData is left as it is.
				if (VELRINIXGlobal.BackupSettings != null && !string.IsNullOrEmpty(VELRINIXGlobal.BackupSettings.ToFolderId))
				{
					nRet = Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, VELRINIXGlobal.BackupSettings.ToFolderId, this.m_fdToFolder);
				}
			}
			if (nRet != 0)
			{
				throw new Exception(Convert.ToString(nRet));
			}
		}

		private void bwFileDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			int nRet = 0;
			if (e.Error != null)
			{
				string message = e.Error.Message;
				// A message that is not a number comes from an unexpected exception, so it is
				// logged and shown as 9999. Code 1802 resets the user state without a message, and
				// any other code is displayed.
				if (!int.TryParse(message, out nRet))
				{
					BaseLog.WriteErrorLog("VELRINIXToFolderInputForm.cpp", "VELRINIX::VELRINIXToFolderInputForm::bwFileDetail_RunWorkerCompleted", 245, message);
					nRet = 9999;
					VELRINIXCommon.DisplayError(nRet);
				}
				else if (nRet == 1802)
				{
					SessionKeeper.InitializeUserState();
				}
				else
				{
					VELRINIXCommon.DisplayError(nRet);
				}
			}
			else
			{
				if (!e.Cancelled)
				{
					this.txtFolderName.Text = this.m_fdToFolder.FileName;
				}
				nRet = 0;
			}
			// This also runs after an error or a cancel, so an empty box always gets the machine
			// name as a default.
			if (string.IsNullOrEmpty(this.txtFolderName.Text))
			{
				this.txtFolderName.Text = Environment.MachineName;
			}
		}

		private void bwCreateFolder_DoWork(object sender, DoWorkEventArgs e)
		{
			// errorInfo collects the failure details from CreateToFolder, which are used for
			// logging below.
			ErrorInfo errorInfo = ErrorInfo.Create();
			if (errorInfo == null)
			{
				int num = 1002;
				BaseLog.WriteErrorLog("VELRINIXToFolderInputForm.cpp", "VELRINIX::VELRINIXToFolderInputForm::bwCreateFolder_DoWork", 293, BaseError.GetErrorMessage(1002));
				throw new Exception(Convert.ToString(num));
			}
			BackgroundWorker backgroundWorker = sender as BackgroundWorker;
			int nRet;
			if (backgroundWorker.CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				e.Cancel = true;
			}
			else
			{
				nRet = SessionKeeper.Recover();
				if (nRet != 0)
				{
					throw new Exception(Convert.ToString(nRet));
				}
				string strToFolderId = string.Empty;
				// The folder name is passed in as the worker argument; btnNext_Click
				// trims it before the worker starts.
				string folderName = e.Argument as string;
				nRet = Api.CreateToFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, folderName, '0', ref strToFolderId, errorInfo);
				if (nRet != 0)
				{
					// The response status and error codes are added to the log only when both are
					// nonzero.
					if (errorInfo.ResponseStatusCode != 0 && errorInfo.ResponseErrorCode != 0)
					{
						BaseLog2.WriteErrorLog(errorInfo.File, errorInfo.Function, errorInfo.Line, BaseError.GetErrorMessage(errorInfo.ErrorCode), errorInfo.LoginId, new object[]
						{
							"folderName",
							folderName,
							"statusCode",
							(long)errorInfo.ResponseStatusCode,
							"errorCode",
							(long)errorInfo.ResponseErrorCode
						});
					}
					else
					{
						BaseLog2.WriteErrorLog(errorInfo.File, errorInfo.Function, errorInfo.Line, BaseError.GetErrorMessage(errorInfo.ErrorCode), errorInfo.LoginId, new object[]
						{
							"folderName",
							folderName
						});
					}
					throw new Exception(Convert.ToString(nRet));
				}
				else
				{
					// The new ID is saved before the worker finishes; a save failure is thrown as
					// its code, like an API failure.
					VELRINIXGlobal.BackupSettings.ToFolderId = strToFolderId;
					nRet = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
					if (nRet != 0)
					{
						throw new Exception(Convert.ToString(nRet));
					}
				}
			}
			errorInfo.Dispose();
		}

		private void bwCreateFolder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			int nRet = 0;
			if (e.Error != null)
			{
				string message = e.Error.Message;
				// Codes are decoded as in the file-detail handler, but here 1802 returns at once,
				// so no error is shown.
				if (!int.TryParse(message, out nRet))
				{
					BaseLog.WriteErrorLog("VELRINIXToFolderInputForm.cpp", "VELRINIX::VELRINIXToFolderInputForm::bwCreateFolder_RunWorkerCompleted", 377, message);
					nRet = 9999;
				}
				else if (nRet == 1802)
				{
					SessionKeeper.InitializeUserState();
					return;
				}
				VELRINIXCommon.DisplayError(nRet);
				return;
			}
			if (!e.Cancelled)
			{
				// With setup already complete, the form closes with no next form named; during
				// initial setup, FromFolderInput is named as the next form.
				if (VELRINIXGlobal.BackupSettings != null && VELRINIXGlobal.BackupSettings.CheckInitializeCompleted())
				{
					base.CloseSelf(false);
					return;
				}
				base.CloseSelf(true, FormId.FromFolderInput);
			}
		}
	}
}
