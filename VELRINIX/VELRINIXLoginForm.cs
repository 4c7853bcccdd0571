/*
 * Shows the login screen with any saved credentials filled in, and runs the login call on a
 * BackgroundWorker. A click checks that both fields are filled, shows the processing screen and
 * starts the worker with the ID and password as a two-element array. The worker calls Api.Login
 * and turns a nonzero code into an exception whose message is that code. The completion handler
 * parses the code back, or on success saves the credentials and loads account data before closing
 * toward FormId.LoginCompleted. Closing the form cancels a pending login so its result is dropped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.TeltaNix.Enum;
using Bratadex.Utils;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
	/// <summary>
	/// ログイン画面
	/// </summary>
	public class VELRINIXLoginForm : VELRINIXExForm
	{
		private IContainer components = null;

		private VELRINIXLabel label1;

		private VELRINIXLabel lblLoginId;

		private VELRINIXLabel lblPassword;

		private TextBox txtLoginId;

		private TextBox txtPassword;

		private VELRINIXImageButton btnLogin;

		private LinkLabel lnkConnectionSettings;

		private BackgroundWorker bwLogin;

		/// <summary>
		/// 初期化処理
		/// </summary>
		public VELRINIXLoginForm()
		{
			// Stays false if any step below throws, so the finally block disposes the half-built
			// form through the base class while the exception still propagates.
			bool bSucceeded = false;
			try
			{
				this.InitializeComponent();
				this.btnLogin.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonLogin.png");
				this.btnLogin.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonLoginOver.png");
				// Shows the normal image at once; otherwise the button would have no image until
				// the first hover.
				this.btnLogin.Image = this.btnLogin.ImageNormal;
				// 保存済みのログイン情報を初期表示する
				if (VELRINIXGlobal.LoginSettings != null)
				{
					// The fields are filled only when LoginSettings exists; otherwise both stay
					// empty.
					this.txtLoginId.Text = VELRINIXGlobal.LoginSettings.UserName;
					this.txtPassword.Text = VELRINIXGlobal.LoginSettings.Password;
				}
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
		/// リソースのクリーンアップ
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					// The return still runs the finally block, so base.Dispose(true) runs even if
					// the container throws, and base.Dispose(false) below is reached only when
					// bDisposing is false.
					if (this.components != null)
					{
						this.components.Dispose();
					}
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.label1 = new VELRINIXLabel();
			this.lblLoginId = new VELRINIXLabel();
			this.lblPassword = new VELRINIXLabel();
			this.txtLoginId = new TextBox();
			this.txtPassword = new TextBox();
			this.btnLogin = new VELRINIXImageButton();
			this.lnkConnectionSettings = new LinkLabel();
			this.bwLogin = new BackgroundWorker();
			this.SuspendLayout();
			this.label1.BackColor = Color.Transparent;
			this.label1.BorderStyle = BorderStyle.None;
			this.label1.Font = new Font("MS UI Gothic", 14f, FontStyle.Bold, GraphicsUnit.Pixel, 128);
			this.label1.Location = new Point(94, 100);
			this.label1.Name = "label1";
			this.label1.ReadOnly = true;
			this.label1.Size = new Size(490, 14);
			this.label1.TabStop = false;
			this.label1.Text = "ログインIDとパスワードを入力してください。";
			this.lblLoginId.BackColor = Color.Transparent;
			this.lblLoginId.BorderStyle = BorderStyle.None;
			this.lblLoginId.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblLoginId.Location = new Point(94, 147);
			this.lblLoginId.Name = "lblLoginId";
			this.lblLoginId.ReadOnly = true;
			this.lblLoginId.Size = new Size(110, 12);
			this.lblLoginId.TabStop = false;
			this.lblLoginId.Text = "ログインID";
			this.lblPassword.BackColor = Color.Transparent;
			this.lblPassword.BorderStyle = BorderStyle.None;
			this.lblPassword.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblPassword.Location = new Point(94, 182);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.ReadOnly = true;
			this.lblPassword.Size = new Size(110, 12);
			this.lblPassword.TabStop = false;
			this.lblPassword.Text = "パスワード";
			this.txtLoginId.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.txtLoginId.Location = new Point(214, 144);
			this.txtLoginId.Name = "txtLoginId";
			this.txtLoginId.Size = new Size(370, 19);
			this.txtLoginId.TabIndex = 0;
			this.txtPassword.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.txtPassword.Location = new Point(214, 179);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new Size(370, 19);
			this.txtPassword.TabIndex = 1;
			this.txtPassword.UseSystemPasswordChar = true;
			this.btnLogin.AutoSize = true;
			this.btnLogin.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnLogin.BackColor = Color.Transparent;
			this.btnLogin.Cursor = Cursors.Hand;
			this.btnLogin.FlatAppearance.BorderSize = 0;
			this.btnLogin.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnLogin.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnLogin.FlatStyle = FlatStyle.Flat;
			this.btnLogin.Location = new Point(446, 234);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new Size(138, 43);
			this.btnLogin.TabIndex = 2;
			this.btnLogin.UseVisualStyleBackColor = false;
			this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
			this.lnkConnectionSettings.AutoSize = true;
			this.lnkConnectionSettings.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lnkConnectionSettings.Location = new Point(94, 326);
			this.lnkConnectionSettings.Name = "lnkConnectionSettings";
			this.lnkConnectionSettings.TabIndex = 3;
			this.lnkConnectionSettings.TabStop = true;
			this.lnkConnectionSettings.Text = "接続設定";
			this.lnkConnectionSettings.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkConnectionSettings_LinkClicked);
			this.bwLogin.WorkerSupportsCancellation = true;
			this.bwLogin.DoWork += new DoWorkEventHandler(this.bwLogin_DoWork);
			this.bwLogin.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwLogin_RunWorkerCompleted);
			this.BackColor = Color.FromArgb(238, 238, 238);
			base.AcceptButton = this.btnLogin;
			base.ClientSize = new Size(678, 420);
			base.Controls.Add(this.lnkConnectionSettings);
			base.Controls.Add(this.btnLogin);
			base.Controls.Add(this.txtPassword);
			base.Controls.Add(this.txtLoginId);
			base.Controls.Add(this.lblPassword);
			base.Controls.Add(this.lblLoginId);
			base.Controls.Add(this.label1);
			base.Name = "VELRINIXLoginForm";
			base.FormClosed += new FormClosedEventHandler(this.VELRINIXLoginForm_FormClosed);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void VELRINIXLoginForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// 実行中のログインは結果を捨てる（DoWork は開始時のみ確認）
			if (this.bwLogin.IsBusy)
			{
				// This only sets CancellationPending, and DoWork checks it once at the start, so a
				// login already inside Api.Login still finishes.
				this.bwLogin.CancelAsync();
			}
		}

		/// <summary>
		/// ログインボタン押下
		/// </summary>
		private void btnLogin_Click(object sender, EventArgs e)
		{
			// Repeat clicks, including Enter through AcceptButton, are ignored while a login runs,
			// because RunWorkerAsync on a busy worker throws InvalidOperationException.
			if (this.bwLogin.IsBusy)
			{
				return;
			}
			// 未入力の項目があれば通信せずに入力誤りとして表示する
			if (string.IsNullOrEmpty(this.txtLoginId.Text) || string.IsNullOrEmpty(this.txtPassword.Text))
			{
				VELRINIXCommon.DisplayError(8002);
				return;
			}
			this.DispProcessingScreen("処理中", false);
			// The texts are copied on the UI thread because the worker must not read the controls.
			this.bwLogin.RunWorkerAsync(new string[] { this.txtLoginId.Text, this.txtPassword.Text });
		}

		/// <summary>
		/// 接続設定リンク押下（App が接続設定画面を開く）
		/// </summary>
		private void lnkConnectionSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!this.bwLogin.IsBusy)
			{
				// Ignored while a login is running, so the form is not closed under an active
				// worker.
				base.CloseSelf(true, FormId.ConnectSettings);
			}
		}

		private void bwLogin_DoWork(object sender, DoWorkEventArgs e)
		{
			if ((sender as BackgroundWorker).CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				// Setting e.Cancel makes e.Cancelled true in the completion handler, which then
				// returns at once.
				e.Cancel = true;
				return;
			}
			string[] arrInput = (string[])e.Argument;
			int nRet = Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, arrInput[0], arrInput[1], VELRINIXGlobal.LoginData);
			if (nRet != 0)
			{
				// BackgroundWorker catches this and passes it on as e.Error, so the code travels
				// in the message: for example, 8003 becomes "8003" and is parsed back to 8003.
				throw new Exception(Convert.ToString(nRet));
			}
			// Passing the sent credentials on means the completion handler saves exactly what
			// succeeded, instead of rereading the text boxes.
			e.Result = arrInput;
		}

		private void bwLogin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// 画面が閉じられた後の完了は何もしない
			if (base.IsDisposed || e.Cancelled)
			{
				return;
			}
			this.HideProcessingScreen();
			int nRet = 0;
			if (e.Error != null)
			{
				string message = e.Error.Message;
				// A message that is not a number comes from an unexpected exception rather than an
				// API code, so it is logged and mapped to 9999, VELRINIXResult.ResultSystemError.
				if (!int.TryParse(message, out nRet))
				{
					BaseLog.WriteErrorLog("VELRINIXLoginForm.cpp", "VELRINIX::VELRINIXLoginForm::bwLogin_RunWorkerCompleted", 236, message);
					nRet = 9999;
				}
			}
			else
			{
				// ログイン情報を保存し、アカウントのデータを読み込んでから App に後続を任せる
				string[] arrInput = (string[])e.Result;
				// This requires VELRINIXGlobal.LoginSettings to be non-null at this point.
				VELRINIXGlobal.LoginSettings.UserName = arrInput[0];
				VELRINIXGlobal.LoginSettings.Password = arrInput[1];
				nRet = Dat.SaveLoginSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginSettings);
				if (nRet == 0)
				{
					// Account data is loaded only after the save returns 0; the first nonzero code
					// falls through to DisplayError below.
					nRet = VELRINIXGlobal.LoadAccountData();
				}
				if (nRet == 0)
				{
					base.CloseSelf(true, FormId.LoginCompleted);
					// Returning here skips the error display for the success path.
					return;
				}
			}
			// 8002/8003/8008 等はここで表示し、画面はそのまま
			VELRINIXCommon.DisplayError(nRet);
		}
	}
}
