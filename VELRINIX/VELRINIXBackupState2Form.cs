/*
 * Shows one automatic backup run on a form with two modes chosen by a mode character. Mode '4'
 * pages through stored history detail entries that one background worker loads. Any other mode
 * runs a backup on a second worker and shows its progress live. Both workers' progress handlers
 * fill the header labels and rebuild a page of at most 100 row panels. Per-file progress and
 * status are kept in lists indexed by file, so a rebuilt page shows the latest state. When the
 * backup worker finishes, the result is written to history, BackupCompleted is raised and the form
 * switches to mode '4'.
 */
using System;
using System.Collections.Generic;
using ComponentModel = System.ComponentModel;
using Drawing = System.Drawing;
using System.Windows.Forms;

using Bratadex;
using Bratadex.Utils;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;

namespace VELRINIX
{
    /// <summary>
    /// 自動バックアップの状態画面
    /// </summary>
    public partial class VELRINIXBackupState2Form : VELRINIXForm
    {
        // -------------------------------------------------------------------
        // 定数

        /// <summary>
        /// 起動モード：バックアップ一覧
        /// </summary>
        private const char ConstBackupStateOperationModeList = '4';

        /// <summary>
        /// 画面切替モード：初期処理へ戻る
        /// </summary>
        private const int ConstReturnOperationModeInitialProcess = 0;

        /// <summary>
        /// 画面切替モード：バックアップ設定
        /// </summary>
        private const int ConstBackupSettingsOperationModeChange = 1;

        /// <summary>
        /// 画面切替モード：リストア設定
        /// </summary>
        private const int ConstRestoreSettingsOperationModeChange = 3;

        /// <summary>
        /// 画面切替モード：リストア状態
        /// </summary>
        private const int ConstRestoreStateOperationModeChange = 4;

        /// <summary>
        /// 画面切替モード：メインメニュー
        /// </summary>
        private const int ConstMainMenuOperationModeChange = 6;

        // -------------------------------------------------------------------
        // 変数

        /// <summary>
        /// 履歴情報
        /// </summary>
        private HistoryData m_HistoryData;

        /// <summary>
        /// バックアップ状態画面起動モード
        /// </summary>
        private char m_cOperationMode;

        /// <summary>
        /// 自動バックアップID
        /// </summary>
        private string m_strClientAutobackupId;

        /// <summary>
        /// バックアップファイル／フォルダ情報リスト (履歴詳細情報)
        /// </summary>
        private BackupHistoryFileList m_BackupHistoryFileList;

        /// <summary>
        /// 一覧表示範囲の先頭ファイル位置
        /// </summary>
        private int m_nOffset;

        /// <summary>
        /// 状況プログレスバー配列
        /// </summary>
        private List<ProgressBar> m_lstSituation;

        /// <summary>
        /// 状況ステータス値配列
        /// </summary>
        private List<int> m_lstSituationValue;

        /// <summary>
        /// ステータスラベル配列
        /// </summary>
        private List<VELRINIXStatusLabel> m_lstStatusLabel;

        /// <summary>
        /// ステータスラベル・ステータス配列
        /// </summary>
        private List<int> m_lstStatusValue;

        /// <summary>
        /// ステータスラベル・エラーステータス配列
        /// </summary>
        private List<int> m_lstErrorStatusValue;

        /// <summary>
        /// ファイル数
        /// </summary>
        private int m_nFileCount;

        /// <summary>
        /// 完了ファイル数
        /// </summary>
        private int m_iCompletedFileCount;

        /// <summary>
        /// バッ・クアップ開始時刻
        /// </summary>
        private int m_t32StartTime;

        /// <summary>
        /// ファイル容量
        /// </summary>
        private long m_nFileSize;

        /// <summary>
        /// 完了ファイル容量
        /// </summary>
        private long m_llCompletedFileSize;

        /// <summary>
        /// 現在ページ番号
        /// </summary>
        private int m_nPage;

        /// <summary>
        /// 総ページ数
        /// </summary>
        private int m_nPageCount;

        /// <summary>
        /// 自動バックアップ中止フラグ
        /// </summary>
        private bool m_bAutobackupCancellationPending;

