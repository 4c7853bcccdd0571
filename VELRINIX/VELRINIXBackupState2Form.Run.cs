/*
 * Runs one automatic backup on a BackgroundWorker thread. bwAutobackup_DoWork builds the history
 * file list and calls AutobackupFiles. On failure it marks the file being sent as interrupted and
 * throws VELRINIXBackupStateException with the code or the error kinds. AutobackupFiles restarts
 * the session keeper, reports the times and folders, scans the targets and opens the run on the
 * server. It then creates the source folder and uploads each target entry in list order, looking
 * up server folder ids by local path. Progress goes out as new AutobackupProgressChangedParam
 * objects whose Step selects what the screen updates.
 */
using System;
using System.Collections.Generic;
using ComponentModel = System.ComponentModel;

using Bratadex.Utils;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using VELRINIX.VELRINIXBackupState2FormData;

namespace VELRINIX
{
    /// <summary>
    /// 自動バックアップの状態画面 (バックアップ本処理)
    /// </summary>
    public partial class VELRINIXBackupState2Form
    {
        /// <summary>
        /// エラー種別：キャンセル
        /// </summary>
        private const int ConstErrorKindCancel = 1;

        /// <summary>
        /// 自動バックアップ本処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackup_DoWork(object sender, ComponentModel.DoWorkEventArgs e)
        {
            ComponentModel.BackgroundWorker worker = sender as ComponentModel.BackgroundWorker;
            List<int> lstErrors = new List<int>();
            // Stays -1 except while an entry is being uploaded, so on failure only that entry is
            // marked interrupted.
            int nFileIndex = -1;
            int nRet;

            // 経過時間の起点
            m_t32StartTime = Bratadex.Api.Time.GetTime32();

            // The list is made first: a status screen opened during the scan draws from it.
            m_BackupHistoryFileList = BackupHistoryFileList.Create();

            nRet = AutobackupFiles(worker, lstErrors, ref nFileIndex);
            // A non-zero result is either a plain error code or -1, which means lstErrors holds
            // the kinds.
            if (0 == nRet)
            {
                return;     // 正常終了
            }

            // 送信中だったファイルを中断にする
            if (0 <= nFileIndex)
            {
                // Status '2' marks the entry as interrupted, and step -9 with ID_STATUS_ERROR
                // changes its status label.
                m_BackupHistoryFileList.BackupFileDataList[nFileIndex].Status = '2';
                AutobackupProgressChangedParam param = NewProgressParam(-9, nFileIndex);
                param.StatusLabelStatus = VELRINIXGlobal.ID_STATUS_ERROR;
                worker.ReportProgress(0, param);
            }

            // The code travels as the message, as in the other workers; -1 means the causes are
            // the error kinds in OccurredErrors, which RunWorkerCompleted ranks.
            VELRINIXBackupStateException ex = new VELRINIXBackupStateException(Convert.ToString(nRet));
            ex.OccurredErrors.AddRange(lstErrors);
            throw ex;
        }

