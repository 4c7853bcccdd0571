/*
 * Base window for the application's screens. It fixes the size, border and caption, lets the form
 * be dragged by its client area, clamps a requested position to the working area, and can cover
 * itself with a white processing panel that holds a loading image and an optional caption. Callers
 * set Location2 before the form loads, because the Load handler copies that stored point into
 * Location. Closing goes through CloseSelf, which records in OpenFormId which screen should open
 * next and in ParentClose the caller's parent-close flag, then hides and closes the form.
 * DispProcessingScreen builds the overlay, and the Shown handler and HideProcessingScreen remove
 * it and restore the control box from m_bHideControlBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bratadex.Drawing;

namespace VELRINIX
{
    /// <summary>
    /// フレッツ・あずけ～る 表示フォームクラス（基本）
    /// </summary>
    public class VELRINIXForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 画面ID（CloseSelf に渡す遷移先）
        /// </summary>
        public static class ControlId
        {
            /// <summary>バックアップ設定</summary>
            public const int BACKUP_SETTINGS = 1;
            /// <summary>バックアップ状況</summary>
            public const int BACKUP_SETTING_STATUS = 2;
            /// <summary>復元状況</summary>
            public const int RESTORE_SETTINGS_STATUS = 4;
            /// <summary>メインメニュー</summary>
            public const int MAIN = 6;
            /// <summary>復元設定 ２ページ（前ページへ戻る）</summary>
            public const int RESTORE_SETTINGS_STEP_2 = 9;
        }

        /// <summary>
        /// ロード時処理 結果フラグ
        /// </summary>
        protected int m_nLoadErrorFlg;
        /// <summary>
        /// 親CLOSE時CloseSelfフラグ
        /// </summary>
        protected bool m_bParentClose;
        /// <summary>
        /// フォーム移動フラグ
        /// </summary>
        protected bool m_bFormMoved;
        /// <summary>
        /// 表示フォームID
        /// </summary>
        protected int m_nOpenFormId;
        /// <summary>
        /// フォーム位置
        /// </summary>
        protected System.Drawing.Point m_ptLocation;
        /// <summary>
        /// フォームコントロールボックス非表示フラグ
        /// </summary>
        protected bool m_bHideControlBox;
        /// <summary>
        /// 表示中フォーム
        /// </summary>
        protected VELRINIXForm m_frmVisible;
        /// <summary>
        /// トレイアイコン
        /// </summary>
        protected System.Windows.Forms.NotifyIcon m_NotifyIcon;
        /// <summary>
        /// 前回表示位置
        /// </summary>
        protected Point m_ptPrevLocation = new Point(0, 0);
        /// <summary>
        /// Processing画面パネル
        /// </summary>
        protected System.Windows.Forms.Panel m_pnlProcessingScreen;
        /// <summary>
        /// Processingローディング 
        /// </summary>
        protected System.Windows.Forms.PictureBox m_picLoading;        
        /// <summary>
        /// Processingラベル
        /// </summary>
        protected System.Windows.Forms.Label m_lblProcessingScreen;
        /// <summary>
        /// コンポーネント
        /// </summary>
        private System.ComponentModel.Container components;


        /// <summary>
        /// 親CLOSE時CloseSelfフラグ
        /// </summary>
        public bool ParentClose
        {
            get { return m_bParentClose; }
            set { m_bParentClose = value; }
        }
        /// <summary>
        /// 表示フォームID
        /// </summary>
        public int OpenFormId
        {
            get { return m_nOpenFormId; }
            set { m_nOpenFormId = value; }
        }
        /// <summary>
        /// フォーム位置
        /// </summary>
        public Point Location2
        {
            // Returns the stored, already clamped point rather than the live Location; the form
            // moves to it only when Load runs.
            get { return m_ptLocation; }
            set
            {
                // Negative coordinates are raised to 0 first, so the top-left corner never starts
                // left of or above the working area.
                int nLocationX = value.X > 0 ? value.X : 0;
                int nLocationY = value.Y > 0 ? value.Y : 0;
                // Uses only the width and height of the working area of the screen holding this
                // form; that area excludes docked bars such as the taskbar.
                int nScreenWidth = System.Windows.Forms.Screen.GetWorkingArea(this).Width;
                int nScreenHeight = System.Windows.Forms.Screen.GetWorkingArea(this).Height;

                // The overflow test uses the raw value.X. Example: a form 690 wide on a working
                // area 1366 wide with X = 800 gives 1490 > 1366, so X becomes 1366 - 690 = 676.
                if (this.Size.Width + value.X > nScreenWidth)
                {
                    nLocationX = nScreenWidth - this.Size.Width;
                    // A form wider than the working area would get a negative X here, so X is
                    // pinned to 0 and the left edge stays on screen.
                    nLocationX = nLocationX < 0 ? 0 : nLocationX;
                }

                if (this.Size.Height + value.Y > nScreenHeight)
                {
                    // Same clamp vertically. Example: a form 450 high with Y = 500 on an area 728
                    // high gives 950 > 728, so Y becomes 278; a form taller than the area is
                    // pinned to 0.
                    nLocationY = nScreenHeight - this.Size.Height;
                    nLocationY = nLocationY < 0 ? 0 : nLocationY;
                }

                // Only the stored point changes here; the window itself moves when the Load
                // handler applies it.
                m_ptLocation.X = nLocationX;
                m_ptLocation.Y = nLocationY;
            }
        }
        /// <summary>
        /// トレイアイコン
        /// </summary>
        public System.Windows.Forms.NotifyIcon NotifyIcon
        {
            get { return m_NotifyIcon; }
            set { m_NotifyIcon = value; }
        }
        /// <summary>
        /// Caption under the loading image on the processing panel. It reads as empty when no
        /// caption label exists.
        /// </summary>
        public string ProcessingScreenText
        {
            get
            {
                string strText = string.Empty;

                // The label exists only while the overlay is up and DispProcessingScreen was given
                // non-empty text.
                if (null != m_lblProcessingScreen)
                {
                    strText = m_lblProcessingScreen.Text;
                }

                return strText;
            }
            set
            {
                // With no label the new text is discarded; this setter never creates the label.
                if (null != m_lblProcessingScreen)
                {
                    m_lblProcessingScreen.Text = value;

                    // AutoSize changes the label width with the text, so the label is centred
                    // again and kept 10 pixels below the image. The panel and image are created
                    // before the label and released together with it, so they exist whenever the
                    // label does.
                    m_lblProcessingScreen.Location = new Point((m_pnlProcessingScreen.Width - m_lblProcessingScreen.Width) / 2, m_picLoading.Height + m_picLoading.Top +10);
                }
            }
        }

        #region Form Visible

        /// <summary>
        /// フォームを表示する
        /// </summary>
        public void ShowSelf()
        {
            Show();
        }

        /// <summary>
        /// フォームを非表示にする
        /// </summary>
        public void HideSelf()
        {
            this.Hide();
        }

        /// <summary>
        /// フォームを非表示にする
        /// </summary>
        public void HideSelf(bool bParentClose, int nOpenFormId)
        {
            // Records the parent-close flag and the next screen without closing, so the same form
            // can later be shown again with ShowSelf or ActivateSelf.
            m_bParentClose = bParentClose;
            m_nOpenFormId = nOpenFormId;

            HideSelf();
        }

        /// <summary>
        /// フォームを表示する
        /// </summary>
        public void ActivateSelf()
        {
            Show();
            // Show does nothing for a window that is already visible; Activate then brings it
            // forward and gives it focus.
            this.Activate();
        }

        /// <summary>
        /// フォームを終了する
        /// </summary>
        /// <param name="bParentClose">親フォームの終了時にClose</param>
        public void CloseSelf(bool bParentClose, int nOpenFormId)
        {
            // フォームIDを取得
            if (0 < nOpenFormId)
            {
                // A positive ID from the caller takes priority. The -1 passed by the shorter
                // overloads, or 0, falls through to the choices below.
                m_nOpenFormId = nOpenFormId;
            }
            else if( (bParentClose)
                  && (null != VELRINIXGlobal.WidgetSettings)
                  && (VELRINIXGlobal.WidgetSettings.WidgetVisible) )
            {
                // タスクトレイモード
                m_nOpenFormId = VELRINIXGlobal.ID_FORM_WIDGETFORM;
            }
            else
            {
                // Reached when no positive ID was given and the tray-widget case does not apply:
                // either bParentClose is false, no widget settings exist, or the widget is hidden.
                m_nOpenFormId = FormId.NONE;
            }

            // 親CLOSE時CloseSelfフラグを設定
            m_bParentClose = bParentClose;

            // 未破棄の場合
            if (!IsDisposed)
            {
                // 本フォームを非表示
                HideSelf();

                // 本フォームを終了
                Close();
            }
        }
        /// <summary>
        /// フォームを終了する
        /// </summary>
        /// <param name="bParentClose">親フォームの終了時にClose</param>
        public void CloseSelf(bool bParentClose)
        {
            // -1 is not positive, so the next screen is chosen from bParentClose and the widget
            // settings.
            CloseSelf(bParentClose, -1);
        }
        /// <summary>
        /// フォームを終了する
        /// </summary>
        public void CloseSelf()
        {
            // With bParentClose false and ID -1, OpenFormId always ends as FormId.NONE.
            CloseSelf(false, -1);
        }

        #endregion

        #region Form Property

        /// <summary>
        /// トレイアイコンを変更(通常時)
        /// </summary>
        public void ChangeIconNormal()
        {
            // NotifyIcon must be assigned first, because m_NotifyIcon starts unset and is not
            // checked for null here. The icon is loaded by file name on every call.
            m_NotifyIcon.Icon = Bratadex.Drawing.Icon.LoadIco("app.ico");
        }

        /// <summary>
        /// トレイアイコンを変更(アップロード中)
        /// </summary>
        public void ChangeIconUpload()
        {
            // Same precondition as ChangeIconNormal; loads the upload icon instead.
            m_NotifyIcon.Icon = Bratadex.Drawing.Icon.LoadIco("upload.ico");
        }

        /// <summary>
        /// 常に手前に表示する
        /// </summary>
        public void SetTopMost()
        {
            this.TopMost = true;
        }

        /// <summary>
        /// ドロップを許可する
        /// </summary>
        public void SetAllowDrop()
        {
            this.AllowDrop = true;
        }
        #endregion

        /// <summary>
        /// アプリケーション終了時処理
        /// </summary>
        public void ExitApplication()
        {
            // ExitThread ends only the calling thread's message loop and closes that thread's
            // forms.
            Application.ExitThread();
        }

        #region Processing関連コントロール表示処理

        /// <summary>
        /// Rebuilds the overlay from scratch on each call. Any earlier image, label and panel are
        /// disposed first, so repeated calls never stack overlays. The control box follows
        /// bControlBox until HideProcessingScreen restores it.
        /// </summary>
        public void DispProcessingScreen(String strText,Boolean bControlBox)
        {
            //コントロールボックス表示
            if(bControlBox)
            {
                ControlBox = true;
            }
            else
            {
                //コントロールボックス非表示
                ControlBox = false;
            }

            //PictureBox
            if (null != m_picLoading) { m_picLoading.Dispose(); m_picLoading = null; };
            //Label
            if (null != m_lblProcessingScreen) { m_lblProcessingScreen.Dispose(); m_lblProcessingScreen = null; };
            //Panel
            if (null != m_pnlProcessingScreen) { m_pnlProcessingScreen.Dispose(); m_pnlProcessingScreen = null; };

            // The panel is sized once to the current client area. The border is fixed and
            // MaximizeBox is off, so that size normally stays valid.
            m_pnlProcessingScreen = new Panel();
            m_pnlProcessingScreen.BackColor = Color.White;
            m_pnlProcessingScreen.BringToFront();
            m_pnlProcessingScreen.Location = new Point(0, 0);
            m_pnlProcessingScreen.Name = "m_pnlProcessingScreen";
            m_pnlProcessingScreen.Size = this.ClientSize;
            // Stays hidden while its children are added and is revealed in one step at the end.
            m_pnlProcessingScreen.Visible = false;
            m_pnlProcessingScreen.TabIndex = 0;
            m_pnlProcessingScreen.TabStop = false;

            this.Controls.Add(m_pnlProcessingScreen);
            // Brought to the front after being added, so it covers every control the form already
            // holds.
            m_pnlProcessingScreen.BringToFront();

            m_picLoading = new PictureBox();
            // Loaded by file name; an animated GIF plays inside a PictureBox.
            m_picLoading.Image = Bratadex.Drawing.Image.LoadBmp("imgLoading.gif");
            // The image is centred horizontally on the panel and placed 30 pixels above the
            // vertical centre, which leaves room for the caption below it.
            m_picLoading.Location = new Point((m_pnlProcessingScreen.Width - m_picLoading.Width) / 2, (m_pnlProcessingScreen.Height - m_picLoading.Height) / 2 - 30);
            m_picLoading.Name = "m_picLoading";
            m_picLoading.Size = new Size(110, 110);
            m_picLoading.TabIndex = 0;
            m_picLoading.TabStop = false;

            m_pnlProcessingScreen.Controls.Add(m_picLoading);

            // The caption label is created only for non-empty text. With null or empty text the
            // overlay shows just the image, and ProcessingScreenText reads as empty.
            if (!String.IsNullOrEmpty(strText))
            {
                m_lblProcessingScreen = new Label();
                // AutoSize makes Width follow the text, and the centring below depends on that
                // width.
                m_lblProcessingScreen.AutoSize = true;
                m_lblProcessingScreen.Font = new Font("MS UI Gothic", 14F, FontStyle.Bold, GraphicsUnit.Pixel, (((byte)(128))));
                m_lblProcessingScreen.Name = "m_lblProcessingScreen";
                m_lblProcessingScreen.TabIndex = 0;
                m_lblProcessingScreen.TabStop = false;
                m_lblProcessingScreen.Text = strText;

                m_pnlProcessingScreen.Controls.Add(m_lblProcessingScreen);
                // Centred on the panel width and placed 10 pixels below the image's bottom edge,
                // using the same formula as the ProcessingScreenText setter.
                m_lblProcessingScreen.Location = new Point((m_pnlProcessingScreen.Width - m_lblProcessingScreen.Width) / 2, m_picLoading.Height + m_picLoading.Top + 10);
            }

            m_pnlProcessingScreen.Visible = true;
        }

        /// <summary>
        /// With no panel present it only resets the control box. Otherwise it hides the panel and
        /// disposes the image, label and panel, leaving all three fields null.
        /// </summary>
        public void HideProcessingScreen()
        {
            //コントロールボックス非表示
            if(m_bHideControlBox)
            {
                // The form-wide m_bHideControlBox setting replaces whatever control-box state
                // DispProcessingScreen chose while the overlay was up.
                ControlBox = false;
            }
            else
            {
                //コントロールボックス表示
                ControlBox = true;
            }
            
            if (null != m_pnlProcessingScreen)
            {
                // The panel is hidden before its children are disposed, so it is already off
                // screen while they are released.
                m_pnlProcessingScreen.Visible = false;

                //PictureBox
                if (null != m_picLoading) { m_picLoading.Dispose(); m_picLoading = null; };
                //Label
                if (null != m_lblProcessingScreen) { m_lblProcessingScreen.Dispose(); m_lblProcessingScreen = null; };
                //Panel
                if (null != m_pnlProcessingScreen) { m_pnlProcessingScreen.Dispose(); m_pnlProcessingScreen = null; };
            }

        }
        #endregion

        #region イベントトラップ

        #region 親ウィンドウ移動処理用

        /// <summary>
        /// フォームマウスダウン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXForm_MouseDown(object sender, MouseEventArgs e)
        {
            // 同期あずけ～る本体UIを再起動した際に表示されるウィジェットのタイトルバーが掴めないため、
            // ボタンが左クリックされた場合の条件式を追加
            if (m_bFormMoved && (0 != (e.Button & MouseButtons.Left)))
            {
                // クリックしたときのマウスの座標を記憶する
                m_ptPrevLocation.X = e.X;
                // Stores the click point in client coordinates; MouseMove uses it as the offset of
                // the grab point.
                m_ptPrevLocation.Y = e.Y;
            }
        }

        /// <summary>
        /// フォームマウス移動処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXForm_MouseMove(object sender, MouseEventArgs e)
        {
            // 同期あずけ～る本体UIを再起動した際に表示されるウィジェットのタイトルバーが掴めないため、
            // ボタンが左クリックされた場合の条件式を追加
            if (m_bFormMoved && (0 != (e.Button & MouseButtons.Left)))
            {
                // 今のマウスの座標を見る
                int moveX = this.Left - m_ptPrevLocation.X;
                // Keeps the grabbed point under the cursor. Example: a click at X = 40 followed by
                // the cursor reaching X = 55 moves Left right by 15. Dragging happens only when
                // m_bFormMoved is true, and the constructor sets it to false.
                this.Left = e.X + moveX;//フォームの座標を変更
                // The same offset arithmetic for the vertical axis.
                int moveY = this.Top - m_ptPrevLocation.Y;
                //同上
                this.Top = e.Y + moveY;
            }
        }

        #endregion

        /// <summary>
        /// フォームロード時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXForm_Load(object sender, System.EventArgs e)
        {
            // デフォルトは親Close時にClose
            ParentClose = true;
            // ウィンドウ移動用力の初期化を行う
            m_ptPrevLocation = new Point(0, 0);

            // ParentClose was just set to true, replacing the constructor's false. This line
            // applies the point stored through Location2, which is 0,0 if Location2 was never set.
            this.Location = m_ptLocation;
        }
 	
        private void VELRINIXForm_Shown(object sender, EventArgs e)
        {
            // Removes any overlay that was shown while the form loaded, once the form first
            // appears, and resets the control box from m_bHideControlBox.
            HideProcessingScreen();
        }

        #endregion 

        /// <summary>
        /// 初期化
        /// </summary>
        public VELRINIXForm()
        {
            // If designer setup or field initialisation throws, the partly built form is disposed
            // before the exception is rethrown.
            try
            {
                //
                // Windows フォーム デザイナ サポートに必要です。
                //
                InitializeComponent();

                // 初期値設定
                m_nLoadErrorFlg = VELRINIXGlobal.ID_ERROR_NONE;
                // Starts false, but the Load handler sets it to true, so a form that has loaded
                // defaults to closing together with its parent.
                ParentClose = false;
                m_bFormMoved = false;
                m_nOpenFormId = FormId.NONE;
                m_ptLocation = new Point(0, 0);
                m_frmVisible = null;
                m_bHideControlBox = false;
                m_ptPrevLocation = new Point(0, 0);
                m_pnlProcessingScreen = null;
                m_picLoading = null;
                m_lblProcessingScreen = null;

                // コントロールボックスを非表示にする設定
                if (m_bHideControlBox)
                {
                    this.ControlBox = false;
                }
            }
            catch (Exception)
            {
                // この位置での例外は不慮の例外なので再throwする
                this.Dispose(true);
                // A bare throw keeps the original stack trace.
                throw ;
            }
        }

        /// <summary>
        /// リソースのクリーンアップ
        /// </summary>
        /// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only when disposing is true; the finalizer path goes
            // straight to the base class.
            if (disposing)
            {
                // The try/finally makes sure base.Dispose runs even if releasing the overlay
                // controls or components throws.
                try
                {
                    // オブジェクトの解放
                    m_frmVisible = null;
                    //PictureBox
                    if (null != m_picLoading) { m_picLoading.Dispose(); m_picLoading = null; };
                    //Label
                    if (null != m_lblProcessingScreen) { m_lblProcessingScreen.Dispose(); m_lblProcessingScreen = null; };
                    //Panel
                    if (null != m_pnlProcessingScreen) { m_pnlProcessingScreen.Dispose(); m_pnlProcessingScreen = null; };

                    if(null != components)
                    {
                        components.Dispose();
                        components = null;
                    }
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
            else
            {
                base.Dispose( disposing );
            }
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.ClientSize = new Size(678, 420);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRINIXForm";
            this.ShowIcon = false;
            this.Text = "フレッツ・あずけ～る";
            this.Load += new System.EventHandler(this.VELRINIXForm_Load);
            //Shown
            this.Shown += new EventHandler(VELRINIXForm_Shown);

            // 親ウィンドウ移動処理用
            this.MouseDown += new MouseEventHandler(this.VELRINIXForm_MouseDown);
            this.MouseMove += new MouseEventHandler(this.VELRINIXForm_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion
    }/*class VELRINIXForm END*/
}