        // -------------------------------------------------------------------
        // 代り値取得メソッド定義

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public HistoryData GetHistoryData()
        {
            // Returns the history record the form holds. After the detail worker has run, this can
            // be the matching entry from the global history list rather than the object passed to
            // the constructor.
            return m_HistoryData;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public char GetOperationMode()
        {
            // Returns the current mode character. It can change after construction: Cancel stores
            // the mode passed to it outside list mode, and a finished backup run sets it to '4'.
            return m_cOperationMode;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetClientAutobackupId()
        {
            // Returns the id copied from the history record in the constructor. It stays empty
            // when no record or an empty id was given, and cm終了 resets it to empty.
            return m_strClientAutobackupId;
        }

        #region イベント BackupCompleted

        /// <summary>
        /// 
        /// </summary>
        public class BackupCompleteEventArgs : EventArgs
        {
            /// <summary>
            /// Backing field for IsWillForceExitBackup. The parameterless constructor leaves it
            /// false, so subscribers then see a normal end.
            /// </summary>
            private bool _isWillForceExitBackup;
            public BackupCompleteEventArgs(bool isWillForceExitBackup)
            {
                // bwAutobackup_RunWorkerCompleted passes true here when its error count is nonzero
                // or an error dialog was already shown during result handling.
                IsWillForceExitBackup = isWillForceExitBackup;
            }
            public BackupCompleteEventArgs()
            {
                IsWillForceExitBackup = false;
            }

            /// <summary>
            /// 
            /// </summary>
            public bool IsWillForceExitBackup
            {

                get
                {
                    return _isWillForceExitBackup;
                }
                set
                {
                    _isWillForceExitBackup = value;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<BackupCompleteEventArgs> BackupCompleted;
        #endregion

        #region イベントを発生させるメソッド
        /// <summary>
        /// 
        /// </summary>
        /// <param name="value0"></param>
        /// <param name="value1"></param>
        protected void raise_BackupCompleted(object value0, BackupCompleteEventArgs value1)
        {
            // The handler is called only when someone has subscribed.
            if (BackupCompleted != null)
            {
                // Subscribers run synchronously on the caller's thread. In this class the only
                // call comes from bwAutobackup_RunWorkerCompleted, and it happens before the form
                // switches to list mode and possibly closes itself, so handlers still see the old
                // mode.
                BackupCompleted(value0, value1);
            }
        }
        #endregion

        // -------------------------------------------------------------------
        // メソッド定義

        /// <summary>
        /// 表示
        /// </summary>
        public void Exec()
        {
            // A backup runs only outside list mode. List mode only loads stored history.
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                //----------------------------------
                // 自動バックアップを行う

                AsyncAutobackup();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void Disp()
        {
            // Each display starts again from the first page.
            m_nPage = 1;
            // The offset is reset together with the page so that the two stay in step. Prev and
            // Next each move both by one page of 100 entries, so the offset stays (page - 1) ×
            // 100.
            m_nOffset = 0;
            // In list mode the rows appear only after the detail worker finishes and its
            // completion handler calls DispFileList. Otherwise the rows are built at once from the
            // list already in memory, so m_BackupHistoryFileList must be non-null before Disp is
            // called in that mode.
            if (ConstBackupStateOperationModeList == m_cOperationMode)
            {
                //----------------------------------
                // バックアップ一覧モードの場合

                //
                // 自動バックアップの履歴詳細情報を非同期で読み込む
                //
                AsyncLoadAutobackupHistoryDetail();
            }
            else
            {
                //----------------------------------
                // バックアップ状態画面表示の場合

                //
                // ファイルリストを表示
                //
                DispFileList();
            }

            //
            // 表示
            //
            ShowSelf();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cOperationMode"></param>
        public void Cancel(char cOperationMode)
        {
            // Cancel has no effect in list mode. Otherwise the new mode is stored before the
            // worker is asked to stop.
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                //----------------------------------
                // 履歴一覧以外の場合

                //
                // 起動モードを保存する
                //
                m_cOperationMode = cOperationMode;

                //
                // 自動バックアップ中の場合はキャンセルする
                //
                if (null != bwAutobackup && bwAutobackup.IsBusy)
                {
                    // CancelAsync only sets the worker's CancellationPending. The worker stops
                    // when its own code next checks it, and RunWorkerCompleted still runs
                    // afterwards and records the outcome.
                    bwAutobackup.CancelAsync();
                    // The file scan reads this flag by ref, so setting it stops a scan that is in
                    // progress.
                    m_bAutobackupCancellationPending = true;
                }
            }
        }

        // -------------------------------------------------------------------
        // 非同期処理

        /// <summary>
        /// 自動バックアップの履歴詳細情報の非同期読み込み開始
        /// </summary>
        private void AsyncLoadAutobackupHistoryDetail()
        {
            // If a load is already running, the call does nothing, so at most one detail load runs
            // at a time.
            if (!bwAutobackupHistoryDetail.IsBusy)
            {
                // DoWork runs on a pool thread. Its ProgressChanged and RunWorkerCompleted
                // handlers come back on the UI thread that made this call, which is why they may
                // touch controls.
                bwAutobackupHistoryDetail.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 自動バックアップの非同期処理開始
        /// </summary>
        private void AsyncAutobackup()
        {
            // A second call while a run is active does nothing, so the timer, the icon change and
            // the worker start happen only once per run.
            if (!bwAutobackup.IsBusy)
            {
                //
                // タイマを止める
                //
                if (null != tmrStatus && tmrStatus.Enabled)
                {
                    // Turning the timer off before turning it on again restarts its 1000 ms
                    // interval. The first tick, which recomputes the elapsed time and redraws the
                    // progress line, then comes a full second after the run starts.
                    tmrStatus.Enabled = false;
                }

                //
                // ステータスラベルタイマを動かす
                //
                tmrStatus.Enabled = true;

                //
                // 処理中のアイコンに変更 (UIスレッドで)
                //
                ChangeIconUpload();

                //
                // スレッド開始
                //
                bwAutobackup.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 自動バックアップの履歴情報の表示を行う
        /// </summary>
        /// <param name="datHistoryData">履歴情報</param>
        /// <returns></returns>
        private int DispHistoryData(ref HistoryData datHistoryData)
        {
            // Fills the header labels from one history record and returns 0, or the nonzero code
            // of the first step that failed. The caller shows that code. It runs on the UI thread
            // through the detail worker's progress report.
            int nRet;

            string strDateTime;
            string strBackupFileSizeText;
            string strStatusText;
            string strFileCountText;

            strStatusText = null;
            strBackupFileSizeText = null;

            //------------------------------------
            // 値文字列の設定

            strDateTime = string.Empty;

            // 開始日時
            nRet = Common.ConvDateTimeToDateTimeStr(datHistoryData.StartAt, ref strDateTime);
            // If the start time cannot be converted, the method stops here with the converter's
            // code before any label is written.
            if (0 != nRet) goto ERROR_LABEL;    // 失敗
            lblBackupStartAt.Text = strDateTime;

            // 終了日時
            if (!string.IsNullOrEmpty(datHistoryData.EndAt))
            {
                // An empty EndAt blanks the end label instead of being converted. A conversion
                // failure returns with the start, but not the end, already shown.
                strDateTime = string.Empty;
                nRet = Common.ConvDateTimeToDateTimeStr(datHistoryData.EndAt, ref strDateTime);
                if (0 != nRet)  //失敗
                {
                    goto ERROR_LABEL;
                }
                lblBackupEndAt.Text = strDateTime;
            }
            else
            {
                lblBackupEndAt.Text = string.Empty;
            }

            // バックアップ元フォルダ
            lblFromFolder.Text = datHistoryData.FromFolder;

            // バックアップ先フォルダ
            lblToFolder.Text = datHistoryData.ToFolder;

            // ファイル数
            strFileCountText = string.Empty;
            // For status '3', the file count and size are left blank.
            if ('3' != datHistoryData.Status)
            {
                // For example, FileCount 12 gives "12ファイル". For status '3' the label ends up
                // empty.
                strFileCountText = String.Format("{0}ファイル", datHistoryData.FileCount);
            }
            lblBackupFileCount.Text = strFileCountText;

            // ファイル容量
            strBackupFileSizeText = string.Empty;
            if ('3' != datHistoryData.Status)
            {
                // FileSizeText is shown exactly as the record formatted it. No unit conversion
                // happens here.
                strBackupFileSizeText = datHistoryData.FileSizeText;
            }
            lblBackupFileSizeText.Text = strBackupFileSizeText;

            // ステータス（HTMLステータス／MTMLステータス）
            if ('\0' != datHistoryData.Status)
            {
                //----------------------------------
                // 処理中以外の場合

                // ステータスの文字列を取得する
                strStatusText = string.Empty;
                // The record builds one text from its Status and ErrorStatus pair. False means no
                // text could be made, and 1001 is returned with the other labels already set.
                if (!datHistoryData.GetStatusAndErrorStatusText(ref strStatusText))
                {
                    // Code 1001 means the status text could not be built.
                    nRet = 1001;
                    goto ERROR_LABEL;   // 失敗
                }
                // The string overload replaces the whole status line. The five-argument overload
                // is the one the timer uses for the live progress line.
                DispStatus(strStatusText);
            }
            else
            {
                //----------------------------------
                // 処理中の場合

                DispStatus(string.Empty);
            }

            // Reaching this line means every label was set, so the caller gets 0.
            nRet = 0;
            // Every failure jumps here with nRet nonzero, leaving the labels set so far as they
            // are.
            ERROR_LABEL:

            return nRet;
        }

        /// <summary>
        /// 子コントロールと、ラベルに個別に設定したフォントを解放する
        /// </summary>
        /// <param name="controls">解放する子コントロールの集合</param>
        private static void DisposeChildControls(Control.ControlCollection controls)
        {
            // Index 0 is always taken because disposing a control removes it from its parent's
            // collection, which shrinks the list. The recursion empties the child's own children
            // first, so nested labels are handled before their row panel.
            while (0 < controls.Count)
            {
                Control child = controls[0];
                DisposeChildControls(child.Controls);
                // The font is read before Dispose, because a disposed control no longer has a
                // parent to compare against. Only VELRINIXLabel fonts that are not the parent's
                // font are freed. DispFileList gives each label its own new Font object, which the
                // label does not dispose itself.
                Drawing.Font font = (child is VELRINIXLabel && null != child.Parent && child.Font != child.Parent.Font) ? child.Font : null;
                child.Dispose();
                // If Dispose did not remove the child, it is removed here. This keeps the
                // collection shrinking, so the while loop cannot keep finding the same control at
                // index 0.
                if (controls.Contains(child)) controls.Remove(child);
                if (null != font) font.Dispose();
            }
        }

        /// <summary>
        /// ファイルリストを表示する
        /// </summary>
        private void DispFileList()
        {
            // Builds the header row and one 30 px row panel per entry of the current page, then
            // sets the page label and the Prev and Next buttons. It needs m_BackupHistoryFileList
            // to be loaded. In status mode it also reads the saved progress and status lists by
            // absolute file index, so those lists must cover every file.
            string strLabel;
            VELRINIXLabel htmlLabel;
            VELRINIXLabel lblBackupRelativePath;
            VELRINIXStatusLabel statusLabel;
            Panel pnlRow;

            int nTop;
            int nLeft;

            VELRINIXLabel lblSituation;
            BackupFileData backupFileData;

            int nListFileIndex;
            int nIndex;
            int nCount;

            int nLoopCount;
            int nItemCount;

            Drawing.Color rowBackColor;

            // ----------------------------------------------
            // リストの解放

            // 状況プログレスバーの解放
            if (null != m_lstSituation)
            {
                // Only the row progress bars held in the list are disposed here. The list keeps
                // its length with null slots, which the row loop refills by row position.
                for (int i = 0; i < m_lstSituation.Count; i++)
                {
                    if (null != m_lstSituation[i])
                    {
                        if (null != m_lstSituation[i])
                        {
                            m_lstSituation[i].Dispose();
                        }

                        m_lstSituation[i] = null;
                    }
                }
            }

            // ステータスラベルリストの解放
            if (null != m_lstStatusLabel)
            {
                // Status labels are released the same way. Each slot stays null until the row loop
                // assigns a new label to it.
                for (int i = 0; i < m_lstStatusLabel.Count; i++)
                {
                    if (null != m_lstStatusLabel[i])
                    {
                        if (null != m_lstStatusLabel[i])
                        {
                            m_lstStatusLabel[i].Dispose();
                        }

                        m_lstStatusLabel[i] = null;
                    }
                }
            }

            // The old header and rows are removed before the new ones are built. The row progress
            // bars and status labels were disposed above.
            DisposeChildControls(pnlRowHeader.Controls);
            DisposeChildControls(pnlHistoryDetailList.Controls);
            pnlRowHeader.Controls.Clear();
            pnlHistoryDetailList.Controls.Clear();

            //------------------------------------
            // ヘッダライン (自動バックアップ詳細一覧)を作成
            // (ヘッダライン (バックアップ状態履歴一覧)も作成)

            // バックアップ元ヘッダ
            htmlLabel = new VELRINIXLabel();
            // Header cells share one look: a light gray fill, a single border and a 12 px font
            // object created for each label, which the next rebuild frees through
            // DisposeChildControls.
            htmlLabel.BackColor = Drawing.Color.FromArgb(242, 242, 242);
            htmlLabel.AutoSize = false;
            htmlLabel.BorderStyle = BorderStyle.FixedSingle;
            htmlLabel.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
            htmlLabel.Location = new Drawing.Point(0, 0);
            htmlLabel.Name = "lblFileRelativePathHeader";
            // Column widths are 200, 200, 100 and the rest. With the designer's 617 px header
            // panel, status mode places the columns at 0, 199, 398 and 497, which leaves 120 px
            // for the status column. List mode has no 状況 column and leaves 219 px.
            htmlLabel.Size = new Drawing.Size(200, pnlRowHeader.Height);
            htmlLabel.Text = "バックアップ元";
            htmlLabel.TextAlign = HorizontalAlignment.Center;

            pnlRowHeader.Controls.Add(htmlLabel);

            // Each next column starts 1 px left of the previous edge, so neighbouring FixedSingle
            // borders overlap into a single line.
            nLeft = htmlLabel.Width - 1;

            // バックアップ先ヘッダ
            htmlLabel = new VELRINIXLabel();
            htmlLabel.BackColor = Drawing.Color.FromArgb(242, 242, 242);
            htmlLabel.AutoSize = false;
            htmlLabel.BorderStyle = BorderStyle.FixedSingle;
            htmlLabel.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
            htmlLabel.Location = new Drawing.Point(nLeft, 0);
            htmlLabel.Name = "lblBackupRelativePathHeader";
            htmlLabel.Size = new Drawing.Size(200, pnlRowHeader.Height);
            htmlLabel.Text = "バックアップ先";
            htmlLabel.TextAlign = HorizontalAlignment.Center;

            pnlRowHeader.Controls.Add(htmlLabel);

            // With the 1 px overlap, this gives 199 + 200 - 1 = 398 as the start of the next
            // column.
            nLeft = htmlLabel.Width + nLeft - 1;

            // The 状況 (progress) column exists only outside list mode.
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                //----------------------------------
                // 履歴一覧以外の場合

                // 状況ヘッダ
                htmlLabel = new VELRINIXLabel();
                htmlLabel.BackColor = Drawing.Color.FromArgb(242, 242, 242);
                htmlLabel.AutoSize = false;
                htmlLabel.BorderStyle = BorderStyle.FixedSingle;
                htmlLabel.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
                htmlLabel.Location = new Drawing.Point(nLeft, 0);
                htmlLabel.Name = "lblSituationHeader";
                htmlLabel.Size = new Drawing.Size(100, pnlRowHeader.Height);
                htmlLabel.Text = "状況";
                htmlLabel.TextAlign = HorizontalAlignment.Center;

                pnlRowHeader.Controls.Add(htmlLabel);

                // After the 状況 header, 398 + 100 - 1 = 497 is where the status column starts.
                nLeft = htmlLabel.Width + nLeft - 1;
            }

            // ステータスヘッダ
            htmlLabel = new VELRINIXLabel();
            htmlLabel.BackColor = Drawing.Color.FromArgb(242, 242, 242);
            htmlLabel.AutoSize = false;
            htmlLabel.BorderStyle = BorderStyle.FixedSingle;
            htmlLabel.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
            htmlLabel.Location = new Drawing.Point(nLeft, 0);
            htmlLabel.Name = "lblStatusHeader";
            // The status header takes whatever width is left in the header panel.
            htmlLabel.Size = new Drawing.Size(pnlRowHeader.Width - nLeft, pnlRowHeader.Height);
            htmlLabel.Text = "ステータス";
            htmlLabel.TextAlign = HorizontalAlignment.Center;

            pnlRowHeader.Controls.Add(htmlLabel);

            // ----------------------------------------------

            nTop = 0;

            // In list mode the loaded list is already the one page from the file, so all of it is
            // shown. In status mode the full list is sliced to at most 100 entries from m_nOffset.
            if (ConstBackupStateOperationModeList == m_cOperationMode)
            {
                //----------------------------------
                // バックアップ状態履歴一覧の場合

                nIndex = 0;
                // Every entry the detail worker loaded becomes a row, starting from row 0, because
                // that list already holds only the requested page.
                nLoopCount = m_BackupHistoryFileList.BackupFileDataList.Count;
            }
            else
            {
                //----------------------------------
                // バックアップ状態表示の場合

                nIndex = m_nOffset;
                // For example, offset 200 with 250 entries gives an end of 300, clamped to 250, so
                // entries 200 to 249 become rows 0 to 49.
                nLoopCount = nIndex + 100;
                if (m_BackupHistoryFileList.BackupFileDataList.Count < nLoopCount)
                {
                    nLoopCount = m_BackupHistoryFileList.BackupFileDataList.Count;
                }
            }

            //------------------------------------
            // 背景色行コントロールを作成

            nCount = 0;

            //
            // 詳細リスト作成ループ
            //
            while (nIndex + nCount < nLoopCount)
            {
                // Row colours alternate, starting with the tinted colour on the first row of each
                // page.
                if ((nCount % 2) == 0)
                {
                    rowBackColor = Drawing.Color.FromArgb(238, 247, 248);
                }
                else
                {
                    rowBackColor = Drawing.Color.FromArgb(255, 255, 255);
                }

                // 行の背景色部分
                backupFileData = m_BackupHistoryFileList.BackupFileDataList[nIndex + nCount];

                // Each row is a borderless panel 21 px narrower than the list panel. With the
                // designer sizes, 638 - 21 = 617 px, which matches the header width.
                pnlRow = new Panel();
                pnlRow.BackColor = rowBackColor;
                pnlRow.BorderStyle = BorderStyle.None;
                pnlRow.Location = new Drawing.Point(0, nTop);
                // Row and cell names carry the row number, not the file index, so the same names
                // recur on every page.
                pnlRow.Name = "pnlRow" + nCount;
                pnlRow.Size = new Drawing.Size(pnlHistoryDetailList.Width - 21, 30);
                pnlRow.TabIndex = 0;
                pnlHistoryDetailList.Controls.Add(pnlRow);

                //------------------------------------
                // 各セルの表示

                nLeft = 0;

                // バックアップ元(相対パス)
                htmlLabel = new VELRINIXLabel();
                htmlLabel.BackColor = rowBackColor;
                htmlLabel.AutoSize = false;
                htmlLabel.BorderStyle = BorderStyle.FixedSingle;
                htmlLabel.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
                htmlLabel.Location = new Drawing.Point(nLeft, 0);
                htmlLabel.Name = "lblFileRelativePath" + nCount;
                htmlLabel.Size = new Drawing.Size(200, pnlRow.Height);
                // The source cell shows the entry's relative path as stored. The destination cell
                // below reads this label's text in status mode.
                htmlLabel.Text = backupFileData.FileRelativePath;

                pnlRow.Controls.Add(htmlLabel);

                nLeft = htmlLabel.Width - 1;

                // バックアップ先（相対パス）
                lblBackupRelativePath = new VELRINIXLabel();
                lblBackupRelativePath.BackColor = rowBackColor;
                lblBackupRelativePath.AutoSize = false;
                lblBackupRelativePath.BorderStyle = BorderStyle.FixedSingle;
                lblBackupRelativePath.Font = new Drawing.Font("MS UI Gothic", 12, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, 0x80);
                lblBackupRelativePath.Location = new Drawing.Point(nLeft, 0);
                lblBackupRelativePath.Name = "lblBackupRelativePath" + nCount;
                lblBackupRelativePath.Size = new Drawing.Size(200, pnlRow.Height);
                // In list mode the stored destination path is used. Otherwise the destination is
                // the source path with backslashes turned into slashes.
                if (ConstBackupStateOperationModeList == m_cOperationMode)
                {
                    lblBackupRelativePath.Text = backupFileData.ToRelativePath;
                }
                else
                {
                    // For example, a source path "docs\a.txt" is shown as destination
                    // "docs/a.txt". Nothing else in the path changes.
                    lblBackupRelativePath.Text = htmlLabel.Text.Replace(@"\", "/");
                }

                pnlRow.Controls.Add(lblBackupRelativePath);

                nLeft = lblBackupRelativePath.Width + nLeft - 1;

                if (ConstBackupStateOperationModeList != m_cOperationMode)
                {
                    //----------------------------------
                    // 履歴一覧以外の場合

                    // 状況(プログレスバー)
                    lblSituation = new VELRINIXLabel();
                    // The 状況 cell is a bordered label with no text. It only hosts the row's
                    // progress bar.
                    lblSituation.BackColor = rowBackColor;
                    lblSituation.AutoSize = false;
                    lblSituation.BorderStyle = BorderStyle.FixedSingle;
                    lblSituation.Location = new Drawing.Point(nLeft, 0);
                    lblSituation.Name = "lblSituation" + nCount;
                    lblSituation.Size = new Drawing.Size(100, pnlRow.Height);

                    pnlRow.Controls.Add(lblSituation);

                    if (null == m_lstSituation) m_lstSituation = new List<ProgressBar>();
                    // The row lists grow on demand and are reused across pages, indexed by row
                    // position and not by file index.
                    if (nCount >= m_lstSituation.Count)
                    {
                        m_lstSituation.Add(null);
                    }
                    // A new bar is created on each rebuild. The bar previously held in this slot
                    // was disposed at the top of the method.
                    m_lstSituation[nCount] = new ProgressBar();
                    m_lstSituation[nCount].Name = "pbSituation" + nCount;
                    m_lstSituation[nCount].Size = new Drawing.Size(80, 16);
                    if (null != m_lstSituationValue)
                    {
                        // Saved values are read by absolute file index, so a rebuilt page keeps
                        // the progress already reported.
                        m_lstSituation[nCount].Value = m_lstSituationValue[nIndex + nCount];
                    }
                    else
                    {
                        m_lstSituation[nCount].Value = 0;
                    }
                    // The 80 × 16 bar is centred in the 100 × 30 cell: (100 - 80) / 2 = 10 px from
                    // the left and (30 - 16) / 2 = 7 px from the top.
                    m_lstSituation[nCount].Location = new Drawing.Point(((lblSituation.Width - m_lstSituation[nCount].Width) / 2), ((lblSituation.Height - m_lstSituation[nCount].Height) / 2));
                    lblSituation.Controls.Add(m_lstSituation[nCount]);

                    nLeft = lblSituation.Width + nLeft - 1;
                }

                // ステータス
                if (null == m_lstStatusLabel) m_lstStatusLabel = new List<VELRINIXStatusLabel>();
                if (nCount >= m_lstStatusLabel.Count)
                {
                    m_lstStatusLabel.Add(null);
                }
                // The status cell takes the rest of the row. With the designer sizes this is 617 -
                // 497 = 120 px in status mode and 617 - 398 = 219 px in list mode.
                statusLabel = new VELRINIXStatusLabel(pnlRow.Width - nLeft, pnlRow.Height);
                m_lstStatusLabel[nCount] = statusLabel;
                statusLabel.BorderStyle = BorderStyle.FixedSingle;
                statusLabel.Name = "lblStatus" + nCount;
                statusLabel.Location = new Drawing.Point(nLeft, 0);
                // In list mode the entry's stored status character chooses the label state: '1'
                // done, '2' error, '3' not run, '4' no difference, '5' not run, and any other
                // character also not run.
                if (ConstBackupStateOperationModeList == m_cOperationMode)
                {
                    //----------------------------------
                    // バックアップ状態履歴一覧モードの場合

                    if ('1' == backupFileData.Status)        // 正常終了
                    {
                        statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_DONE);
                    }
                    else if ('2' == backupFileData.Status)         // 中断終了
                    {
                        // When the entry has no error flag of its own, status '2' takes the error
                        // status from the run's history record.
                        if (false == backupFileData.ErrorStatusFlag)
                        {
                            statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_ERROR, m_HistoryData.ErrorStatus);
                        }
                        else
                        {
                            statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_ERROR, backupFileData.ErrorStatus);
                        }
                    }
                    else if ('3' == backupFileData.Status)
                    {
                        statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NOEXEC);
                    }
                    else if ('4' == backupFileData.Status)    // スキップ
                    {
                        statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NODIFF);
                    }
                    else if ('5' == backupFileData.Status)
                    {
                        if (false == backupFileData.ErrorStatusFlag)
                        {
                            statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NOEXEC);
                        }
                        else
                        {
                            // Status '5' shows not run, and attaches the entry's own error status
                            // only when its error flag is set.
                            statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NOEXEC, backupFileData.ErrorStatus);
                        }
                    }
                    else
                    {
                        statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_NOEXEC);
                    }
                }
                else
                {
                    //----------------------------------
                    // バックアップ状態詳細モードの場合

                    if (null != m_lstStatusValue && null != m_lstErrorStatusValue)
                    {
                        // In status mode the saved lists are used when present. With both lists
                        // the row gets status and error status, with the status list alone it gets
                        // only status, and with neither it shows waiting.
                        statusLabel.SetStatus(m_lstStatusValue[nIndex + nCount], m_lstErrorStatusValue[nIndex + nCount]);
                    }
                    else if (null != m_lstStatusValue)
                    {
                        statusLabel.SetStatus(m_lstStatusValue[nIndex + nCount]);
                    }
                    else
                    {
                        statusLabel.SetStatus(VELRINIXGlobal.ID_STATUS_WAIT);
                    }
                }

                pnlRow.Controls.Add(statusLabel);

                // Rows are 30 px tall and overlap by 1 px, so each next row starts 29 px lower.
                nTop = pnlRow.Height + nTop - 1;
                ++nCount;
            }

            // キーボード操作をリストで行うようにする
            pnlHistoryDetailList.Focus();

            // ファイルの表示範囲
            nItemCount = m_nPage * 100;
            // This is the range label for the current page, with a 1-based first entry. For
            // example, page 2 of 150 files shows "101～150件目を表示（全 150件）".
            nIndex = nItemCount - 99;
            // nListFileIndex is the number of the last entry shown. For example, with 150 files on
            // page 1 it is min(100, 150) = 100, which gives "1～100件目を表示（全 150件）".
            nListFileIndex = nItemCount;
            nCount = m_nFileCount;
            if (nCount < nListFileIndex)
            {
                nListFileIndex = nCount;
            }
            else if (1 > nListFileIndex)
            {
                nListFileIndex = 1;
            }

            // ページ数
            strLabel = String.Format("{0}～{1}件目を表示（全 {2}件）", nIndex, nListFileIndex, nCount);

            lblPage.Text = strLabel;

            // 前へボタンの設定
            if (1 >= m_nPage)
            {
                // Prev is disabled on page 1. Next is disabled once the current page reaches the
                // page count, so a list of a single page disables both.
                btnListPrev.Enabled = false;
            }
            else
            {
                btnListPrev.Enabled = true;
            }

            // 次へボタンの設定
            if (m_nPageCount <= m_nPage)
            {
                btnListNext.Enabled = false;
            }
            else
            {
                btnListNext.Enabled = true;
            }

            //
            // 処理中表示を消す
            //
            if (1 <= m_nPageCount)
            {
                // The processing overlay, shown at Shown or by Prev and Next, is removed only when
                // a page count of at least 1 is known. While the count is still 0 the overlay
                // stays.
                HideProcessingScreen();
            }
        }

        /// <summary>
        /// ステータスを表示する
        /// </summary>
        /// <param name="nFileCount">バックアップファイル数</param>
        /// <param name="nCompletedFileCount">バックアップ完了ファイル数</param>
        /// <param name="dElapsedTime">バックアップ経過時間(秒)</param>
        /// <param name="nFileSize">ファイル容量 (byte)</param>
        /// <param name="nCompletedFileSize">完了ファイル容量 (byte)</param>
        private void DispStatus(int nFileCount, int nCompletedFileCount, double dElapsedTime, long nFileSize, long nCompletedFileSize)
        {
            // Builds the one-line progress text from counts, sizes and elapsed seconds. The timer
            // calls it every second while a run is active, so all inputs come from fields the run
            // keeps updated.
            String strBackupElapsedTime = String.Empty;
            String strRestOfTime = String.Empty;

            // 経過時間
            int nMinute;
            int nHour;
            long llTime;

            // Elapsed seconds are truncated, then split into hours, minutes and seconds, leaving
            // out zero hours or minutes. For example, 3725 s gives "1時間2分5秒" and 42 s gives "42秒".
            long llElapsedTimeSecond = (long)dElapsedTime;
            llTime = llElapsedTimeSecond;
            nHour = (int)(llTime / 60 / 60);
            if (0 < nHour)
            {
                strBackupElapsedTime += nHour + "時間";
                llTime -= nHour * 60 * 60;
            }
            nMinute = (int)(llTime / 60);
            if (0 < nMinute)
            {
                strBackupElapsedTime += nMinute + "分";
                llTime -= nMinute * 60;
            }
            strBackupElapsedTime += llTime + "秒";

            // 残り時間
            strRestOfTime = string.Empty;
            // When every file is done, the remaining time shows "-". When nothing has been sent
            // yet, or no whole second has passed, it shows "計算中..." so the division below never
            // gets a zero divisor.
            if (nFileCount <= nCompletedFileCount)
            {
                strRestOfTime += "-";
            }
            else if (0 < nCompletedFileSize && 0 < llElapsedTimeSecond)
            {
                // The average rate is completed bytes per elapsed second. For example, 1,000,000
                // bytes in 100 s gives 10,000 B/s.
                long llAverageFileSize = nCompletedFileSize / llElapsedTimeSecond;
                long llRemainingSeconds;
                if (llAverageFileSize > 0)
                {
                    // This is the estimated total run time for all bytes at that rate. If the rate
                    // rounds down to 0 B/s, the estimate becomes 0 and then falls to the 60-second
                    // floor.
                    llRemainingSeconds = (nFileSize / llAverageFileSize);
                }
                else
                {
                    llRemainingSeconds = 0;
                }
                // Subtracting elapsed time gives what is left. For example, 5,000,000 / 10,000 =
                // 500 s, minus 100 s elapsed is 400 s, shown as "約6分40秒...".
                llRemainingSeconds = llRemainingSeconds - (int)dElapsedTime;
                // The estimate never shows less than one minute ("約1分0秒..."), even when the
                // subtraction goes to zero or below.
                if (60 > llRemainingSeconds) llRemainingSeconds = 60;
                strRestOfTime = "約";
                llTime = llRemainingSeconds;
                // The remaining seconds are split the same way, but the seconds part ends with
                // "...". For example, 3725 gives "約1時間2分5秒...".
                nHour = (int)(llRemainingSeconds / 60 / 60);
                if (0 < nHour)
                {
                    strRestOfTime += nHour + "時間";
                    llTime = llRemainingSeconds - (nHour * 60 * 60);
                }
                nMinute = (int)(llTime / 60);
                if (0 < nMinute)
                {
                    strRestOfTime += nMinute + "分";
                    llTime -= nMinute * 60;
                }
                strRestOfTime += llTime + "秒...";
            }
            else
            {
                strRestOfTime += "計算中...";
            }
            // strRestOfTime is never empty at this point, because every branch above assigns it,
            // so the first format is always the one used.
            if (0 < strRestOfTime.Length)
            {
                // With 10 files and 4 done, the text starts "現在10ファイル中4ファイルが完了しています。". The
                // full-width spaces separate it from the elapsed and remaining times.
                lblStatus.Text = "現在" + nFileCount + "ファイル中" + nCompletedFileCount + "ファイルが完了しています。　　　　　" +
                    "経過時間：" + strBackupElapsedTime + " ／ " + "残り時間：" + strRestOfTime;
            }
            else
            {
                //----------------------------------
                // 残り時間の算出が行われていないとき

                lblStatus.Text = "現在" + nFileCount + "ファイル中" + nCompletedFileCount + "ファイルが完了しています。　　　　　" + "経過時間：" + strBackupElapsedTime;
            }

            // キーボード操作をリストで行うようにする
            pnlHistoryDetailList.Focus();
        }

        /// <summary>
        /// ステータスを表示する
        /// </summary>
        /// <param name="strText">ステータス文字列</param>
        private void DispStatus(string strText)
        {
            // Replaces the whole status line. It is used with the final status text and, for a
            // record with status '\0', with an empty string.
            lblStatus.Text = strText;
        }

        /// <summary>
        /// バックアップ開始日時を表示する
        /// </summary>
        /// <param name="strBackupStartAt">バックアップ開始日時</param>
        private void DispBackupStartAt(string strBackupStartAt)
        {
            lblBackupStartAt.Text = strBackupStartAt;
        }

        /// <summary>
        /// 履歴情報を再取得する処理
        /// </summary>
        /// <returns></returns>
        private int ReacquisitionHistoryData()
        {
            // Looks up the global history list by ClientAutobackupId and, at the first match,
            // points m_HistoryData at that list entry. Changes made to m_HistoryData afterwards
            // then change the entry that gets saved with the global list. m_HistoryData must be
            // non-null, because its id is read on each pass.
            for (int i = 0; i < VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count; i++)
            {
                if (m_HistoryData.ClientAutobackupId != VELRINIXGlobal.BackupHistoryList.HistoryDataList[i].ClientAutobackupId)
                {
                    continue;
                }
                m_HistoryData = VELRINIXGlobal.BackupHistoryList.HistoryDataList[i];
                break;
            }

            return 0;
        }

        /// <summary>
        /// バックアップ対象ファイルを検索する
        /// </summary>
        /// <param name="ei"></param>
        /// <returns></returns>
        private int SearchTargetFile(ErrorInfo ei)
        {
            // Scans the source folder and compares each found item with the latest stored detail
            // history for this run. It appends one entry per item to m_BackupHistoryFileList with
            // its Target flag set, then saves that list. It returns 0 or the code of the first
            // step that failed. m_BackupHistoryFileList must already exist, because entries are
            // appended to it.
            BackupFileData backupFileData = null;
            int nRet;
            BackupHistoryFileList backupHistoryFileList;

            int nFileDataCount;
            int nCount;

            FileDataList fileDataList;
            FileData fileData;

            String strLastName = null;

            long nBackupFileSize;

            int nFileCount;
            string strBasePath = null;     // 親フォルダのパス

            //------------------------------------
            // バックアップ元フォルダから対象のフォルダ配下のファイル、フォルダを取得する

            fileDataList = FileDataList.Create();
            // A failed creation is logged with the message for 1002 and returned as 1002.
            if (null == fileDataList)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::SearchTargetFile", 2582, BaseError.GetErrorMessage(1002));
                goto ERROR_LABEL;   // 失敗
            }

            nFileCount = 0;
            nBackupFileSize = 0;
            // m_bAutobackupCancellationPending is passed by ref so that a Cancel call during the
            // scan is seen by the file listing.
            nRet = Common.GetFileList(m_HistoryData.FromFolder, VELRINIXGlobal.BackupSettings.BackupHiddenFiles, true, true,
                                      ref m_bAutobackupCancellationPending, ref nFileCount, ref nBackupFileSize, fileDataList, ei);
            // Any nonzero result, including the two codes named, ends the search. The scan's code
            // is returned to the caller unchanged.
            if (1201 == nRet || 1101 == nRet || 0 != nRet)
            {
                goto ERROR_LABEL;   // 失敗
            }

            // The totals from the scan feed the timer's status line and the remaining-time
            // estimate.
            m_nFileCount = nFileCount;
            m_nFileSize = nBackupFileSize;

            // バックアップ対象とするフォルダ名の取得を行う
            strBasePath = string.Empty;
            strLastName = string.Empty;
            // FromFolder is split at backslashes into strBasePath and strLastName. Only
            // strBasePath is passed on, to SetBackupFileData, for each scanned item.
            nRet = Common.GetNameFromPath(m_HistoryData.FromFolder, "\\", ref strBasePath,
                                            ref strLastName);
            if (0 != nRet)
            {
                goto ERROR_LABEL;   // 失敗
            }

            // 自動バックアップ履歴詳細情報を取得し、自動バックアップで送信する履歴詳細情報リストを作る
            backupHistoryFileList = BackupHistoryFileList.Create();
            // A failed creation is reported with code 1002.
            if (null == backupHistoryFileList)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::SearchTargetFile", 2631, BaseError.GetErrorMessage(1002));
                goto ERROR_LABEL;   // 失敗
            }

            // The latest stored detail list for this run is the baseline for the skip check below.
            // It is selected by account, run id, source folder and the two file ids.
            nRet = Dat.GetLatestBackupHistoryDetailList(VELRINIXGlobal.LoginData.AccountId, m_HistoryData.ClientAutobackupId,
                                                        m_HistoryData.FromFolder, m_HistoryData.FromFileId,
                                                        m_HistoryData.ToFileId, backupHistoryFileList);
            if (0 != nRet)
            {
                goto ERROR_LABEL;   // 失敗
            }

            // Items are taken in scan order, so the detail list keeps the order the scan produced.
            nFileDataCount = fileDataList.Count;

            nCount = 0;
            // Each scanned file or folder becomes one detail entry, built relative to the source
            // folder name.
            while (nCount < nFileDataCount)
            {
                fileData = fileDataList[nCount];
                backupFileData = BackupFileData.Create();
                if (null == backupFileData)
                {
                    // メモリ不足エラー
                    nRet = 1002;
                    // This log also records the item's path and size, so the entry that could not
                    // be created can be identified.
                    BaseLog2.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::SearchTargetFile", 2658, BaseError.GetErrorMessage(1002), null, "filePath", fileData.FilePath, "fileSize", fileData.FileSize);
                    goto ERROR_LABEL;   // 失敗
                }

                fileData.SetBackupFileData(ref backupFileData, strBasePath);

                // パスの長さをチェックする
                if (260 <= backupFileData.FilePath.Length)
                {
                    // Paths of 260 characters or more are never sent. The entry is still kept,
                    // with status '2' and error status '6', so it appears in the list and in the
                    // counts.
                    backupFileData.Target = false;
                    backupFileData.Status = '2';
                    backupFileData.ErrorStatus = '6';
                }
                else
                {
                    //
                    // バックアップ対象フラグを判定する
                    //
                    if (0 >= backupHistoryFileList.BackupFileDataList.Count)
                    {
                        //----------------------------------
                        // 履歴詳細情報の件数が0の場合

                        // バックアップ対象
                        backupFileData.Target = true;
                    }
                    else if (true == backupFileData.FolderFlag)
                    {
                        //----------------------------------
                        // フォルダの場合

                        // バックアップ対象
                        backupFileData.Target = true;
                    }
                    else
                    {
                        //----------------------------------
                        // フォルダ以外の場合

                        // バックアップ対象
                        backupFileData.Target = true;

                        // 同じファイルパスの履歴がバックアップ済みかチェックする
                        int nHistoryDetailIndex = 0;
                        // A file defaults to being sent. It is skipped, with status '4', only when
                        // the search finds its path with the same last-modified time, the same
                        // size and a stored status of '1' or '4'.
                        int nHistoryDetailCount = backupHistoryFileList.BackupFileDataList.Count;
                        // This does a linear search for the same path in the previous detail
                        // history. Entries with an empty path are ignored.
                        while (nHistoryDetailIndex < nHistoryDetailCount)
                        {
                            if (true == string.IsNullOrEmpty(backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].FilePath))
                            {
                                // 空値 -> 無視
                            }
                            else if (backupFileData.FilePath == backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].FilePath)
                            {
                                break;
                            }
                            ++nHistoryDetailIndex;
                        }
                        // nHistoryDetailIndex equal to the count means no stored entry had this
                        // path, so the file stays a target.
                        if (nHistoryDetailIndex < nHistoryDetailCount)
                        {
                            //----------------------------------
                            // ファイルパスが見つかった場合

                            // 最終更新日時のチェック
                            if (backupFileData.LastModified != backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].LastModified)
                            {
                                // バックアップ対象
                                backupFileData.Target = true;
                            }
                            // ファイルサイズのチェック
                            else if (backupFileData.FileSize != backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].FileSize)
                            {
                                // バックアップ対象
                                backupFileData.Target = true;
                            }
                            // ステータスの正常終了のチェック
                            else if ('1' != backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].Status
                                && '4' != backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].Status)
                            {
                                // バックアップ対象
                                backupFileData.Target = true;
                            }
                            else
                            {
                                //----------------------------------
                                // バックアップ済みの場合

                                // バックアップ対象外
                                backupFileData.Target = false;
                                // ステータスを「スキップ」にする
                                backupFileData.Status = '4';
                            }