        /// <summary>
        /// 対象ファイルを検索し、1件ずつ送信する
        /// </summary>
        /// <param name="worker">非同期処理</param>
        /// <param name="lstErrors">発生したエラー種別</param>
        /// <param name="nFileIndex">送信中のファイル番号</param>
        /// <returns>0：正常、-1：エラー種別あり、それ以外：エラーコード</returns>
        private int AutobackupFiles(ComponentModel.BackgroundWorker worker, List<int> lstErrors, ref int nFileIndex)
        {
            int nRet;
            int nCount;
            string strText;
            string strAutobackupId;
            string strBasePath;
            string strName;
            string strParentPath;
            string strParentId;
            string strFileId;
            ErrorInfo ei;
            FileData fileData;
            BackupFileData backupFileData;
            AutobackupProgressChangedParam param;
            Dictionary<string, string> dicFolderId;

            // A cancel that comes before anything starts returns -1 with the cancel kind, and no
            // server call is made.
            if (IsAutobackupCancelled(worker))
            {
                lstErrors.Add(ConstErrorKindCancel);
                return -1;
            }

            // セッションキーパーを再開する
            nRet = SessionKeeper.Recover();
            if (0 != nRet)
            {
                return nRet;
            }

            ei = ErrorInfo.Create();
            fileData = FileData.Create();
            // All three objects are needed below. A failed Create, or a list that DoWork did not
            // build, ends the run with 1002 before any server call.
            if (null == ei || null == fileData || null == m_BackupHistoryFileList)
            {
                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_DoWork", 1470, BaseError.GetErrorMessage(1002));
                return 1002;
            }

            //------------------------------------
            // 開始日時・終了日時・バックアップ元・バックアップ先の表示

            strText = string.Empty;
            nRet = Common.ConvDateTimeToDateTimeStr(m_HistoryData.StartAt, ref strText);
            if (0 != nRet)
            {
                return nRet;
            }
            // Steps -1 to -4 each send one notification: the start time, a step with no data, the
            // source folder, and, after the server lookup, the destination path.
            param = NewProgressParam(-1, -1);
            param.StartAt = strText;
            worker.ReportProgress(0, param);
            worker.ReportProgress(0, NewProgressParam(-2, -1));
            param = NewProgressParam(-3, -1);
            param.FromFolder = m_HistoryData.FromFolder;
            worker.ReportProgress(0, param);

            // バックアップ先フォルダのファイルIDからパスを取得する
            nRet = Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                     m_HistoryData.ToFileId, fileData);
            if (0 != nRet)
            {
                return ToErrorKind(nRet, lstErrors);
            }
            // The history record keeps the destination path fetched from the server, because only
            // its file id was stored.
            m_HistoryData.ToFolder = fileData.FilePath;
            param = NewProgressParam(-4, -1);
            param.ToFolder = m_HistoryData.ToFolder;
            worker.ReportProgress(0, param);

            //------------------------------------
            // バックアップ対象ファイルを検索する

            nRet = SearchTargetFile(ei);
            // A cancel during the scan ends the listing early, so it wins over the scan's code.
            if (IsAutobackupCancelled(worker))
            {
                lstErrors.Add(ConstErrorKindCancel);
                return -1;
            }
            if (0 != nRet)
            {
                // The scan filled ei, so its details are logged before the code is turned into an
                // error kind.
                ei.WriteErrorLog();
                return ToErrorKind(nRet, lstErrors);
            }

            // One progress value and one status per entry (files and folders), indexed like
            // BackupFileDataList. Entries left out by the scan show their final status at once.
            nCount = m_BackupHistoryFileList.BackupFileDataList.Count;
            List<int> lstSituationValue = new List<int>();
            List<int> lstStatusValue = new List<int>();
            List<int> lstErrorStatusValue = new List<int>();
            foreach (BackupFileData data in m_BackupHistoryFileList.BackupFileDataList)
            {
                // Targets start at 0 with the wait status. Other entries start at 100 and show
                // no-diff when their status is '4', and error otherwise.
                lstSituationValue.Add(data.Target ? 0 : 100);
                lstStatusValue.Add(data.Target ? VELRINIXGlobal.ID_STATUS_WAIT
                                 : ('4' == data.Status ? VELRINIXGlobal.ID_STATUS_NODIFF : VELRINIXGlobal.ID_STATUS_ERROR));
                lstErrorStatusValue.Add(data.ErrorStatus);
            }
            // The lists are filled locally and only then stored in the fields, so the fields never
            // refer to a half-filled list.
            m_lstSituationValue = lstSituationValue;
            m_lstErrorStatusValue = lstErrorStatusValue;
            m_lstStatusValue = lstStatusValue;
            m_nFileCount = nCount;
            // Pages hold 100 entries, rounded up: 0 entries still gives 1 page, 100 gives 1, 101
            // gives 2 and 250 gives 3.
            m_nPageCount = (0 == nCount) ? 1 : (nCount + 99) / 100;

