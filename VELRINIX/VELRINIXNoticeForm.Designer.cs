namespace VELRINIX
{
    partial class VELRINIXNoticeForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox m_chkNext;
        //MSGMOD:C# のプロパティを変更: 】Ｃ＃の自動実装プロパティにすると既存コードの変更が波及し過ぎるので自動実装プロパティにしない
        // getter and setter
        private Bratadex.Velrinix.Data.NoticeData m_dataNoticeData;
        public Bratadex.Velrinix.Data.NoticeData NoticeData {
          get { return m_dataNoticeData; }
          set { m_dataNoticeData = value; }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing ) {
                m_dataNoticeData = null;

                //MSGADD:[Dispose で変数破棄 Y/N] Y/N 個別対応【再生成のため Dispose する】
                m_chkNext?.Dispose();
                m_chkNext = null;

                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXNoticeForm));
            this.SuspendLayout();
            // 
            // VELRINIXNoticeForm
            // 
            this.ClientSize = new System.Drawing.Size(282, 255);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXNoticeForm";
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.Text = "";
            this.Load += new System.EventHandler(this.VELRINIXNoticeForm_Load);
            this.ResumeLayout(false);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            //MSGADD:[フォーム＋画像ボタン] システムコマンドの無視
            if (m.Msg == 0x0112)
            {
                if (((int)(long)m.WParam & 0xFFF0) == 0xF010)
                {
                    return;
                }
            }
            if (m.Msg == 0x0112)
            {
                if (((int)(long)m.WParam & 0xFFF0) == 0xF000)
                {
                    return;
                }
            }
            base.WndProc (ref m);
        }

        private void VELRINIXNoticeForm_Load(object sender, System.EventArgs e)
        {
            int ret = MakeComponent();
            if (0 != ret)
            {
                VELRINIXCommon.DisplayError(ret);
            }
        }

        private static void OpenWebPage(string strUrl)
        {
            System.Uri uri;
            if (System.Uri.TryCreate(strUrl, System.UriKind.Absolute, out uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps)) {
                try
                {
                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // ブラウザを起動できない環境（記録のみ。未処理のままだとアプリが終了する）
                    Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXNoticeForm.cpp", "VELRINIX::VELRINIXNoticeForm::OpenWebPage", 91, ex.Message);
                }
            }
        }

        private void btnChangePlan_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_dataNoticeData.PlanChangeUrl)) {
                OpenWebPage(m_dataNoticeData.PlanChangeUrl);
            }
        }
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //MSGADD:[フォーム＋画像ボタン] OK ボタン押下時の処理追加
            m_dataNoticeData.NoticeRead = (m_dataNoticeData.Next)? m_chkNext.Checked: true;
            CloseSelf(false);
        }

        private void picImage_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_dataNoticeData.Url)) {
                OpenWebPage(m_dataNoticeData.Url);
            }
        }

        public int MakeComponent()
        {
            SetTopMost();

            int iRet = 0;

            Bratadex.Velrinix.Data.BinaryData dataBinaryData = null;

            //MSGADD:[画面右下に表示] Get work area
            var screenBound = System.Windows.Forms.Screen.GetWorkingArea(this);
            var workingAreaHeight = screenBound.Height;
            var workingAreaWidth = screenBound.Width;
            this.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
            if ('1' == m_dataNoticeData.NoticeType) {
                this.Width = 512;
                this.Height = 512;

                //MSGADD:[容量警告] 容量警告画面用レイアウト
                System.Drawing.Color clrFontColor = System.Drawing.Color.FromArgb(0x00, 0x00, 0x00);
                if (0 < m_dataNoticeData.Threshold) {
                    this.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xFA, 0xD7);
                		this.BackgroundImage = Bratadex.Drawing.Image.LoadBmp("imgBgAlert.png");
                    this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
                    clrFontColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
                }
                else {
                    this.BackColor = System.Drawing.Color.FromArgb(0xEE, 0xEE, 0xEE);
                  		
                }

                var lblUsageTitle = new System.Windows.Forms.Label();
                lblUsageTitle.ForeColor = clrFontColor;
                lblUsageTitle.BackColor = System.Drawing.Color.Transparent;
                lblUsageTitle.AutoSize = false;
                lblUsageTitle.Font = new System.Drawing.Font("MS UI Gothic", 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblUsageTitle.Name = "lblUsageTitle";
                lblUsageTitle.Size = new System.Drawing.Size(this.Width - 16, 20);
                lblUsageTitle.Text = m_dataNoticeData.Title;
                lblUsageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.Controls.Add(lblUsageTitle);

                lblUsageTitle.Location = new System.Drawing.Point((this.Width - lblUsageTitle.Width) / 2, 28);
      

                //MSGADD: [フォーム] ボックスのサイズ取得
                int iY = lblUsageTitle.Height + 36;

                System.Windows.Forms.PictureBox picBgPlan = new System.Windows.Forms.PictureBox();
                picBgPlan.BackColor = System.Drawing.Color.Transparent;
                picBgPlan.Image = Bratadex.Drawing.Image.LoadBmp("imgBgPlan.png");
                picBgPlan.AutoSize = true;
                this.Controls.Add(picBgPlan);
                picBgPlan.Location = new System.Drawing.Point((this.Width - picBgPlan.Width) / 2, iY);

                VELRINIXImageButton btnChangePlan = new VELRINIXImageButton();
                btnChangePlan.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonChangePlan.png");
                btnChangePlan.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonChangePlanOver.png");
                //MSGADD:[画像ボタン] フォームと背景色を合わせる
                btnChangePlan.BackColor = System.Drawing.Color.Transparent;
                btnChangePlan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnChangePlan.FlatAppearance.BorderSize = 0;
                btnChangePlan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                btnChangePlan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
                btnChangePlan.Image = Bratadex.Drawing.Image.LoadBmp("imgButtonChangePlan.png");
                btnChangePlan.AutoSize = true;
                btnChangePlan.Name = "btnChangePlan";
                btnChangePlan.TabIndex = 11;
                btnChangePlan.UseVisualStyleBackColor = false;
                btnChangePlan.Click += new System.EventHandler(this.btnChangePlan_Click);
                picBgPlan.Controls.Add(btnChangePlan);
                btnChangePlan.Location = new System.Drawing.Point(picBgPlan.Width - 8 - btnChangePlan.Width, 28);

                System.Windows.Forms.Label lblCourse = new System.Windows.Forms.Label();
                lblCourse.BackColor = System.Drawing.Color.Transparent;
                lblCourse.AutoSize = false;
                lblCourse.Font = new System.Drawing.Font("MS UI Gothic", 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblCourse.Location = new System.Drawing.Point(8, (btnChangePlan.Height - lblCourse.Height) / 2 + 28);
                lblCourse.Name = "lblCourse";
                lblCourse.Size = new System.Drawing.Size(picBgPlan.Width - 16 - btnChangePlan.Width, 20);
                lblCourse.Text = (new System.Text.StringBuilder("ご利用コース：", 18).Append(m_dataNoticeData.PlanName)).ToString();
                picBgPlan.Controls.Add(lblCourse);

                //MSGADD: [フォーム] ボックスのサイズ取得
                int iY2 = btnChangePlan.Height + 66;

                System.Windows.Forms.Panel pnlAllRate = new System.Windows.Forms.Panel();
                pnlAllRate.BackColor = System.Drawing.Color.Transparent;
                pnlAllRate.Location = new System.Drawing.Point(22, iY2);
                pnlAllRate.Name = "pnlAllRate";
                pnlAllRate.Size = new System.Drawing.Size(451, 40);
                pnlAllRate.TabIndex = 0;
                picBgPlan.Controls.Add(pnlAllRate);

                System.Windows.Forms.Panel pnlMyRate = new System.Windows.Forms.Panel();
                pnlMyRate.BackColor = System.Drawing.Color.FromArgb(0x15, 0xA6, 0xE0);
                pnlMyRate.Location = new System.Drawing.Point(0, 0);
                pnlMyRate.Name = "pnlMyRate";
                pnlMyRate.Size = new System.Drawing.Size((int)(m_dataNoticeData.MyUsedRate * ((float)pnlAllRate.Width / 100d)), pnlAllRate.Height);
                pnlMyRate.TabIndex = 0;
                pnlAllRate.Controls.Add(pnlMyRate);

                //MSGADD: [フォーム] ボックスのサイズ取得
                int iBoxMyRateWidth = pnlMyRate.Width;

                System.Windows.Forms.Panel pnlOtherRate = new System.Windows.Forms.Panel();
                pnlOtherRate.BackColor = System.Drawing.Color.FromArgb(0xBF, 0xBF, 0xBF);
                pnlOtherRate.Location = new System.Drawing.Point(iBoxMyRateWidth, 0);
                pnlOtherRate.Name = "pnlOtherRate";
                pnlOtherRate.Size = new System.Drawing.Size((int)(m_dataNoticeData.OtherUsedRate * ((float)pnlAllRate.Width / 100d)), pnlAllRate.Height);
                pnlOtherRate.TabIndex = 0;
                pnlAllRate.Controls.Add(pnlOtherRate);

                System.Windows.Forms.PictureBox picBgPlanDetail = new System.Windows.Forms.PictureBox();
                picBgPlanDetail.BackColor = System.Drawing.Color.Transparent;
                picBgPlanDetail.Image = Bratadex.Drawing.Image.LoadBmp("imgBgPlan.png");
                picBgPlanDetail.Size = new System.Drawing.Size(497, 205);
                picBgPlanDetail.Location = new System.Drawing.Point((this.Width - picBgPlanDetail.Width) / 2, iY);
                this.Controls.Add(picBgPlanDetail);

                //MSGADD: [フォーム] コンポーネントサイズ取得
                iY = picBgPlanDetail.Height + iY + 8;

                string strCapacity = string.Format("{0} / {1} ({2:0.0}%\t利用中)", m_dataNoticeData.UsedCapacity, m_dataNoticeData.Capacity, m_dataNoticeData.UsedRate);
                var lblCapacity = new System.Windows.Forms.Label();
                lblCapacity.AutoSize = false;
                lblCapacity.Font = new System.Drawing.Font("MS UI Gothic", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblCapacity.Location = new System.Drawing.Point(8, iY);
                lblCapacity.Name = "lblCapacity";
                lblCapacity.Size = new System.Drawing.Size(this.Width - 16, 20);
                lblCapacity.Text = strCapacity;
                lblCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.Controls.Add(lblCapacity);

                iY = lblCapacity.Height + iY + 8;

                System.Windows.Forms.Panel pnlCapacityHeader = new System.Windows.Forms.Panel();
                pnlCapacityHeader.BackColor = System.Drawing.Color.FromArgb(0xBF, 0xBF, 0xBF);
                pnlCapacityHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                pnlCapacityHeader.Location = new System.Drawing.Point(8, iY);
                pnlCapacityHeader.Name = "pnlCapacityHeader";
                pnlCapacityHeader.Size = new System.Drawing.Size(this.Width - 16, 40);
                pnlCapacityHeader.TabIndex = 0;
                this.Controls.Add(pnlCapacityHeader);

                //MSGADD: [フォーム] ボックスのサイズ取得
                int iBoxCapacityHeight = pnlCapacityHeader.Height;

                System.Windows.Forms.Panel pnlCapacityHeaderColor = new System.Windows.Forms.Panel();
                pnlCapacityHeaderColor.BackColor = System.Drawing.Color.FromArgb(0xBF, 0xBF, 0xBF);
                pnlCapacityHeaderColor.BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnlCapacityHeaderColor.Name = "pnlCapacityHeaderColor";
                pnlCapacityHeaderColor.Size = new System.Drawing.Size(20, 20);
                pnlCapacityHeaderColor.TabIndex = 0;
                pnlCapacityHeader.Controls.Add(pnlCapacityHeaderColor);

                pnlCapacityHeaderColor.Location = new System.Drawing.Point(40, (iBoxCapacityHeight - pnlCapacityHeaderColor.Height) / 2);

                System.Windows.Forms.Label lblCapacityHeaderLoginId = new System.Windows.Forms.Label();
                lblCapacityHeaderLoginId.AutoSize = false;
                lblCapacityHeaderLoginId.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblCapacityHeaderLoginId.Name = "lblCapacityHeaderLoginId";
                lblCapacityHeaderLoginId.Text = "ログインID";
                lblCapacityHeaderLoginId.Size = new System.Drawing.Size(150, 20);
                lblCapacityHeaderLoginId.Location = new System.Drawing.Point(80, (iBoxCapacityHeight - lblCapacityHeaderLoginId.Height) / 2);
                pnlCapacityHeader.Controls.Add(lblCapacityHeaderLoginId);

                System.Windows.Forms.Label lblCapacityHeaderUsedCapacity = new System.Windows.Forms.Label();
                lblCapacityHeaderUsedCapacity.AutoSize = false;
                lblCapacityHeaderUsedCapacity.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblCapacityHeaderUsedCapacity.Name = "lblCapacityHeaderUsedCapacity";
                lblCapacityHeaderUsedCapacity.Text = "利用容量";
                lblCapacityHeaderUsedCapacity.Size = new System.Drawing.Size(150, 20);
                lblCapacityHeaderUsedCapacity.Location = new System.Drawing.Point(240, (iBoxCapacityHeight - lblCapacityHeaderUsedCapacity.Height) / 2);
                pnlCapacityHeader.Controls.Add(lblCapacityHeaderUsedCapacity);

                System.Windows.Forms.Label lblCapacityHeaderUsedRate = new System.Windows.Forms.Label();
                lblCapacityHeaderUsedRate.AutoSize = false;
                lblCapacityHeaderUsedRate.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblCapacityHeaderUsedRate.Name = "lblCapacityHeaderUsedRate";
                lblCapacityHeaderUsedRate.Text = "利用比率";
                lblCapacityHeaderUsedRate.Size = new System.Drawing.Size(150, 20);
                lblCapacityHeaderUsedRate.Location = new System.Drawing.Point(400, (iBoxCapacityHeight - lblCapacityHeaderUsedRate.Height) / 2);
                pnlCapacityHeader.Controls.Add(lblCapacityHeaderUsedRate);

                //MSGADD:[ログインIDが重なり合う問題] y座標位置を修正して 'ログインID' 領域の隙間をなくす
                iY = pnlCapacityHeader.Height + iY-1;

                System.Windows.Forms.Panel pnlMyCapacity = new System.Windows.Forms.Panel();
                pnlMyCapacity.BackColor = System.Drawing.Color.FromArgb(0xEE, 0xF7, 0xF8);
                pnlMyCapacity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                pnlMyCapacity.Location = new System.Drawing.Point(8, iY);
                pnlMyCapacity.Name = "pnlMyCapacity";
                pnlMyCapacity.Size = new System.Drawing.Size(this.Width - 16, 40);
                pnlMyCapacity.TabIndex = 0;
                this.Controls.Add(pnlMyCapacity);

                //MSGADD: [フォーム] コンポーネントサイズ取得
                int iBoxMyCapacityHeight = pnlMyCapacity.Height;

                System.Windows.Forms.Panel pnlMyCapacityColor = new System.Windows.Forms.Panel();
                pnlMyCapacityColor.BackColor = System.Drawing.Color.FromArgb(0x15, 0xA6, 0xE0);
                pnlMyCapacityColor.BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnlMyCapacityColor.Name = "pnlMyCapacityColor";
                pnlMyCapacityColor.Size = new System.Drawing.Size(20, 20);
                pnlMyCapacityColor.TabIndex = 0;
                pnlMyCapacity.Controls.Add(pnlMyCapacityColor);

                pnlMyCapacityColor.Location = new System.Drawing.Point(40, (iBoxMyCapacityHeight - pnlMyCapacityColor.Height) / 2);

                var lblMyCapacityLoginId = new VELRINIXLabel();
                lblMyCapacityLoginId.BackColor = System.Drawing.Color.FromArgb(0xEE, 0xF7, 0xF8);
                lblMyCapacityLoginId.AutoSize = false;
                lblMyCapacityLoginId.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblMyCapacityLoginId.Name = "lblMyCapacityLoginId";
                lblMyCapacityLoginId.Text = VELRINIXGlobal.LoginData.LoginId;
                lblMyCapacityLoginId.Size = new System.Drawing.Size(150, 20);
                lblMyCapacityLoginId.Location = new System.Drawing.Point(80, (iBoxMyCapacityHeight - lblMyCapacityLoginId.Height) / 2 + 4);
                pnlMyCapacity.Controls.Add(lblMyCapacityLoginId);

                var lblMyCapacityUsedCapacity = new VELRINIXLabel();
                lblMyCapacityUsedCapacity.BackColor = System.Drawing.Color.FromArgb(0xEE, 0xF7, 0xF8);
                lblMyCapacityUsedCapacity.AutoSize = false;
                lblMyCapacityUsedCapacity.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblMyCapacityUsedCapacity.Name = "lblMyCapacityUsedCapacity";
                lblMyCapacityUsedCapacity.Text = m_dataNoticeData.MyUsedCapacity;
                lblMyCapacityUsedCapacity.Size = new System.Drawing.Size(80, 20);
                lblMyCapacityUsedCapacity.Location = new System.Drawing.Point(240, (iBoxMyCapacityHeight - lblMyCapacityUsedCapacity.Height) / 2 + 4);
                lblMyCapacityUsedCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                pnlMyCapacity.Controls.Add(lblMyCapacityUsedCapacity);

                string strMyCapacity = string.Format("{0:0.0}%", m_dataNoticeData.MyUsedRate);
                var lblMyCapacityUsedRate = new VELRINIXLabel();
                lblMyCapacityUsedRate.BackColor = System.Drawing.Color.FromArgb(0xEE, 0xF7, 0xF8);
                lblMyCapacityUsedRate.AutoSize = false;
                lblMyCapacityUsedRate.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblMyCapacityUsedRate.Name = "lblMyCapacityUsedRate";
                lblMyCapacityUsedRate.Text = strMyCapacity;
                lblMyCapacityUsedRate.Size = new System.Drawing.Size(80, 20);
                lblMyCapacityUsedRate.Location = new System.Drawing.Point(390, (iBoxMyCapacityHeight - lblMyCapacityUsedRate.Height) / 2 + 4);
                lblMyCapacityUsedRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                pnlMyCapacity.Controls.Add(lblMyCapacityUsedRate);

               //MSGADD:[ログインIDが重なり合う問題] y座標位置を修正して 'ログインID' 領域の隙間をなくす
                iY = pnlMyCapacity.Height + iY-1;

                System.Windows.Forms.Panel pnlOtherCapacity = new System.Windows.Forms.Panel();
                pnlOtherCapacity.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
                pnlOtherCapacity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                pnlOtherCapacity.Location = new System.Drawing.Point(8, iY);
                pnlOtherCapacity.Name = "pnlOtherCapacity";
                pnlOtherCapacity.Size = new System.Drawing.Size(this.Width - 16, 40);
                pnlOtherCapacity.TabIndex = 0;
                this.Controls.Add(pnlOtherCapacity);

                //MSGADD: [フォーム] コンポーネントサイズ取得
                int iBoxOtherCapacityHeight = pnlOtherCapacity.Height;

                System.Windows.Forms.Panel pnlOtherCapacityColor = new System.Windows.Forms.Panel();
                pnlOtherCapacityColor.BackColor = System.Drawing.Color.FromArgb(0xBF, 0xBF, 0xBF);
                pnlOtherCapacityColor.BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnlOtherCapacityColor.Name = "pnlOtherCapacityColor";
                pnlOtherCapacityColor.Size = new System.Drawing.Size(20, 20);
                pnlOtherCapacityColor.TabIndex = 0;
                pnlOtherCapacity.Controls.Add(pnlOtherCapacityColor);

                pnlOtherCapacityColor.Location = new System.Drawing.Point(40, (iBoxOtherCapacityHeight - pnlOtherCapacityColor.Height) / 2);

                var lblOtherCapacityLoginId = new VELRINIXLabel();
                lblOtherCapacityLoginId.AutoSize = false;
                lblOtherCapacityLoginId.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblOtherCapacityLoginId.Name = "lblOtherCapacityLoginId";
                lblOtherCapacityLoginId.Text = "その他ユーザー";
                lblOtherCapacityLoginId.Size = new System.Drawing.Size(150, 20);
                lblOtherCapacityLoginId.Location = new System.Drawing.Point(80, (iBoxOtherCapacityHeight - lblOtherCapacityLoginId.Height) / 2 + 4);
                pnlOtherCapacity.Controls.Add(lblOtherCapacityLoginId);

                var lblOtherCapacityUsedCapacity = new VELRINIXLabel();
                lblOtherCapacityUsedCapacity.AutoSize = false;
                lblOtherCapacityUsedCapacity.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblOtherCapacityUsedCapacity.Name = "lblOtherCapacityUsedCapacity";
                lblOtherCapacityUsedCapacity.Text = m_dataNoticeData.OtherUsedCapacity;
                lblOtherCapacityUsedCapacity.Size = new System.Drawing.Size(80, 20);
                lblOtherCapacityUsedCapacity.Location = new System.Drawing.Point(240, (iBoxOtherCapacityHeight - lblOtherCapacityUsedCapacity.Height) / 2 + 4);
                lblOtherCapacityUsedCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                pnlOtherCapacity.Controls.Add(lblOtherCapacityUsedCapacity);

                string strOtherUsedRate = string.Format("{0:0.0}%", m_dataNoticeData.OtherUsedRate);
                var lblOtherCapacityUsedRate = new VELRINIXLabel();
                lblOtherCapacityUsedRate.AutoSize = false;
                lblOtherCapacityUsedRate.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                lblOtherCapacityUsedRate.Name = "lblOtherCapacityUsedRate";
                lblOtherCapacityUsedRate.Text = strOtherUsedRate;
                lblOtherCapacityUsedRate.Size = new System.Drawing.Size(80, 20);
                lblOtherCapacityUsedRate.Location = new System.Drawing.Point(390, (iBoxOtherCapacityHeight - lblOtherCapacityUsedRate.Height) / 2 + 4);
                lblOtherCapacityUsedRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                pnlOtherCapacity.Controls.Add(lblOtherCapacityUsedRate);
            }
            else {
                if ("large" == m_dataNoticeData.Area) {
                    this.Width = 512;
                    this.Height = 512;
                    this.BackgroundImage = Bratadex.Drawing.Image.LoadBmp("imgBgNotice.png");
                }
                else {
                    this.Width = 320;
                    this.Height = 320;
                    this.BackgroundImage = Bratadex.Drawing.Image.LoadBmp("imgBgNoticeS.png");
                }
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;


            System.Windows.Forms.Label lblMessageTitle = new System.Windows.Forms.Label();
            lblMessageTitle.AutoSize = false;
            lblMessageTitle.ForeColor = System.Drawing.Color.White;
            lblMessageTitle.BackColor = System.Drawing.Color.Transparent;
            lblMessageTitle.Font = new System.Drawing.Font("MS UI Gothic", 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            lblMessageTitle.Name = "lblMessageTitle";
            lblMessageTitle.Size = new System.Drawing.Size(this.Width - 16, 30);
            lblMessageTitle.Text = m_dataNoticeData.Title;
            lblMessageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Controls.Add(lblMessageTitle);

            lblMessageTitle.Location = new System.Drawing.Point((this.Width - lblMessageTitle.Width) / 2, 8);


            int iY = lblMessageTitle.Height + 24;

            if (false == string.IsNullOrEmpty(m_dataNoticeData.Image)) {
                dataBinaryData = Bratadex.Velrinix.Data.BinaryData.Create();
                if (null == dataBinaryData) {
                    iRet = 1002;	// インスタンス生成失敗
                    Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXNoticeForm.cpp", "VELRINIX::VELRINIXNoticeForm::MakeComponent", 496, Bratadex.Utils.BaseError.GetErrorMessage(1002));
                    return iRet;
                }

                iRet = Api.GetBinary(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, m_dataNoticeData.Image, dataBinaryData);
                if (0 != iRet) {
                    return iRet;
                }

                System.Drawing.ImageConverter ic = new System.Drawing.ImageConverter();
                System.Windows.Forms.PictureBox picImage = new System.Windows.Forms.PictureBox();
                picImage.BackColor = System.Drawing.Color.Transparent;
                picImage.Image = (System.Drawing.Image)ic.ConvertFrom(dataBinaryData.Data);
                picImage.Name = "picImage";
                picImage.TabIndex = 11;
                picImage.TabStop = false;
                picImage.Size = new System.Drawing.Size(m_dataNoticeData.ImageWidth, m_dataNoticeData.ImageHeight);
                picImage.Location = new System.Drawing.Point((this.Width - picImage.Width) / 2, iY);
                picImage.Click += new System.EventHandler(this.picImage_Click);
                this.Controls.Add(picImage);

                //MSGADD: [フォーム] ボックスのサイズ取得
                iY = picImage.Height + iY + 8;
            }

            System.Windows.Forms.PictureBox picBgTxt = new System.Windows.Forms.PictureBox();
            picBgTxt.BackColor = System.Drawing.Color.Red;
            picBgTxt.AutoSize = true;
            picBgTxt.Name = "picBgTxt";
            picBgTxt.TabIndex = 0;
            System.Windows.Forms.PictureBox picBorderTTxt = new System.Windows.Forms.PictureBox();
            picBorderTTxt.BackColor = System.Drawing.Color.Transparent;
            picBorderTTxt.AutoSize = true;
            picBorderTTxt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            picBorderTTxt.Name = "picBorderTTxt";
            picBorderTTxt.TabIndex = 0;
            System.Windows.Forms.PictureBox picBorderBTxt = new System.Windows.Forms.PictureBox();
            picBorderBTxt.BackColor = System.Drawing.Color.Transparent;
            picBorderBTxt.AutoSize = true;
            picBorderBTxt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            picBorderBTxt.Name = "picBorderBTxt";
            picBorderBTxt.TabIndex = 0;
            if ("large" == m_dataNoticeData.Area) {
                picBgTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBgNoticeTxt.png");
                picBorderTTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBorderTNoticeTxt.png");
                picBorderBTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBorderBNoticeTxt.png");
            }
            else {
                picBgTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBgNoticeTxtS.png");
                picBorderTTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBorderTNoticeTxtS.png");
                picBorderBTxt.Image = Bratadex.Drawing.Image.LoadBmp("imgBorderBNoticeTxtS.png");
                picBorderTTxt.Size = new System.Drawing.Size(302, 9);
            }

            System.Windows.Forms.TextBox txtMessage = new System.Windows.Forms.TextBox();
            txtMessage.BackColor = System.Drawing.Color.FromArgb(0xFF, 0xFF, 0xFF);
            txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtMessage.Font = new System.Drawing.Font("MS UI Gothic", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            txtMessage.Multiline = true;
            txtMessage.Name = "textBox1";
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtMessage.Size = new System.Drawing.Size(picBorderTTxt.Width, this.Height - 80 - iY);
            txtMessage.TabIndex = 0;
            txtMessage.TabStop = false;
            txtMessage.Text = m_dataNoticeData.Contents;
            this.Controls.Add(txtMessage);

            txtMessage.Location = new System.Drawing.Point((this.Width - picBorderTTxt.Width) / 2, picBorderTTxt.Height + (iY - 2));
            this.Controls.Add(picBorderTTxt);

            picBorderTTxt.Location = new System.Drawing.Point((this.Width - picBorderTTxt.Width) / 2, iY);
            iY = picBorderTTxt.Height + (iY - 2) + txtMessage.Height;
            this.Controls.Add(picBorderBTxt);

            picBorderBTxt.Location = new System.Drawing.Point((this.Width - picBorderBTxt.Width) / 2, iY);
            }

            VELRINIXImageButton btnOK = new VELRINIXImageButton();
            btnOK.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonOK.png");
            btnOK.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonOKOver.png");
            //MSGADD:[画像ボタン] フォームと背景色を合わせる
            btnOK.BackColor = System.Drawing.Color.Transparent;
            btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            btnOK.Image = Bratadex.Drawing.Image.LoadBmp("imgButtonOK.png");
            btnOK.Name = "btnOK";
            btnOK.AutoSize = true;
            btnOK.TabIndex = 11;
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Controls.Add(btnOK);

            btnOK.Location = new System.Drawing.Point((this.Width - btnOK.Width) / 2, this.Height + (-8 - btnOK.Height));

            if (m_dataNoticeData.Next) {
                m_chkNext = new System.Windows.Forms.CheckBox();
                m_chkNext.BackColor = System.Drawing.Color.Transparent;
                m_chkNext.AutoSize = true;
                m_chkNext.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
                m_chkNext.Name = "m_chkNext";
                m_chkNext.Size = new System.Drawing.Size(250, 24);
                m_chkNext.TabIndex = 0;
                m_chkNext.Text = "このメッセージを確認しました";
                m_chkNext.UseVisualStyleBackColor = true;
                this.Controls.Add(m_chkNext);
                m_chkNext.Location = new System.Drawing.Point((this.Width - m_chkNext.Width) / 2, this.Height + (-8 - m_chkNext.Height - btnOK.Height));
            }

            //MSGADD:[画面右下に表示] Get work area
            this.Location = new System.Drawing.Point(workingAreaWidth - this.Width, workingAreaHeight - this.Height);

            iRet = 0;

            return iRet;
        }
    }
}
