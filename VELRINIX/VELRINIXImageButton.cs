/*
 * Button that switches its Image between two caller-supplied bitmaps as the mouse enters and
 * leaves it. Dispose releases both bitmaps, so once a bitmap is assigned it belongs to the button
 * and should not be disposed elsewhere or shared with another button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELRINIX
{
	/// <summary>
	/// フレッツ・あずけ～る 表示用画像ボタン
	/// </summary>
	public class VELRINIXImageButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// メンバー
		/// </summary>
		private Bitmap m_imgNormal;
		private Bitmap m_imgHover;

		/// <summary>
		/// 画像（通常時）
		/// </summary>
		public Bitmap ImageNormal
		{
			get { return m_imgNormal; }
			// The displayed Image does not change here; the new bitmap appears at the next mouse
			// leave.
			set { m_imgNormal = value; }
		}
		/// <summary>
		/// 画像（フォーカス時）
		/// </summary>
		public Bitmap ImageHover
		{
			get { return m_imgHover; }
			set { m_imgHover = value; }
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public VELRINIXImageButton()
		{
			try
			{
				//
				// Windows フォーム デザイナ サポートに必要です。
				//
				InitializeComponent();

				m_imgNormal = null;
				m_imgHover = null;
			}
			catch(Exception exp)
			{
				// この位置での例外は不慮の例外なので再throwする
				this.Dispose( true );
				throw exp;
			}
		}

		/// <summary>
		/// リソースのクリーンアップ
		/// </summary>
		/// <param name="disposing"></param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                try
                {
                    ////////////////////////////////////////
                    // クラスメンバーリソースの解放
                    ////////////////////////////////////////
                    if (m_imgNormal != null)
                        m_imgNormal.Dispose();
                    // Each bitmap is disposed and its field cleared, so a second Dispose call
                    // finds null and skips it.
                    m_imgNormal = null;

                    if (m_imgHover != null)
                        m_imgHover.Dispose();
                    m_imgHover = null;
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
			// 
			// イベントハンドラの設定
			//
			this.MouseEnter += new EventHandler( ImageButton_MouseEnter );
			this.MouseLeave += new EventHandler( ImageButton_MouseLeave );
        }
		#endregion

		#region イベントトラップ
        private void ImageButton_MouseEnter(object sender, EventArgs e)
        {
            // If ImageHover is null, the button shows no picture while the mouse is over it.
            this.Image = ImageHover;
        }

        private void ImageButton_MouseLeave(object sender, EventArgs e)
        {
            // Until the first mouse leave, Image holds whatever the caller set directly.
            this.Image = ImageNormal;
        }

        #endregion
    }
}