            m_HistoryData.FileCount = nCount;
            m_HistoryData.FileSize = m_nFileSize;
            strText = string.Empty;
            // The byte total is turned into display text once, and that same text goes to the
            // history record and to step -6.
            Bratadex.Api.Path.ComposeFileSizeText(m_nFileSize, ref strText);
            m_HistoryData.FileSizeText = strText;
            param = NewProgressParam(-5, -1);
            param.BackupFileCount = String.Format("{0}ファイル", nCount);
            worker.ReportProgress(0, param);
            param = NewProgressParam(-6, -1);
            param.BackupFileSizeText = strText;
            worker.ReportProgress(0, param);
            worker.ReportProgress(0, NewProgressParam(-8, -1));

            // This is the last cancel check before AutobackupStart, so a cancel seen here returns
            // before the server is told about the run.
            if (IsAutobackupCancelled(worker))
            {
                lstErrors.Add(ConstErrorKindCancel);
                return -1;
            }

            //------------------------------------
            // 自動バックアップの開始を通知する

            strAutobackupId = string.Empty;
            nRet = Api.AutobackupStart(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                       m_HistoryData.ClientAutobackupId, m_HistoryData.FromFolder, m_HistoryData.ToFileId,
                                       m_HistoryData.FileCount, m_HistoryData.FileSize, ref strAutobackupId);
            if (0 != nRet)
            {
                return ToErrorKind(nRet, lstErrors);
            }
            // AutobackupEnd in RunWorkerCompleted closes the run with this id.
            m_HistoryData.AutobackupId = strAutobackupId;

            // Relative paths start with the source folder's own name, so they are measured from
            // its parent, which stands for the destination folder.
            strBasePath = string.Empty;
            strName = string.Empty;
            nRet = Common.GetNameFromPath(m_HistoryData.FromFolder, "\\", ref strBasePath, ref strName);
            if (0 != nRet)
            {
                return nRet;
            }
            // Maps a local folder path to the server id of the folder made for it. Seeding it with
            // the source's parent lets the source folder, and later each entry, find where to be
            // created.
            dicFolderId = new Dictionary<string, string>();
            dicFolderId[strBasePath] = m_HistoryData.ToFileId;

            // バックアップ元フォルダ自身を作成する
            strFileId = string.Empty;
            nRet = Api.AutobackupUploadFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                              strAutobackupId, m_HistoryData.ToFileId, m_HistoryData.FromFolder, ref strFileId, ei);
            if (0 != nRet)
            {
                ei.WriteErrorLog();
                return ToErrorKind(nRet, lstErrors);
            }
            // From here on, any path under the source folder finds its parent's server id by the
            // parent path.
            dicFolderId[m_HistoryData.FromFolder] = strFileId;

            //------------------------------------
            // 対象ファイル・フォルダを1件ずつ送信する

