/*
 * Shows a dialog where the user picks a destination from a tree that is filled one level at a time
 * through Api.GetFileList. The root level loads on Load, and each expansion starts another run of
 * bwFileList with the opened node. DoWork fetches that level into m_lstFileData and reports one
 * clear followed by one add per item, and ProgressChanged applies these reports to tvFileList on
 * the UI thread. Selecting a node stores its Tag as the chosen id. Next closes with that id kept,
 * Back closes with it cleared, and the caller reads the result through GetSelectedFileId.
 */
namespace VELRINIX
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Bratadex.Utils;
	using Bratadex.Drawing;
	using Bratadex.Velrinix.Data;
	
	/// <summary>
	/// m_lstFileData is the only instance field that the worker thread writes. The form's other
	/// fields are changed only by the UI handlers.
	/// </summary>
	public class VELRINIXWidgetSettings2Form : VELRINIXExForm {
		// プロセスモード定数(BackgroundWorker用)
		private static int PROGRESS_MODE_NODE_CLEAR = 1;
		/// <summary>
		/// These values go in slot 0 of each progress report. ProgressChanged treats any value
		/// other than PROGRESS_MODE_NODE_CLEAR as an add.
		/// </summary>
		private static int PROGRESS_MODE_NODE_ADD = 2;

		// ファイルリスト
		private FileDataList m_lstFileData;
		/// <summary>
		/// Guards m_lstFileData between DoWork, which replaces and reads it, and ReleaseResources,
		/// which disposes it during Dispose.
		/// </summary>
		private readonly object m_lockFileData = new object();

		// 縮小展開フラグ
		private bool m_bCollapseExpand;

		// 選択ファイルID
		private string m_strSelectedFileId;

		// コントロール
		private System.Windows.Forms.TreeView tvFileList;
		private VELRINIXLabel label1;
		private System.ComponentModel.BackgroundWorker bwFileList;
		private System.Windows.Forms.ImageList ilIconList;
		private VELRINIXImageButton btnNext;
		private System.Windows.Forms.PictureBox pictureBox1;
		private VELRINIXImageButton btnPrev;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Loads the top level. The null node makes DoWork fetch with an empty id, and ClearNode
		/// then empties tvFileList.Nodes before the adds arrive.
		/// </summary>
		private void VELRINIXWidgetSettings2Form_Load(object sender, System.EventArgs e) {
			AsyncLoadFileList();
		}

		// クローズ
		private void VELRINIXWidgetSettings2Form_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			if (null != bwFileList && bwFileList.IsBusy) {
				// CancelAsync only sets CancellationPending. DoWork stops at its next check.
				bwFileList.CancelAsync();
			}
		}

		// フォルダ縮小前ハンドラ
		private void tvFileList_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
			m_bCollapseExpand = true;
		}

		// フォルダ展開前ハンドラ
		private void tvFileList_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
			m_bCollapseExpand = true;
			// The node expands at once and shows its "..." placeholder until the worker's clear
			// and add reports replace it with the real children.
			AsyncLoadFileList(e.Node);
		}

		// ノード選択後ハンドラ
		private void tvFileList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			// FullPath joins node texts with the TreeView's PathSeparator. For example, a child
			// "A" under the top node gives "グループフォルダ\A" and stays selectable, because only the top
			// node itself matches.
			string sNodePath = e.Node.FullPath;
			// An empty path or the top "グループフォルダ" node cannot be a destination, so the selection
			// is cleared and Next is disabled.
			if (string.IsNullOrEmpty(sNodePath) || sNodePath == "グループフォルダ") {
				m_strSelectedFileId = null;
				btnNext.Enabled = false;
			}
			else {
				m_strSelectedFileId = e.Node.Tag as string;
				btnNext.Enabled = true;
				tvFileList.SelectedNode = e.Node;
			}
		}

		// [次へ]ボタン押下ハンドラ
		private void btnNext_Click(object sender, System.EventArgs e) {
			if (null == m_strSelectedFileId) {
				// 押されないのでメッセージなし
			}
			else {
				// Closes with m_strSelectedFileId kept, so GetSelectedFileId returns the Tag of
				// the chosen node.
				CloseSelf(false);
			}
		}

		// [戻る]ボタン押下ハンドラ
		private void btnPrev_Click(object sender, System.EventArgs e) {
			// Back clears the choice so GetSelectedFileId returns null to the caller.
			m_strSelectedFileId = null;
			CloseSelf(false);
		}

		// AsyncLoadFileListのDoWork
		private void bwFileList_DoWork(object sender, DoWorkEventArgs e)
		{
			// sender is bwFileList. Each stage below rechecks CancellationPending and
			// VELRINIXGlobal.ExitDoing and sets e.Cancel, so RunWorkerCompleted sees Cancelled.
			BackgroundWorker bw = sender as BackgroundWorker;
			char[] wcAttributeNameList = new char[10];

			if (!bw.CancellationPending && !VELRINIXGlobal.ExitDoing) {
				// A nonzero result is thrown further down as its decimal text, which
				// RunWorkerCompleted parses back into a code.
				int iResultCode = SessionKeeper.Recover();
				if (0 == iResultCode) {
					object[] args = new object[2];
					args[0] = PROGRESS_MODE_NODE_CLEAR;
					System.Windows.Forms.TreeNode node = e.Argument as System.Windows.Forms.TreeNode;
					args[1] = node;
					// The clear is reported before any additions so the opened node loses its
					// "..." placeholder before its real children arrive. Progress handlers run in
					// order on the UI thread.
					bw.ReportProgress(0, args);

					if (!bw.CancellationPending && !VELRINIXGlobal.ExitDoing) {
						string strFileId = string.Empty;
						if (null != node) {
							strFileId = node.Tag as string;
						}
						if (!bw.CancellationPending && !VELRINIXGlobal.ExitDoing) {
							// The lock is held for the whole fetch and report loop. A throw inside
							// it releases the lock, and ReleaseResources waits here before it
							// disposes the list.
							lock (m_lockFileData) {
								// フォルダを取得する
								if (null != m_lstFileData) {
									// The previous level's list is disposed first, so only the
									// latest level is held. Nodes already added keep their id and
									// name strings and no longer need the list.
									m_lstFileData.Dispose();
									m_lstFileData = null;
								}
								FileDataList lstFileData = FileDataList.Create();

								// The list is stored before the null check, so a failed Create
								// leaves the field null.
								m_lstFileData = lstFileData;

								// 失敗時は例外を出す
								if (null == lstFileData) {
									iResultCode = 1002;
									BaseLog.WriteErrorLog( "VELRINIXWidgetSettings2Form.cpp", "VELRINIX::VELRINIXWidgetSettings2Form::bwFileList_DoWork", 151/* LOG LINE */, BaseError.GetErrorMessage( 1002 ) ) ;
									throw new Exception("" + iResultCode);
								}
								else
								{
									wcAttributeNameList[0] = '1' ;
									wcAttributeNameList[1] = '2' ;
									wcAttributeNameList[2] = '9' ;
									// strFileId is empty for the root level and otherwise the opened
									// node's Tag.
									iResultCode = Api.GetFileList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strFileId, null, null, -1, 0, "folder", null, null, wcAttributeNameList, m_lstFileData);
									if (0 != iResultCode) {
										throw new Exception("" + iResultCode);
									}
								}

								// Cancellation is checked before each item, so a cancelled load can
								// leave the node with only some of its children.
								for (int ii = 0; ii < m_lstFileData.Count; ii++) {
									if (bw.CancellationPending || VELRINIXGlobal.ExitDoing) {
										e.Cancel = true;
										return;
									}
									// Each report needs a fresh array because ReportProgress posts
									// to the UI thread without waiting. Reusing one array could
									// let a later item overwrite one that has not been handled
									// yet.
									args = new object[5];
									args[0] = PROGRESS_MODE_NODE_ADD;
									args[1] = node;
									args[2] = m_lstFileData[ii].Type;
									args[3] = m_lstFileData[ii].FileId;
									args[4] = m_lstFileData[ii].FileName;
									bw.ReportProgress(0, args);
								}
							}
						} 
						else
						{
							e.Cancel = true ;
						}
					}
					else
					{
						e.Cancel = true ;
					}
				} 
				else {
					throw new Exception(iResultCode.ToString());
				}
			} else {
				// The load was cancelled before any request was made, so the tree is left
				// unchanged.
				e.Cancel = true ;
			}
		}

		// AsyncLoadFileListのProgressChanged
		private void bwFileList_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			object[] objs = e.UserState as object[];
			// Slot 0 is the mode and slot 1 the parent node, which is null for the root. Add
			// reports also carry the type char, the id and the name in slots 2 to 4.
			int iMode = (int) objs[0];
			System.Windows.Forms.TreeNode parentNode = objs[1] as System.Windows.Forms.TreeNode;
			if (iMode == PROGRESS_MODE_NODE_CLEAR) {
				// Removes the placeholder, or every node when the parent is the root, before the
				// adds that DoWork reports next.
				ClearNode(parentNode);
			} else {
				char cType = (char) objs[2];
				string strFileId = objs[3] as string;
				string strFileName = objs[4] as string;
				AddTreeNode(parentNode, cType, strFileId, strFileName);
			}
		}

		// AsyncLoadFileListのRunWorkerCompleted
		private void bwFileList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// When neither Error nor Cancelled is set, the load succeeded and nothing more
			// happens, because the tree already holds the reported nodes.
			int iResultCode = 0;
			if(null != e.Error) {
				string str = e.Error.Message;
				// The worker reports failures as an exception whose message is the numeric result
				// code. Text that does not parse is logged and shown as 9999, and 1802 resets the
				// user state without showing an error.
				if(!int.TryParse(str, out iResultCode)) {
					BaseLog.WriteErrorLog( "VELRINIXWidgetSettings2Form.cpp", "VELRINIX::VELRINIXWidgetSettings2Form::bwFileList_RunWorkerCompleted", 238/* LOG LINE */, str ) ;
					iResultCode = 9999 ;
				} else if (iResultCode == 1802) {
					SessionKeeper.InitializeUserState();
					return;
				}
				VELRINIXCommon.DisplayError(iResultCode);
			}
			else if (e.Cancelled) {
				// A cancelled load closes the dialog. Cancellation comes from closing the form,
				// from VELRINIXGlobal.ExitDoing, or from a cancel request during the load.
				CloseSelf(false);
			}
		}

		// ファイル一覧の非同期読込
		private void AsyncLoadFileList(System.Windows.Forms.TreeNode ndSelected) {
			// If a load is already running, the request is dropped rather than queued. A node
			// opened during a load keeps its placeholder until it is opened again.
			if (!bwFileList.IsBusy) {
				// The node becomes e.Argument in DoWork and is passed back in every progress
				// report of that run.
				bwFileList.RunWorkerAsync(ndSelected);
			}
		}

		private void AsyncLoadFileList() {
			AsyncLoadFileList(null);
		}

		// ノードクリア
		private void ClearNode(System.Windows.Forms.TreeNode ndSelected) {
			if (null == ndSelected) {
				// A null node stands for the root, matching the null argument passed by the
				// parameterless AsyncLoadFileList.
				tvFileList.Nodes.Clear();
			} else {
				ndSelected.Nodes.Clear();
			}
		}

		// ツリー追加
		private void AddTreeNode(System.Windows.Forms.TreeNode ndSelected, char cType, string strFileId, string strFileName) {
			System.Windows.Forms.TreeNode childNode;
			if (null == ndSelected) {
				childNode = tvFileList.Nodes.Add(strFileName);
			} else {
				childNode = ndSelected.Nodes.Add(strFileName);
			}
			// This id is what AfterSelect stores as the selection and what DoWork passes to
			// GetFileList when this node is expanded.
			childNode.Tag = strFileId;

			// Type '1' gets image 0 and an expand placeholder. Every other type gets image 1 and
			// no children.
			if (cType == '1') {
				childNode.ImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;
				childNode.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;
				// This dummy child makes the TreeView draw an expand mark. Opening the node raises
				// BeforeExpand, which reloads the node and clears the dummy away.
				childNode.Nodes.Add("...");  // ノードを開けるかどうかを示すマーク表示のため
			} else {
				childNode.ImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
				childNode.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
			}
		}

		// 選択ファイルID取得
		public string GetSelectedFileId() {
			// Returns null after Back, after the top group node is selected, when nothing was
			// chosen, or after the form is disposed.
			return m_strSelectedFileId;
		}

		// コンストラクタ／デストラクタ
		public VELRINIXWidgetSettings2Form() {
			// If any initialization step throws, the finally block disposes the half-built form
			// before the exception propagates.
			bool bSafe = false;
			try {
				// フォームの初期化
				this.InitializeComponent();

				// Fileデータウィジェット情報の初期化
				this.m_lstFileData = null;
				this.m_bCollapseExpand = false;
				this.m_strSelectedFileId = null;

				// ボタンの初期化
				this.btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
				this.btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");
				this.btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
				this.btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");

				bSafe = true;
			} finally {
				if (!bSafe) {
					this.Dispose(true);
				}
			}
		}

		// The following is the cleanup function
		private void ReleaseResources() {
			// フォルダ一覧の削除
			lock (m_lockFileData) {
				// Takes the same lock as DoWork, so the list is not disposed while the worker
				// fills or reads it.
				if (null != m_lstFileData) {
					m_lstFileData.Dispose();
					m_lstFileData = null;
				}
			}
			m_strSelectedFileId = null;

			// components owns ilIconList, so disposing it also frees the icon images.
			if (components != null) {
				components.Dispose();
			}

		}

		#region Windows Form designer generated code
		/// <summary>
		/// Creates the controls, leaves Next disabled until a selectable node is chosen, and
		/// attaches the tree, worker, button and form handlers.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXWidgetSettings2Form));
            this.tvFileList = new System.Windows.Forms.TreeView();
            this.label1 = new VELRINIX.VELRINIXLabel();
            this.bwFileList = new System.ComponentModel.BackgroundWorker();
            this.ilIconList = new System.Windows.Forms.ImageList(this.components);
            this.btnNext = new VELRINIX.VELRINIXImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnPrev = new VELRINIX.VELRINIXImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tvFileList
            // 
            this.tvFileList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvFileList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tvFileList.FullRowSelect = true;
            this.tvFileList.ImageList = this.ilIconList;
            this.tvFileList.Location = new System.Drawing.Point(94, 90);
            this.tvFileList.Name = "tvFileList";
            this.tvFileList.ShowLines = false;
            this.tvFileList.Size = new System.Drawing.Size(490, 220);
            this.tvFileList.TabIndex = 6;
            this.tvFileList.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeCollapse);
            this.tvFileList.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeExpand);
            this.tvFileList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFileList_AfterSelect);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(94, 70);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new System.Drawing.Size(314, 14);
            this.label1.TabIndex = 5;
            this.label1.TabStop = false;
            this.label1.Text = "保存先のフォルダを選択してください。";
            // 
            // bwFileList
            // 
            this.bwFileList.WorkerReportsProgress = true;
            this.bwFileList.WorkerSupportsCancellation = true;
            this.bwFileList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileList_DoWork);
            this.bwFileList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwFileList_ProgressChanged);
            this.bwFileList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileList_RunWorkerCompleted);
            // 
            // ilIconList
            // 
            this.ilIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIconList.ImageStream")));
            this.ilIconList.TransparentColor = System.Drawing.Color.Transparent;
            this.ilIconList.Images.SetKeyName(0, "imgIconFolder.png");
            this.ilIconList.Images.SetKeyName(1, "imgIconFile.png");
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
            this.btnNext.Location = new System.Drawing.Point(476, 339);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(138, 43);
            this.btnNext.TabIndex = 60;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 50);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(550, 283);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 61;
            this.pictureBox1.TabStop = false;
            // 
            // btnPrev
            // 
            this.btnPrev.AutoSize = true;
            this.btnPrev.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.ImageHover = null;
            this.btnPrev.ImageNormal = null;
            this.btnPrev.Location = new System.Drawing.Point(64, 339);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(138, 43);
            this.btnPrev.TabIndex = 62;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // VELRINIXWidgetSettings2Form
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tvFileList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXWidgetSettings2Form";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 簡単アップローダー";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXWidgetSettings2Form_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXWidgetSettings2Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		// The Clean up code
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing) {
			// Managed cleanup runs only when disposing is true, which is also the path the
			// constructor takes when its initialization fails.
			if (disposing) {
				try {
					ReleaseResources();
				}
				finally {
					// The base dispose still runs if ReleaseResources throws.
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
	}
}
