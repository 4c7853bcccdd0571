/*
 * Panel showing a 20x20 status icon with a bold caption to its right, at a size the caller gives
 * at construction. SetStatus maps a status code to an icon, caption and colour, then appends a
 * second line for certain error-detail codes; status codes that are not listed blank both the icon
 * and the caption. The child controls are created once in the constructor, and later calls change
 * only their content.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bratadex.Drawing;

namespace VELRINIX
{
	/// <summary>
	/// フレッツ・あずけ～る 表示ステータスラベルクラス
	/// </summary>
	public class VELRINIXStatusLabel : Panel
	{
		/// <summary>
		/// メンバー
		/// </summary>
		protected PictureBox m_picImage;	// アイコン
		protected Label m_lblLabel;			// ラベル

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="iWidth"></param>
		/// <param name="iHeight"></param>
		public VELRINIXStatusLabel(int iWidth, int iHeight)
		{
			// On any failure the partly built panel is disposed before the exception is rethrown.
			try
			{
                ////////////////////////////////////////
                // クラスメンバー変数の初期化
                ////////////////////////////////////////
                m_picImage = null;
                m_lblLabel = null;

                ////////////////////////////////////////
                // クラス本体の初期化
                ////////////////////////////////////////
                this.Size = new Size(iWidth, iHeight);

				// アイコン
				m_picImage = new PictureBox();
				m_picImage.BackColor = Color.Transparent;
				m_picImage.Size = new Size(20, 20);
				m_picImage.Name = "lblStatusIcon";
				this.Controls.Add(m_picImage);
				// The icon sits 6 pixels in from the left edge, at the top of the panel.
				m_picImage.Location = new Point(6, 0);

				// ラベル
				m_lblLabel = new Label();
				m_lblLabel.BackColor = Color.Transparent;
				m_lblLabel.AutoSize = false;
				m_lblLabel.Font = new Font("MS UI Gothic", 11, FontStyle.Bold, GraphicsUnit.Pixel, (byte)(128));
				m_lblLabel.Name = "lblStatusName";
				// The label takes the width left after the icon and its 6-pixel inset. Example:
				// iWidth 200 gives 200 - 20 - 6 = 174 pixels wide, by 22 high.
				m_lblLabel.Size = new Size(iWidth - m_picImage.Width - 6, 22);
				m_lblLabel.TextAlign = ContentAlignment.TopLeft;
				this.Controls.Add(m_lblLabel);
				// Starts at the icon's right edge (20 + 6 = 26) and 6 pixels below the panel's
				// top.
				m_lblLabel.Location = new Point(m_picImage.Width + 6, 6);
			}
			catch( Exception exp )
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
                    m_picImage = null;
                    // Only the fields are cleared here. Both controls sit in this panel's Controls
                    // collection, which base.Dispose disposes.
                    m_lblLabel = null;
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
        
        //* ------------------------------------------------------------------------
		// 表示ステータス変更
		public virtual void SetStatus(int nStatus, int nErrorStatus)
		{
			// Running, upload and restore share the running icon and green text and differ only in
			// the caption.
			switch (nStatus)
			{
				case VELRINIXGlobal.ID_STATUS_RUNNING:   // 「実行中」はRunning
				case VELRINIXGlobal.ID_STATUS_UPLOAD:    // 「アップロード中」はRunning
				case VELRINIXGlobal.ID_STATUS_RESTORE:   // 「復元中」はRunning
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconRunning.png"); 
					if (nStatus == VELRINIXGlobal.ID_STATUS_RUNNING)
						m_lblLabel.Text = "実行中";
					else if (nStatus == VELRINIXGlobal.ID_STATUS_UPLOAD)
						m_lblLabel.Text = "アップロード中";
					else
						m_lblLabel.Text = "復元中";
					m_lblLabel.ForeColor = Color.FromArgb(82, 169, 52);
					break;

				// Error and done share the complete icon and orange caption, so an error status
				// appears the same as a finished one.
				case VELRINIXGlobal.ID_STATUS_ERROR:	    // ※旧配置 後日 削除（エラーが発生しました）はコンプリートでOKにする
				case VELRINIXGlobal.ID_STATUS_DONE: 	    // 「完了」はコンプリート
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconComplete.png"); 
					m_lblLabel.Text = "完了";
					m_lblLabel.ForeColor = Color.FromArgb(255, 111, 13);
					break;

				case VELRINIXGlobal.ID_STATUS_STOP: 	    // 「未完了」はインコンプリート
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconImperfect.png"); 
					m_lblLabel.Text = "未完了";
					m_lblLabel.ForeColor = Color.FromArgb(20, 124, 165);
					break;

				case VELRINIXGlobal.ID_STATUS_WAIT: 	    // 「待機中」はWaiting
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconWaiting.png"); 
					m_lblLabel.Text = "待機中";
					m_lblLabel.ForeColor = Color.FromArgb(20, 124, 165);
					break;

				// No-diff reuses the icon and orange colour of the done case with its own caption.
				case VELRINIXGlobal.ID_STATUS_NODIFF:	    // 「差分なし」はコンプリート
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconComplete.png"); 
					m_lblLabel.Text = "差分なし";
					m_lblLabel.ForeColor = Color.FromArgb(255, 111, 13);
					break;

				case VELRINIXGlobal.ID_STATUS_NOEXEC:    // 「未実行」はインコンプリート
					m_picImage.Image = Bratadex.Drawing.Image.LoadBmp("iconImperfect.png"); 
					m_lblLabel.Text = "未実行";
					// Not-run shares the incomplete icon with stop but uses grey text instead of
					// blue.
					m_lblLabel.ForeColor = Color.FromArgb(153, 153, 153);
					break;

				// Status codes not listed above clear the icon and text, so no earlier status
				// stays on screen.
				default:
					// No Icon
					// No Text
					m_picImage.Image = null; 
					m_lblLabel.Text = "";
					m_lblLabel.ForeColor = Color.Transparent;
					break;
			}

			// エラー詳細ステータス表示
			switch (nErrorStatus)
			{	case VELRINIXGlobal.ID_ERRDETAIL_ABORT:	                // 「中断」
					m_lblLabel.Text += "\r\n(中断)";
					break;
				// Each listed detail code appends a CRLF and a note in parentheses, so the label
				// shows two lines. After an unlisted status the text starts with the line break.
				case VELRINIXGlobal.ID_ERROR_STATUS_CAPACITY_PROHIBITION:	// 容量が上限を超過しているため
					m_lblLabel.Text += "\r\n(容量不足)";
					break;
				case VELRINIXGlobal.ID_ERROR_STATUS_PROHIBITION_CHARACTER:	// 禁止文字検出
					m_lblLabel.Text += "\r\n(禁止文字検出)";
					break;
				case VELRINIXGlobal.ID_ERRDETAIL_PATH:	                    // 「パス不正」
					m_lblLabel.Text += "\r\n(パス不正)";
					break;
				case VELRINIXGlobal.ID_ERROR_STATUS_SEVERE:	                // 「システムエラー」
					m_lblLabel.Text += "\r\n(不慮の事態)";
					break;
				case VELRINIXGlobal.ID_ERROR_STATUS_FILE_PATH_LENGTH:	    // 「ファイルパス長256文字超過」
					m_lblLabel.Text += "\r\n(ファイルパス長256文字超過)";
					break;
				// Detail codes not listed above leave the caption unchanged.
				default:
					break;
			}
		}

        public void SetStatus(int nStatus)
        {
            // Passes 0 as the error-detail code, so a second line is added only if 0 equals one of
            // the detail constants.
            SetStatus(nStatus, 0);
        }
	}
}
