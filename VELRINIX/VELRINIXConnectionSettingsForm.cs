/*
 * Shows the shared proxy settings from VELRINIXGlobal.ConnectSettings in editable controls and
 * writes them back. The constructor loads the button images, copies the current values into the
 * controls and then sets which controls are enabled. OK checks the port only when a proxy is used,
 * updates the shared object, saves it as UTF-8 and closes only if saving returns 0. Cancel closes
 * without writing anything. CloseScreen closes in one of two ways, depending on whether this
 * instance is the one stored in VELRINIXGlobal.ConnectionSettingsForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
	/// <summary>
	/// 接続設定画面（プロキシの使用有無、アドレス、ポート）
	/// </summary>
	public class VELRINIXConnectionSettingsForm : VELRINIXExForm
	{
		private IContainer components = null;

		private VELRINIXLabel label1;

		private VELRINIXLabel lblHost;

		private VELRINIXLabel lblPort;

		private CheckBox chkUseProxy;

		private TextBox txtHost;

		private TextBox txtPort;

		private VELRINIXImageButton btnOK;

		private VELRINIXImageButton btnCancel;

		/// <summary>
		/// 初期化処理
		/// </summary>
		public VELRINIXConnectionSettingsForm()
		{
			// Stays false if InitializeComponent, an image load or the settings copy throws, so
			// the finally block disposes the half-built form before the exception continues.
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				this.btnOK.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonOK.png");
				this.btnOK.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonOKOver.png");
				this.btnOK.Image = this.btnOK.ImageNormal;
				this.btnCancel.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonCancel.png");
				this.btnCancel.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonCancelOver.png");
				this.btnCancel.Image = this.btnCancel.ImageNormal;
				// 現在の接続設定を表示する
				if (VELRINIXGlobal.ConnectSettings != null)
				{
					this.chkUseProxy.Checked = VELRINIXGlobal.ConnectSettings.UseProxy;
					this.txtHost.Text = VELRINIXGlobal.ConnectSettings.ProxyHost;
					this.txtPort.Text = Convert.ToString(VELRINIXGlobal.ConnectSettings.ProxyPort);
				}
				// Called directly because assigning Checked raises CheckedChanged only when the
				// value changes. With UseProxy false, or no settings, the box stays unchecked and
				// the text boxes would otherwise remain enabled.
				this.chkUseProxy_CheckedChanged(null, EventArgs.Empty);
				initialized = true;
			}
			finally
			{
				if (!initialized)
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
					if (this.components != null)
					{
						this.components.Dispose();
					}
					// The return still runs the finally block, so base.Dispose(true) follows
					// component disposal.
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
			this.label1 = new VELRINIXLabel();
			this.lblHost = new VELRINIXLabel();
			this.lblPort = new VELRINIXLabel();
			this.chkUseProxy = new CheckBox();
			this.txtHost = new TextBox();
			this.txtPort = new TextBox();
			this.btnOK = new VELRINIXImageButton();
			this.btnCancel = new VELRINIXImageButton();
			this.SuspendLayout();
			this.label1.BackColor = Color.Transparent;
			this.label1.BorderStyle = BorderStyle.None;
			this.label1.Font = new Font("MS UI Gothic", 14f, FontStyle.Bold, GraphicsUnit.Pixel, 128);
			this.label1.Location = new Point(94, 100);
			this.label1.Name = "label1";
			this.label1.ReadOnly = true;
			this.label1.Size = new Size(490, 14);
			this.label1.TabStop = false;
			this.label1.Text = "接続設定";
			this.chkUseProxy.AutoSize = true;
			this.chkUseProxy.BackColor = Color.Transparent;
			this.chkUseProxy.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.chkUseProxy.Location = new Point(94, 135);
			this.chkUseProxy.Name = "chkUseProxy";
			this.chkUseProxy.TabIndex = 0;
			this.chkUseProxy.Text = "プロキシサーバーを使用する";
			this.chkUseProxy.CheckedChanged += new EventHandler(this.chkUseProxy_CheckedChanged);
			this.lblHost.BackColor = Color.Transparent;
			this.lblHost.BorderStyle = BorderStyle.None;
			this.lblHost.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblHost.Location = new Point(114, 170);
			this.lblHost.Name = "lblHost";
			this.lblHost.ReadOnly = true;
			this.lblHost.Size = new Size(90, 12);
			this.lblHost.TabStop = false;
			this.lblHost.Text = "アドレス";
			this.lblPort.BackColor = Color.Transparent;
			this.lblPort.BorderStyle = BorderStyle.None;
			this.lblPort.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblPort.Location = new Point(114, 203);
			this.lblPort.Name = "lblPort";
			this.lblPort.ReadOnly = true;
			this.lblPort.Size = new Size(90, 12);
			this.lblPort.TabStop = false;
			this.lblPort.Text = "ポート";
			this.txtHost.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.txtHost.Location = new Point(214, 167);
			this.txtHost.Name = "txtHost";
			this.txtHost.Size = new Size(370, 19);
			this.txtHost.TabIndex = 1;
			this.txtPort.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.txtPort.Location = new Point(214, 200);
			this.txtPort.MaxLength = 5;
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new Size(80, 19);
			this.txtPort.TabIndex = 2;
			this.btnCancel.AutoSize = true;
			this.btnCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnCancel.BackColor = Color.Transparent;
			this.btnCancel.Cursor = Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnCancel.FlatStyle = FlatStyle.Flat;
			this.btnCancel.Location = new Point(302, 254);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(138, 43);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOK.AutoSize = true;
			this.btnOK.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnOK.BackColor = Color.Transparent;
			this.btnOK.Cursor = Cursors.Hand;
			this.btnOK.FlatAppearance.BorderSize = 0;
			this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnOK.FlatStyle = FlatStyle.Flat;
			this.btnOK.Location = new Point(446, 254);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(138, 43);
			this.btnOK.TabIndex = 3;
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.BackColor = Color.FromArgb(238, 238, 238);
			base.ClientSize = new Size(678, 420);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.txtPort);
			base.Controls.Add(this.txtHost);
			base.Controls.Add(this.lblPort);
			base.Controls.Add(this.lblHost);
			base.Controls.Add(this.chkUseProxy);
			base.Controls.Add(this.label1);
			base.Name = "VELRINIXConnectionSettingsForm";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
		{
			this.txtHost.Enabled = this.chkUseProxy.Checked;
			this.txtPort.Enabled = this.chkUseProxy.Checked;
		}

		/// <summary>
		/// OKボタン押下（入力チェック後に保存して閉じる）
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			int nPort = 0;
			int nErrCode;
			// プロキシを使わない場合、アドレスとポートは保存済みの値のまま
			if (this.chkUseProxy.Checked)
			{
				// Accepts digits only, so an empty box, a sign or a space shows error 8009.
				if (!Regex.IsMatch(this.txtPort.Text, "^[0-9]+$"))
				{
					VELRINIXCommon.DisplayError(8009);
					return;
				}
				// MaxLength 5 allows up to 99999. For example, "70000" parses but exceeds 65535
				// and shows 8010, while "0" passes both checks.
				if (!int.TryParse(this.txtPort.Text, out nPort) || 65535 < nPort)
				{
					VELRINIXCommon.DisplayError(8010);
					return;
				}
				VELRINIXGlobal.ConnectSettings.ProxyHost = this.txtHost.Text;
				VELRINIXGlobal.ConnectSettings.ProxyPort = nPort;
			}
			// Written whether or not the box is checked, so unchecking is persisted while the
			// stored host and port stay unchanged.
			VELRINIXGlobal.ConnectSettings.UseProxy = this.chkUseProxy.Checked;
			nErrCode = Dat.SaveConnectSettings(DatEncoding.UTF8, VELRINIXGlobal.ConnectSettings);
			// On a save failure the form stays open, but the shared settings object already holds
			// the new values.
			if (nErrCode != 0)
			{
				VELRINIXCommon.DisplayError(nErrCode);
				return;
			}
			this.CloseScreen();
		}

		/// <summary>
		/// キャンセルボタン押下（設定を変えずに閉じる）
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.CloseScreen();
		}

		private void CloseScreen()
		{
			if (this != VELRINIXGlobal.ConnectionSettingsForm)
			{
				// メニュー画面から開かれた場合はメニューに戻る
				base.CloseSelf(false);
				return;
			}
			// App から開かれた場合、未ログインならメインメニュー扱い（FormId.Widget）で App にログイン画面を開かせ、
			// ログイン中ならウィジェット表示中はウィジェットに戻る
			base.CloseSelf(true, SessionKeeper.HasSessionId() ? -1 : FormId.Widget);
		}
	}
}
