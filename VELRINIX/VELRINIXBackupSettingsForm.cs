/*
 * Shows and edits the automatic backup settings held in VELRINIXGlobal.BackupSettings and starts
 * or cancels per-folder manual backups. DispScreen redraws the whole screen from those settings:
 * the on/off and hidden-file switch images, the timing text, one row per source folder, and then a
 * background fetch of the destination folder path. Row buttons carry their folder index in Tag,
 * and m_lstStatusLabel and m_lstExecButton are filled in the same order as BackupFolderDataList,
 * so index i in every list is the same folder. Every change is saved with Dat.SaveBackupSettings
 * before the screen is updated. Child input forms are opened one at a time while this form hides,
 * and their FormClosed handlers refresh and reshow it. A 10-second timer keeps the row buttons in
 * step with running backups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Bratadex;
using Bratadex.Drawing;
using Bratadex.Velrinix;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;
using Bratadex.Utils;

namespace VELRINIX
{
	public partial class VELRINIXBackupSettingsForm : VELRINIXExForm
	{
		private VELRINIXLabel label1;
		private VELRINIXLabel lblBackupTiming;
		private VELRINIXLabel lblToFolderPath;
		private VELRINIXLabel label4;
		private VELRINIXLabel label5;
		private VELRINIXLabel label6;
		private VELRINIXLabel label7;
		private Panel pnlFromFolderList;
		private BackgroundWorker bwFileDetail;
		private System.Windows.Forms.Timer tmrCheckAutobackup;
		private Button btnBackupOnOff;
		private VELRINIXImageButton btnChangeBackupTiming;
		private Button btnHideFileBackupYesNo;
		private VELRINIXImageButton btnChangeToFolder;
		private Button btnBackupSettings;
		private Button btnBackupState;
		private Button btnRestoreSettings;
		private Button btnRestoreState;
		private Button btnTop;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private PictureBox pictureBox3;
		private PictureBox pictureBox4;
		private PictureBox pictureBox5;
		private LinkLabel linkLabel1;

		/// <summary>
		/// Mirrors the auto-backup state last drawn on btnBackupOnOff; btnBackupOnOff_Click toggles
		/// from this value, not from the settings object.
		/// </summary>
		private bool m_bAutoBackupFlg;
		private bool m_bBackupHiddenFiles;
		/// <summary>
		/// Destination folder detail written by bwFileDetail_DoWork on the worker thread and
		/// disposed there or in Dispose.
		/// </summary>
		private FileData m_fdToFolder;
		/// <summary>
		/// Built by DispFromFolderList with one entry per folder row, in the same order as
		/// BackupFolderDataList and m_lstStatusLabel. It stays null when the list is empty.
		/// </summary>
		private List<Button> m_lstExecButton;
		private List<VELRINIXStatusLabel> m_lstStatusLabel;
		/// <summary>
		/// At most one instance of each child input form exists; the Open methods do nothing while
		/// the field is set, and the Closed handlers dispose it and clear it.
		/// </summary>
		private VELRINIXBackupTimingInputForm m_frmBackupTimingInput;
		private VELRINIXToFolderInputForm m_frmToFolderInput;
		private VELRINIXFromFolderInputForm m_frmFromFolderInput;

		public VELRINIXBackupSettingsForm()
		{
			InitializeComponent();

			m_bAutoBackupFlg = false;
			m_bBackupHiddenFiles = false;
			m_fdToFolder = null;
			m_lstExecButton = null;
			m_lstStatusLabel = null;
			m_frmBackupTimingInput = null;
			m_frmToFolderInput = null;
			m_frmFromFolderInput = null;

			// The two change buttons share one normal image and one hover image.
			btnChangeBackupTiming.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonChange.png");
			btnChangeBackupTiming.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonChangeOver.png");
			btnChangeToFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonChange.png");
			btnChangeToFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonChangeOver.png");
		}

		/// <summary>
		/// The path label is filled from the settings before DispScreen so it shows the saved path
		/// until the background fetch replaces it. The timer is enabled only when DispScreen
		/// succeeds, so tick handling never runs against a screen that failed to build.
		/// </summary>
		private void VELRINIXBackupSettingsForm_Load(object sender, EventArgs e)
		{
			if (VELRINIXGlobal.BackupSettings != null)
			{
				lblToFolderPath.Text = VELRINIXGlobal.BackupSettings.ToFolderPath;
			}
			else
			{
				lblToFolderPath.Text = string.Empty;
			}

			int nErrCode = DispScreen();
			if (0 != nErrCode)
			{
				VELRINIXCommon.DisplayError(nErrCode);
				return;
			}

			tmrCheckAutobackup.Enabled = true;
		}

		/// <summary>
		/// Stops the polling timer and asks the worker to stop. DoWork only checks
		/// CancellationPending at its start, so a fetch already past that point runs to the end.
		/// </summary>
		private void VELRINIXBackupSettingsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (tmrCheckAutobackup != null && tmrCheckAutobackup.Enabled)
			{
				tmrCheckAutobackup.Enabled = false;
			}

			if (bwFileDetail != null && bwFileDetail.IsBusy)
			{
				bwFileDetail.CancelAsync();
			}
		}

		/// <summary>
		/// The tab buttons pass a FormId to CloseSelf with false. The settings tab handler below is
		/// empty.
		/// </summary>
		private void btnTop_Click(object sender, EventArgs e)
		{
			CloseSelf(false, FormId.Widget);
		}

		private void btnBackupSettings_Click(object sender, EventArgs e)
		{
		}

		private void btnBackupState_Click(object sender, EventArgs e)
		{
			CloseSelf(false, FormId.BackupState);
		}

		private void btnRestoreSettings_Click(object sender, EventArgs e)
		{
			CloseSelf(false, FormId.RestoreSetting);
		}


		private void btnRestoreState_Click(object sender, EventArgs e)
		{
			CloseSelf(false, FormId.RestoreState);
		}

		/// <summary>
		/// Error 8005 blocks every toggle while CheckBackupExec reports true. Switching on (field
		/// false) also needs a destination path: an empty lblToFolderPath.Text gives 8023.
		/// Switching off needs no path. On success ChangeBackupFlag has already saved and redrawn,
		/// so nothing is shown.
		/// </summary>
		private void btnBackupOnOff_Click(object sender, EventArgs e)
		{
			int nErrCode;

			if (CheckBackupExec())
			{
				nErrCode = 8005;
			}
			else if (m_bAutoBackupFlg == false && lblToFolderPath.Text.Length == 0)
			{
				nErrCode = 8023;
			}
			else
			{
				nErrCode = ChangeBackupFlag(!m_bAutoBackupFlg);
				if (nErrCode == 0)
				{
					return;
				}
			}

			VELRINIXCommon.DisplayError(nErrCode);
		}

		/// <summary>
		/// The timing form opens only when no backup is reported as running; this form then hides
		/// until BackupTimingInputForm_Closed shows it again.
		/// </summary>
		private void btnChangeBackupTiming_Click(object sender, EventArgs e)
		{
			if (CheckBackupExec())
			{
				VELRINIXCommon.DisplayError(8005);
				return;
			}

			OpenBackupTimingInputForm();
			HideSelf();
		}

		/// <summary>
		/// Toggles the hidden-file option with the same 8005 guard as the other switches, but
		/// without a destination check.
		/// </summary>
		private void btnHideFileBackupYesNo_Click(object sender, EventArgs e)
		{
			int nErrCode;

			if (CheckBackupExec())
			{
				nErrCode = 8005;
			}
			else
			{
				nErrCode = ChangeBackupHiddenFiles(!m_bBackupHiddenFiles);
				if (nErrCode == 0)
				{
					return;
				}
			}

			VELRINIXCommon.DisplayError(nErrCode);
		}

		private void btnChangeToFolder_Click(object sender, EventArgs e)
		{
			if (CheckBackupExec())
			{
				VELRINIXCommon.DisplayError(8005);
				return;
			}

			OpenToFolderInputForm();
			HideSelf();
		}

		/// <summary>
		/// Adding a folder has no running-backup check, unlike the other change buttons.
		/// </summary>
		private void lnkAddFolder_Click(object sender, EventArgs e)
		{
			OpenFromFolderInputForm();
			HideSelf();
		}

		/// <summary>
		/// Handles the per-row exec/stop button; Tag holds the row index set by DispFromFolderList.
		/// A row with an autobackup id is either cancelled (state '1' or '2'), reported as info
		/// 8006 (state '3'), or treated as stale: its id is cleared, saved and the row reset. A row
		/// without an id starts a new backup through Backup unless any backup is already running
		/// (8004).
		/// </summary>
		private void btnExec_Click(object sender, EventArgs e)
		{
			int nErrCode;
			string strClientAutobackupId;
			BackupFolderData objBackupFolderData;

			Button objButton = sender as Button;
			int nIndex = (int)objButton.Tag;

			objBackupFolderData = VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex];
			if (objBackupFolderData == null)
			{
				nErrCode = 9999;
				BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::btnExec_Click", 700, BaseError.GetErrorMessage(9999));
				VELRINIXCommon.DisplayError(nErrCode);
				return;
			}

			strClientAutobackupId = objBackupFolderData.ClientAutobackupId;
			if (string.IsNullOrEmpty(strClientAutobackupId) == false)
			{
				// CheckExecBackup is called once per comparison, so the state can differ between
				// the calls.
				if ('1' == VELRINIXGlobal.BackupManagement.CheckExecBackup(strClientAutobackupId) || '2' == VELRINIXGlobal.BackupManagement.CheckExecBackup(strClientAutobackupId))
				{
					VELRINIXGlobal.BackupManagement.CancelBackup(strClientAutobackupId);
					return;
				}

				if ('3' == VELRINIXGlobal.BackupManagement.CheckExecBackup(strClientAutobackupId))
				{
					BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::btnExec_Click", 713, BaseError.GetErrorMessage(8006));
					VELRINIXCommon.DisplayInfo(BaseError.GetErrorMessage(8006));
					return;
				}

				// Any other state means the id no longer refers to a live backup, so it is dropped
				// and persisted before the row returns to the run text.
				objBackupFolderData.ClientAutobackupId = string.Empty;

				nErrCode = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
				if (nErrCode == 0)
				{
					m_lstStatusLabel[nIndex].SetStatus(0);

					objButton.ForeColor = Color.FromArgb(0, 0, 255);
					objButton.Text = "今すぐ実行する";
					return;
				}
			}
			else
			{
				if (VELRINIXGlobal.BackupManagement.CheckBackupExec())
				{
					nErrCode = 8004;
					BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::btnExec_Click", 731, BaseError.GetErrorMessage(8004));
					VELRINIXCommon.DisplayError(nErrCode);
					return;
				}

				nErrCode = Backup(nIndex);
				if (nErrCode == 0)
				{
					return;
				}
			}

			// 8006 is shown with DisplayInfo rather than DisplayError; every other non-zero code,
			// including save and Backup failures, goes to DisplayError.
			if (nErrCode == 8006)
			{
				VELRINIXCommon.DisplayInfo(BaseError.GetErrorMessage(8006));
			}
			else
			{
				VELRINIXCommon.DisplayError(nErrCode);
			}
		}

		/// <summary>
		/// Removes a folder row. It refuses with 8005 while the row has an id whose state is not
		/// '0', gives 1003 if RemoveBackupFolderData fails, then saves, rebuilds the next schedule
		/// and redraws the list, stopping at the first non-zero code. The redraw is needed because
		/// removing index 1 of three folders shifts the former index 2 to 1, and only a rebuild
		/// gives the buttons matching Tags.
		/// </summary>
		private void btnRelease_Click(object sender, EventArgs e)
		{
			int nErrCode;
			string strClientAutobackupId;
			BackupFolderData objBackupFolderData;

			Button objButton = sender as Button;
			int nIndex = (int)objButton.Tag;

			objBackupFolderData = VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex];
			if (objBackupFolderData == null)
			{
				nErrCode = 9999;
				BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::btnRelease_Click", 771, BaseError.GetErrorMessage(9999));
			}
			else
			{
				strClientAutobackupId = objBackupFolderData.ClientAutobackupId;
				if (string.IsNullOrEmpty(strClientAutobackupId) == false && '0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(strClientAutobackupId))
				{
					nErrCode = 8005;
				}
				else if (VELRINIXGlobal.BackupSettings.RemoveBackupFolderData(nIndex) == false)
				{
					nErrCode = 1003;
				}
				else
				{
					nErrCode = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
					if (nErrCode == 0)
					{
						nErrCode = Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);
					}
					if (nErrCode == 0)
					{
						nErrCode = DispFromFolderList();
					}
					if (nErrCode == 0)
					{
						return;
					}
				}
			}

			VELRINIXCommon.DisplayError(nErrCode);
		}


		/// <summary>
		/// Runs on the worker thread. Error codes leave this method as exceptions whose message is
		/// the code in decimal, which bwFileDetail_RunWorkerCompleted parses back; plain returns
		/// mean no path update.
		/// </summary>
		private void bwFileDetail_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker backgroundWorker = sender as BackgroundWorker;
			if (backgroundWorker.CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				e.Cancel = true;
				return;
			}

			int errCode = SessionKeeper.Recover();
			if (errCode != 0)
			{
				throw new Exception(Convert.ToString(errCode));
			}

			// The previous destination detail is disposed before any early return, so m_fdToFolder
			// is null when no destination id is set.
			FileData file = m_fdToFolder;
			if (file != null)
			{
				file.Dispose();
				m_fdToFolder = null;
			}

			if (VELRINIXGlobal.BackupSettings == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(VELRINIXGlobal.BackupSettings.ToFolderId))
			{
				return;
			}

			FileData fileData = FileData.Create();
			m_fdToFolder = fileData;
			if (fileData == null)
			{
				errCode = 1002;
				BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::bwFileDetail_DoWork", 856, BaseError.GetErrorMessage(1002));
				throw new Exception(Convert.ToString(errCode));
			}

			// A failing GetFileDetail returns quietly, leaving ToFolderPath as it was, so the
			// label keeps its earlier text.
			errCode = Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, VELRINIXGlobal.BackupSettings.ToFolderId, fileData);
			if (errCode != 0)
			{
				return;
			}

			file = m_fdToFolder;
			VELRINIXGlobal.BackupSettings.ToFolderPath = file.FilePath;
		}

		/// <summary>
		/// Runs after the worker ends. An exception message that parses as an int is an error code:
		/// 1802 calls SessionKeeper.InitializeUserState without a message, and others are
		/// displayed. A message that does not parse is logged and shown as 9999. A cancelled run
		/// closes this form; a normal run copies ToFolderPath to the label.
		/// </summary>
		private void bwFileDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			int nErrCode = 0;

			if (e.Error != null)
			{
				string strText = e.Error.Message;
				if (int.TryParse(strText, out nErrCode) == false)
				{
					BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::bwFileDetail_RunWorkerCompleted", 892, strText);
					nErrCode = 9999;
				}
				else if (nErrCode == 1802)
				{
					SessionKeeper.InitializeUserState();
					return;
				}

				VELRINIXCommon.DisplayError(nErrCode);
				return;
			}

			if (e.Cancelled)
			{
				CloseSelf(false);
				return;
			}

			if (VELRINIXGlobal.BackupSettings != null)
			{
				lblToFolderPath.Text = VELRINIXGlobal.BackupSettings.ToFolderPath;
			}
			else
			{
				lblToFolderPath.Text = string.Empty;
			}
		}

		/// <summary>
		/// Polls every folder each tick (Interval 10000 ms) and sets each row to stop text for
		/// status 49 or 50 and to run text for anything else. SetButton*TextIndex skip indexes
		/// beyond the built button list.
		/// </summary>
		private void tmrCheckAutobackup_Tick(object sender, EventArgs e)
		{
			for (int iIndex = 0; iIndex < VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count; iIndex++)
			{
				int nStatus = VELRINIXGlobal.BackupManagement.CheckExecBackup(VELRINIXGlobal.BackupSettings.BackupFolderDataList[iIndex].ClientAutobackupId);
				if (nStatus == 49 || nStatus == 50)
				{
					SetButtonStopTextIndex(iIndex);
				}
				else
				{
					SetButtonExecTextIndex(iIndex);
				}
			}
		}

		/// <summary>
		/// This form takes the child's Location so it reappears where the child was moved to. If
		/// the child set ParentClose, this form closes as well; otherwise the screen is rebuilt
		/// from the possibly changed settings and shown even when DispScreen reports an error. The
		/// child is disposed last because its Location and ParentClose are read first.
		/// </summary>
		private void BackupTimingInputForm_Closed(object sender, FormClosedEventArgs e)
		{
			Location = m_frmBackupTimingInput.Location;
			int dispScreen;
			if (m_frmBackupTimingInput.ParentClose)
			{
				CloseSelf(true);
			}
			else
			{
				dispScreen = DispScreen();
				if (0 != dispScreen)
				{
					VELRINIXCommon.DisplayError(dispScreen);
				}
				ShowSelf();
			}
			if (m_frmBackupTimingInput != null)
			{
				m_frmBackupTimingInput.Dispose();
				m_frmBackupTimingInput = null;
			}
		}

		/// <summary>
		/// Same close handling as BackupTimingInputForm_Closed, for the destination folder form;
		/// DispScreen also restarts the path fetch.
		/// </summary>
		private void ToFolderInputForm_Closed(object sender, FormClosedEventArgs e)
		{
			Location = m_frmToFolderInput.Location;
			int dispScreen;
			if (m_frmToFolderInput.ParentClose)
			{
				CloseSelf(true);
			}
			else
			{
				dispScreen = DispScreen();
				if (0 != dispScreen)
				{
					VELRINIXCommon.DisplayError(dispScreen);
				}
				ShowSelf();
			}
			if (m_frmToFolderInput!=null)
			{
				m_frmToFolderInput.Dispose();
				m_frmToFolderInput = null;
			}
		}

		/// <summary>
		/// Same close handling as the other two handlers, for the add-folder form, so the new
		/// folder appears as a row.
		/// </summary>
		private void FromFolderInputForm_Closed(object sender, FormClosedEventArgs e)
		{
			Location = m_frmFromFolderInput.Location;
			int dispScreen;
			if (m_frmFromFolderInput.ParentClose)
			{
				CloseSelf(true);
			}
			else
			{
				dispScreen = DispScreen();
				if (0 != dispScreen)
				{
					VELRINIXCommon.DisplayError(dispScreen);
				}
				ShowSelf();
			}
			if (m_frmFromFolderInput!=null)
			{
				m_frmFromFolderInput.Dispose();
				m_frmFromFolderInput = null;
			}
		}


		/// <summary>
		/// Completion callback passed to ExecBackup by Backup. It is ignored once this form is
		/// disposed. The finished backup is matched by its client autobackup id; the first matching
		/// row has its id cleared and saved, then returns to the run text. On a save failure the
		/// error is shown and the row keeps its stop text.
		/// </summary>
		public void BackupCompleted(object sender, VELRINIXBackupState2Form.BackupCompleteEventArgs e)
		{
			if (!this.IsDisposed)
			{
				int iIndex;
				int nErrCode;

				VELRINIXBackupState2Form objBackupState = sender as VELRINIXBackupState2Form;

				// The loop is bounded by the button count, which equals the folder count when the
				// list was last drawn.
				for (iIndex = 0; iIndex < m_lstExecButton.Count; iIndex++)
				{
					if (objBackupState.GetClientAutobackupId() == VELRINIXGlobal.BackupSettings.BackupFolderDataList[iIndex].ClientAutobackupId)
					{
						VELRINIXGlobal.BackupSettings.BackupFolderDataList[iIndex].ClientAutobackupId = string.Empty;

						nErrCode = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
						if (0 != nErrCode)
						{
							VELRINIXCommon.DisplayError(nErrCode);
							return;
						}
						SetButtonExecTextIndex(iIndex);
						break;
					}
				}
			}
		}


		/// <summary>
		/// Saves the flag and rebuilds the next schedule only when it differs from the stored
		/// value; DispScreen passes the stored value, so there it only redraws the switch image.
		/// Image and field are updated only after both steps return 0.
		/// </summary>
		private int ChangeBackupFlag([MarshalAs(UnmanagedType.U1)]bool bBackupFlg)
		{
			bool blFlag = true;
			int err = 0;


			if (VELRINIXGlobal.BackupSettings.AutoBackupFlag != bBackupFlg)
			{
				VELRINIXGlobal.BackupSettings.AutoBackupFlag = bBackupFlg;
				err = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);

				if (err != 0)
				{
					return err;
				}

				err = Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);
				if (err != 0)
				{
					return err;
				}
			}

			// blFlag is always true, so this picks the on image when bBackupFlg is true.
			if (blFlag == bBackupFlg)
			{
				btnBackupOnOff.Image = Bratadex.Drawing.Image.LoadBmp("imgSwitchOnOffOn.png");
			}
			else
			{
				btnBackupOnOff.Image = Bratadex.Drawing.Image.LoadBmp("imgSwitchOnOffOff.png");
			}

			m_bAutoBackupFlg = bBackupFlg;

			return err;
		}

		/// <summary>
		/// Same pattern as ChangeBackupFlag for the hidden-file option, without a schedule rebuild.
		/// </summary>
		private int ChangeBackupHiddenFiles([MarshalAs(UnmanagedType.U1)]bool bBackupHiddenFiles)
		{
			bool blFlag = true;
			int err = 0;

			if (VELRINIXGlobal.BackupSettings.BackupHiddenFiles != bBackupHiddenFiles)
			{
				VELRINIXGlobal.BackupSettings.BackupHiddenFiles = bBackupHiddenFiles;
				err = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);

				if (err != 0)
				{
					return err;
				}
			}

			if (blFlag == bBackupHiddenFiles)
			{
				btnHideFileBackupYesNo.Image = Bratadex.Drawing.Image.LoadBmp("imgSwitchYesNoYes.png");
			}
			else
			{
				btnHideFileBackupYesNo.Image = Bratadex.Drawing.Image.LoadBmp("imgSwitchYesNoNo.png");
			}

			m_bBackupHiddenFiles = bBackupHiddenFiles;

			return err;
		}

		/// <summary>
		/// The child gets this form's position through Location2 before it is shown; the caller
		/// hides this form afterwards. FormClosed is wired first so closing always returns here.
		/// </summary>
		private void OpenBackupTimingInputForm()
		{
			if (null == m_frmBackupTimingInput)
			{
				m_frmBackupTimingInput = new VELRINIXBackupTimingInputForm();
				m_frmBackupTimingInput.FormClosed += new FormClosedEventHandler(BackupTimingInputForm_Closed);

				m_frmBackupTimingInput.Location2 = Location;
				m_frmBackupTimingInput.ShowSelf();
			}
		}

		private void OpenToFolderInputForm()
		{
			if (null == m_frmToFolderInput)
			{
				m_frmToFolderInput = new VELRINIXToFolderInputForm();
				m_frmToFolderInput.FormClosed += new FormClosedEventHandler(ToFolderInputForm_Closed);

				m_frmToFolderInput.Location2 = Location;
				m_frmToFolderInput.ShowSelf();
			}
		}

		private void OpenFromFolderInputForm()
		{
			if (null == m_frmFromFolderInput)
			{
				m_frmFromFolderInput = new VELRINIXFromFolderInputForm();
				m_frmFromFolderInput.FormClosed += new FormClosedEventHandler(FromFolderInputForm_Closed);

				m_frmFromFolderInput.Location2 = Location;
				m_frmFromFolderInput.ShowSelf();
			}
		}


		/// <summary>
		/// Redraws the screen in a fixed order and returns the first non-zero code, skipping the
		/// remaining steps: auto-backup switch, timing text (1001 if GetBackupTimingText fails),
		/// hidden-file switch, folder rows, then the asynchronous destination fetch. The fetch
		/// starts only when every earlier step succeeded.
		/// </summary>
		private int DispScreen()
		{
			int err;
			string outBackupTiming = null;

			err = ChangeBackupFlag(VELRINIXGlobal.BackupSettings.AutoBackupFlag);
			if (err != 0)
			{
				return err;
			}

			outBackupTiming = string.Empty;
			if (VELRINIXGlobal.BackupSettings.GetBackupTimingText(ref outBackupTiming) == false)
			{
				err = 1001;
				return err;
			}
			lblBackupTiming.Text = outBackupTiming;

			err = ChangeBackupHiddenFiles(VELRINIXGlobal.BackupSettings.BackupHiddenFiles);
			if (err != 0)
			{
				return err;
			}

			err = DispFromFolderList();
			if (err != 0)
			{
				return err;
			}

			AsyncLoadFileDetail();

			return 0;
		}

		/// <summary>
		/// If a fetch is still running, no new one is queued, so a path changed meanwhile shows
		/// only on a later refresh.
		/// </summary>
		private void AsyncLoadFileDetail()
		{
			if (bwFileDetail.IsBusy == false)
			{
				bwFileDetail.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Rebuilds the folder rows from scratch. Old status labels and buttons are disposed, and
		/// the lists are recreated only when there is at least one folder, so an empty list leaves
		/// both null. Each row is a 50-pixel panel holding the folder name, folder path, status
		/// label, exec/stop button and release button, laid out left to right. A row with an id
		/// whose state is '0' has that id cleared and saved here; a save failure returns at once
		/// and leaves later rows unbuilt.
		/// </summary>
		private int DispFromFolderList()
		{
			int nErrCode;
			Button objButton;
			Button objRelease;
			Panel objRow;
			Point location;
			Size size;
			VELRINIXLabel objLabel;
			VELRINIXLabel objLabel2;

			if (m_lstStatusLabel != null)
			{
				for (int iIndex = 0; iIndex < m_lstStatusLabel.Count; iIndex++)
				{
					if (m_lstStatusLabel[iIndex] != null)
					{
						m_lstStatusLabel[iIndex].Dispose();
						m_lstStatusLabel[iIndex] = null;
					}
				}
				m_lstStatusLabel = null;
			}

			if (m_lstExecButton != null)
			{
				for (int iIndex2 = 0; iIndex2 < m_lstExecButton.Count; iIndex2++)
				{
					if (m_lstExecButton[iIndex2] != null)
					{
						m_lstExecButton[iIndex2].Dispose();
						m_lstExecButton[iIndex2] = null;
					}
				}
				m_lstExecButton = null;
			}

			if (VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count > 0)
			{
				m_lstStatusLabel = new List<VELRINIXStatusLabel>();
				m_lstExecButton = new List<Button>();
			}

			// Disposing a control removes it from its parent, so this loop empties the panel one
			// child at a time.
			while (pnlFromFolderList.Controls.Count > 0)
			{
				pnlFromFolderList.Controls[0].Dispose();
			}
			pnlFromFolderList.Controls.Clear();
			int nIndex2;
			int nMargin = 0;
			int nTop = 0;
			for (nIndex2 = 0; nIndex2 < VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count; nIndex2++)
			{
				objRow = new Panel();

				// Even rows (0, 2, ...) get the tinted background on the panel and both text
				// labels; odd rows keep the default.
				int nMod = nIndex2 % 2;

				if (nMod == 0)
				{
					objRow.BackColor = Color.FromArgb(238, 247, 248);
				}
				objRow.BorderStyle = BorderStyle.FixedSingle;
				location = new Point(0, nTop);
				objRow.Location = location;
				objRow.Name = "pnlRow" + nIndex2;
				// Rows are 21 pixels narrower than the scrolling panel; with the 638-pixel
				// designer width that is 617.
				size = new Size(this.pnlFromFolderList.Width - 21, 50);
				objRow.Size = size;
				objRow.TabIndex = 0;
				this.pnlFromFolderList.Controls.Add(objRow);

				objLabel = new VELRINIXLabel();
				if (nMod == 0)
				{
					objLabel.BackColor = Color.FromArgb(238, 247, 248);
				}
				objLabel.AutoSize = false;
				objLabel.BorderStyle = BorderStyle.None;
				objLabel.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
				location = new Point(10, 5);
				objLabel.Location = location;
				objLabel.Name = "lblFolderName" + nIndex2;
				// Name label: y 5 and height 50/2-5 = 20; the path label below starts at y 25 with
				// height 25.
				size = new Size(350, objRow.Height / 2 - 5);
				objLabel.Size = size;
				objLabel.Text = VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].FolderName;
				objLabel.TextAlign = HorizontalAlignment.Left;
				objRow.Controls.Add(objLabel);

				objLabel2 = new VELRINIXLabel();
				if (nMod == 0)
				{
					objLabel2.BackColor = Color.FromArgb(238, 247, 248);
				}
				objLabel2.AutoSize = false;
				objLabel2.BorderStyle = BorderStyle.None;
				objLabel2.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
				location = new Point(10, objRow.Height / 2);
				objLabel2.Location = location;
				objLabel2.Name = "lblFolderPath" + nIndex2;
				size = new Size(350, objRow.Height / 2);
				objLabel2.Size = size;
				objLabel2.Text = VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].FolderPath;
				objLabel2.TextAlign = HorizontalAlignment.Left;
				objRow.Controls.Add(objLabel2);
				Size size2 = objLabel2.Size;
				// The next x after the 350-wide labels is 350+10 = 360; each later control adds
				// its width plus 10, so the 100-wide button is followed by the release button 110
				// pixels further right.
				nMargin = size2.Width + 10;

				VELRINIXStatusLabel objStatusLabel = new VELRINIXStatusLabel(70, 22);
				// The status label and the button both treat any state other than '0' as running.
				if (string.IsNullOrEmpty(VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].ClientAutobackupId) == false)
				{
					if ('0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].ClientAutobackupId))
					{
						objStatusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_RUNNING);
					}
					else
					{
						objStatusLabel.SetStatus(0);
					}
				}
				else
				{
					objStatusLabel.SetStatus(0);
				}
				size2 = objStatusLabel.Size;
				location = new Point(nMargin, (objRow.Height - size2.Height) / 2);
				objStatusLabel.Location = location;
				objRow.Controls.Add(objStatusLabel);
				size2 = objStatusLabel.Size;
				nMargin = size2.Width + nMargin + 10;

				m_lstStatusLabel.Add(objStatusLabel);

				objButton = new Button();
				objButton.ForeColor = Color.FromArgb(0, 0, 255);
				objButton.BackColor = Color.Transparent;
				objButton.FlatStyle = FlatStyle.Flat;
				objButton.FlatAppearance.BorderSize = 0;
				objButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
				objButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
				objButton.Font = new Font("MS UI Gothic", 12F, FontStyle.Underline, GraphicsUnit.Pixel, ((byte)(128)));
				if (string.IsNullOrEmpty(VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].ClientAutobackupId) == false)
				{
					if ('0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].ClientAutobackupId))
					{
						objButton.ForeColor = Color.FromArgb(221, 40, 127);
						objButton.Text = "中断する";
					}
					else
					{
						VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex2].ClientAutobackupId = string.Empty;
						nErrCode = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
						if (0 != nErrCode)
						{
							return nErrCode;
						}
						objButton.Text = "今すぐ実行する";
					}
				}
				else
				{
					objButton.Text = "今すぐ実行する";
				}
				// Tag carries the row index read by btnExec_Click and btnRelease_Click; the Name
				// is not used for lookup here.
				objButton.Name = "this->m_lstExecButton" + nIndex2;
				size = new Size(100, 25);
				objButton.Size = size;
				objButton.TabStop = false;
				objButton.Tag = nIndex2;
				objButton.UseVisualStyleBackColor = false;
				objButton.Cursor = Cursors.Hand;
				// Vertically centred: (50-25)/2 = 12 with integer division.
				location = new Point(nMargin, (objRow.Height - objButton.Height) / 2);
				objButton.Location = location;
				objButton.TextAlign = ContentAlignment.MiddleLeft;
				objButton.Click += new EventHandler(btnExec_Click);
				objRow.Controls.Add(objButton);
				size = objButton.Size;
				nMargin = size.Width + nMargin + 10;

				m_lstExecButton.Add(objButton);

				objRelease = new Button();
				objRelease.ForeColor = Color.FromArgb(221, 40, 127);
				objRelease.BackColor = Color.Transparent;
				objRelease.FlatStyle = FlatStyle.Flat;
				objRelease.FlatAppearance.BorderSize = 0;
				objRelease.FlatAppearance.MouseDownBackColor = Color.Transparent;
				objRelease.FlatAppearance.MouseOverBackColor = Color.Transparent;
				objRelease.Font = new Font("MS UI Gothic", 12F, FontStyle.Underline, GraphicsUnit.Pixel, ((byte)(128)));
				objRelease.Text = "設定解除";
				objRelease.Name = "btnRelease" + nIndex2;
				size = new Size(70, 25);
				objRelease.Size = size;
				location = new Point(nMargin, (objRow.Height - objRelease.Height) / 2);
				objRelease.Location = location;
				objRelease.TextAlign = ContentAlignment.MiddleLeft;
				objRelease.TabStop = false;
				objRelease.Tag = nIndex2;
				objRelease.UseVisualStyleBackColor = false;
				objRelease.Cursor = Cursors.Hand;
				objRelease.Click += new EventHandler(btnRelease_Click);
				objRow.Controls.Add(objRelease);
				// Each row starts 49 pixels below the last (row 1 at y 49), so neighbouring single
				// borders overlap by one pixel.
				nTop = objRow.Height + nTop - 1;
			}
			nErrCode = 0;
			return nErrCode;
		}


		/// <summary>
		/// The guard checks only the button list; the status list is indexed by the same nIndex
		/// because both are filled together.
		/// </summary>
		private void SetButtonExecTextIndex(int nIndex)
		{
			if (m_lstExecButton != null && m_lstExecButton.Count > nIndex)
			{
				m_lstStatusLabel[nIndex].SetStatus(0);

				m_lstExecButton[nIndex].ForeColor = Color.FromArgb(0, 0, 255);
				m_lstExecButton[nIndex].Text = "今すぐ実行する";
			}
		}

		private void SetButtonStopTextIndex(int nIndex)
		{
			if (m_lstExecButton != null && m_lstExecButton.Count > nIndex)
			{
				m_lstStatusLabel[nIndex].SetStatus(VELRINIXGlobal.ID_STATUS_RUNNING);

				m_lstExecButton[nIndex].ForeColor = Color.FromArgb(221, 40, 127);
				m_lstExecButton[nIndex].Text = "中断する";
			}
		}

		/// <summary>
		/// Returns the first row whose id equals the argument, or -1 when none matches.
		/// </summary>
		private int SearchBackupFolderIndex(string strClientAutobackupId)
		{
			int nReturn = -1;

			for (int iIndex = 0; iIndex < VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count; iIndex++)
			{
				if (strClientAutobackupId == VELRINIXGlobal.BackupSettings.BackupFolderDataList[iIndex].ClientAutobackupId)
				{
					nReturn = iIndex;
					break;
				}
			}

			return nReturn;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckBackupExec()
		{
			return VELRINIXGlobal.BackupManagement.CheckBackupExec();
		}

		/// <summary>
		/// Starts a manual backup for one row. A new client id is made and saved into the settings,
		/// then a history entry with status '0' and exec mode '2' is put at the front of the
		/// history list and saved. The row switches to stop text, and ExecBackup gets that front
		/// entry with BackupCompleted as its callback. If history creation or saving fails, the new
		/// id already saved in the settings stays on the row.
		/// </summary>
		private int Backup(int nIndex)
		{
			int nErrCode;
			string strNowDate;
			string strAutobackupId;
			BackupFolderData objBackupFolderData;
			HistoryData objBackupHistory;
			HistoryData objHistory;

			strNowDate = null;
			strAutobackupId = null;
			objHistory = null;

			strNowDate = string.Empty;
			// The timestamp is taken before any other step, so StartAt records when the request
			// began.
			Bratadex.Velrinix.Utils.Common.GetNowDate(ref strNowDate);

			objBackupFolderData = VELRINIXGlobal.BackupSettings.BackupFolderDataList[nIndex];
			if (objBackupFolderData == null)
			{
				nErrCode = 9999;
				BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::Backup", 418, BaseError.GetErrorMessage(9999));
				return nErrCode;
			}

			strAutobackupId = string.Empty;
			if (objBackupFolderData.MakeClientAutobackupId(ref strAutobackupId) == false)
			{
				nErrCode = 1001;
				return nErrCode;
			}
			objBackupFolderData.ClientAutobackupId = strAutobackupId;

			nErrCode = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
			if (nErrCode != 0)
			{
				return nErrCode;
			}

			objBackupHistory = HistoryData.Create();
			if (objBackupHistory == null)
			{
				nErrCode = 1002;
				BaseLog.WriteErrorLog("VELRINIXBackupSettingsForm.cpp", "VELRINIX::VELRINIXBackupSettingsForm::Backup", 446, BaseError.GetErrorMessage(1002));
				return nErrCode;
			}

			objBackupHistory.StartAt = strNowDate;
			objBackupHistory.FromFolder = objBackupFolderData.FolderPath;
			objBackupHistory.FromFileId = objBackupFolderData.AddDate;
			objBackupHistory.FromFolderFlag = '\x0001';
			objBackupHistory.ToFileId = VELRINIXGlobal.BackupSettings.ToFolderId;
			objBackupHistory.FileCount = 0;
			objBackupHistory.FileSize = 0L;
			objBackupHistory.Status = '0';
			objBackupHistory.ExecMode = '2';
			objBackupHistory.ClientAutobackupId = strAutobackupId;

			// Inserting at 0 is why HistoryDataList[0] below is the entry just created.
			VELRINIXGlobal.BackupHistoryList.HistoryDataList.Insert(0, objBackupHistory);
			nErrCode = Dat.SaveBackupHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupHistoryList);
			if (nErrCode != 0)
			{
				return nErrCode;
			}

			SetButtonStopTextIndex(nIndex);

			objHistory = VELRINIXGlobal.BackupHistoryList.HistoryDataList[0];
			VELRINIXGlobal.BackupManagement.ExecBackup(ref objHistory, '2', BackupCompleted);

			nErrCode = 0;
			return nErrCode;
		}
	}
}
