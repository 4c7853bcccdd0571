/*
 * Fetches the recently used tags on a background worker and shows up to twenty of them as check
 * boxes in a scrolling panel, ticking those whose names appear in the list supplied through
 * SetSelectTagList. Load allocates the check box array and starts the worker. DoWork recovers the
 * session, fills m_lstRecentUsedTagData in descending use-time order and trims it to the array
 * length. RunWorkerCompleted then draws the boxes or handles the error codes, which travel as
 * exception messages holding the number. After the dialog closes, callers check Apply and call
 * GetSelectedTag, which maps each ticked box back to the tag at the same index.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

using Bratadex.Utils;
using Bratadex.Velrinix;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
	public class VELRINIXUploadInput2Form : VELRINIXExForm
	{
		// 最近使ったタグリスト
		TagDataList m_lstRecentUsedTagData;

		// 選択タグリスト
		TagDataList m_lstSelectedTagData;

		// タグチェックボタンの配列
		CheckBox[] m_aryTagCheckBox;

		// 選択/次へ 押されてダイアログを閉じたならtrue
		bool m_bApply;

		/// <summary>
		/// Only the add button sets this, so Cancel or closing the window leaves it false.
		/// </summary>
		public bool Apply
		{
			get { return m_bApply; }
		}

		#region プロパティ

		public TagDataList RecentUsedTagDataList
		{
			get { return m_lstRecentUsedTagData; }
		}

		#endregion

		#region フォームイベントハンドラ

		/// <summary>
		/// The array length of 20 set here caps how many tags are shown, because DoWork trims the
		/// fetched list to it.
		/// </summary>
		private void VELRINIXUploadInput2Form_Load( object sender, EventArgs e )
		{
			// チェックボタンの配列、タグデータリストレイアウトサイズ
			m_aryTagCheckBox = new CheckBox[20];

			// タグ取得
			AsyncLoadTagList();
			return;
		}

		private void VELRINIXUploadInput2Form_FormClosed( object sender, FormClosedEventArgs e )
		{
			BackgroundWorker cBackgroundworker;

			// 閉じる時キャンセル
			cBackgroundworker = bwTag;
			// Cancellation only sets CancellationPending; DoWork checks it just once, before
			// starting, so a running fetch still finishes, and its completion finds the form
			// disposed.
			if (null != cBackgroundworker && cBackgroundworker.IsBusy)
			{
				bwTag.CancelAsync();
			}
			return;
		}

		private void btnAddTag_Click( object sender, EventArgs e )
		{
			m_bApply = true;
			CloseSelf( false );
			return;
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			CloseSelf( false );
			return;
		}

		#endregion

		#region タグ取得

		#region BackgroundWorkerイベントハンドラ

		// 仕事上
		private void bwTag_DoWork( object sender, DoWorkEventArgs e )
		{
			int nReturn;

			// The global exit flag also stops the work before any network call, and the completion
			// handler then sees Cancelled and closes the dialog.
			if ((sender as BackgroundWorker).CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				// 非同期にキャンセル
				e.Cancel = true;
			}
			else
			{
				// ユーザーサービス再取得
				nReturn = SessionKeeper.Recover();
				if (nReturn != 0)
				{
					// The numeric code becomes the exception message, so RunWorkerCompleted can
					// parse it back with TryParse.
					throw new Exception( Convert.ToString( nReturn ) );
				}

				// A list left from an earlier run is released before a new one is created in its
				// place.
				if (null != m_lstRecentUsedTagData)
				{
					m_lstRecentUsedTagData.Dispose();
					m_lstRecentUsedTagData = null;
				}

				// タグリスト生成
				m_lstRecentUsedTagData = TagDataList.Create();
				if (null == m_lstRecentUsedTagData)
				{
					nReturn = 1002;
					BaseLog.WriteErrorLog(
						"VELRINIXUploadInput2Form.cpp",
						"VELRINIX::VELRINIXUploadInput2Form::bwTag_DoWork",
						97,
						BaseError.GetErrorMessage( 1002 )
						);
					throw new Exception( Convert.ToString( nReturn ) );
				}

				// 最近使ったタグを取得
				nReturn = Api.GetTagList( VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData,
				  VELRINIXGlobal.LoginSessionId,
				  "use_time","desc", m_lstRecentUsedTagData );
				if (nReturn != 0)
				{
					throw new Exception( Convert.ToString( nReturn ) );
				}

				// 表示するのはチェックボタンの数まで
				if (m_lstRecentUsedTagData.Count > m_aryTagCheckBox.Length)
				{
					// If 35 tags are fetched, the 15 from index 20 on are removed, leaving indexes
					// 0–19 to match boxes 0–19.
					m_lstRecentUsedTagData.RemoveRange( m_aryTagCheckBox.Length, m_lstRecentUsedTagData.Count - m_aryTagCheckBox.Length );
				}
			}
			return;
		}

		// 仕事終わり
		private void bwTag_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
		{
			int nReturn;

			// エラー処理
			nReturn = 0;
			if (null != e.Error)
			{
				String strErrorMessage = e.Error.Message;

				//文字列をint型に変換(成功:true 失敗:false)
				if (!Int32.TryParse( strErrorMessage, out nReturn ))
				{
					BaseLog.WriteErrorLog(
						"VELRINIXUploadInput2Form.cpp",
						"VELRINIX::VELRINIXUploadInput2Form::bwTag_RunWorkerCompleted",
						135,
						strErrorMessage
						);
					nReturn = 9999;
				}

			}
			else if (e.Cancelled || IsDisposed)
			{
				// 非同期にキャンセル; a dialog closed during the fetch is disposed already, and its
				// Dispose left the list to be released here.
				if (IsDisposed && null != m_lstRecentUsedTagData)
				{
					m_lstRecentUsedTagData.Dispose();
					m_lstRecentUsedTagData = null;
				}
				CloseSelf( false );
				return;
			}
			else
			{
				// タグリスト表示
				nReturn = DispTagList();
				if (nReturn == 0)
				{
					return;
				}
			}

			// エラー処理
			if (nReturn == 1802)
			{
				SessionKeeper.InitializeUserState();
				return;
			}

			VELRINIXCommon.DisplayError( nReturn );
			return;
		}

		#endregion

		private void AsyncLoadTagList()
		{
			if (bwTag.IsBusy)
			{
				return;
			}

			bwTag.RunWorkerAsync();
			return;
		}

		/// <summary>
		/// SetSelectTagList must have supplied the selected list before this runs, because each box
		/// is checked against it.
		/// </summary>
		private int DispTagList()
		{
			int i;
			CheckBox cCheckBox;
			TagData cTagData;

			int nPosY;

			nPosY = 8;
			// Each box goes 8 pixels below the previous one. For example, with boxes 18 pixels
			// high they sit at y = 8, 34 and 60.
			for (i = 0; i < m_lstRecentUsedTagData.Count; i++)
			{
				// 初期化
				cTagData = m_lstRecentUsedTagData[i];

				// チェックボタンを追加
				cCheckBox = new CheckBox();
				// Keeping box i at index i is what lets GetSelectedTag pair boxes with tags.
				m_aryTagCheckBox[i] = cCheckBox;
				cCheckBox.AutoSize = true;
				cCheckBox.Font = new System.Drawing.Font( "MS UI Gothic", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)) );
				cCheckBox.Location = new System.Drawing.Point( 8, nPosY );
				// Names run from chkSelect0 up to chkSelect19 at most.
				cCheckBox.Name = "chkSelect" + i;
				cCheckBox.TabIndex = 0;
				cCheckBox.UseMnemonic = false;
				cCheckBox.Text = cTagData.TagName;
				cCheckBox.UseVisualStyleBackColor = true;
				this.pnlTagList.Controls.Add( cCheckBox );

				// 過去に選択したタグとマッチすれば選択して置く
				if (m_lstSelectedTagData.ContainsTagName( cTagData.TagName ))
				{
					cCheckBox.Checked = true;
				}

				// 位置調整
				nPosY = cCheckBox.Height + nPosY + 8;
			}

			return 0;
		}
		#endregion

		/// <summary>
		/// Appends the ticked tags to the caller's list without clearing it first, and skips tags
		/// with empty names. It returns 1001 for a null list and 0 otherwise.
		/// </summary>
		public int GetSelectedTag( TagDataList lstTagData )
		{
			int i;

			if (null == lstTagData)
			{
				return 1001;
			}

			// Box i matches tag i of m_lstRecentUsedTagData; the list must not change between
			// DispTagList and this call. Before DispTagList has drawn the boxes, nothing is ticked.
			for (i = 0; null != m_lstRecentUsedTagData && i < m_lstRecentUsedTagData.Count && null != m_aryTagCheckBox[i]; i++)
			{
				if (m_aryTagCheckBox[i].Checked)
				{
					TagData cTagData = m_lstRecentUsedTagData[i];
					if (String.IsNullOrEmpty( cTagData.TagName ) == false)
					{
						lstTagData.Add( cTagData );
					}
				}
			}

			return 0;
		}

		public void SetSelectTagList( TagDataList lstTagData )
		{
			// The form takes ownership. Its Dispose releases this list, so the caller must not use
			// it after the form is disposed.
			m_lstSelectedTagData = lstTagData;
			return;
		}

		public VELRINIXUploadInput2Form()
		{
			// The flag turns true only after the designer setup and all four image loads succeed.
			bool bSucceeded = false;
			try
			{
				InitializeComponent();
				m_lstRecentUsedTagData = null;
				m_lstSelectedTagData = null;
				m_bApply = false;

				// ボタン画像ロード
				btnAddTag.ImageNormal = Bratadex.Drawing.Image.LoadBmp( "imgButtonAddTag.png" );
				btnAddTag.ImageHover = Bratadex.Drawing.Image.LoadBmp( "imgButtonAddTagOver.png" );

				btnCancel.ImageNormal = Bratadex.Drawing.Image.LoadBmp( "imgButtonCancel.png" );
				btnCancel.ImageHover = Bratadex.Drawing.Image.LoadBmp( "imgButtonCancelOver.png" );

				bSucceeded = true;
			}
			finally
			{
				// bSucceeded becomes true only once every step succeeds; if image loading throws,
				// the form is disposed before the exception leaves the constructor.
				if (bSucceeded == false)
				{
					base.Dispose( true );
				}
			}
		}

		#region ディスポーザ

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if (!disposing)
			{
				base.Dispose( disposing );
			}
			else
			{
				try
				{
					// ハンドル解放; while the tag fetch runs, its worker still fills the list and
					// reads the array, and the fetch's completion releases the list.
					if (null != m_lstRecentUsedTagData && !bwTag.IsBusy)
					{
						m_lstRecentUsedTagData.Dispose();
						m_lstRecentUsedTagData = null;
					}

					// Unlike the recent list, this one is released even while the worker runs,
					// since only the UI thread reads it.
					if (null != m_lstSelectedTagData)
					{
						m_lstSelectedTagData.Dispose();
						m_lstSelectedTagData = null;
					}

					// 配列削除処理
					if (null != m_aryTagCheckBox && !bwTag.IsBusy)
					{
						for (int i = 0; i < m_aryTagCheckBox.Length; i++)
						{
							// 各チェックボタンを解放
							if (null != m_aryTagCheckBox[i])
							{
								m_aryTagCheckBox[i].Dispose();
								m_aryTagCheckBox[i] = null;
							}
						}

						// 配列を破棄
						if (m_aryTagCheckBox != null)
						{
							m_aryTagCheckBox = null;
						}
					}

					// 余計なリソースを解放
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( true );
				}
			}
		}
		#endregion
		#region フォーム設計

		#region フォームメンバ関数

		/// <summary>
		/// The panel scrolls automatically, because twenty boxes stacked at 26-pixel steps need
		/// about 528 pixels and the panel is 240 high.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( VELRINIXUploadInput2Form ) );
			this.bwTag = new System.ComponentModel.BackgroundWorker();
			this.pnlTagList = new System.Windows.Forms.Panel();
			this.btnCancel = new VELRINIXImageButton();
			this.btnAddTag = new VELRINIXImageButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// bwTag
			// 
			this.bwTag.WorkerReportsProgress = true;
			this.bwTag.WorkerSupportsCancellation = true;
			this.bwTag.DoWork += new System.ComponentModel.DoWorkEventHandler( this.bwTag_DoWork );
			this.bwTag.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.bwTag_RunWorkerCompleted );
			//
			// pnlTagList
			//
			this.pnlTagList.AutoScroll = true;
			this.pnlTagList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTagList.Location = new System.Drawing.Point( 139, 75 );
			this.pnlTagList.Name = "pnlTagList";
			this.pnlTagList.Size = new System.Drawing.Size( 400, 240 );
			this.pnlTagList.TabIndex = 21;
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
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject( "btnCancel.Image" )));
			this.btnCancel.ImageHover = null;
			this.btnCancel.ImageNormal = null;
			this.btnCancel.Location = new System.Drawing.Point( 342, 341 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 208, 43 );
			this.btnCancel.TabIndex = 57;
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
			//
			// btnAddTag
			//
			this.btnAddTag.AutoSize = true;
			this.btnAddTag.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnAddTag.BackColor = System.Drawing.Color.Transparent;
			this.btnAddTag.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAddTag.FlatAppearance.BorderSize = 0;
			this.btnAddTag.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnAddTag.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnAddTag.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddTag.Image = ((System.Drawing.Image)(resources.GetObject( "btnAddTag.Image" )));
			this.btnAddTag.ImageHover = null;
			this.btnAddTag.ImageNormal = null;
			this.btnAddTag.Location = new System.Drawing.Point( 128, 341 );
			this.btnAddTag.Name = "btnAddTag";
			this.btnAddTag.Size = new System.Drawing.Size( 208, 43 );
			this.btnAddTag.TabIndex = 56;
			this.btnAddTag.UseVisualStyleBackColor = false;
			this.btnAddTag.Click += new System.EventHandler( this.btnAddTag_Click );
			//
			// pictureBox1
			//
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject( "pictureBox1.Image" )));
			this.pictureBox1.Location = new System.Drawing.Point( 0, 0 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 678, 39 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 58;
			this.pictureBox1.TabStop = false;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(82)))), ((int)(((byte)(169)))), ((int)(((byte)(52)))) );
			this.label1.Font = new System.Drawing.Font( "MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)) );
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point( 20, 12 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 60, 14 );
			this.label1.TabIndex = 60;
			this.label1.Text = "タグ選択";
			//
			// VELRINIXUploadInput2Form
			//
			this.ClientSize = new System.Drawing.Size( 678, 420 );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.pictureBox1 );
			this.Controls.Add( this.btnCancel );
			this.Controls.Add( this.pnlTagList );
			this.Controls.Add( this.btnAddTag );
			this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
			this.Name = "VELRINIXUploadInput2Form";
			this.ShowIcon = true;
			this.Text = "フレッツ・あずけ～る タグ選択";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.VELRINIXUploadInput2Form_FormClosed );
			this.Load += new System.EventHandler( this.VELRINIXUploadInput2Form_Load );
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
		#endregion

		#region フォームメンバデータ

		/// <summary>
		/// Cancellation support here is what lets FormClosed request a stop that DoWork can
		/// observe.
		/// </summary>
		private BackgroundWorker bwTag;
		private System.Windows.Forms.Panel pnlTagList;
		private VELRINIXImageButton btnCancel;
		private VELRINIXImageButton btnAddTag;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		#endregion
		#endregion
	}
}
