/*
 * Settings screen with one switch that turns the task-area notice on or off. On load and on each
 * click, ChangeNoticeFlag updates the switch image and the cached flag, and saves
 * VELRINIXGlobal.NoticeSettings for the logged-in account only when the value actually changes. A
 * failed save restores the global value, and the result code is handed to
 * VELRINIXCommon.DisplayError. Back closes the screen without saving anything further.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
    /// <summary>
    /// タスクエリア通知（インジケーター）設定画面
    /// </summary>
    public class VELRINIXNoticeSettingsForm : VELRINIXExForm
    {
        //------------------------------------------------------------
        // フィールド
        //------------------------------------------------------------
        private VELRINIXLabel label1;
        private VELRINIXLabel label2;
        private Button btnNoticeOnOff;
        private VELRINIXImageButton btnBack;

        /// <summary>
        /// Holds the state the switch currently shows; each click toggles this value, not the
        /// global setting.
        /// </summary>
        private bool m_bNoticeEnable;

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        //------------------------------------------------------------
        public VELRINIXNoticeSettingsForm() : base()
        {
            InitializeComponent();

            // Starts false; the Load handler replaces it with the stored value.
            m_bNoticeEnable = false;

            btnBack.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
            btnBack.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            btnBack.Image = btnBack.ImageNormal;
        }

        private void InitializeComponent()
        {
            this.label1 = new VELRINIXLabel();
            this.label2 = new VELRINIXLabel();
            this.btnNoticeOnOff = new Button();
            this.btnBack = new VELRINIXImageButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.BorderStyle = BorderStyle.None;
            this.label1.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new Point(20, 60);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new Size(300, 12);
            this.label1.TabStop = false;
            this.label1.Text = "タスクエリアにお知らせを表示する：";
            // 
            // label2
            // 
            this.label2.BackColor = Color.White;
            this.label2.BorderStyle = BorderStyle.None;
            this.label2.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
            this.label2.ForeColor = SystemColors.GrayText;
            this.label2.Location = new Point(20, 100);
            this.label2.Name = "label2";
            this.label2.ReadOnly = true;
            this.label2.Size = new Size(638, 12);
            this.label2.TabStop = false;
            this.label2.Text = "サービスからのお知らせを画面右下に表示します。";
            // 
            // btnNoticeOnOff
            // 
            this.btnNoticeOnOff.BackColor = Color.Transparent;
            this.btnNoticeOnOff.Cursor = Cursors.Hand;
            this.btnNoticeOnOff.FlatAppearance.BorderSize = 0;
            this.btnNoticeOnOff.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnNoticeOnOff.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnNoticeOnOff.FlatStyle = FlatStyle.Flat;
            this.btnNoticeOnOff.Location = new Point(560, 52);
            this.btnNoticeOnOff.Name = "btnNoticeOnOff";
            this.btnNoticeOnOff.Size = new Size(98, 28);
            this.btnNoticeOnOff.TabIndex = 1;
            this.btnNoticeOnOff.UseVisualStyleBackColor = false;
            this.btnNoticeOnOff.Click += new EventHandler(this.btnNoticeOnOff_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.Transparent;
            this.btnBack.Cursor = Cursors.Hand;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnBack.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Location = new Point(64, 340);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(138, 43);
            this.btnBack.TabIndex = 2;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // VELRINIXNoticeSettingsForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(678, 420);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnNoticeOnOff);
            this.Controls.Add(this.btnBack);
            this.Name = "VELRINIXNoticeSettingsForm";
            this.Load += new EventHandler(this.VELRINIXNoticeSettingsForm_Load);
            this.ResumeLayout(false);
        }

        private void VELRINIXNoticeSettingsForm_Load(object sender, EventArgs e)
        {
            // スイッチ画像を現在の設定に合わせる
            VELRINIXCommon.DisplayError(ChangeNoticeFlag(VELRINIXGlobal.NoticeSettings.NoticeEnable));
        }

        private void btnNoticeOnOff_Click(object sender, EventArgs e)
        {
            VELRINIXCommon.DisplayError(ChangeNoticeFlag(!m_bNoticeEnable));
        }

        /// <summary>
        /// 戻るボタンクリック時処理。メニューへ戻る。
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            CloseSelf(false);
        }

        /// <summary>
        /// 通知の ON/OFF を切り替える（値が変わった場合だけ保存する）
        /// </summary>
        private int ChangeNoticeFlag([MarshalAs(UnmanagedType.U1)]bool bNoticeEnable)
        {
            // Writing only on a change keeps the Load call and repeated values from rewriting the
            // file.
            if (VELRINIXGlobal.NoticeSettings.NoticeEnable != bNoticeEnable)
            {
                VELRINIXGlobal.NoticeSettings.NoticeEnable = bNoticeEnable;
                int err = Dat.SaveNoticeSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.NoticeSettings);
                if (0 != err)
                {
                    // On failure the global value is rolled back and the image and m_bNoticeEnable
                    // are left alone, so the switch keeps showing the saved state.
                    VELRINIXGlobal.NoticeSettings.NoticeEnable = !bNoticeEnable;
                    return err;
                }
            }

            btnNoticeOnOff.Image = Bratadex.Drawing.Image.LoadBmp(bNoticeEnable ? "imgSwitchOnOffOn.png" : "imgSwitchOnOffOff.png");
            m_bNoticeEnable = bNoticeEnable;

            return 0;
        }
    }
}