                            // 今回のバックアップ終了で空値にしておく
                            backupHistoryFileList.BackupFileDataList[nHistoryDetailIndex].FilePath = string.Empty;
                        }
                    }
                }

                // 送信する履歴情報をセット
                m_BackupHistoryFileList.BackupFileDataList.Add(backupFileData);
                // Folder and file counts and the total size include every scanned item, whether it
                // is skipped, sent or over the path limit.
                if (true == backupFileData.FolderFlag)
                {
                    m_BackupHistoryFileList.FolderCount = m_BackupHistoryFileList.FolderCount + 1;
                }
                else
                {
                    m_BackupHistoryFileList.FileCount = m_BackupHistoryFileList.FileCount + 1;
                }
                m_BackupHistoryFileList.FileSize = m_BackupHistoryFileList.FileSize + backupFileData.FileSize;

                ++nCount;
            }

            //--------------------------------------
            // 送信する履歴情報を保存する

            nRet = Dat.SaveBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId,
                                                    m_HistoryData.ClientAutobackupId, m_BackupHistoryFileList);

        ERROR_LABEL:

            return nRet;
        }
        #region バックアップ状態(複雑)

        /// <summary>
        /// 周期タイマ
        /// </summary>
        /// <param name="sender">周期タイマのコントロール</param>
        /// <param name="e">Tickイベントの属性情報</param>
        private void tmrStatus_Tick(object sender, EventArgs e)
        {
            // This runs every second and recomputes elapsed time from the start time. Progress is
            // taken from the counters the worker updates.
            DispStatus(m_nFileCount, m_iCompletedFileCount, (double)(Bratadex.Api.Time.GetTime32() - m_t32StartTime), m_nFileSize, m_llCompletedFileSize);
        }

        /// <summary>
        /// バックアップ状況画面表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXBackupState2Form_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// フォームが表示されたら処理中にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXBackupState2Form_Shown(object sender, EventArgs e)
        {
            //
            // 表示内容が出来ていない場合は処理中にする
            //
            if (1 > m_nPageCount)
            {
                // m_nPageCount stays 0 until a page count is computed, so the overlay covers the
                // form until the first page can be built.
                DispProcessingScreen("処理中", true);
            }
        }

        #endregion

        #region フォーム(複雑)

        /// <summary>
        /// バックアップ状況画面終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXBackupState2Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While not in list mode, closing only hides the form and cancels the close, so a
            // running backup keeps going. Only list mode really closes.
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                HideSelf(true, ConstReturnOperationModeInitialProcess);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// バックアップ状況画面が閉じられた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXBackupState2Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            //
            // タイマを止める
            //
            if (null != tmrStatus && tmrStatus.Enabled)
            {
                // FormClosed stops everything that could still update the form. The timer stops
                // first, then both workers are asked to cancel. Their completion handlers still
                // run later.
                tmrStatus.Enabled = false;
            }

            //
            // 履歴詳細情報の読み込み中の場合はキャンセルする
            //
            if (null != bwAutobackupHistoryDetail && bwAutobackupHistoryDetail.IsBusy)
            {
                bwAutobackupHistoryDetail.CancelAsync();
            }

            //
            // 自動バックアップ中の場合はキャンセルする
            //
            if (null != bwAutobackup && bwAutobackup.IsBusy)
            {
                // The flag is also set because the file scan checks it through a ref parameter,
                // not through the worker's CancellationPending.
                bwAutobackup.CancelAsync();
                m_bAutobackupCancellationPending = true;
            }
        }
        #endregion

        #region 画像ボタン(シンプル)

        /// <summary>
        /// 終了画面でメインメニューボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTop_Click(object sender, EventArgs e)
        {
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                // Outside list mode the form is only hidden, so a backup that is still running
                // keeps reporting to it. In list mode it is closed. Each menu button follows this
                // rule and passes its own mode number, 6 here.
                HideSelf(true, ConstMainMenuOperationModeChange);
            }
            else
            {
                CloseSelf(true, ConstMainMenuOperationModeChange);
            }
        }

        /// <summary>
        /// バックアップ設定ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackupSettings_Click(object sender, EventArgs e)
        {
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                // Same hide-or-close rule, with mode number 1.
                HideSelf(true, ConstBackupSettingsOperationModeChange);
            }
            else
            {
                CloseSelf(true, ConstBackupSettingsOperationModeChange);
            }
        }

        /// <summary>
        /// Empty handler: clicking this button does nothing.
        /// </summary>
        private void btnBackupState_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// リストア設定ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestoreSettings_Click(object sender, EventArgs e)
        {
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                // Same hide-or-close rule, with mode number 3.
                HideSelf(true, ConstRestoreSettingsOperationModeChange);
            }
            else
            {
                CloseSelf(true, ConstRestoreSettingsOperationModeChange);
            }
        }

        /// <summary>
        /// リストア状態ボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRestoreState_Click(object sender, EventArgs e)
        {
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                // Same hide-or-close rule, with mode number 4.
                HideSelf(true, ConstRestoreStateOperationModeChange);
            }
            else
            {
                CloseSelf(true, ConstRestoreStateOperationModeChange);
            }
        }
        /// <summary>
        /// 前へボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListPrev_Click(object sender, EventArgs e)
        {
            // The processing overlay is shown first. DispFileList removes it when the page is
            // built, either directly in status mode or after the detail worker finishes in list
            // mode.
            int nOffset;

            // On the first page (offset 0) Prev does nothing. The offset is clamped so it never
            // goes below 0.
            if (0 < m_nOffset)
            {
                //
                // 処理中表示
                //
                DispProcessingScreen("処理中", true);

                //
                // ページを一つ前にする
                //
                m_nPage = m_nPage - 1;

                //
                // 表示位置を一つ前のページにする
                //
                nOffset = m_nOffset - 100;
                if (0 > nOffset)
                {
                    m_nOffset = 0;
                }
                else
                {
                    m_nOffset = nOffset;
                }

                //
                // バックアップ一覧ならバックアップ履歴を読込み
                //
                if (ConstBackupStateOperationModeList == m_cOperationMode)
                {
                    // List mode reloads the page from storage at the new offset. Status mode only
                    // rebuilds the rows from the list in memory.
                    AsyncLoadAutobackupHistoryDetail();
                }
                else
                {
                    DispFileList();
                }
            }
        }

        /// <summary>
        /// 次へボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnListNext_Click(object sender, EventArgs e)
        {
            // Next moves on only while entries remain after the current page, judged against the
            // history record's file count.
            if (m_HistoryData.FileCount > m_nOffset + 100)
            {
                //
                // 処理中表示
                //
                DispProcessingScreen("処理中", true);

                //
                // ページを一つ次にする
                //
                m_nPage = m_nPage + 1;

                //
                // 表示位置を一つ次のページにする
                //
                m_nOffset = m_nOffset + 100;

                //
                // バックアップ一覧ならバックアップ履歴を読込み
                //
                if (ConstBackupStateOperationModeList == m_cOperationMode)
                {
                    // This is reached, for example, with FileCount 250 from offsets 0 and 100, but
                    // not from 200, since 250 > 300 is false. List mode then loads the next stored
                    // page.
                    AsyncLoadAutobackupHistoryDetail();
                }
                else
                {
                    DispFileList();
                }
            }
        }

        /// <summary>
        /// 戻るボタンを押した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (ConstBackupStateOperationModeList != m_cOperationMode)
            {
                // Back passes false to HideSelf or CloseSelf, unlike the menu buttons. Outside
                // list mode it passes return mode 0.
                HideSelf(false, ConstReturnOperationModeInitialProcess);
            }
            else
            {
                CloseSelf(false);
            }
        }

        #endregion

        #region スレッド(複雑)

        /// <summary>
        /// 自動バックアップ履歴詳細情報の読み込み
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackupHistoryDetail_DoWork(object sender, ComponentModel.DoWorkEventArgs e)
        {
            // Runs off the UI thread. It refreshes the history record, resumes the session,
            // fetches the destination folder path, asks the UI thread to show the header labels,
            // then loads one page of stored detail entries and resets the status lists. Failures
            // leave by throwing an exception whose message is the numeric code, and a cancel sets
            // e.Cancel.
            ComponentModel.BackgroundWorker worker = sender as ComponentModel.BackgroundWorker;

            int nRet;
            int nCount;
            FileData fileData;
            int nLength;

            int nPageCount;

            //
            // 自動バックアップ履歴情報を再取得する
            //
            nRet = ReacquisitionHistoryData();
            // ReacquisitionHistoryData always returns 0. It replaces m_HistoryData with the entry
            // that has the same ClientAutobackupId in the global list, or leaves it as it is if
            // none matches.
            if (0 != nRet) goto ERROR_LABEL;

            // キャンセルされた場合はスレッドを中断する
            if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                // The cancel check is made twice, before the network calls and before loading, so
                // a close or an application exit stops the load early. RunWorkerCompleted then
                // shows nothing.
                e.Cancel = true;
                goto FUNCTION_END;
            }

            // セッションキーパーを再開する
            nRet = SessionKeeper.Recover();
            if (0 != nRet)
            {
                goto ERROR_LABEL;
            }

            //------------------------------------
            // バックアップ先フォルダのファイルIDからパスを取得する

            fileData = FileData.Create();
            if (null == fileData)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackupHistoryDetail_DoWork", 231, BaseError.GetErrorMessage(1002));
                goto ERROR_LABEL;
            }

            // ファイルパスを求める
            if (false == string.IsNullOrEmpty(m_HistoryData.ToFileId))
            {
                // The destination folder is stored in the record as a file id. Its path is fetched
                // and written back into ToFolder before the labels are shown.
                Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                  m_HistoryData.ToFileId, fileData);
                m_HistoryData.ToFolder = fileData.FilePath;
            }

            // Step -1 makes bwAutobackupHistoryDetail_ProgressChanged call DispHistoryData on the
            // UI thread with the refreshed record.
            try
            {
                //
                // 自動バックアップ履歴情報を画面に表示する
                //
                worker.ReportProgress(0, new object[] { -1 });
            }
            catch (Exception ex)
            {
                // Errors leave this worker as exceptions whose message is the numeric code.
                // RunWorkerCompleted parses it back.
                nRet = Convert.ToInt32(ex.Message);

                // ログに記録する
                BaseLog.WriteErrorLogWithException("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackupHistoryDetail_DoWork", 255, BaseError.GetErrorMessage(nRet), ex);

                goto ERROR_LABEL;
            }

            // キャンセルされた場合はスレッドを中断する
            if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;
                goto FUNCTION_END;
            }

            //
            // 自動バックアップ履歴詳細情報を取得し、バックアップ状態履歴一覧画面に表示する
            //
            BackupHistoryFileList backupHistoryFileList;

            // The previous page list is cleared and disposed before a new one is made, so each
            // load replaces the list DispFileList reads. The field is assigned before the null
            // check, so a failed creation leaves it null.
            if (null != m_BackupHistoryFileList)
            {
                m_BackupHistoryFileList.Clear();
                if (null != m_BackupHistoryFileList)
                {
                    m_BackupHistoryFileList.Dispose();
                }
                m_BackupHistoryFileList = null;
            }
            backupHistoryFileList = BackupHistoryFileList.Create();
            m_BackupHistoryFileList = backupHistoryFileList;
            if (null == backupHistoryFileList)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackupHistoryDetail_DoWork", 273, BaseError.GetErrorMessage(1002));
                goto ERROR_LABEL;
            }

            // Only one page of 100 entries, starting at m_nOffset, is loaded.
            // BackupFileDataCountOnLoad still gives the full total.
            nRet = Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId,
                                                    m_HistoryData.ClientAutobackupId, m_nOffset, 100, backupHistoryFileList);
            if (0 != nRet)
            {
                goto ERROR_LABEL;
            }

            //
            // ページ数を求め、ステータスのリストを作成する
            //
            nLength = m_BackupHistoryFileList.BackupFileDataCountOnLoad;
            // m_nFileCount becomes the total number of stored entries, which DispFileList uses for
            // the page label.
            m_nFileCount = nLength;
            // The page count rounds up and is at least 1. For example, 250 entries gives 2 + 1 = 3
            // pages, and 0 entries gives 1 page.
            nPageCount = nLength / 100;
            m_nPageCount = nPageCount;
            if (0 != nLength % 100)
            {
                m_nPageCount = nPageCount + 1;
            }

            if (1 > m_nPageCount) m_nPageCount = 1;

            // New lists are created on every load, so status values from an earlier page or run
            // are dropped. m_lstStatusLabel is refilled as DispFileList creates rows.
            m_lstStatusLabel = new List<VELRINIXStatusLabel>();
            m_lstStatusValue = new List<int>();
            m_lstErrorStatusValue = new List<int>();
            nCount = 0;
            // One status slot exists per entry in the whole list, each starting with status 9 and
            // error status 0.
            while (nCount < m_nFileCount)
            {
                m_lstStatusValue.Add(VELRINIXGlobal.ID_STATUS_NOEXEC);
                m_lstErrorStatusValue.Add(0);

                ++nCount;
            }
            goto FUNCTION_END;  // 正常終了

        // The code leaves as an exception. BackgroundWorker passes it to RunWorkerCompleted as
        // e.Error, where the message is parsed back into the code.
        ERROR_LABEL:

            throw new Exception(Convert.ToString(nRet));

        FUNCTION_END:
            ;
        }

        /// <summary>
        /// 自動バックアップ履歴詳細情報の表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackupHistoryDetail_ProgressChanged(object sender, ComponentModel.ProgressChangedEventArgs e)
        {
            int nRet;
            // Only the marker -1 in the first slot of the object array is handled. A
            // DispHistoryData error is shown, but it does not stop the load.
            object[] oaUserState = e.UserState as object[];

            if (-1 == (int)oaUserState[0])
            {
                // 履歴情報の画面表示
                nRet = DispHistoryData(ref m_HistoryData);
                if (0 != nRet)
                {
                    VELRINIXCommon.DisplayError(nRet);
                }
            }
        }

        /// <summary>
        /// 自動バックアップ履歴詳細情報の読み込み終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackupHistoryDetail_RunWorkerCompleted(object sender, ComponentModel.RunWorkerCompletedEventArgs e)
        {
            int nErrorCode;
            string strError;

            // There are three outcomes: an error shows its code and closes a visible form, a
            // cancel does nothing, and a success builds the rows.
            if (null != e.Error)
            {
                //
                // <エラーの場合>
                //

                // エラーを通知する
                strError = e.Error.Message;
                // A message that is not a number is logged as it is and shown as 9999.
                if (!Int32.TryParse(strError, out nErrorCode))
                {
                    BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackupHistoryDetail_RunWorkerCompleted", 353, strError);
                    nErrorCode = 9999;
                }
                else if (1802 == nErrorCode)
                {
                    // アカウントが無効になっている場合
                    SessionKeeper.InitializeUserState();
                    // Code 1802 resets the user state and returns without showing an error or
                    // closing the form.
                    return;
                }
                VELRINIXCommon.DisplayError(nErrorCode);

                //
                // 自動バックアップ履歴詳細情報の取得に失敗したら、画面を閉じる
                //
                if (true == this.Visible)
                {
                    // A hidden form is left as it is on error.
                    CloseSelf(false);
                }
            }
            else if (!e.Cancelled)
            {
                //
                // <正常終了の場合>
                //

                //
                // 自動バックアップ履歴詳細情報リストの表示を行う
                //
                DispFileList();
            }
        }

        /// <summary>
        /// 自動バックアップ本処理の途中経過 (状況ゲージ更新/ステータスの変化/ファイルリスト再表示/自動バックアップ状況のラベル一括変更)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackup_ProgressChanged(object sender, ComponentModel.ProgressChangedEventArgs e)
        {
            // Steps -10 and -9 carry a file index. They update a row only while the form is
            // visible and the file is on the page shown, and they always update the saved per-file
            // lists when those exist.
            VELRINIXBackupState2FormData.AutobackupProgressChangedParam progressData;

            progressData = e.UserState as VELRINIXBackupState2FormData.AutobackupProgressChangedParam;
            // Negative steps identify the kind of update. Steps -6 to -1 each replace one header
            // label with text prepared by the worker.
            switch (progressData.Step)
            {
                //------------------------------------
                // 状況プログレスバーの途中経過
                case -10:
                {
                    // 表示中の範囲のファイルの場合のみ画面を更新する
                    if (true == this.Visible
                        && m_nOffset <= progressData.FileIndex
                        && m_nOffset + 100 > progressData.FileIndex)
                    {
                        // Row controls are reused per page, so the row index is the file index
                        // modulo 100. For example, file 234 on the page with offset 200 is row 34.
                        int index = progressData.FileIndex % 100;
                        if (null != m_lstSituation && m_lstSituation.Count > index)
                        {
                            // The value must lie within the bar's range, 0 to 100 by default,
                            // because ProgressBar rejects values outside Minimum and Maximum.
                            m_lstSituation[index].Value = progressData.ProgressBarValue;
                        }
                    }

                    if (null != m_lstSituationValue)
                    {
                        // The stored value is indexed by the absolute file index, not the row.
                        m_lstSituationValue[progressData.FileIndex] = progressData.ProgressBarValue;
                    }

                }
                    break;
                // ステータスの変化
                case -9:
                {
                    // 表示中の範囲のファイルの場合のみ画面を更新する
                    if (true == this.Visible
                        && m_nOffset <= progressData.FileIndex
                        && m_nOffset + 100 > progressData.FileIndex)
                    {
                        // This uses the same row mapping as the progress bar: the file index
                        // modulo 100.
                        int index = progressData.FileIndex % 100;
                        if (null != m_lstStatusLabel && m_lstStatusLabel.Count > index)
                        {
                            m_lstStatusLabel[index].SetStatus(progressData.StatusLabelStatus, progressData.StatusLabelErrorStatus);
                        }
                    }

                    // リストに置き換える。
                    if (m_lstStatusValue != null)
                    {
                        // The saved status and error status are indexed by absolute file index.
                        // DispFileList reads them back when a page is rebuilt.
                        m_lstStatusValue[progressData.FileIndex] = progressData.StatusLabelStatus;
                    }
                    if (m_lstErrorStatusValue != null)
                    {
                        m_lstErrorStatusValue[progressData.FileIndex] = progressData.StatusLabelErrorStatus;
                    }
                }
                    break;
                // ファイルリスト再表示
                case -8:
                {
                    // Step -8 rebuilds the page only while the form is visible. A hidden form gets
                    // fresh rows when Disp next calls DispFileList.
                    if (true == this.Visible)
                    {
                        //
                        // 画面表示の更新
                        //
                        DispFileList();
                    }
                }
                    break;
                // ラベルを一括変更
                case -7:
                {
                } break;
                // Steps -6 to -1 copy the prepared text into their labels even while the form is
                // hidden, so the header is current when it is shown again.
                case -6:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblBackupFileSizeText.Text = progressData.BackupFileSizeText;
                }
                    break;
                case -5:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblBackupFileCount.Text = progressData.BackupFileCount;
                }
                    break;
                case -4:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblToFolder.Text = progressData.ToFolder;
                }
                    break;
                case -3:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblFromFolder.Text = progressData.FromFolder;
                }
                    break;
                case -2:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblBackupEndAt.Text = progressData.EndAt;
                }
                    break;
                case -1:
                {
                    //
                    // 画面表示の更新
                    //
                    this.lblBackupStartAt.Text = progressData.StartAt;
                }
                    break;
            }
        }

        /// <summary>
        /// 自動バックアップ処理の終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwAutobackup_RunWorkerCompleted(object sender, ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Turns the backup worker's outcome into a status character and an error status
            // character. It stores them with the end time in the history record, saves the history
            // and sent-detail lists, shows the final status, resumes the session and sends the end
            // notice through Api.AutobackupEnd. It then raises BackupCompleted, switches to list
            // mode and closes the form if it is hidden. A failure at any step is logged and closes
            // a visible form.
            char cStatus = '\0';
            char cErrorStatus = '\0';

            int nRet;
            int nErrorCode;
            int nErrorCount;

            bool bErrorDisp;
            bool bSetEndAt;
            bool bForceExit;

            bool bErrorCancel;
            bool bErrorTerminalServer;
            bool bErrorAborted;
            bool bErrorKind2;

            //
            // タイマを止める
            //
            if (null != tmrStatus && tmrStatus.Enabled)
            {
                tmrStatus.Enabled = false;
            }

            //
            // エラー処理
            //
            string strDateTime;
            string strEndAt;

            string strError = null;
            string strStatusText = null;

            strDateTime = string.Empty;
            // The end time is the current time when this handler runs. It is written to EndAt only
            // if bSetEndAt stays true.
            Common.GetNowDate(ref strDateTime);

            nRet = 0;
            nErrorCode = 0;
            nErrorCount = 0;
            bErrorDisp = false;
            // Defaults are no counted error, no shown error and EndAt written. The branches below
            // change these.
            bSetEndAt = true;
            if (null != e.Error)
            {
                // Worker errors carry the numeric code as the exception message. A message that is
                // not a number ends as code 9999 without any history update.
                VELRINIXBackupStateException ex = e.Error as VELRINIXBackupStateException;
                // エラーコード
                strError = e.Error.Message;
                List<int> lstErrors = ex.OccurredErrors;
                if (!Int32.TryParse(strError, out nErrorCode))
                {
                    nRet = 9999;
                    goto ERROR_LABEL;
                }

                // 通信エラーの場合
                if (Api.IsCommunicationError(nErrorCode))
                {
                    // A communication error counts toward a forced exit whatever status is chosen
                    // below.
                    nErrorCount = 1;
                }

                // Code -1 means the real causes are in OccurredErrors. A single cause maps
                // directly. Several causes are ranked: cancel (1), then item 8, then the abort
                // group (3, 4, 5, 6, 9, 10), then item 2, then the default.
                if (-1 == nErrorCode)
                {
                    // エラー種別の解析
                    if (1 == lstErrors.Count)
                    {
                        // For example, a lone cancel (1) gives status '2' and error status '9'. A
                        // lone offline cause (6) gives '2' and '8' and forces the exit.
                        switch (lstErrors[0])
                        {
                            case 1: // キャンセル。
                                cStatus = '2';
                                cErrorStatus = '9';
                                // For this cause the end time is not written, so EndAt keeps its
                                // earlier value.
                                bSetEndAt = false;
                                break;
                            // Cause 2, or any cause not listed, sets nothing, so both status
                            // characters stay '\0'. The same happens when the cause list is empty.
                            case 2:
                                break;
                            case 3: // アクセス失敗
                                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1680, BaseError.GetErrorMessage(9001));
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            case 4: // 他クライアント用にログアウトされている
                                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1686, BaseError.GetErrorMessage(1005));
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            case 5: // 自動バックアップ停止フラグが立っている
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            case 6: // オフラインの状態
                                // Setting nErrorCount makes bForceExit true in the completion
                                // event below.
                                nErrorCount = 1;
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            case 7: // ネットワークエラー(あずけ~るサーバ)
                                cStatus = '2';
                                cErrorStatus = '1';
                                break;
                            case 8: // ネットワークエラー(あずけ~る端末管理サーバ)
                                cStatus = '2';
                                cErrorStatus = '1';
                                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1667, BaseError.GetErrorMessage(9003));
                                VELRINIXCommon.DisplayError(9003);
                                // When an error was already shown to the user, bErrorDisp also
                                // forces bForceExit true.
                                bErrorDisp = true;
                                break;
                            case 9: // マルチバックアップ(他クライアントへ履歴が登録されている)
                                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1702, BaseError.GetErrorMessage(1004));
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            case 10: // バックアップ元フォルダの指定できないフォルダ
                                BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1708, BaseError.GetErrorMessage(1402));
                                cStatus = '2';
                                cErrorStatus = '8';
                                break;
                            default:
                                break;
                        }   // switch
                    }
                    else if (1 < lstErrors.Count)
                    {
                        // キャンセルが含まれているかを確認する
                        bErrorCancel = false;
                        // The list is scanned once per flag. Each scan stops at its first match,
                        // except the abort scan, which looks at every cause so that each 3, 4, 9
                        // and 10 gets logged.
                        foreach (int item in lstErrors)
                        {
                            if (1 == item)
                            {
                                bErrorCancel = true;
                                break;
                            }
                        }

                        // 端末管理サーバのネットワークエラーが含まれているかを確認する
                        bErrorTerminalServer = false;
                        foreach (int item in lstErrors)
                        {
                            if (8 == item)
                            {
                                bErrorTerminalServer = true;
                                bErrorDisp = true;
                                break;
                            }
                        }

                        // 中断の原因となるエラーが含まれているかを確認する
                        bErrorAborted = false;
                        foreach (int item in lstErrors)
                        {
                            if (6 == item)
                            {
                                // オフラインの状態
                                nErrorCount = 1;
                                bErrorAborted = true;
                            }
                            else
                            {
                                // Causes 9 and 10 are logged here. The branch below then marks 5,
                                // 9 and 10 as aborts.
                                if (9 == item || 10 == item)
                                {
                                    BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1751, BaseError.GetErrorMessage(1402));
                                }

                                if (4 == item)
                                {
                                    BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1756, BaseError.GetErrorMessage(1005));
                                    bErrorAborted = true;
                                }
                                else if (3 == item)
                                {
                                    BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1761, BaseError.GetErrorMessage(9001));
                                    bErrorAborted = true;
                                }
                                else if (5 == item || 9 == item || 10 == item)
                                {
                                    bErrorAborted = true;
                                }
                            }
                        }

                        bErrorKind2 = false;
                        foreach (int item in lstErrors)
                        {
                            if (2 == item)
                            {
                                bErrorKind2 = true;
                                break;
                            }
                        }

                        //------------------------------------
                        // ステータスの設定

                        if (bErrorCancel)
                        {
                            // For example, causes {1, 8} set both the cancel flag and the terminal
                            // flag, and cancel wins with '2' and '7'. The 8 still set bErrorDisp,
                            // so the exit is forced. Causes {2, 6} give '2' and '8' through the
                            // abort flag.
                            cStatus = '2';
                            cErrorStatus = '7';
                        }
                        else if (bErrorTerminalServer)
                        {
                            cStatus = '2';
                            cErrorStatus = '1';
                        }
                        else if (bErrorAborted)
                        {
                            cStatus = '2';
                            cErrorStatus = '8';
                        }
                        else if (bErrorKind2)
                        {
                            cStatus = '2';
                            cErrorStatus = '1';
                        }
                        else
                        {
                            cStatus = '2';
                            cErrorStatus = '8';
                        }
                    }
                }
                else if (1201 == nErrorCode || 1101 == nErrorCode)
                {
                    cStatus = '2';
                    cErrorStatus = '1';
                    // Codes 1201 and 1101 are reported as 1004 from here on.
                    nErrorCode = 1004;
                }
                else if (1004 == nErrorCode)
                {
                    cStatus = '2';
                    cErrorStatus = '1';
                }
                else if (9002 == nErrorCode)
                {
                    // Code 9002 counts as an error for the forced exit and gives error status '7'.
                    nErrorCount = 1;
                    cStatus = '2';
                    cErrorStatus = '7';
                }
                else if (9003 == nErrorCode)
                {
                    // Code 9003 shows its error dialog here and sets bErrorDisp, which forces the
                    // exit later.
                    cStatus = '2';
                    cErrorStatus = '1';
                    BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1839, BaseError.GetErrorMessage(9003));
                    bErrorDisp = true;
                    VELRINIXCommon.DisplayError(9003);
                }
                else
                {
                    // Any other numeric code leaves EndAt unchanged, the same as a cancel.
                    cStatus = '2';
                    cErrorStatus = '9';
                    bSetEndAt = false;
                }
            }   // if( null != e.Error )
            else if (e.Cancelled)
            {
                // A run that ended through e.Cancel, with no exception, gives '2' and '1'. EndAt
                // is still written.
                cStatus = '2';
                cErrorStatus = '1';
            }
            else
            {
                // A normal end stores status '1' with error status '\0'.
                cStatus = '1';
                cErrorStatus = '\0';
            }

            //
            // 履歴情報にセットする
            //
            if (bSetEndAt)
            {
                m_HistoryData.EndAt = strDateTime;
            }
            // Status and error status are always written, even when EndAt is kept. The whole
            // global history list is then saved, and it includes this record when m_HistoryData is
            // one of its entries.
            m_HistoryData.Status = cStatus;
            m_HistoryData.ErrorStatus = cErrorStatus;

            //
            // 履歴情報を保存する
            //
            nRet = Dat.SaveBackupHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupHistoryList);

            //
            // 送信済履歴詳細情報を保存する
            //
            if (0 == nRet && null != m_BackupHistoryFileList)
            {
                // The sent-detail list is saved only after the history list was saved. A failed
                // save skips the display and session steps and goes on to the 1802 check with that
                // code.
                nRet = Dat.SaveBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId,
                                                        m_HistoryData.ClientAutobackupId,
                                                        m_BackupHistoryFileList);
            }

            //
            // ステータスの表示を変更する
            //
            strEndAt = string.Empty;
            if (0 == nRet)
            {
                // If EndAt was not updated, the earlier value is formatted here instead.
                nRet = Common.ConvDateTimeToDateTimeStr(m_HistoryData.EndAt, ref strEndAt);
            }
            if (0 == nRet)
            {
                lblBackupEndAt.Text = strEndAt;

                // ステータス文字列の表示
                strStatusText = string.Empty;
                if (!m_HistoryData.GetStatusAndErrorStatusText(ref strStatusText))
                {
                    nRet = 1001;
                    goto ERROR_LABEL;   // 失敗
                }

                DispStatus(strStatusText);

                //
                // セッションキーパーを再開する
                //
                nRet = SessionKeeper.Recover();
                // Only a resumed session leads to the end notice and to the mapping of worker
                // codes. A failed Recover keeps its own code in nRet and goes on to the 1802 check
                // and the error path.
                if (0 == nRet)
                {
                    //
                    // 自動バックアップの終了を通知する
                    //
                    if (!string.IsNullOrEmpty(m_HistoryData.AutobackupId))
                    {
                        Api.AutobackupEnd(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                          m_HistoryData.AutobackupId, cErrorStatus, m_HistoryData);
                    }

                    // Even on a normal end, the end notice is sent to the server only after the
                    // session recovers. A nonzero worker code then becomes the result.
                    if (0 == nErrorCode)
                    {
                        goto FUNCTION_END;  // 正常終了
                    }
                    if (1005 == nErrorCode)
                    {
                        // Code 1005 is reported as 1702.
                        nRet = 1702;
                        goto ERROR_LABEL;
                    }
                    // Any other worker code, for example 9003, becomes the result and is logged
                    // below.
                    nRet = nErrorCode;
                }
            }

            // For 1802, the user state is reset and the error path is skipped entirely.
            if (1802 == nRet)
            {
                // アカウントが無効になっている場合
                SessionKeeper.InitializeUserState();
                goto FUNCTION_END;
            }

        ERROR_LABEL:

            BaseLog.WriteErrorLog("VELRINIXBackupState2Form.cpp", "VELRINIX::VELRINIXBackupState2Form::bwAutobackup_RunWorkerCompleted", 1973, BaseError.GetErrorMessage(nRet));

            // Code 1006 is shown to the user as 1004. Other codes are only logged here.
            if (1006 == nRet)
            {
                // バックアップ履歴送信に失敗
                VELRINIXCommon.DisplayError(1004);
            }
            // On error, a visible form closes itself. A hidden form is closed below.
            if (true == this.Visible)
            {
                CloseSelf(false);
            }

        FUNCTION_END:

            //
            // アイコンを元に戻す
            //
            ChangeIconNormal();

            //
            // 自動バックアップの終了を伝える
            //
            if (0 == nErrorCount && false == bErrorDisp)
            {
                // For example, an offline cause or a communication error sets nErrorCount to 1,
                // and a shown 9003 error sets bErrorDisp. Either one makes IsWillForceExitBackup
                // true, while a lone cancel leaves it false.
                bForceExit = false;
            }
            else
            {
                bForceExit = true;
            }
            raise_BackupCompleted(this, new BackupCompleteEventArgs(bForceExit));
            // After a run the form acts as a list screen, so closing it really closes instead of
            // hiding.
            m_cOperationMode = ConstBackupStateOperationModeList;

            if (false == this.Visible)
            {
                //
                // 画面が表示されていない場合は、画面を閉じる
                //
                CloseSelf(false);
            }
            // The flag is cleared last so that a cancel made during the run still affects all the
            // steps above.
            m_bAutobackupCancellationPending = false;
        }
        #endregion

        //-------------------------------------------------------------
        // メソッド定義

        private void cm終了() {
           // This drops the references to the history data and the row lists. Components are
           // disposed last.
           m_HistoryData = null;

           m_strClientAutobackupId = String.Empty;

           if( null != m_BackupHistoryFileList )
           {
               // The list is emptied, then disposed, and the field is set to null so later code
               // sees no list.
               m_BackupHistoryFileList.Clear();

               if( null != m_BackupHistoryFileList )
               {
                   m_BackupHistoryFileList.Dispose();
               }
               m_BackupHistoryFileList = null;
           }

           if( null != m_lstSituation )
           {
               // These lists only drop their references. The progress bars and status labels they
               // held are child controls of the form's panels and are disposed with the form's
               // controls.
               m_lstSituation.Clear();
               m_lstSituation = null;
           }

           if( null != m_lstSituationValue )
           {
               m_lstSituationValue.Clear();
               m_lstSituationValue = null;
           }

           if( null != m_lstStatusLabel )
           {
               m_lstStatusLabel.Clear();
               m_lstStatusLabel = null;
           }

           if( null != m_lstStatusValue )
           {
               m_lstStatusValue.Clear();
               m_lstStatusValue = null;
           }

           if( null != m_lstErrorStatusValue )
           {
               m_lstErrorStatusValue.Clear();
               m_lstErrorStatusValue = null;
           }

           if( null != components )
           {
			   // components holds the status timer, so disposing it also stops and frees the
			   // timer.
			   components.Dispose();
           }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Loads one page of stored detail entries in list mode. It reports progress and supports
        /// cancellation.
        /// </summary>
        private ComponentModel.BackgroundWorker bwAutobackupHistoryDetail;
        private VELRINIXLabel label1;
        private VELRINIXLabel lblBackupStartAt;
        private VELRINIXLabel label3;
        private VELRINIXLabel label4;
        private VELRINIXLabel label5;
        private VELRINIXLabel label6;
        private VELRINIXLabel label7;
        private VELRINIXLabel label8;
        private VELRINIXLabel lblFromFolder;
        private VELRINIXLabel lblToFolder;
        /// <summary>
        /// Single status line. During a run it holds the live progress text, and afterwards the
        /// final status text.
        /// </summary>
        private VELRINIXLabel lblStatus;
        private VELRINIXLabel lblBackupEndAt;
        private VELRINIXLabel lblBackupFileSizeText;
        private VELRINIXLabel lblBackupFileCount;
        /// <summary>
        /// Scrolling panel that holds the row panels DispFileList builds. Its children are disposed
        /// and rebuilt on each page change.
        /// </summary>
        private Panel pnlHistoryDetailList;
        /// <summary>
        /// Runs the backup itself outside list mode. Its three handlers are attached in
        /// InitializeComponent.
        /// </summary>
        private ComponentModel.BackgroundWorker bwAutobackup;
        /// <summary>
        /// Ticks every 1000 ms while a run is active to redraw the progress line. AsyncAutobackup
        /// starts it, and it is stopped when the run completes or the form closes.
        /// </summary>
        private Timer tmrStatus;
        /// <summary>
        /// Image buttons whose normal and hover images the constructor loads after
        /// InitializeComponent.
        /// </summary>
        private VELRINIXImageButton btnBack;
        private VELRINIXImageButton btnListPrev;
        private VELRINIXImageButton btnListNext;
        private Button btnTop;
        private Button btnRestoreState;
        private Button btnRestoreSettings;
        private Button btnBackupState;
        private Button btnBackupSettings;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        /// <summary>
        /// Header row panel that gets new column captions on each DispFileList call.
        /// </summary>
        private Panel pnlRowHeader;
        /// <summary>
        /// Shows the range of entries on the current page, such as "1～100件目を表示（全 150件）".
        /// </summary>
        private VELRINIXLabel lblPage;
        /// <summary>
        /// Container for non-visual components. In InitializeComponent only tmrStatus is added to
        /// it.
        /// </summary>
        private ComponentModel.IContainer components;

        /// <summary>
        /// 自動バックアップの状態画面のコンストラクタ
        /// </summary>
        public VELRINIXBackupState2Form(HistoryData datHistoryData, char cOperationMode)
        {
            // If any step of construction throws, the finally block disposes the partly built form
            // before the exception propagates.
            bool bInitialize = false;
            try
            {
            // InitializeComponent must run first, because the steps below set properties on the
            // buttons it creates.
            InitializeComponent();

            //
            // メンバ変数を初期化する
            //
            m_HistoryData = null;
            m_cOperationMode = '\0';
            m_strClientAutobackupId = string.Empty;
            m_BackupHistoryFileList = null;
            m_nOffset = 0;
            m_lstSituation = null;
            m_lstSituationValue = null;
            m_lstStatusLabel = null;
            m_lstStatusValue = null;
            m_lstErrorStatusValue = null;
            // The file count is -1 until it is known. Page count 0 keeps the processing overlay
            // shown at Shown.
            m_nFileCount = -1;
            m_iCompletedFileCount = 0;
            m_t32StartTime = 0;
            m_nFileSize = 0;
            m_llCompletedFileSize = 0;
            m_nPage = 0;
            m_nPageCount = 0;
            m_bAutobackupCancellationPending = false;

            // 戻るボタン
            this.btnBack.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
            this.btnBack.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");

            //
            // 履歴情報が指定されている場合
            //
            if (null != datHistoryData)
            {
                // The record is kept by reference. A null record leaves m_HistoryData null and the
                // id empty.
                m_HistoryData = datHistoryData;
                if (!string.IsNullOrEmpty(datHistoryData.ClientAutobackupId))
                {
                    m_strClientAutobackupId = m_HistoryData.ClientAutobackupId;
                }
            }

            // The mode is stored after the members are reset. '4' selects list mode, and every
            // other value selects status mode.
            m_cOperationMode = cOperationMode;

            // 前へボタン
            this.btnListPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonListPrev.png");
            this.btnListPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonListPrevOver.png");

            // 次へボタン
            this.btnListNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonListNext.png");
            this.btnListNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonListNextOver.png");
                bInitialize = true;
            }
            finally
            {
                if (!bInitialize)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// 後かたづけ
        /// </summary>
        /// <param name="disposing">リソースは開放の可否</param>
        protected override void Dispose(bool disposing) {
           // Explicit disposal releases the lists and components first. The base dispose runs even
           // if that step throws.
           if( disposing ) {
              try {
                 cm終了();
              } finally {
                 base.Dispose(true);
              }
           } else {
              // Finalizer path: only the base class releases its resources, and the lists and
              // components are left alone.
              base.Dispose(false);
           }
        }

        /// <summary>
        /// 画面部品の初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new ComponentModel.Container();
            ComponentModel.ComponentResourceManager resources = new ComponentModel.ComponentResourceManager(typeof(VELRINIXBackupState2Form));
            this.bwAutobackupHistoryDetail = new ComponentModel.BackgroundWorker();
            this.label1 = new VELRINIXLabel();
            this.lblBackupStartAt = new VELRINIXLabel();
            this.label3 = new VELRINIXLabel();
            this.label4 = new VELRINIXLabel();
            this.label5 = new VELRINIXLabel();
            this.label6 = new VELRINIXLabel();
            this.label7 = new VELRINIXLabel();
            this.label8 = new VELRINIXLabel();
            this.lblFromFolder = new VELRINIXLabel();
            this.lblToFolder = new VELRINIXLabel();
            this.lblStatus = new VELRINIXLabel();
            this.lblBackupEndAt = new VELRINIXLabel();
            this.lblBackupFileSizeText = new VELRINIXLabel();
            this.lblBackupFileCount = new VELRINIXLabel();
            this.pnlHistoryDetailList = new Panel();
            this.btnListPrev = new VELRINIXImageButton();
            this.btnListNext = new VELRINIXImageButton();
            this.bwAutobackup = new ComponentModel.BackgroundWorker();
            this.tmrStatus = new Timer(this.components);
            this.btnBack = new VELRINIXImageButton();
            this.btnTop = new Button();
            this.btnRestoreState = new Button();
            this.btnRestoreSettings = new Button();
            this.btnBackupState = new Button();
            this.btnBackupSettings = new Button();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.pnlRowHeader = new Panel();
            this.lblPage = new VELRINIXLabel();
            ((ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // bwAutobackupHistoryDetail
            // 
            this.bwAutobackupHistoryDetail.WorkerReportsProgress = true;
            this.bwAutobackupHistoryDetail.WorkerSupportsCancellation = true;
            this.bwAutobackupHistoryDetail.DoWork += new ComponentModel.DoWorkEventHandler(this.bwAutobackupHistoryDetail_DoWork);
            this.bwAutobackupHistoryDetail.ProgressChanged += new ComponentModel.ProgressChangedEventHandler(this.bwAutobackupHistoryDetail_ProgressChanged);
            this.bwAutobackupHistoryDetail.RunWorkerCompleted += new ComponentModel.RunWorkerCompletedEventHandler(this.bwAutobackupHistoryDetail_RunWorkerCompleted);
            // 
            // label1
            // 
            this.label1.BackColor = Drawing.Color.Transparent;
            this.label1.BorderStyle = BorderStyle.None;
            this.label1.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label1.Location = new Drawing.Point(20, 54);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new Drawing.Size(93, 12);
            this.label1.TabIndex = 17;
            this.label1.TabStop = false;
            this.label1.Text = "開始日時：";
            // 
            // lblBackupStartAt
            // 
            this.lblBackupStartAt.BackColor = Drawing.Color.Transparent;
            this.lblBackupStartAt.BorderStyle = BorderStyle.None;
            this.lblBackupStartAt.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblBackupStartAt.Location = new Drawing.Point(86, 54);
            this.lblBackupStartAt.Name = "lblBackupStartAt";
            this.lblBackupStartAt.ReadOnly = true;
            this.lblBackupStartAt.Size = new Drawing.Size(183, 12);
            this.lblBackupStartAt.TabIndex = 18;
            this.lblBackupStartAt.TabStop = false;
            // 
            // label3
            // 
            this.label3.BackColor = Drawing.Color.Transparent;
            this.label3.BorderStyle = BorderStyle.None;
            this.label3.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label3.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label3.Location = new Drawing.Point(20, 158);
            this.label3.Name = "label3";
            this.label3.ReadOnly = true;
            this.label3.Size = new Drawing.Size(89, 12);
            this.label3.TabIndex = 19;
            this.label3.TabStop = false;
            this.label3.Text = "ステータス：";
            // 
            // label4
            // 
            this.label4.BackColor = Drawing.Color.Transparent;
            this.label4.BorderStyle = BorderStyle.None;
            this.label4.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label4.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label4.Location = new Drawing.Point(340, 132);
            this.label4.Name = "label4";
            this.label4.ReadOnly = true;
            this.label4.Size = new Drawing.Size(51, 12);
            this.label4.TabIndex = 20;
            this.label4.TabStop = false;
            this.label4.Text = "容量：";
            // 
            // label5
            // 
            this.label5.BackColor = Drawing.Color.Transparent;
            this.label5.BorderStyle = BorderStyle.None;
            this.label5.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label5.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label5.Location = new Drawing.Point(20, 132);
            this.label5.Name = "label5";
            this.label5.ReadOnly = true;
            this.label5.Size = new Drawing.Size(90, 12);
            this.label5.TabIndex = 21;
            this.label5.TabStop = false;
            this.label5.Text = "ファイル数：";
            // 
            // label6
            // 
            this.label6.BackColor = Drawing.Color.Transparent;
            this.label6.BorderStyle = BorderStyle.None;
            this.label6.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label6.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label6.Location = new Drawing.Point(20, 106);
            this.label6.Name = "label6";
            this.label6.ReadOnly = true;
            this.label6.Size = new Drawing.Size(182, 12);
            this.label6.TabIndex = 22;
            this.label6.TabStop = false;
            this.label6.Text = "バックアップ先フォルダ：";
            // 
            // label7
            // 
            this.label7.BackColor = Drawing.Color.Transparent;
            this.label7.BorderStyle = BorderStyle.None;
            this.label7.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label7.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label7.Location = new Drawing.Point(20, 80);
            this.label7.Name = "label7";
            this.label7.ReadOnly = true;
            this.label7.Size = new Drawing.Size(182, 12);
            this.label7.TabIndex = 23;
            this.label7.TabStop = false;
            this.label7.Text = "バックアップ元フォルダ：";
            // 
            // label8
            // 
            this.label8.BackColor = Drawing.Color.Transparent;
            this.label8.BorderStyle = BorderStyle.None;
            this.label8.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label8.ForeColor = Drawing.Color.FromArgb(82, 167, 52);
            this.label8.Location = new Drawing.Point(340, 54);
            this.label8.Name = "label8";
            this.label8.ReadOnly = true;
            this.label8.Size = new Drawing.Size(93, 12);
            this.label8.TabIndex = 24;
            this.label8.TabStop = false;
            this.label8.Text = "終了日時：";
            // 
            // lblFromFolder
            // 
            this.lblFromFolder.BackColor = Drawing.Color.Transparent;
            this.lblFromFolder.BorderStyle = BorderStyle.None;
            this.lblFromFolder.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblFromFolder.Location = new Drawing.Point(150, 80);
            this.lblFromFolder.Name = "lblFromFolder";
            this.lblFromFolder.ReadOnly = true;
            this.lblFromFolder.Size = new Drawing.Size(508, 12);
            this.lblFromFolder.TabIndex = 25;
            this.lblFromFolder.TabStop = false;
            // 
            // lblToFolder
            // 
            this.lblToFolder.BackColor = Drawing.Color.Transparent;
            this.lblToFolder.BorderStyle = BorderStyle.None;
            this.lblToFolder.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblToFolder.Location = new Drawing.Point(150, 106);
            this.lblToFolder.Name = "lblToFolder";
            this.lblToFolder.ReadOnly = true;
            this.lblToFolder.Size = new Drawing.Size(508, 12);
            this.lblToFolder.TabIndex = 26;
            this.lblToFolder.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = Drawing.Color.Transparent;
            this.lblStatus.BorderStyle = BorderStyle.None;
            this.lblStatus.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblStatus.Location = new Drawing.Point(86, 158);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ReadOnly = true;
            this.lblStatus.Size = new Drawing.Size(572, 12);
            this.lblStatus.TabIndex = 27;
            this.lblStatus.TabStop = false;
            this.lblStatus.Text = "\u3000\u3000\u3000\u3000\u3000\r\n\u3000\u3000\u3000\u3000\u3000\r\n\u3000\u3000\u3000\u3000\u3000";
            // 
            // lblBackupEndAt
            // 
            this.lblBackupEndAt.BackColor = Drawing.Color.Transparent;
            this.lblBackupEndAt.BorderStyle = BorderStyle.None;
            this.lblBackupEndAt.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblBackupEndAt.Location = new Drawing.Point(406, 54);
            this.lblBackupEndAt.Name = "lblBackupEndAt";
            this.lblBackupEndAt.ReadOnly = true;
            this.lblBackupEndAt.Size = new Drawing.Size(183, 12);
            this.lblBackupEndAt.TabIndex = 28;
            this.lblBackupEndAt.TabStop = false;
            // 
            // lblBackupFileSizeText
            // 
            this.lblBackupFileSizeText.BackColor = Drawing.Color.Transparent;
            this.lblBackupFileSizeText.BorderStyle = BorderStyle.None;
            this.lblBackupFileSizeText.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblBackupFileSizeText.Location = new Drawing.Point(377, 132);
            this.lblBackupFileSizeText.Name = "lblBackupFileSizeText";
            this.lblBackupFileSizeText.ReadOnly = true;
            this.lblBackupFileSizeText.Size = new Drawing.Size(240, 12);
            this.lblBackupFileSizeText.TabIndex = 29;
            this.lblBackupFileSizeText.TabStop = false;
            this.lblBackupFileSizeText.Text = "\u3000\u3000\u3000\u3000\u3000";
            // 
            // lblBackupFileCount
            // 
            this.lblBackupFileCount.BackColor = Drawing.Color.Transparent;
            this.lblBackupFileCount.BorderStyle = BorderStyle.None;
            this.lblBackupFileCount.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblBackupFileCount.Location = new Drawing.Point(86, 132);
            this.lblBackupFileCount.Name = "lblBackupFileCount";
            this.lblBackupFileCount.ReadOnly = true;
            this.lblBackupFileCount.Size = new Drawing.Size(240, 12);
            this.lblBackupFileCount.TabIndex = 30;
            this.lblBackupFileCount.TabStop = false;
            this.lblBackupFileCount.Text = "\u3000\u3000\u3000\u3000\u3000";
            // 
            // pnlHistoryDetailList
            // 
            this.pnlHistoryDetailList.AutoScroll = true;
            this.pnlHistoryDetailList.Location = new Drawing.Point(20, 203);
            this.pnlHistoryDetailList.Name = "pnlHistoryDetailList";
            this.pnlHistoryDetailList.Size = new Drawing.Size(638, 158);
            this.pnlHistoryDetailList.TabIndex = 31;
            // 
            // btnListPrev
            // 
            this.btnListPrev.BackColor = Drawing.Color.Transparent;
            this.btnListPrev.FlatAppearance.BorderSize = 0;
            this.btnListPrev.FlatStyle = FlatStyle.Flat;
            this.btnListPrev.Image = ((Drawing.Image)(resources.GetObject("btnListPrev.Image")));
            this.btnListPrev.ImageHover = null;
            this.btnListPrev.ImageNormal = null;
            this.btnListPrev.Location = new Drawing.Point(536, 367);
            this.btnListPrev.Name = "btnListPrev";
            this.btnListPrev.Size = new Drawing.Size(58, 28);
            this.btnListPrev.TabIndex = 37;
            this.btnListPrev.UseVisualStyleBackColor = false;
            this.btnListPrev.Click += new EventHandler(this.btnListPrev_Click);
            // 
            // btnListNext
            // 
            this.btnListNext.BackColor = Drawing.Color.Transparent;
            this.btnListNext.FlatAppearance.BorderSize = 0;
            this.btnListNext.FlatStyle = FlatStyle.Flat;
            this.btnListNext.Image = ((Drawing.Image)(resources.GetObject("btnListNext.Image")));
            this.btnListNext.ImageHover = null;
            this.btnListNext.ImageNormal = null;
            this.btnListNext.Location = new Drawing.Point(600, 367);
            this.btnListNext.Name = "btnListNext";
            this.btnListNext.Size = new Drawing.Size(58, 28);
            this.btnListNext.TabIndex = 38;
            this.btnListNext.UseVisualStyleBackColor = false;
            this.btnListNext.Click += new EventHandler(this.btnListNext_Click);
            // 
            // bwAutobackup
            // 
            this.bwAutobackup.WorkerReportsProgress = true;
            this.bwAutobackup.WorkerSupportsCancellation = true;
            this.bwAutobackup.DoWork += new ComponentModel.DoWorkEventHandler(this.bwAutobackup_DoWork);
            this.bwAutobackup.ProgressChanged += new ComponentModel.ProgressChangedEventHandler(this.bwAutobackup_ProgressChanged);
            this.bwAutobackup.RunWorkerCompleted += new ComponentModel.RunWorkerCompletedEventHandler(this.bwAutobackup_RunWorkerCompleted);
            // 
            // tmrStatus
            // 
            this.tmrStatus.Interval = 1000;
            this.tmrStatus.Tick += new EventHandler(this.tmrStatus_Tick);
            // 
            // btnBack
            // 
            this.btnBack.AutoSize = true;
            this.btnBack.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnBack.BackColor = Drawing.Color.Transparent;
            this.btnBack.FlatAppearance.BorderSize = 0;
            this.btnBack.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnBack.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnBack.FlatStyle = FlatStyle.Flat;
            this.btnBack.Image = ((Drawing.Image)(resources.GetObject("btnBack.Image")));
            this.btnBack.ImageHover = null;
            this.btnBack.ImageNormal = null;
            this.btnBack.Location = new Drawing.Point(20, 368);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Drawing.Size(138, 43);
            this.btnBack.TabIndex = 36;
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnTop
            // 
            this.btnTop.BackColor = Drawing.Color.Transparent;
            this.btnTop.BackgroundImage = ((Drawing.Image)(resources.GetObject("btnTop.BackgroundImage")));
            this.btnTop.BackgroundImageLayout = ImageLayout.None;
            this.btnTop.Cursor = Cursors.Hand;
            this.btnTop.FlatAppearance.BorderSize = 0;
            this.btnTop.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnTop.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnTop.FlatStyle = FlatStyle.Flat;
            this.btnTop.ForeColor = Drawing.Color.White;
            this.btnTop.Location = new Drawing.Point(0, 0);
            this.btnTop.Margin = new Padding(0);
            this.btnTop.Name = "btnTop";
            this.btnTop.Size = new Drawing.Size(38, 39);
            this.btnTop.TabIndex = 43;
            this.btnTop.TabStop = false;
            this.btnTop.UseVisualStyleBackColor = false;
            this.btnTop.Click += new EventHandler(this.btnTop_Click);
            // 
            // btnRestoreState
            // 
            this.btnRestoreState.BackColor = Drawing.Color.Transparent;
            this.btnRestoreState.BackgroundImage = ((Drawing.Image)(resources.GetObject("btnRestoreState.BackgroundImage")));
            this.btnRestoreState.BackgroundImageLayout = ImageLayout.None;
            this.btnRestoreState.Cursor = Cursors.Hand;
            this.btnRestoreState.FlatAppearance.BorderSize = 0;
            this.btnRestoreState.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnRestoreState.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnRestoreState.FlatStyle = FlatStyle.Flat;
            this.btnRestoreState.Font = new Drawing.Font("MS UI Gothic", 14F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRestoreState.ForeColor = Drawing.Color.White;
            this.btnRestoreState.Location = new Drawing.Point(518, 0);
            this.btnRestoreState.Margin = new Padding(0);
            this.btnRestoreState.Name = "btnRestoreState";
            this.btnRestoreState.Size = new Drawing.Size(160, 39);
            this.btnRestoreState.TabIndex = 42;
            this.btnRestoreState.TabStop = false;
            this.btnRestoreState.Text = "復元状況";
            this.btnRestoreState.UseVisualStyleBackColor = false;
            this.btnRestoreState.Click += new EventHandler(this.btnRestoreState_Click);
            // 
            // btnRestoreSettings
            // 
            this.btnRestoreSettings.BackColor = Drawing.Color.Transparent;
            this.btnRestoreSettings.BackgroundImage = ((Drawing.Image)(resources.GetObject("btnRestoreSettings.BackgroundImage")));
            this.btnRestoreSettings.BackgroundImageLayout = ImageLayout.None;
            this.btnRestoreSettings.Cursor = Cursors.Hand;
            this.btnRestoreSettings.FlatAppearance.BorderSize = 0;
            this.btnRestoreSettings.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnRestoreSettings.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnRestoreSettings.FlatStyle = FlatStyle.Flat;
            this.btnRestoreSettings.Font = new Drawing.Font("MS UI Gothic", 14F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnRestoreSettings.ForeColor = Drawing.Color.White;
            this.btnRestoreSettings.Location = new Drawing.Point(358, 0);
            this.btnRestoreSettings.Margin = new Padding(0);
            this.btnRestoreSettings.Name = "btnRestoreSettings";
            this.btnRestoreSettings.Size = new Drawing.Size(160, 39);
            this.btnRestoreSettings.TabIndex = 41;
            this.btnRestoreSettings.TabStop = false;
            this.btnRestoreSettings.Text = "復元設定";
            this.btnRestoreSettings.UseVisualStyleBackColor = false;
            this.btnRestoreSettings.Click += new EventHandler(this.btnRestoreSettings_Click);
            // 
            // btnBackupState
            // 
            this.btnBackupState.BackColor = Drawing.Color.Transparent;
            this.btnBackupState.BackgroundImage = ((Drawing.Image)(resources.GetObject("btnBackupState.BackgroundImage")));
            this.btnBackupState.BackgroundImageLayout = ImageLayout.None;
            this.btnBackupState.Cursor = Cursors.Default;
            this.btnBackupState.FlatAppearance.BorderSize = 0;
            this.btnBackupState.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnBackupState.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnBackupState.FlatStyle = FlatStyle.Flat;
            this.btnBackupState.Font = new Drawing.Font("MS UI Gothic", 14F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnBackupState.ForeColor = Drawing.Color.White;
            this.btnBackupState.Location = new Drawing.Point(198, 0);
            this.btnBackupState.Margin = new Padding(0);
            this.btnBackupState.Name = "btnBackupState";
            this.btnBackupState.Size = new Drawing.Size(160, 39);
            this.btnBackupState.TabIndex = 40;
            this.btnBackupState.TabStop = false;
            this.btnBackupState.Text = "バックアップ状況";
            this.btnBackupState.UseVisualStyleBackColor = false;
            this.btnBackupState.Click += new EventHandler(this.btnBackupState_Click);
            // 
            // btnBackupSettings
            // 
            this.btnBackupSettings.BackColor = Drawing.Color.Transparent;
            this.btnBackupSettings.BackgroundImage = ((Drawing.Image)(resources.GetObject("btnBackupSettings.BackgroundImage")));
            this.btnBackupSettings.BackgroundImageLayout = ImageLayout.None;
            this.btnBackupSettings.Cursor = Cursors.Hand;
            this.btnBackupSettings.FlatAppearance.BorderSize = 0;
            this.btnBackupSettings.FlatAppearance.MouseDownBackColor = Drawing.Color.Transparent;
            this.btnBackupSettings.FlatAppearance.MouseOverBackColor = Drawing.Color.Transparent;
            this.btnBackupSettings.FlatStyle = FlatStyle.Flat;
            this.btnBackupSettings.Font = new Drawing.Font("MS UI Gothic", 14F, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.btnBackupSettings.ForeColor = Drawing.Color.White;
            this.btnBackupSettings.Location = new Drawing.Point(38, 0);
            this.btnBackupSettings.Margin = new Padding(0);
            this.btnBackupSettings.Name = "btnBackupSettings";
            this.btnBackupSettings.Size = new Drawing.Size(160, 39);
            this.btnBackupSettings.TabIndex = 39;
            this.btnBackupSettings.TabStop = false;
            this.btnBackupSettings.Text = "バックアップ設定";
            this.btnBackupSettings.UseVisualStyleBackColor = false;
            this.btnBackupSettings.Click += new EventHandler(this.btnBackupSettings_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Drawing.Point(9, 70);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Drawing.Size(660, 2);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 44;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new Drawing.Point(9, 96);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Drawing.Size(660, 2);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 45;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new Drawing.Point(9, 122);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Drawing.Size(660, 2);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 46;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new Drawing.Point(9, 148);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Drawing.Size(660, 2);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 47;
            this.pictureBox4.TabStop = false;
            // 
            // pnlRowHeader
            // 
            this.pnlRowHeader.BackColor = Drawing.Color.FromArgb(242, 242, 242);
            this.pnlRowHeader.Location = new Drawing.Point(20, 184);
            this.pnlRowHeader.Name = "pnlRowHeader";
            this.pnlRowHeader.Size = new Drawing.Size(617, 20);
            this.pnlRowHeader.TabIndex = 0;
            // 
            // lblPage
            // 
            this.lblPage.BackColor = Drawing.Color.Transparent;
            this.lblPage.BorderStyle = BorderStyle.None;
            this.lblPage.Font = new Drawing.Font("MS UI Gothic", 12F, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.lblPage.Location = new Drawing.Point(198, 377);
            this.lblPage.Name = "lblPage";
            this.lblPage.ReadOnly = true;
            this.lblPage.Size = new Drawing.Size(332, 12);
            this.lblPage.TabIndex = 31;
            this.lblPage.TabStop = false;
            this.lblPage.Text = "\u3000\u3000\u3000\u3000\u3000";
            this.lblPage.TextAlign = HorizontalAlignment.Right;
            // 
            // VELRINIXBackupState2Form
            // 
            this.ClientSize = new Drawing.Size(678, 420);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.pnlRowHeader);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnTop);
            this.Controls.Add(this.btnRestoreState);
            this.Controls.Add(this.btnRestoreSettings);
            this.Controls.Add(this.btnBackupState);
            this.Controls.Add(this.btnBackupSettings);
            this.Controls.Add(this.btnListPrev);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnListNext);
            this.Controls.Add(this.pnlHistoryDetailList);
            this.Controls.Add(this.lblBackupFileCount);
            this.Controls.Add(this.lblBackupFileSizeText);
            this.Controls.Add(this.lblBackupEndAt);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblToFolder);
            this.Controls.Add(this.lblFromFolder);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblBackupStartAt);
            this.Controls.Add(this.label1);
            this.Icon = ((Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXBackupState2Form";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 自動バックアップツール";
            this.FormClosing += new FormClosingEventHandler(this.VELRINIXBackupState2Form_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.VELRINIXBackupState2Form_FormClosed);
            this.Load += new EventHandler(this.VELRINIXBackupState2Form_Load);
            this.Shown += new EventHandler(this.VELRINIXBackupState2Form_Shown);
            ((ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }   // public partial class VELRINIXBackupState2Form
}
