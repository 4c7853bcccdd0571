using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VELRINIX
{
	/// <summary>
	/// アプリについて画面（プログラム名、バージョン、著作権表示）
	/// </summary>
	public class VELRINIXAboutForm : VELRINIXExForm
	{
		private VELRINIXLabel lblName;

		private VELRINIXLabel lblVersion;

		private VELRINIXLabel lblCopyright;

		private VELRINIXImageButton btnBack;

		/// <summary>
		/// 初期化処理
		/// </summary>
		public VELRINIXAboutForm()
		{
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				this.btnBack.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
				this.btnBack.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
				this.btnBack.Image = this.btnBack.ImageNormal;
				initialized = true;
			}
			finally
			{
				// If InitializeComponent or an image load throws, the half-built form is disposed
				// before the exception leaves the constructor, which releases its child controls.
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private void InitializeComponent()
		{
			this.lblName = new VELRINIXLabel();
			this.lblVersion = new VELRINIXLabel();
			this.lblCopyright = new VELRINIXLabel();
			this.btnBack = new VELRINIXImageButton();
			this.SuspendLayout();
			this.lblName.BackColor = Color.Transparent;
			this.lblName.BorderStyle = BorderStyle.None;
			this.lblName.Font = new Font("MS UI Gothic", 14f, FontStyle.Bold, GraphicsUnit.Pixel, 128);
			this.lblName.Location = new Point(94, 120);
			this.lblName.Name = "lblName";
			this.lblName.ReadOnly = true;
			this.lblName.Size = new Size(490, 14);
			this.lblName.TabStop = false;
			this.lblName.Text = this.Text;
			this.lblVersion.BackColor = Color.Transparent;
			this.lblVersion.BorderStyle = BorderStyle.None;
			this.lblVersion.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblVersion.Location = new Point(94, 154);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.ReadOnly = true;
			this.lblVersion.Size = new Size(490, 12);
			this.lblVersion.TabStop = false;
			this.lblVersion.Text = "バージョン：v" + FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
			this.lblCopyright.BackColor = Color.Transparent;
			this.lblCopyright.BorderStyle = BorderStyle.None;
			this.lblCopyright.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			this.lblCopyright.Location = new Point(94, 179);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.ReadOnly = true;
			this.lblCopyright.Size = new Size(490, 12);
			this.lblCopyright.TabStop = false;
			this.lblCopyright.Text = "Copyright (C) 2014　サンプル通信株式会社";
			this.btnBack.AutoSize = true;
			this.btnBack.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnBack.BackColor = Color.Transparent;
			this.btnBack.Cursor = Cursors.Hand;
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.btnBack.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.btnBack.FlatStyle = FlatStyle.Flat;
			this.btnBack.Location = new Point(446, 234);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new Size(138, 43);
			this.btnBack.TabIndex = 0;
			this.btnBack.UseVisualStyleBackColor = false;
			this.btnBack.Click += new EventHandler(this.btnBack_Click);
			this.BackColor = Color.FromArgb(238, 238, 238);
			base.ClientSize = new Size(678, 420);
			base.Controls.Add(this.btnBack);
			base.Controls.Add(this.lblCopyright);
			base.Controls.Add(this.lblVersion);
			base.Controls.Add(this.lblName);
			base.Name = "VELRINIXAboutForm";
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// 戻るボタン押下（メニュー画面に戻る）
		/// </summary>
		private void btnBack_Click(object sender, EventArgs e)
		{
			base.CloseSelf(false);
		}
	}
}