            for (int nIndex = 0; nIndex < nCount; nIndex++)
            {
                // Checked before each entry, so a cancel stops between uploads and never inside
                // one.
                if (IsAutobackupCancelled(worker))
                {
                    lstErrors.Add(ConstErrorKindCancel);
                    return -1;
                }

                backupFileData = m_BackupHistoryFileList.BackupFileDataList[nIndex];
                if (backupFileData.Target)
                {
                    // Set before the upload and reset to -1 only after success, so a failed upload
                    // leaves it pointing here for DoWork to mark.
                    nFileIndex = nIndex;
                    param = NewProgressParam(-9, nIndex);
                    param.StatusLabelStatus = VELRINIXGlobal.ID_STATUS_UPLOAD;
                    worker.ReportProgress(0, param);

                    // Folders come before their contents in the scan, so the parent's id is known.
                    strParentPath = string.Empty;
                    strName = string.Empty;
                    nRet = Common.GetNameFromPath(backupFileData.FilePath, "\\", ref strParentPath, ref strName);
                    if (0 != nRet)
                    {
                        return nRet;
                    }
                    // If the parent has no entry in the dictionary, the entry cannot be placed,
                    // and the run ends with 1004.
                    if (!dicFolderId.TryGetValue(strParentPath, out strParentId))
                    {
                        BaseLog2.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_DoWork", 1560, BaseError.GetErrorMessage(1004), null, "filePath", backupFileData.FilePath);
                        return 1004;
                    }

                    strFileId = string.Empty;
                    // Cleared per entry, so a logged failure holds only this entry's error
                    // details.
                    ei.Clear();
                    if (backupFileData.FolderFlag)
                    {
                        nRet = Api.AutobackupUploadFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                          strAutobackupId, strParentId, backupFileData.FilePath, ref strFileId, ei);
                        // The new folder's id is stored under its full path so that its children
                        // can find it.
                        dicFolderId[backupFileData.FilePath] = strFileId;
                    }
                    else
                    {
                        nRet = Api.AutobackupUploadFile(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                        strAutobackupId, strParentId, backupFileData.FilePath, strBasePath, ref strFileId, ei);
                    }
                    if (0 != nRet)
                    {
                        ei.WriteErrorLog();
                        return ToErrorKind(nRet, lstErrors);
                    }

                    backupFileData.FileId = strFileId;
                    // Status '1' marks the entry as sent. Then step -10 sets its progress to 100
                    // and step -9 sets its label to done.
                    backupFileData.Status = '1';
                    nFileIndex = -1;

                    param = NewProgressParam(-10, nIndex);
                    param.ProgressBarValue = 100;
                    worker.ReportProgress(0, param);
                    param = NewProgressParam(-9, nIndex);
                    param.StatusLabelStatus = VELRINIXGlobal.ID_STATUS_DONE;
                    worker.ReportProgress(0, param);
                }

                // Skipped entries count as completed too, as in the totals of the scan.
                m_iCompletedFileCount++;
                m_llCompletedFileSize += backupFileData.FileSize;
            }

            return 0;
        }

        /// <summary>
        /// キャンセル要求の有無
        /// </summary>
        private bool IsAutobackupCancelled(ComponentModel.BackgroundWorker worker)
        {
            // Three sources stop the run: the worker's own cancel, this form's cancel flag, and
            // application exit.
            return worker.CancellationPending || m_bAutobackupCancellationPending || VELRINIXGlobal.ExitDoing;
        }

        /// <summary>
        /// エラーコードをエラー種別に置き換える (種別が無いコードはそのまま返す)
        /// </summary>
        /// <param name="nRet">エラーコード</param>
        /// <param name="lstErrors">発生したエラー種別</param>
        /// <returns>-1：エラー種別を追加した、それ以外：エラーコード</returns>
        private static int ToErrorKind(int nRet, List<int> lstErrors)
        {
            int nKind = 0;

            // Communication errors are checked first, so a code they cover becomes kind 7 even if
            // it is listed below. For example, 9001 adds kind 3 and returns -1, while a code with
            // no kind is returned unchanged.
            if (Api.IsCommunicationError(nRet))
            {
                nKind = 7;      // ネットワークエラー
            }
            else if (9001 == nRet)
            {
                nKind = 3;      // 空き容量不足
            }
            else if (1402 == nRet)
            {
                nKind = 10;     // バックアップ元フォルダにアクセスできない
            }
            if (0 == nKind)
            {
                return nRet;
            }
            lstErrors.Add(nKind);
            return -1;
        }

        /// <summary>
        /// 途中経過の通知データを作る (通知は非同期に処理されるので毎回新しく作る)
        /// </summary>
        private static AutobackupProgressChangedParam NewProgressParam(int nStep, int nFileIndex)
        {
            AutobackupProgressChangedParam param = new AutobackupProgressChangedParam();
            param.Step = nStep;
            param.FileIndex = nFileIndex;
            return param;
        }
    }
}
