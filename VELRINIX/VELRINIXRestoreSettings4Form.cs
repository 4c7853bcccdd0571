/*
 * Shows the automatic-backup folder as a lazily loaded tree so the user can pick a folder or file
 * to restore. On load and on each folder expand, the BackgroundWorker first asks for the target
 * node to be cleared. It then fetches the folder's entries through Api and sends each one back as
 * a progress report. The progress handler, running on the UI thread, applies those clears and
 * additions to the TreeView. Selecting a node stores its file ID, which the caller reads with
 * GetSelectedFileId after the form closes.
 */
using System;
using System.Windows.Forms;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
	public class VELRINIXRestoreSettings4Form : VELRINIXExForm
	{
		/// <summary>
		/// Code placed in the first slot of a progress payload to ask the UI thread to empty the
		/// target node (or the whole tree) before new entries arrive.
		/// </summary>
		const int PROGRESS_MODE_NODE_CLEAR = 1;
		/// <summary>
		/// Code placed in the first slot of a progress payload carrying one entry: node, type, file
		/// ID and name in slots 1 to 4.
		/// </summary>
		const int PROGRESS_MODE_NODE_ADD = 2;
		/// <summary>
		/// Root folder data, created and filled on the worker thread whenever a root load runs,
		/// replaced on each such load and disposed with the form.
		/// </summary>
		Bratadex.Velrinix.Data.FileData m_datAutobackupFolderFileData = null;
		bool m_bCollapseExpand;
		/// <summary>
		/// File ID of the last selected node; null means nothing chosen, which keeps Next from
		/// closing the form and is what GetSelectedFileId returns after Back.
		/// </summary>
		string m_strSelectedFileId = null;

		private VELRINIXLabel label1;
		private System.Windows.Forms.TreeView tvFileList;
		private System.ComponentModel.BackgroundWorker bwFileList;
		private System.Windows.Forms.ImageList ilIconList;
		private VELRINIXImageButton btnNext;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnTop;
		private System.Windows.Forms.Button btnRestoreState;
		private System.Windows.Forms.Button btnRestoreSettings;
		private System.Windows.Forms.Button btnBackupState;
		private System.Windows.Forms.Button btnBackupSettings;
		private VELRINIXImageButton btnPrev;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VELRINIXRestoreSettings4Form()
		{
			InitializeComponent();
			this.m_datAutobackupFolderFileData = null;
			this.m_bCollapseExpand = false;
			this.m_strSelectedFileId = null;
			// The hover and normal images are set after InitializeComponent because the designer
			// code sets both to null, which would overwrite them if loaded earlier.
			this.btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
			this.btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");
			this.btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
			this.btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップする
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally block lets the base form release its resources even if disposing the
				// file data or components throws.
				try
				{
					if (null != this.m_datAutobackupFolderFileData)
					{
						this.m_datAutobackupFolderFileData.Dispose();
						this.m_datAutobackupFolderFileData = null;
					}
					this.m_strSelectedFileId = null;
					if (null != this.components)
					{
						this.components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// ファイル情報の非同期取得処理を開始する（項目選択時）
		/// </summary>
		/// <param name="ndSelected">選択された項目</param>
		private void AsyncLoadFileList(TreeNode ndSelected)
		{
			// When a load is already running the request is dropped, not queued, so the node
			// passed in gets no new entries from this call.
			if (this.bwFileList.IsBusy == false)
			{
				this.bwFileList.RunWorkerAsync(ndSelected);	// FileIdがtagに入っている
			}
		}

		/// <summary>
		/// ファイル情報の非同期取得処理を開始する（ルート表示時）
		/// </summary>
		private void AsyncLoadFileList()
		{
			// A fresh node has a null Tag, which makes ClearNode and AddTreeNode work on the
			// tree's top level and makes DoWork fetch the root folder ID first.
			TreeNode tnTemp = new TreeNode();
			AsyncLoadFileList(tnTemp);
			if (tnTemp != null)
			{
				IDisposable id = tnTemp as IDisposable;
				if (id != null)
				{
					id.Dispose();
				}
			}
		}

		/// <summary>
		/// 選択された項目の表示内容を消去する
		/// </summary>
		/// <param name="ndSelected">選択された項目</param>
		private void ClearNode(TreeNode ndSelected)
		{
			// A node with a non-empty string Tag is a real folder, so only its children are
			// replaced; the tag-less placeholder from a root load clears every top-level node.
			if ((null != ndSelected) &&
				(null != ndSelected.Tag) &&
				(1 <= (ndSelected.Tag as string).Length))
			{
				ndSelected.Nodes.Clear();
			}
			else
			{
				this.tvFileList.Nodes.Clear();	// 表示リスト（メインフォルダ）全体を消去する
			}
		}
		
		/// <summary>
		/// 表示ツリーに項目を追加する
		/// </summary>
		/// <param name="ndSelected">選択された項目(既存のツリー)</param>
		/// <param name="cType">ステータスタイプ('1':フォルダ '2':ファイル）</param>
		/// <param name="strFileId">ファイルID</param>
		/// <param name="strFileName">ファイル名（表示するテキスト）</param>
		private void AddTreeNode(TreeNode ndSelected,
									[System.Runtime.InteropServices.MarshalAs(
									System.Runtime.InteropServices.UnmanagedType.U2)]
									char cType, string strFileId, string strFileName)
		{
			TreeNode xnode;
			// Uses the same non-empty-Tag test as ClearNode, so entries from a root load land at
			// the top level and entries from an expand land under the expanded folder.
			if ((null != ndSelected) &&
				(null != ndSelected.Tag) &&
				(1 <= (ndSelected.Tag as string).Length))
			{
				xnode = ndSelected.Nodes.Add(strFileName);
			}
			else
			{
				xnode = this.tvFileList.Nodes.Add(strFileName);
			}
			xnode.Tag = strFileId;	// ファイルIDをタグに入れておく

			// Type '1' marks a folder; any other value is shown with the file icon and gets no
			// expand marker.
			if ('1' == cType)
			{
				xnode.ImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;
				xnode.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;

				xnode.Nodes.Add("...");	// [+]を表示するためのダミー
			}
			else
			{
				xnode.ImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
				xnode.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
			}
		}

		/// <summary>
		/// フォームをロードするときのイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void VELRINIXRestoreSettings4Form_Load(object sender, System.EventArgs e)
		{
			this.AsyncLoadFileList();	// ファイル一覧表示
		}

		/// <summary>
		/// フォームが閉じられた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void VELRINIXRestoreSettings4Form_Closed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			System.ComponentModel.BackgroundWorker wkrChecker = this.bwFileList;
			if (null != wkrChecker)
			{
				if (wkrChecker.IsBusy)
				{
					// Only requests cancellation; DoWork sees CancellationPending at its next
					// check, sets e.Cancel, and RunWorkerCompleted then takes the cancelled
					// branch.
					this.bwFileList.CancelAsync();
				}
			}
		}

		/// <summary>
		/// 「トップ」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnTop_Click(object sender, EventArgs e)
		{
			this.CloseSelf(true, (int)AutobackupReportPanel.AutobackupReportPanelTop);
		}

		/// <summary>
		/// 「バックアップ設定」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnBackupSettings_Click(object sender, EventArgs e)
		{
			this.CloseSelf(true, (int)AutobackupReportPanel.AutobackupReportPanelBackupSettings);
		}

		/// <summary>
		/// 「バックアップ状況」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnBackupState_Click(object sender, EventArgs e)
		{
			this.CloseSelf(true, (int)AutobackupReportPanel.AutobackupReportPanelBackupState);
		}

		/// <summary>
		/// 「復元状況」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnRestoreState_Click(object sender, EventArgs e)
		{
			this.CloseSelf(true, (int)AutobackupReportPanel.AutobackupReportPanelRestoreState);
		}

		/// <summary>
		/// 「次へ」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnNext_Click(object sender, EventArgs e)
		{
			// Next closes the form only once a node has been selected; the caller then reads the
			// choice through GetSelectedFileId.
			if (null != this.m_strSelectedFileId)
			{
				this.CloseSelf(false);
			}
		}

		/// <summary>
		/// 「戻る」ボタンがクリックされた時のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void btnPrev_Click(object sender, EventArgs e)
		{
			// Clearing the selection before closing makes GetSelectedFileId return null, so the
			// caller can tell Back from Next.
			this.m_strSelectedFileId = null;
			this.CloseSelf(false);
		}

		/// <summary>
		/// ツリーの項目が折りたたまれる前のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void tvFileList_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			this.m_bCollapseExpand = true;
		}

		/// <summary>
		/// ツリーの項目が展開される前のイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void tvFileList_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			this.m_bCollapseExpand = true;
			// Expanding starts a load for that folder; its clear step removes the "..."
			// placeholder before the real children are added.
			this.AsyncLoadFileList(e.Node);
		}

		/// <summary>
		/// ツリーの項目選択が変更されたときのイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void tvFileList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// A node whose path text is empty leaves Next disabled; any other node stores its Tag,
			// which is the file ID set in AddTreeNode.
			if (0 < e.Node.FullPath.Length)
			{
				this.m_strSelectedFileId = (e.Node.Tag as string);
				this.btnNext.Enabled = true;
				this.tvFileList.SelectedNode = e.Node;
			}
			else
			{
				this.btnNext.Enabled = false;
			}
		}

		/// <summary>
		/// 非同期処理カウンターのコールバック
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void bwFileList_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			System.ComponentModel.BackgroundWorker wkrChecker = sender as System.ComponentModel.BackgroundWorker;	// 後で使う
			TreeNode ndSelected = e.Argument as TreeNode;
			int nRet = 0;
			// Cancellation and the global exit flag are checked before each stage; any stop sets
			// e.Cancel so the completed handler closes the form.
			if (false == wkrChecker.CancellationPending &&
				false == VELRINIXGlobal.ExitDoing)
			{
				// たまにやっておかないとセッションタイムアウト

				wkrChecker.ReportProgress(0,
					new object[] {
						PROGRESS_MODE_NODE_CLEAR,	// 処理を判別するコード
						ndSelected	// 選択されたノード
					});

				if (false == wkrChecker.CancellationPending &&
					false == VELRINIXGlobal.ExitDoing)
				{
					// A nonzero result skips the listing and falls through to the throw at the
					// end.
					nRet = SessionKeeper.Recover();
					if (nRet == 0)
					{
						string strFileId = string.Empty;
						if (null != ndSelected)
						{
						if (null != ndSelected.Tag)
							strFileId = ndSelected.Tag as string;
						}

						// An empty ID means a root load: the auto-backup folder is fetched first
						// and its FileId becomes the directory to list.
						if (true == string.IsNullOrEmpty(strFileId))
						{
							// ルートを読み込む
							m_datAutobackupFolderFileData = Bratadex.Velrinix.Data.FileData.Create();
							if (null == m_datAutobackupFolderFileData)
							{
								nRet = (int)VELRINIXResult.ResultSystemError;
								Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXRestoreSettings4Form.cpp", "VELRINIX::VELRINIXRestoreSettings4Form::bwFileList_DoWork", 156, Bratadex.Utils.BaseError.GetErrorMessage((Bratadex.Utils.ErrorType)VELRINIXResult.ResultSystemError));
							}
							else
							{
								nRet = Api.GetAutobackupFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, m_datAutobackupFolderFileData);
								if (nRet == 0)
								{
									strFileId = m_datAutobackupFolderFileData.FileId;
								}
							}
						}

						if (nRet == 0)
						{
							if (false == wkrChecker.CancellationPending &&
								false == VELRINIXGlobal.ExitDoing)
							{
								Bratadex.Velrinix.Data.FileDataList lstFileDataList = Bratadex.Velrinix.Data.FileDataList.Create();	// ファイル一覧
								if (null == lstFileDataList)
								{
									nRet = (int)VELRINIXResult.ResultSystemError;
									Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXRestoreSettings4Form.cpp", "VELRINIX::VELRINIXRestoreSettings4Form::bwFileList_DoWork", 195, Bratadex.Utils.BaseError.GetErrorMessage((Bratadex.Utils.ErrorType)VELRINIXResult.ResultSystemError));
								}
								else
								{
									// A page size of -1 from position 0 with type "all" is passed
									// to request the folder's full contents in one call.
									nRet = Api.GetFileList(	VELRINIXGlobal.ConnectSettings,
															VELRINIXGlobal.ClientData,
															VELRINIXGlobal.LoginSessionId,
															strFileId,	// ディレクトリ
															null,		// サムネイル情報
															null,		// サムネイル情報
															-1,			// 1ページのファイル最大表示件数
															0,			// 表示するファイルの開始位置
															"all",		// 表示するファイルのタイプ
															null,		// ソートキー
															null,		// ソート順
															null,		// 文字列による絞込み検索
															lstFileDataList);	// リターン
									if (nRet == 0)
									{
										for (int i = 0; i < lstFileDataList.Count; i++)
										{
											// Checked for each entry, so a close part-way through
											// stops the remaining additions and marks the run
											// cancelled.
											if (true == wkrChecker.CancellationPending || true == VELRINIXGlobal.ExitDoing)
											{
												e.Cancel = true;
												break;
											}

											// Each entry becomes its own progress report, and the
											// UI thread applies them in list order through
											// AddTreeNode.
											wkrChecker.ReportProgress(0,
												new object[] {
													PROGRESS_MODE_NODE_ADD,	// 処理を判別するコード
													ndSelected,	// 選択されたノード
													lstFileDataList[i].Type,	// ステータスタイプ
													lstFileDataList[i].FileId,	// ファイルID
													lstFileDataList[i].FileName	// 表示するテキスト
												});
										}
									}
								}
							}
							else
							{
								e.Cancel = true;
							}
						}
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
			else
			{
				e.Cancel = true;
			}

			// Any nonzero result is thrown with its decimal text as the message, so the code
			// reaches RunWorkerCompleted through e.Error and is parsed back there.
			if (0 != nRet)
			{
				throw new Exception(Convert.ToString(nRet));
			}
		}

		/// <summary>
		/// 非同期処理中のステータスの変更を行ったときのイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void bwFileList_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// Slot 0 chooses the action; for additions, (char)stArg[2] unboxes, so the boxed Type
			// must be exactly a char or the cast throws.
			object[] stArg = e.UserState as object[];
			int nType = (int)stArg[0];
			TreeNode ndSelected = stArg[1] as TreeNode;
			if (PROGRESS_MODE_NODE_CLEAR == nType)
			{
				this.ClearNode(ndSelected);		// 選択された項目の内容をクリアする
			}
			else
			{
				char cType = (char)stArg[2];
				this.AddTreeNode(ndSelected, cType, stArg[3] as string, stArg[4] as string);
			}
		}

		/// <summary>
		/// 非同期処理カウンターが終了したときのイベント
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Event arguments.</param>
		private void bwFileList_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			int nErrCode = 0;
			if (e.Error != null)	// 通信中にエラーが発生
			{
				// エラーステータスが渡されている

				string strMessage = e.Error.Message;
				// A message that is not a number came from some other exception; it is logged and
				// shown as the general code 9999.
				if (false == int.TryParse(strMessage, out nErrCode))
				{
					Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXRestoreSettings4Form.cpp", "VELRINIX::VELRINIXRestoreSettings4Form::bwFileList_RunWorkerCompleted", 307, strMessage);
					nErrCode = 9999;
				}
				else
				{
					// A missing session resets the user state and returns without showing an error
					// dialog.
					if (nErrCode == (int)VELRINIXResult.ResultSessionIdNotFound)
					{
						SessionKeeper.InitializeUserState();
						return;
					}
				}

				VELRINIXCommon.DisplayError(nErrCode);
			}
			else if (e.Cancelled == true)	// 非同期タスクがキャンセルされた
			{
				// A cancelled run, caused by closing the form or the global exit flag, closes this
				// screen as well.
				this.CloseSelf(false);	// 画面を閉じる
			}
		}

		/// <summary>
		/// 親画面で現在選択されているルートフォルダファイルIDを返す
		/// </summary>
		/// <returns>現在選択されているルートフォルダファイルIDを返す</returns>
		public string GetSelectedFileId()
		{
			// Null when nothing was selected or when Back was pressed.
			return this.m_strSelectedFileId;
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッド
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXRestoreSettings4Form));
			this.label1 = new VELRINIXLabel();
			this.tvFileList = new System.Windows.Forms.TreeView();
			this.ilIconList = new System.Windows.Forms.ImageList(this.components);
			this.bwFileList = new System.ComponentModel.BackgroundWorker();
			this.btnNext = new VELRINIXImageButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnTop = new System.Windows.Forms.Button();
			this.btnRestoreState = new System.Windows.Forms.Button();
			this.btnRestoreSettings = new System.Windows.Forms.Button();
			this.btnBackupState = new System.Windows.Forms.Button();
			this.btnBackupSettings = new System.Windows.Forms.Button();
			this.btnPrev = new VELRINIXImageButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(94, 90);
			this.label1.Name = "label1";
			this.label1.ReadOnly = true;
			this.label1.Size = new System.Drawing.Size(421, 14);
			this.label1.TabIndex = 0;
			this.label1.TabStop = false;
			this.label1.Text = "復元するフォルダまたはファイルを選択してください。";
			// 
			// tvFileList
			// 
			this.tvFileList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvFileList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.tvFileList.FullRowSelect = true;
			this.tvFileList.ImageIndex = 0;
			this.tvFileList.ImageList = this.ilIconList;
			this.tvFileList.Location = new System.Drawing.Point(94, 110);
			this.tvFileList.Name = "tvFileList";
			this.tvFileList.SelectedImageIndex = 0;
			this.tvFileList.ShowLines = false;
			this.tvFileList.Size = new System.Drawing.Size(490, 220);
			this.tvFileList.TabIndex = 1;
			this.tvFileList.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeCollapse);
			this.tvFileList.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeExpand);
			this.tvFileList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFileList_AfterSelect);
			// 
			// ilIconList
			// 
			this.ilIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIconList.ImageStream")));
			this.ilIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.ilIconList.Images.SetKeyName(0, "imgIconFolder.png");
			this.ilIconList.Images.SetKeyName(1, "imgIconFile.png");
			// 
			// bwFileList
			// 
			this.bwFileList.WorkerReportsProgress = true;
			this.bwFileList.WorkerSupportsCancellation = true;
			this.bwFileList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileList_DoWork);
			this.bwFileList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwFileList_ProgressChanged);
			this.bwFileList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileList_RunWorkerCompleted);
			// 
			// btnNext
			// 
			this.btnNext.AutoSize = true;
			this.btnNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnNext.BackColor = System.Drawing.Color.Transparent;
			this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNext.Enabled = false;
			this.btnNext.FlatAppearance.BorderSize = 0;
			this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
			this.btnNext.ImageHover = null;
			this.btnNext.ImageNormal = null;
			this.btnNext.Location = new System.Drawing.Point(476, 359);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(138, 43);
			this.btnNext.TabIndex = 2;
			this.btnNext.UseVisualStyleBackColor = false;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(64, 70);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(550, 283);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 51;
			this.pictureBox1.TabStop = false;
			// 
			// btnTop
			// 
			this.btnTop.BackColor = System.Drawing.Color.Transparent;
			this.btnTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTop.BackgroundImage")));
			this.btnTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnTop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnTop.FlatAppearance.BorderSize = 0;
			this.btnTop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnTop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTop.ForeColor = System.Drawing.Color.White;
			this.btnTop.Location = new System.Drawing.Point(0, 0);
			this.btnTop.Margin = new System.Windows.Forms.Padding(0);
			this.btnTop.Name = "btnTop";
			this.btnTop.Size = new System.Drawing.Size(38, 39);
			this.btnTop.TabIndex = 59;
			this.btnTop.TabStop = false;
			this.btnTop.UseVisualStyleBackColor = false;
			this.btnTop.Click += new System.EventHandler(this.btnTop_Click);
			// 
			// btnRestoreState
			// 
			this.btnRestoreState.BackColor = System.Drawing.Color.Transparent;
			this.btnRestoreState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreState.BackgroundImage")));
			this.btnRestoreState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRestoreState.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRestoreState.FlatAppearance.BorderSize = 0;
			this.btnRestoreState.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnRestoreState.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnRestoreState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRestoreState.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnRestoreState.ForeColor = System.Drawing.Color.White;
			this.btnRestoreState.Location = new System.Drawing.Point(518, 0);
			this.btnRestoreState.Margin = new System.Windows.Forms.Padding(0);
			this.btnRestoreState.Name = "btnRestoreState";
			this.btnRestoreState.Size = new System.Drawing.Size(160, 39);
			this.btnRestoreState.TabIndex = 58;
			this.btnRestoreState.TabStop = false;
			this.btnRestoreState.Text = "復元状況";
			this.btnRestoreState.UseVisualStyleBackColor = false;
			this.btnRestoreState.Click += new System.EventHandler(this.btnRestoreState_Click);
			// 
			// btnRestoreSettings
			// 
			this.btnRestoreSettings.BackColor = System.Drawing.Color.Transparent;
			this.btnRestoreSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreSettings.BackgroundImage")));
			this.btnRestoreSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRestoreSettings.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnRestoreSettings.FlatAppearance.BorderSize = 0;
			this.btnRestoreSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnRestoreSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnRestoreSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRestoreSettings.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnRestoreSettings.ForeColor = System.Drawing.Color.White;
			this.btnRestoreSettings.Location = new System.Drawing.Point(358, 0);
			this.btnRestoreSettings.Margin = new System.Windows.Forms.Padding(0);
			this.btnRestoreSettings.Name = "btnRestoreSettings";
			this.btnRestoreSettings.Size = new System.Drawing.Size(160, 39);
			this.btnRestoreSettings.TabIndex = 57;
			this.btnRestoreSettings.TabStop = false;
			this.btnRestoreSettings.Text = "復元設定";
			this.btnRestoreSettings.UseVisualStyleBackColor = false;
			// 
			// btnBackupState
			// 
			this.btnBackupState.BackColor = System.Drawing.Color.Transparent;
			this.btnBackupState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBackupState.BackgroundImage")));
			this.btnBackupState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnBackupState.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBackupState.FlatAppearance.BorderSize = 0;
			this.btnBackupState.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBackupState.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBackupState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupState.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnBackupState.ForeColor = System.Drawing.Color.White;
			this.btnBackupState.Location = new System.Drawing.Point(198, 0);
			this.btnBackupState.Margin = new System.Windows.Forms.Padding(0);
			this.btnBackupState.Name = "btnBackupState";
			this.btnBackupState.Size = new System.Drawing.Size(160, 39);
			this.btnBackupState.TabIndex = 56;
			this.btnBackupState.TabStop = false;
			this.btnBackupState.Text = "バックアップ状況";
			this.btnBackupState.UseVisualStyleBackColor = false;
			this.btnBackupState.Click += new System.EventHandler(this.btnBackupState_Click);
			// 
			// btnBackupSettings
			// 
			this.btnBackupSettings.BackColor = System.Drawing.Color.Transparent;
			this.btnBackupSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBackupSettings.BackgroundImage")));
			this.btnBackupSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnBackupSettings.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBackupSettings.FlatAppearance.BorderSize = 0;
			this.btnBackupSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBackupSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBackupSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackupSettings.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.btnBackupSettings.ForeColor = System.Drawing.Color.White;
			this.btnBackupSettings.Location = new System.Drawing.Point(38, 0);
			this.btnBackupSettings.Margin = new System.Windows.Forms.Padding(0);
			this.btnBackupSettings.Name = "btnBackupSettings";
			this.btnBackupSettings.Size = new System.Drawing.Size(160, 39);
			this.btnBackupSettings.TabIndex = 55;
			this.btnBackupSettings.TabStop = false;
			this.btnBackupSettings.Text = "バックアップ設定";
			this.btnBackupSettings.UseVisualStyleBackColor = false;
			this.btnBackupSettings.Click += new System.EventHandler(this.btnBackupSettings_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.AutoSize = true;
			this.btnPrev.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnPrev.BackColor = System.Drawing.Color.Transparent;
			this.btnPrev.FlatAppearance.BorderSize = 0;
			this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
			this.btnPrev.ImageHover = null;
			this.btnPrev.ImageNormal = null;
			this.btnPrev.Location = new System.Drawing.Point(64, 359);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(138, 43);
			this.btnPrev.TabIndex = 1;
			this.btnPrev.UseVisualStyleBackColor = false;
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// VELRINIXRestoreSettings4Form
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(678, 420);
			this.Controls.Add(this.btnPrev);
			this.Controls.Add(this.btnTop);
			this.Controls.Add(this.btnRestoreState);
			this.Controls.Add(this.btnRestoreSettings);
			this.Controls.Add(this.btnBackupState);
			this.Controls.Add(this.btnBackupSettings);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.tvFileList);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VELRINIXRestoreSettings4Form";
			this.ShowIcon = true;
			this.Text = "フレッツ・あずけ～る 自動バックアップツール";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreSettings4Form_Closed);
			this.Load += new System.EventHandler(this.VELRINIXRestoreSettings4Form_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
