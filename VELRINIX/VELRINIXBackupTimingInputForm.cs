/*
 * Lets the user choose a day of the month or some weekdays, plus an hour and minute, for automatic
 * backup. On load it fills the controls from VELRINIXGlobal.BackupSettings, or with today's day
 * and the current time while setup is unfinished, and records whether it is in the setup wizard.
 * Next refuses while a backup runs and validates the choice in a scratch BackupSettings. It then
 * copies the choice into the global settings, saves them and registers the next schedule, and
 * closes toward the menu during setup or simply closes otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.Utils;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
    /// <summary>
    /// バックアップタイミング設定画面
    /// </summary>
    public class VELRINIXBackupTimingInputForm : VELRINIXExForm
    {
        //------------------------------------------------------------
        // フィールド
        //------------------------------------------------------------
        private VELRINIXLabel label1;
        private RadioButton rdoMonthly;
        private ComboBox cmbDayOfMonth;
        private Label lblDay;
        private RadioButton rdoWeekly;
        /// <summary>
        /// Seven boxes indexed Monday (0) to Sunday (6); load and save both use this order.
        /// </summary>
        private CheckBox[] m_aryChkDayOfWeek;
        private Label lblTime;
        private ComboBox cmbHour;
        private Label lblHour;
        private ComboBox cmbMin;
        private Label lblMin;
        private VELRINIXImageButton btnNext;
        private VELRINIXImageButton btnPrev;

        /// <summary>
        /// 初期設定中（セットアップウィザードの3番目の画面として開かれた）フラグ
        /// </summary>
        private bool m_bSetup;

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        //------------------------------------------------------------
        public VELRINIXBackupTimingInputForm() : base()
        {
            InitializeComponent();

            // The real value is decided in Load, from the saved settings.
            m_bSetup = false;

            btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
            btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");
            btnNext.Image = btnNext.ImageNormal;
            btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
            btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            btnPrev.Image = btnPrev.ImageNormal;
        }

        /// <summary>
        /// Item order sets the index rules: the combos hold days 1-31, hours 0-23 and minutes
        /// 00-59. So a day's SelectedIndex is the day minus one, while for hour and minute the
        /// index is the value itself.
        /// </summary>
        private void InitializeComponent()
        {
            Font font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
            this.label1 = new VELRINIXLabel();
            this.rdoMonthly = new RadioButton();
            this.cmbDayOfMonth = new ComboBox();
            this.lblDay = new Label();
            this.rdoWeekly = new RadioButton();
            this.m_aryChkDayOfWeek = new CheckBox[7];
            this.lblTime = new Label();
            this.cmbHour = new ComboBox();
            this.lblHour = new Label();
            this.cmbMin = new ComboBox();
            this.lblMin = new Label();
            this.btnNext = new VELRINIXImageButton();
            this.btnPrev = new VELRINIXImageButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.White;
            this.label1.BorderStyle = BorderStyle.None;
            this.label1.Font = new Font("MS UI Gothic", 14F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new Point(94, 100);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new Size(490, 14);
            this.label1.TabStop = false;
            this.label1.Text = "自動バックアップを実行するタイミングを設定してください。";
            // 
            // rdoMonthly / cmbDayOfMonth / lblDay（毎月）
            // 
            this.rdoMonthly.Font = font;
            this.rdoMonthly.Location = new Point(94, 140);
            this.rdoMonthly.Name = "rdoMonthly";
            this.rdoMonthly.Size = new Size(60, 20);
            this.rdoMonthly.TabIndex = 1;
            this.rdoMonthly.Text = "毎月";
            this.rdoMonthly.CheckedChanged += new EventHandler(this.rdoTiming_CheckedChanged);
            this.cmbDayOfMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDayOfMonth.Font = font;
            this.cmbDayOfMonth.Location = new Point(160, 140);
            this.cmbDayOfMonth.Name = "cmbDayOfMonth";
            this.cmbDayOfMonth.Size = new Size(50, 20);
            this.cmbDayOfMonth.TabIndex = 2;
            for (int i = 1; i <= 31; i++) this.cmbDayOfMonth.Items.Add(i);
            this.lblDay.Font = font;
            this.lblDay.Location = new Point(214, 143);
            this.lblDay.AutoSize = true;
            this.lblDay.Text = "日";
            // 
            // rdoWeekly / m_aryChkDayOfWeek（毎週 月～日）
            // 
            this.rdoWeekly.Font = font;
            this.rdoWeekly.Location = new Point(94, 180);
            this.rdoWeekly.Name = "rdoWeekly";
            this.rdoWeekly.Size = new Size(60, 20);
            this.rdoWeekly.TabIndex = 3;
            this.rdoWeekly.Text = "毎週";
            this.rdoWeekly.CheckedChanged += new EventHandler(this.rdoTiming_CheckedChanged);
            string[] aryDayName = new string[] { "月", "火", "水", "木", "金", "土", "日" };
            string[] aryDayId = new string[] { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            for (int i = 0; i < 7; i++)
            {
                this.m_aryChkDayOfWeek[i] = new CheckBox();
                this.m_aryChkDayOfWeek[i].Font = font;
                this.m_aryChkDayOfWeek[i].Location = new Point(160 + 50 * i, 180);
                this.m_aryChkDayOfWeek[i].Name = "chk" + aryDayId[i];
                this.m_aryChkDayOfWeek[i].Size = new Size(45, 20);
                this.m_aryChkDayOfWeek[i].TabIndex = 4 + i;
                this.m_aryChkDayOfWeek[i].Text = aryDayName[i];
                this.Controls.Add(this.m_aryChkDayOfWeek[i]);
            }
            // 
            // lblTime / cmbHour / lblHour / cmbMin / lblMin（時刻）
            // 
            this.lblTime.Font = font;
            this.lblTime.Location = new Point(94, 223);
            this.lblTime.AutoSize = true;
            this.lblTime.Text = "時刻";
            this.cmbHour.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbHour.Font = font;
            this.cmbHour.Location = new Point(160, 220);
            this.cmbHour.Name = "cmbHour";
            this.cmbHour.Size = new Size(50, 20);
            this.cmbHour.TabIndex = 11;
            for (int i = 0; i < 24; i++) this.cmbHour.Items.Add(i);
            this.lblHour.Font = font;
            this.lblHour.Location = new Point(214, 223);
            this.lblHour.AutoSize = true;
            this.lblHour.Text = "時";
            this.cmbMin.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMin.Font = font;
            this.cmbMin.Location = new Point(240, 220);
            this.cmbMin.Name = "cmbMin";
            this.cmbMin.Size = new Size(50, 20);
            this.cmbMin.TabIndex = 12;
            for (int i = 0; i < 60; i++) this.cmbMin.Items.Add(i.ToString("D2"));
            this.lblMin.Font = font;
            this.lblMin.Location = new Point(294, 223);
            this.lblMin.AutoSize = true;
            this.lblMin.Text = "分";
            // 
            // btnNext
            // 
            this.btnNext.BackColor = Color.Transparent;
            this.btnNext.Cursor = Cursors.Hand;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnNext.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Location = new Point(476, 328);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(138, 43);
            this.btnNext.TabIndex = 13;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = Color.Transparent;
            this.btnPrev.Cursor = Cursors.Hand;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnPrev.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnPrev.FlatStyle = FlatStyle.Flat;
            this.btnPrev.Location = new Point(64, 328);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(138, 43);
            this.btnPrev.TabIndex = 14;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // VELRINIXBackupTimingInputForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(678, 420);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdoMonthly);
            this.Controls.Add(this.cmbDayOfMonth);
            this.Controls.Add(this.lblDay);
            this.Controls.Add(this.rdoWeekly);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.cmbHour);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.cmbMin);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Name = "VELRINIXBackupTimingInputForm";
            this.Load += new EventHandler(this.VELRINIXBackupTimingInputForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// フォームのロード完了時処理。現在のタイミングを表示する。
        /// </summary>
        private void VELRINIXBackupTimingInputForm_Load(object sender, EventArgs e)
        {
            BackupSettings settings = VELRINIXGlobal.BackupSettings;

            // タイミング未設定ならセットアップウィザードの途中（保存すると設定済みになるので開いた時点で判定する）
            m_bSetup = !settings.CheckInitializeCompleted();

            if (m_bSetup)
            {
                // 未設定時は ToFolderInputForm のスキップ時と同じく「毎月 今日 現在時刻」を初期値とする
                DateTime now = DateTime.Now;
                rdoMonthly.Checked = true;
                // On the 15th, index 14 selects item 15; hour and minute use their values as the
                // index.
                cmbDayOfMonth.SelectedIndex = now.Day - 1;
                cmbHour.SelectedIndex = now.Hour;
                cmbMin.SelectedIndex = now.Minute;
                return;
            }

            // '1' selects monthly and '2' weekly. Setting Checked fires rdoTiming_CheckedChanged,
            // which disables the inputs of the side not chosen.
            rdoMonthly.Checked = ('1' == settings.BackupTiming);
            rdoWeekly.Checked = ('2' == settings.BackupTiming);
            // A stored day of 0 means none was kept, so today's day is shown; for example, 0 on
            // the 7th shows 7.
            cmbDayOfMonth.SelectedIndex = (0 < settings.BackupTimingDayOfMonth) ? settings.BackupTimingDayOfMonth - 1 : DateTime.Now.Day - 1;
            BackupTimingDayOfWeek dayOfWeek = settings.BackupTimingDayOfWeek;
            m_aryChkDayOfWeek[0].Checked = dayOfWeek.Mon;
            m_aryChkDayOfWeek[1].Checked = dayOfWeek.Tue;
            m_aryChkDayOfWeek[2].Checked = dayOfWeek.Wed;
            m_aryChkDayOfWeek[3].Checked = dayOfWeek.Thu;
            m_aryChkDayOfWeek[4].Checked = dayOfWeek.Fri;
            m_aryChkDayOfWeek[5].Checked = dayOfWeek.Sat;
            m_aryChkDayOfWeek[6].Checked = dayOfWeek.Sun;
            cmbHour.SelectedIndex = settings.BackupTimingHour;
            cmbMin.SelectedIndex = settings.BackupTimingMin;
        }

        /// <summary>
        /// 毎月／毎週の切替時処理。選ばれていない側の入力を無効にする。
        /// </summary>
        private void rdoTiming_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share this handler, and it reads both states, so it gives the same
            // result whichever radio fired.
            cmbDayOfMonth.Enabled = rdoMonthly.Checked;
            for (int i = 0; i < m_aryChkDayOfWeek.Length; i++)
            {
                m_aryChkDayOfWeek[i].Enabled = rdoWeekly.Checked;
            }
        }

        /// <summary>
        /// ネクストボタンクリック時処理。入力を検査して保存し、次回スケジュールを登録する。
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int nRet;

            // 自動バックアップ実行中は設定変更不可
            if (VELRINIXGlobal.BackupManagement.CheckBackupExec())
            {
                // Nothing is read or saved while a backup runs.
                VELRINIXCommon.DisplayError(8005);
                return;
            }

            // 入力値は一旦作業用の設定に入れて検査し、正しい場合だけ本体の設定へ反映する
            BackupSettings timing = BackupSettings.Create(null, null);
            if (null == timing)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXBackupTimingInputForm.cpp", "VELRINIX::VELRINIXBackupTimingInputForm::btnNext_Click", 287, BaseError.GetErrorMessage(nRet));
                VELRINIXCommon.DisplayError(nRet);
                return;
            }
            // Weekly wins if it is checked, then monthly; if neither is checked, '\0' is stored
            // and left to ValidSettings.
            timing.BackupTiming = rdoWeekly.Checked ? '2' : (rdoMonthly.Checked ? '1' : '\0');
            // The day is stored 1-based and only for monthly; weekly or no selection stores 0.
            timing.BackupTimingDayOfMonth = (rdoMonthly.Checked && 0 <= cmbDayOfMonth.SelectedIndex) ? cmbDayOfMonth.SelectedIndex + 1 : 0;
            if (rdoWeekly.Checked)
            {
                timing.BackupTimingDayOfWeek.Mon = m_aryChkDayOfWeek[0].Checked;
                timing.BackupTimingDayOfWeek.Tue = m_aryChkDayOfWeek[1].Checked;
                timing.BackupTimingDayOfWeek.Wed = m_aryChkDayOfWeek[2].Checked;
                timing.BackupTimingDayOfWeek.Thu = m_aryChkDayOfWeek[3].Checked;
                timing.BackupTimingDayOfWeek.Fri = m_aryChkDayOfWeek[4].Checked;
                timing.BackupTimingDayOfWeek.Sat = m_aryChkDayOfWeek[5].Checked;
                timing.BackupTimingDayOfWeek.Sun = m_aryChkDayOfWeek[6].Checked;
            }

            // 毎週で曜日が一つも選ばれていない等
            if (!timing.ValidSettings())
            {
                // The scratch object is disposed on each path after it is created, both here and
                // after copying.
                timing.Dispose();
                nRet = 1001;
                BaseLog.WriteErrorLog("VELRINIXBackupTimingInputForm.cpp", "VELRINIX::VELRINIXBackupTimingInputForm::btnNext_Click", 309, BaseError.GetErrorMessage(nRet));
                VELRINIXCommon.DisplayError(nRet);
                return;
            }

            BackupSettings settings = VELRINIXGlobal.BackupSettings;
            settings.BackupTiming = timing.BackupTiming;
            settings.BackupTimingDayOfMonth = timing.BackupTimingDayOfMonth;
            settings.BackupTimingDayOfWeek.op_Assign(timing.BackupTimingDayOfWeek);
            // Math.Max turns an unselected combo (-1) into 0, which means midnight or minute 00.
            settings.BackupTimingHour = Math.Max(0, cmbHour.SelectedIndex);
            settings.BackupTimingMin = Math.Max(0, cmbMin.SelectedIndex);
            timing.Dispose();

            // その場で保存してスケジュール登録。失敗時は画面に留まる
            nRet = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, settings);
            if (0 == nRet)
            {
                // The schedule is registered only after a successful save. Either error code is
                // shown, and the form stays open.
                nRet = Dat.MakeAutobackupNextSchedule(settings);
            }
            if (0 != nRet)
            {
                VELRINIXCommon.DisplayError(nRet);
                return;
            }

            // m_bSetup was fixed at load, so the first save during setup still leads on to the
            // menu through FormId.Widget.
            if (m_bSetup)
            {
                // 初期設定完了：メニュー画面へ
                CloseSelf(true, FormId.Widget);
            }
            else
            {
                CloseSelf(false);
            }
        }

        /// <summary>
        /// 戻るボタンクリック時処理。
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Like Next, this follows m_bSetup as it was decided at load, not the settings as now
            // saved.
            if (m_bSetup)
            {
                // セットアップウィザードのバックアップ対象指定画面へ戻る
                CloseSelf(true, FormId.FromFolderInput);
            }
            else
            {
                CloseSelf(false);
            }
        }
    }
}
