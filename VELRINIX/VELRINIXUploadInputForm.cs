/*
 * Lets the user choose an upload destination folder and comma-separated tags, then records whether
 * the upload should go ahead. On load, a background worker recovers the session and fetches the
 * saved destination folder, or GetMyFolder's folder when no id is saved, then shows its path and
 * stores its id. The folder and tag buttons hide this form and open a sub-dialog. Each
 * sub-dialog's FormClosed handler copies its position back, merges its result, and then either
 * shows this form again or closes it. Upload checks the tags, saves the "don't show again" choice
 * and sets the flag that GetUploadExec returns; GetTag returns the tag text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bratadex.Utils;
using Bratadex.Velrinix.Data;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;

namespace VELRINIX
{
public class VELRINIXUploadInputForm : VELRINIXExForm
{
	///*------------------------------------------------------------------------*/
	/*
	 * フィールド
	 */
	private bool m_bUploadExec;
	/// <summary>
	/// Owned by this form; it is replaced on each background load and disposed both there and in
	/// Dispose.
	/// </summary>
	private Bratadex.Velrinix.Data.FileData m_dataToFolderFileData;

	/// <summary>
	/// Non-null while the tag sub-dialog exists; it is created in OpenUploadInput2Form and disposed
	/// at the end of its FormClosed handler on every path.
	/// </summary>
	private VELRINIXUploadInput2Form m_frmUploadInput2;
	/// <summary>
	/// Created in OpenUploadInput3Form; its FormClosed handler disposes it when the user returns to
	/// this form, and Dispose releases it otherwise.
	/// </summary>
	private VELRINIXUploadInput3Form m_frmUploadInput3;

	/*------------------------------------------------------------------------*/
	/*
	 * ウィジェット
	 */
	private System.ComponentModel.Container components;

	private VELRINIXLabel label1;
	private System.Windows.Forms.TextBox txtToFolderPath;
	private VELRINIXLabel label2;
	private System.Windows.Forms.TextBox txtTag;
	private VELRINIXLabel label3;
	private System.Windows.Forms.CheckBox chkNoDialog;
	/// <summary>
	/// Runs bwFileDetail_DoWork off the UI thread, and the result code comes back to
	/// bwFileDetail_RunWorkerCompleted.
	/// </summary>
	private System.ComponentModel.BackgroundWorker bwFileDetail;
	private VELRINIXImageButton btnSelectFolder;
	private VELRINIXImageButton btnSelectTag;
	private VELRINIXImageButton btnUpload;
	private System.Windows.Forms.PictureBox pictureBox1;
	private VELRINIXImageButton btnCancel;

	/*------------------------------------------------------------------------*/
	public VELRINIXUploadInputForm()
	{
		// Must run first, because the buttons given images below are created inside it.
		InitializeComponent();

		m_bUploadExec = false;
		m_dataToFolderFileData = null;
		m_frmUploadInput2 = null;
		m_frmUploadInput3 = null;

		// These assignments replace the null ImageNormal and ImageHover values that
		// InitializeComponent sets on each image button.
		btnUpload.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonUpload.png");
		btnUpload.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonUploadOver.png");
		btnCancel.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonCancel.png");
		btnCancel.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonCancelOver.png");
		btnSelectFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolder.png");
		btnSelectFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolderOver.png");
		btnSelectTag.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectTag.png");
		btnSelectTag.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectTagOver.png");
	}

	/// <summary>
	/// The loaded folder data and any open sub-dialogs are released before base disposal, and the
	/// finally block ensures base disposal runs even if one of them throws.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			try
			{
				if (null != m_dataToFolderFileData)
				{
					m_dataToFolderFileData.Dispose();
					m_dataToFolderFileData = null;
				}

				if (null != m_frmUploadInput2)
				{
					m_frmUploadInput2.Dispose();
					m_frmUploadInput2 = null;
				}

				if (null != m_frmUploadInput3)
				{
					m_frmUploadInput3.Dispose();
					m_frmUploadInput3 = null;
				}

				if (null != components)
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
	/// Builds the controls and wires the handlers: the worker's DoWork and RunWorkerCompleted, the
	/// four button clicks, and the form's Load and FormClosed.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXUploadInputForm));
		this.label1 = new VELRINIXLabel();
		this.txtToFolderPath = new System.Windows.Forms.TextBox();
		this.label2 = new VELRINIXLabel();
		this.txtTag = new System.Windows.Forms.TextBox();
		this.label3 = new VELRINIXLabel();
		this.chkNoDialog = new System.Windows.Forms.CheckBox();
		this.bwFileDetail = new System.ComponentModel.BackgroundWorker();
		this.btnSelectFolder = new VELRINIXImageButton();
		this.btnSelectTag = new VELRINIXImageButton();
		this.btnUpload = new VELRINIXImageButton();
		this.btnCancel = new VELRINIXImageButton();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.SuspendLayout();
		//
		// label1
		//
		this.label1.BackColor = System.Drawing.Color.Transparent;
		this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
		this.label1.Location = new System.Drawing.Point(94, 80);
		this.label1.Name = "label1";
		this.label1.ReadOnly = true;
		this.label1.Size = new System.Drawing.Size(314, 14);
		this.label1.TabIndex = 0;
		this.label1.TabStop = false;
		this.label1.Text = "保存先のフォルダを選択してください。";
		//
		// txtToFolderPath
		//
		this.txtToFolderPath.BackColor = System.Drawing.Color.White;
		this.txtToFolderPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.txtToFolderPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
		this.txtToFolderPath.ForeColor = System.Drawing.Color.Black;
		this.txtToFolderPath.Location = new System.Drawing.Point(244, 111);
		this.txtToFolderPath.Name = "txtToFolderPath";
		this.txtToFolderPath.ReadOnly = true;
		this.txtToFolderPath.Size = new System.Drawing.Size(350, 12);
		this.txtToFolderPath.TabIndex = 11;
		this.txtToFolderPath.TabStop = false;
		//
		// label2
		//
		this.label2.BackColor = System.Drawing.Color.Transparent;
		this.label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.label2.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
		this.label2.Location = new System.Drawing.Point(94, 172);
		this.label2.Name = "label2";
		this.label2.ReadOnly = true;
		this.label2.Size = new System.Drawing.Size(256, 14);
		this.label2.TabIndex = 12;
		this.label2.TabStop = false;
		this.label2.Text = "ファイルにタグを設定できます。";
		//
		// txtTag
		//
		this.txtTag.Location = new System.Drawing.Point(94, 196);
		this.txtTag.Name = "txtTag";
		this.txtTag.Size = new System.Drawing.Size(250, 19);
		this.txtTag.TabIndex = 2;
		//
		// label3
		//
		this.label3.BackColor = System.Drawing.Color.Transparent;
		this.label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
		this.label3.ForeColor = System.Drawing.SystemColors.GrayText;
		this.label3.Location = new System.Drawing.Point(94, 233);
		this.label3.Name = "label3";
		this.label3.ReadOnly = true;
		this.label3.Size = new System.Drawing.Size(320, 12);
		this.label3.TabIndex = 15;
		this.label3.TabStop = false;
		this.label3.Text = "複数設定したい場合は「,」区切りで入力してください。";
		//
		// chkNoDialog
		//
		this.chkNoDialog.AutoSize = true;
		this.chkNoDialog.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
		this.chkNoDialog.Location = new System.Drawing.Point(244, 299);
		this.chkNoDialog.Name = "chkNoDialog";
		this.chkNoDialog.Size = new System.Drawing.Size(191, 16);
		this.chkNoDialog.TabIndex = 4;
		this.chkNoDialog.Text = "次回からこのダイアログを表示しない";
		this.chkNoDialog.UseVisualStyleBackColor = true;
		//
		// bwFileDetail
		//
		this.bwFileDetail.WorkerReportsProgress = true;
		this.bwFileDetail.WorkerSupportsCancellation = true;
		this.bwFileDetail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileDetail_DoWork);
		this.bwFileDetail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileDetail_RunWorkerCompleted);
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
		this.btnSelectFolder.Location = new System.Drawing.Point(94, 96);
		this.btnSelectFolder.Name = "btnSelectFolder";
		this.btnSelectFolder.Size = new System.Drawing.Size(144, 43);
		this.btnSelectFolder.TabIndex = 1;
		this.btnSelectFolder.UseVisualStyleBackColor = false;
		this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
		//
		// btnSelectTag
		//
		this.btnSelectTag.AutoSize = true;
		this.btnSelectTag.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.btnSelectTag.BackColor = System.Drawing.Color.White;
		this.btnSelectTag.FlatAppearance.BorderSize = 0;
		this.btnSelectTag.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
		this.btnSelectTag.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
		this.btnSelectTag.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnSelectTag.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectTag.Image")));
		this.btnSelectTag.ImageHover = null;
		this.btnSelectTag.ImageNormal = null;
		this.btnSelectTag.Location = new System.Drawing.Point(350, 184);
		this.btnSelectTag.Name = "btnSelectTag";
		this.btnSelectTag.Size = new System.Drawing.Size(223, 43);
		this.btnSelectTag.TabIndex = 3;
		this.btnSelectTag.UseVisualStyleBackColor = false;
		this.btnSelectTag.Click += new System.EventHandler(this.btnSelectTag_Click);
		//
		// btnUpload
		//
		this.btnUpload.AutoSize = true;
		this.btnUpload.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.btnUpload.BackColor = System.Drawing.Color.Transparent;
		this.btnUpload.Cursor = System.Windows.Forms.Cursors.Hand;
		this.btnUpload.FlatAppearance.BorderSize = 0;
		this.btnUpload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		this.btnUpload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnUpload.Image = ((System.Drawing.Image)(resources.GetObject("btnUpload.Image")));
		this.btnUpload.ImageHover = null;
		this.btnUpload.ImageNormal = null;
		this.btnUpload.Location = new System.Drawing.Point(128, 336);
		this.btnUpload.Name = "btnUpload";
		this.btnUpload.Size = new System.Drawing.Size(208, 43);
		this.btnUpload.TabIndex = 61;
		this.btnUpload.UseVisualStyleBackColor = false;
		this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
		//
		// btnCancel
		//
		this.btnCancel.AutoSize = true;
		this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.btnCancel.BackColor = System.Drawing.Color.Transparent;
		this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
		this.btnCancel.FlatAppearance.BorderSize = 0;
		this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
		this.btnCancel.ImageHover = null;
		this.btnCancel.ImageNormal = null;
		this.btnCancel.Location = new System.Drawing.Point(342, 336);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(208, 43);
		this.btnCancel.TabIndex = 62;
		this.btnCancel.UseVisualStyleBackColor = false;
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		//
		// pictureBox1
		//
		this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
		this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
		this.pictureBox1.Location = new System.Drawing.Point(64, 60);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(550, 219);
		this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.pictureBox1.TabIndex = 63;
		this.pictureBox1.TabStop = false;
		//
		// VELRINIXUploadInputForm
		//
		this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.ClientSize = new System.Drawing.Size(678, 420);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnUpload);
		this.Controls.Add(this.btnSelectTag);
		this.Controls.Add(this.btnSelectFolder);
		this.Controls.Add(this.chkNoDialog);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.txtTag);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.txtToFolderPath);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.pictureBox1);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "VELRINIXUploadInputForm";
		this.ShowIcon = true;
		this.Text = "フレッツ・あずけ～る 簡単アップローダー";
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXUploadInputForm_FormClosed);
		this.Load += new System.EventHandler(this.VELRINIXUploadInputForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/*------------------------------------------------------------------------*/
	private void VELRINIXUploadInputForm_Load(object sender, System.EventArgs e)
	{
		// The first fetch starts as soon as the form loads, and the path box stays empty until the
		// worker completes.
		AsyncLoadFileDetail();
	}

	private void VELRINIXUploadInputForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
	{
		BackgroundWorker bw = bwFileDetail;
		if (null != bw)
		{
			// CancelAsync only raises a flag, which DoWork reads once before starting its call.
			if (bw.IsBusy)
			{
				bwFileDetail.CancelAsync();
			}
		}
	}

	private void btnSelectFolder_Click(object sender, System.EventArgs e)
	{
		// The sub-dialog is opened before this form hides, so it can take this form's Location as
		// its starting position; its FormClosed handler shows this form again or closes it.
		OpenUploadInput3Form();

		HideSelf();
	}

	private void btnSelectTag_Click(object sender, System.EventArgs e)
	{
		// Same order as the folder button: the tag sub-dialog is created or activated first, then
		// this form hides.
		OpenUploadInput2Form();

		HideSelf();
	}

	private void btnUpload_Click(object sender, System.EventArgs e)
	{
		int nRes;
		int i;
		string[] astr;
		int cnt;

		// RemoveEmptyEntries drops empty pieces before counting, so "a,,b" counts as 2 tags and a
		// trailing comma adds none; 11 non-empty pieces trip the limit.
		astr = txtTag.Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
		cnt = astr.Length;
		if (cnt > 10)
		{
			nRes = 8019;//10個を超えるとNG
			VELRINIXCommon.DisplayError(nRes);
		}
		else
		{
			for (i = 0; i < astr.Length; i++)
			{
				// Length is checked after Trim, so surrounding spaces do not count toward the
				// 16-character limit, yet the untrimmed text is what GetTag returns.
				if (astr[i].Trim().Length > 16)
				{
					nRes = 8018;//そのタグ名は使用できません
					VELRINIXCommon.DisplayError(nRes);
					return;
				}
			}

			if (!chkNoDialog.Checked)
			{
				// '1' keeps this dialog shown next time and '2' skips it, matching the "don't show
				// again" checkbox.
				VELRINIXGlobal.WidgetSettings.UploadSetting = '1';
			}
			else
			{
				VELRINIXGlobal.WidgetSettings.UploadSetting = '2';
			}

			// A nonzero result leaves the dialog open with m_bUploadExec still false, so the user
			// can retry or cancel.
			nRes = Bratadex.Velrinix.Utils.Dat.SaveWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.WidgetSettings);
			if (0 == nRes)
			{
				// The flag is set only after the settings were saved, so GetUploadExec reports
				// true only when both checks and the save passed.
				m_bUploadExec = true;
				CloseSelf(false);
			}
			else
			{
				VELRINIXCommon.DisplayError(nRes);
			}
		}
	}

	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		// Cancel closes the form the same way a successful upload does, so callers can tell the
		// two apart only through GetUploadExec.
		m_bUploadExec = false;
		CloseSelf(false);
	}

	private void bwFileDetail_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		int nRes;

		// Cancellation and application exit are checked only once, before any network call; a
		// cancel requested later does not stop the running request.
		if (!(sender as BackgroundWorker).CancellationPending && !VELRINIXGlobal.ExitDoing)
		{
			// If Recover fails, the fetch is skipped and its code is thrown below.
			nRes = SessionKeeper.Recover();
			if (nRes == 0)
			{
				// The previous result is released first because each run replaces the field with a
				// fresh FileData.
				if (null != m_dataToFolderFileData)
				{
					m_dataToFolderFileData.Dispose();
					m_dataToFolderFileData = null;
				}

				m_dataToFolderFileData = Bratadex.Velrinix.Data.FileData.Create();
				if (null != m_dataToFolderFileData)
				{
					// With no saved destination id, GetMyFolder loads a folder instead, and
					// RunWorkerCompleted later saves that folder's id.
					if (null != VELRINIXGlobal.WidgetSettings && !string.IsNullOrEmpty(VELRINIXGlobal.WidgetSettings.ToFolderId))
					{
						nRes = Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
							VELRINIXGlobal.WidgetSettings.ToFolderId, m_dataToFolderFileData);
					}
					else
					{
						nRes = Api.GetMyFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData,
							VELRINIXGlobal.LoginSessionId, m_dataToFolderFileData);
					}
				}
				else
				{
					// A failed Create is logged and reported as 1002, which is thrown below like
					// any API error.
					nRes = 1002;
					BaseLog.WriteErrorLog("VELRINIXUploadInputForm.cpp", "VELRINIX::VELRINIXUploadInputForm::bwFileDetail_DoWork", 145, BaseError.GetErrorMessage(1002));
				}
			}

			if (0 != nRes)
			{
				// The numeric result code travels to RunWorkerCompleted as the exception message,
				// where it is parsed back with Int32.TryParse; any other exception text is logged
				// and shown as 9999.
				throw new Exception(Convert.ToString(nRes));
			}
		}
		else
		{
			// Setting e.Cancel makes RunWorkerCompleted see Cancelled and close the form.
			e.Cancel = true;
		}
	}

	private void bwFileDetail_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{
		int nRes = 0;

		// The worker can finish after the form is disposed; in that case the result is ignored.
		if (!this.IsDisposed)
		{
			if (null != e.Error)
			{
				string strErrCode = e.Error.Message;

				if (!Int32.TryParse(strErrCode, out nRes))
				{
					BaseLog.WriteErrorLog("VELRINIXUploadInputForm.cpp", "VELRINIX::VELRINIXUploadInputForm::bwFileDetail_RunWorkerCompleted", 202, strErrCode);
					nRes = 9999;
				}
				else if (1802 == nRes)
				{
					SessionKeeper.InitializeUserState();
					return;
				}

				VELRINIXCommon.DisplayError(nRes);
			}
			else if (e.Cancelled)
			{
				// A cancelled run, caused by FormClosed's CancelAsync or by ExitDoing, closes this
				// form.
				CloseSelf(false);
			}
			else
			{
				// Only reached when DoWork finished without error or cancellation, so
				// m_dataToFolderFileData was filled by GetFileDetail or GetMyFolder.
				txtToFolderPath.Text = m_dataToFolderFileData.FilePath;
				// Storing the returned FileId keeps the saved destination in step with what was
				// loaded, including the fallback folder chosen when ToFolderId was empty.
				VELRINIXGlobal.WidgetSettings.ToFolderId = m_dataToFolderFileData.FileId;
			}
		}
	}

	/// <summary>
	/// Returns false after Cancel, and also when no upload click succeeded.
	/// </summary>
	public bool GetUploadExec()
	{
		return m_bUploadExec;
	}

	/// <summary>
	/// The text also includes any tags that DispTagList wrote back from the tag sub-dialog.
	/// </summary>
	public string GetTag()
	{
		return txtTag.Text;
	}

	private void UploadInput2Form_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
	{
		int nRes;

		// The position is copied back before deciding anything, so this dialog reappears where the
		// user left the sub-dialog.
		Location = m_frmUploadInput2.Location;

		// With ParentClose set, the upload dialog closes together with the sub-dialog, and
		// m_bUploadExec keeps whatever value it had.
		if (m_frmUploadInput2.ParentClose)
		{
			CloseSelf(false);
		}
		else
		{
			ShowSelf();

			if (m_frmUploadInput2.Apply)
			{

				// lstTagList is filled from the text box and lstSelectedTagList from the
				// sub-dialog; both are needed for the merge below.
				TagDataList lstTagList = TagDataList.Create();
				if (null == lstTagList)
				{
					nRes = 1002;
					BaseLog.WriteErrorLog("VELRINIXUploadInputForm.cpp", "VELRINIX::VELRINIXUploadInputForm::UploadInput2Form_FormClosed", 279, BaseError.GetErrorMessage(1002));
				}
				else
				{
					TagDataList lstSelectedTagList = TagDataList.Create();
					if (null == lstSelectedTagList)
					{
						nRes = 1002;
						BaseLog.WriteErrorLog("VELRINIXUploadInputForm.cpp", "VELRINIX::VELRINIXUploadInputForm::UploadInput2Form_FormClosed", 285, BaseError.GetErrorMessage(1002));
					}
					else
					{
						nRes = m_frmUploadInput2.GetSelectedTag(lstSelectedTagList);
						if (0 == nRes)
						{
							nRes = GetSelectedTag(lstTagList);
							if (0 == nRes)
							{
								// Tags the sub-dialog lists as recently used are removed from the
								// typed tags before the dialog's selection is appended, so
								// deselecting one there also removes it here.
								lstTagList = lstTagList.Exclude(m_frmUploadInput2.RecentUsedTagDataList);
								lstTagList.AddRange(lstSelectedTagList);

								nRes = DispTagList(lstTagList);
							}
						}
					}
				}

				// A failure at any step in the chain shows one error, and the text box keeps its
				// old text because DispTagList runs only on success.
				if (0 != nRes)
				{
					VELRINIXCommon.DisplayError(nRes);
				}
			}
		}

		// Disposing on every path means the next tag click creates a new sub-dialog.
		if (null != m_frmUploadInput2)
		{
			m_frmUploadInput2.Dispose();
			m_frmUploadInput2 = null;
		}
	}

	private void UploadInput3Form_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
	{
		int nRes;

		// The position is copied back first, as for the tag dialog.
		Location = m_frmUploadInput3.Location;

		if (m_frmUploadInput3.ParentClose )
		{
			// A nonzero OpenFormId is passed to the two-argument CloseSelf; a zero value closes
			// the form in the usual way.
			if (0 != m_frmUploadInput3.OpenFormId)
			{
				CloseSelf(false, m_frmUploadInput3.OpenFormId);
			}
			else
			{
				CloseSelf(false);
			}
		}
		else
		{
			ShowSelf();

			// A null id means no folder was chosen, so the destination stays as it was and only
			// the sub-dialog is disposed.
			if (null != m_frmUploadInput3.GetSelectedFileId())
			{
				VELRINIXGlobal.WidgetSettings.ToFolderId = m_frmUploadInput3.GetSelectedFileId();

				// The new destination is saved before the path is reloaded; if saving fails, the
				// error is shown and the path of the destination in use is still reloaded.
				nRes = Bratadex.Velrinix.Utils.Dat.SaveWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.WidgetSettings);
				if (0 != nRes)
				{
					VELRINIXCommon.DisplayError(nRes);
				}

				// Clearing the path shows that the background load is in progress;
				// AsyncLoadFileDetail does nothing if a load is already running.
				txtToFolderPath.Text = string.Empty;
				AsyncLoadFileDetail();
			}

			if (null != m_frmUploadInput3)
			{
				m_frmUploadInput3.Dispose();
				m_frmUploadInput3 = null;
			}
		}
	}

	private void OpenUploadInput2Form()
	{
		// The typed tags are parsed first so they can be handed to a new sub-dialog through
		// SetSelectTagList.
		TagDataList lstTagData = TagDataList.Create();

		GetSelectedTag(lstTagData);

		// Only one tag sub-dialog exists at a time; a second click brings the open one to the
		// front.
		if (null == m_frmUploadInput2)
		{
			m_frmUploadInput2 = new VELRINIXUploadInput2Form();
			m_frmUploadInput2.FormClosed += new System.Windows.Forms.FormClosedEventHandler(UploadInput2Form_FormClosed);
			// Location2 gives the sub-dialog this form's current position.
			m_frmUploadInput2.Location2 = Location;
			m_frmUploadInput2.SetSelectTagList(lstTagData);
			m_frmUploadInput2.ShowSelf();
		}
		else
		{
			m_frmUploadInput2.Activate();
		}
	}

	private void OpenUploadInput3Form()
	{
		// Unlike the tag dialog, a second call while the folder dialog is open does nothing.
		if (null == m_frmUploadInput3)
		{
			m_frmUploadInput3 = new VELRINIXUploadInput3Form();
			m_frmUploadInput3.FormClosed += new System.Windows.Forms.FormClosedEventHandler(UploadInput3Form_FormClosed);
			m_frmUploadInput3.Location2 = Location;
			m_frmUploadInput3.ShowSelf();
		}
	}

	/// <summary>
	/// Appends each non-empty name from txtTag that is not already in lstTagData; for example,
	/// "a,,b,a" adds a and b. Returns 1001 for a null list and 0 on success. If TagData.Create
	/// fails, it returns 1002 and stops, keeping the tags already added.
	/// </summary>
	private int GetSelectedTag(TagDataList lstTagData)
	{
		if (null == lstTagData)
		{
			return 1001;
		}

		int nRes = 0;
		// Unlike btnUpload_Click, empty pieces are kept here and skipped below, and names are not
		// trimmed, so " a" and "a" are separate tags.
		string[] astr = txtTag.Text.Split(new char[] { ',' });
		for (int i = 0; i < astr.Length; ++i)
		{
			string strTag = astr[i];
			if (!string.IsNullOrEmpty(strTag))
			{
				// Duplicate names are added only once, so "a,a" yields a single tag.
				if (!lstTagData.ContainsTagName(strTag))
				{
					TagData tagDataSelected = TagData.Create();
					if (null != tagDataSelected)
					{
						tagDataSelected.TagName = strTag;
						lstTagData.Add(tagDataSelected);
					}
					else
					{
						nRes = 1002;
						BaseLog.WriteErrorLog("VELRINIXUploadInputForm.cpp", "VELRINIX::VELRINIXUploadInputForm::GetSelectedTag", 410, BaseError.GetErrorMessage(1002));
						break;
					}
				}
			}
		}

		return nRes;
	}

	/// <summary>
	/// Rebuilds txtTag from the list in order, so names a and c give "a,c". Returns 1001 for a null
	/// list and 0 otherwise.
	/// </summary>
	private int DispTagList(TagDataList lstTagData)
	{
		if (null == lstTagData)
		{
			return 1001;
		}

		txtTag.Text = string.Empty;

		string strTextTag = string.Empty;

		// The separator is added only once strTextTag is non-empty, so an entry with an empty name
		// produces no leading comma.
		for (int i = 0; i < lstTagData.Count; ++i)
		{
			if (!string.IsNullOrEmpty(strTextTag))
			{
				strTextTag += ",";
			}
			strTextTag += lstTagData[i].TagName;
		}

		txtTag.Text = strTextTag;

		return 0;
	}

	private void AsyncLoadFileDetail()
	{
		// A request made while a load is running is dropped, not queued.
		if (!bwFileDetail.IsBusy)
		{
			bwFileDetail.RunWorkerAsync();
		}
	}
}
}//namespace VELRINIX
