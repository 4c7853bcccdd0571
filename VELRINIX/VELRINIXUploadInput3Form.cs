/*
 * Lets the user pick a destination folder from a remote file list shown in a tree, loading each
 * level on a BackgroundWorker. A load runs once for the root when the form loads and again
 * whenever a node is expanded. The worker recovers the session and fetches the children of the
 * node whose Tag holds the parent id. It then posts one clear step and one add step per entry,
 * which the ProgressChanged handler applies to the tree. Errors travel as exceptions whose message
 * is a numeric code, decoded when the worker completes; selecting a node stores its id for
 * GetSelectedFileId, and Next or Back close the form, Back clearing the id first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using VELRINIX;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    public partial class VELRINIXUploadInput3Form : VELRINIXExForm
    {
        /// <summary>
        /// Holds the latest fetch result; it is replaced in DoWork and disposed in Dispose, both
        /// only under m_objFileDataLock, so the worker thread and disposal never touch it at the
        /// same time.
        /// </summary>
        FileDataList m_lstFileData;
        readonly object m_objFileDataLock = new object();

        bool m_bCollapseExpand;
        /// <summary>
        /// The Tag of the selected node, read back through GetSelectedFileId; null means nothing
        /// usable was selected or Back was pressed.
        /// </summary>
        string m_strSelectedFileId;

        /// <summary>
        /// Tags for the first element of the progress user-state array; ProgressChanged treats any
        /// value other than the clear mode as an add.
        /// </summary>
        static int PROGRESS_MODE_NODE_CLEAR = 1;
        static int PROGRESS_MODE_NODE_ADD = 2;

        /// <summary>
        /// アプリケーション起動時処理
        /// </summary>
        private void VELRINIXUploadInput3Form_Load(object sender, EventArgs e)
        {
            // A null argument loads the root level into the tree's top-level nodes.
            AsyncLoadFileList();
        }

        /// <summary>
        /// アプリケーション終了時処理
        /// </summary>
        private void VELRINIXUploadInput3Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Requesting cancellation lets DoWork stop at its next CancellationPending check
            // rather than finish the load for a closed form.
            if ((bwFileList != null) && bwFileList.IsBusy)
            {
                bwFileList.CancelAsync();
            }
        }

        /// <summary>
        /// ファイルリストノードが閉じられる前の処理
        /// </summary>
        private void tvFileList_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            m_bCollapseExpand = true;
        }

        /// <summary>
        /// ファイルリストノードが開かれる前の処理
        /// </summary>
        private void tvFileList_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            m_bCollapseExpand = true;

            // The expanded node's children, at first the "..." placeholder from AddTreeNode, are
            // cleared and refetched; if the worker is busy with another load the request is
            // dropped and the node keeps its current children.
            AsyncLoadFileList(e.Node);
        }

        /// <summary>
        /// ファイルリストノードが選択された後の処理
        /// </summary>
        private void tvFileList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string strFullPath = e.Node.FullPath;
            // FullPath of a top-level node is its own text, so only a top-level node with exactly
            // this text is excluded; any other node enables Next with its Tag as the chosen id.
            if (!string.IsNullOrEmpty(strFullPath) && (strFullPath != "グループフォルダ"))
            {
                m_strSelectedFileId = e.Node.Tag as string;
                btnNext.Enabled = true;
                tvFileList.SelectedNode = e.Node;
            }
            else
            {
                btnNext.Enabled = false;
            }
        }

        /// <summary>
        /// 次へボタンがクリックされたときの処理
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Closes only once an id is stored, so the id can be read back through
            // GetSelectedFileId after the form closes.
            if (m_strSelectedFileId != null)
            {
                CloseSelf(false);
            }
        }

        /// <summary>
        /// 戻るボタンがクリックされたときの処理
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Clearing the id first makes GetSelectedFileId return null after Back, which tells it
            // apart from Next.
            m_strSelectedFileId = null;

            CloseSelf(false);
        }

        /// <summary>
        /// サブスレッドで実行する処理
        /// </summary>
        private void bwFileList_DoWork(object sender, DoWorkEventArgs e)
        {
            int nCounter;
            int nErrorCode;
            object[] aryUserState;
            char[] aryFileInfo = new char[10];

            BackgroundWorker bw = sender as BackgroundWorker;
            // Null when loading the root, otherwise the node being expanded.
            TreeNode ndParent = e.Argument as TreeNode;

            // Cancellation is checked before each step so a closing form or a global exit stops
            // the load early; setting e.Cancel makes RunWorkerCompleted see Cancelled.
            if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;

                return;
            }

            // ファイルリストクリア
            bw.ReportProgress(0, new object[] { PROGRESS_MODE_NODE_CLEAR, ndParent });

            if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;

                return;
            }

            // Root requests use an empty parent id; for children it is the id AddTreeNode stored
            // in the node's Tag.
            string strParentFileId = string.Empty;
            if (ndParent != null)
            {
                strParentFileId = ndParent.Tag as string;
            }

            if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;

                return;
            }

            // セッションを回復する
            nErrorCode = SessionKeeper.Recover();
            // The old list is disposed and the new one filled under the lock, so Dispose on the UI
            // thread cannot release it mid-fetch.
            lock (m_objFileDataLock)
            if (nErrorCode == 0)
            {
                if (m_lstFileData != null)
                {
                    m_lstFileData.Dispose();

                    m_lstFileData = null;
                }

                m_lstFileData = FileDataList.Create();
                if (m_lstFileData == null)
                {
                    // Failures leave by throwing an exception whose message is the numeric code;
                    // for example a failed Create throws "1002", which RunWorkerCompleted parses
                    // and passes to DisplayError(1002).
                    nErrorCode = 1002;

                    Bratadex.Utils.BaseLog.WriteErrorLog(@"VELRINIXUploadInput3Form.cpp", @"VELRINIX::VELRINIXUploadInput3Form::bwFileList_DoWork", 146, Bratadex.Utils.BaseError.GetErrorMessage(1002));

                    throw new System.Exception(Convert.ToString(nErrorCode));
                }
                else
                {
                    aryFileInfo[0] = '1';
                    aryFileInfo[1] = '2';
                    aryFileInfo[2] = '9';
                    // A zero result means m_lstFileData now holds the children; any other result
                    // is thrown as its code.
                    nErrorCode = Api.GetFileList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strParentFileId, null, null, -1, 0L, "folder", null, null, aryFileInfo, m_lstFileData);
                    if (nErrorCode == 0)
                    {
                        for (nCounter = 0; nCounter < m_lstFileData.Count; nCounter++)
                        {
                            // A cancel partway through the list breaks out, leaving the nodes
                            // already posted in the tree.
                            if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                            {
                                e.Cancel = true;

                                break;
                            }
                            // Each entry's fields go into a fresh array because ReportProgress
                            // delivers them to the UI thread later; the layout mode, parent, type,
                            // id, name is what ProgressChanged unpacks.
                            aryUserState = new object[] { PROGRESS_MODE_NODE_ADD, ndParent, m_lstFileData[nCounter].Type, m_lstFileData[nCounter].FileId, m_lstFileData[nCounter].FileName };
                            bw.ReportProgress(0, aryUserState);
                        }
                    }
                    else
                    {
                        throw new System.Exception(Convert.ToString(nErrorCode));
                    }
                }
            }
            else
            {
                throw new System.Exception(Convert.ToString(nErrorCode));
            }
        }

        /// <summary>
        /// サブスレッドの進行状況変化時の処理
        /// </summary>
        private void bwFileList_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            object[] aryUserState = e.UserState as object[];

            // Runs on the thread that owns the tree, the only place nodes are changed; element 1
            // is the parent node, or null for the root.
            int nMode = (int)aryUserState[0];
            TreeNode ndParent = aryUserState[1] as TreeNode;

            if (nMode == PROGRESS_MODE_NODE_CLEAR)
            {
                ClearNode(ndParent);
            }
            else
            {
                char cFileType = (char)aryUserState[2];
                string strFileId = aryUserState[3] as string;
                string strFileName = aryUserState[4] as string;

                AddTreeNode(ndParent, cFileType, strFileId, strFileName);
            }
        }

        /// <summary>
        /// サブスレッドの処理終了時の処理
        /// </summary>
        private void bwFileList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int nErrorCode = 0;

            if (e.Error != null)
            {
                string strMessage = e.Error.Message;
                // A numeric message is a code thrown by DoWork; any other message is logged as is
                // and shown as 9999.
                if (!int.TryParse(strMessage, out nErrorCode))
                {
                    Bratadex.Utils.BaseLog.WriteErrorLog(@"VELRINIXUploadInput3Form.cpp", @"VELRINIX::VELRINIXUploadInput3Form::bwFileList_RunWorkerCompleted", 236, strMessage);
                    nErrorCode = 9999;
                }
                else
                {
                    // For this code the user state is reset through SessionKeeper and no error
                    // dialog is shown.
                    if (nErrorCode == 1802)
                    {
                        SessionKeeper.InitializeUserState();
                        return;
                    }
                }
                VELRINIXCommon.DisplayError(nErrorCode);
            }
            else if (e.Cancelled)
            {
                // A cancelled load closes the form. This covers cancellation from FormClosed and
                // from VELRINIXGlobal.ExitDoing.
                CloseSelf(false);
            }
        }

        /// <summary>
        /// ファイルリストの非同期読み込み
        /// </summary>
        private void AsyncLoadFileList(TreeNode ndSelected)
        {
            // Only one load runs at a time; a call made while the worker is busy is ignored, not
            // queued.
            if (!bwFileList.IsBusy)
            {
                bwFileList.RunWorkerAsync(ndSelected);
            }
        }

        /// <summary>
        /// ファイルリストの非同期読み込み
        /// </summary>
        private void AsyncLoadFileList()
        {
            AsyncLoadFileList(null);
        }

        /// <summary>
        /// ファイルリストの全ノードをクリア
        /// </summary>
        private void ClearNode(TreeNode ndSelected)
        {
            // Null means the root level, so the whole tree is emptied.
            if (null == ndSelected)
            {
                tvFileList.Nodes.Clear();
            }
            else
            {
                ndSelected.Nodes.Clear();
            }
        }

        /// <summary>
        /// ファイルリストにツリーノードを追加
        /// </summary>
        private void AddTreeNode(TreeNode ndSelected, char cType, string strFileId, string strFileName)
        {
            TreeNode ndFile;

            // ツリーノードを追加
            if (null == ndSelected)
            {
                ndFile = tvFileList.Nodes.Add(strFileName);
            }
            else
            {
                ndFile = ndSelected.Nodes.Add(strFileName);
            }

            // This id is the parent id DoWork fetches with when the node is expanded, and the
            // value AfterSelect stores as the selection.
            ndFile.Tag = strFileId;

            // ツリービューアイテムのアイコン識別子をセット
            if (cType == '1')
            {
                // Type '1' gets the folder icon and a "..." placeholder child so the node can be
                // expanded; BeforeExpand then replaces the placeholder with the real children,
                // while other types get the file icon and no children.
                ndFile.ImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;
                ndFile.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFolder;
                ndFile.Nodes.Add("...");
            }
            else
            {
                ndFile.ImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
                ndFile.SelectedImageIndex = (int)ImageListIndex.ImageListIndexIconFile;
            }
        }

        /// <summary>
        /// フォルダＩＤ、フォルダ名を返す
        /// </summary>
        public string GetSelectedFileId()
        {
            // Null until a node with a file id is selected, and again after Back.
            return m_strSelectedFileId;
        }

        public VELRINIXUploadInput3Form()
        {
            try
            {
                InitializeComponent();

                m_lstFileData = null;

                m_bCollapseExpand = false;
                m_strSelectedFileId = null;

                btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
                btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");

                btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
                btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            }
            catch
            {
                // If initialization fails, the partly built form is disposed before the exception
                // is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Taken so the list is not released while a running DoWork is still filling it.
                lock (m_objFileDataLock)
                if (m_lstFileData != null)
                {
                    m_lstFileData.Dispose();

                    m_lstFileData = null;
                }

                m_strSelectedFileId = null;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
