/*
 * Runs and shows a restore of backed-up files into a local folder for one history record, page by
 * page, 100 files per page. The constructor takes the history record, its file list and a mode
 * character: mode '4' means the restore has finished, and any other value means it is still to run
 * or running. Disp reads the total file count and works out the pages. In finished mode it loads
 * the current page from storage with bwRestoreHistoryDetail; while running, it draws the page from
 * the full list already held. Exec starts bwRestore, which walks the whole list on a worker
 * thread, downloads each file in 2 MB pieces into a temporary file, renames it into place and
 * saves the statuses after every file, reporting through ReportProgress into per-file value lists
 * that the UI thread copies to the visible rows. When the run ends, the history is saved, the mode
 * becomes '4' and RestoreCompleted is raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;

using Bratadex.Api;
using Bratadex.Utils;

using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Object = System.Object;
using Path = Bratadex.Api.Path;

namespace VELRINIX
{
	/// <summary>
	/// 復元２画面
	/// </summary>
	public class VELRINIXRestoreState2Form : VELRINIXForm
	{
		//=== メンバ変数値の意味について
		// m_datHistoryData：保持中の履歴データ
		// m_cOperationMode：動作モード
		// m_strClientRestoreId：保持中の履歴データのユニークIDを保持
		// m_datRestoreHistoryFileList：保持中の履歴詳細データ
		// m_nOffset：表示ブロックの復元ファイルリスト（m_datRestoreHistoryFileList）のオフセット位置  0, 100, 200, 300, ...
		// m_lstSituation：復元状況進捗バー
		// m_lstSituationValue：復元状況進捗バーの進捗位置
		// m_lstStatusLabel：ステータスラベル
		// m_lstStatusValue：ステータス
		// m_nFileCount：復元ファイル総数
		// m_nCompletedFileCount：実行済ファイル済総数
		// m_t32StartTime：処理開始時刻（time(NULL);の戻り値）
		// m_nFileSize：合計ファイルサイズ（バイト）
		// m_nCompletedFileSize：復元済ファイルサイズ（バイト）
		// m_nPage：現在のページ
		// m_nPageCount：総ページ数

		private HistoryData m_datHistoryData;
		/// <summary>
		/// Only '4' is tested anywhere in this class. It marks a finished restore, after which
		/// close and navigation really close the form and pages are read from storage. Cancel can
		/// store any other value passed to it.
		/// </summary>
		private char m_cOperationMode;
		/// <summary>
		/// Copied from the history record in the constructor and only read back by
		/// GetClientRestoreId. Loading and saving use m_datHistoryData.ClientRestoreId directly.
		/// </summary>
		private string m_strClientRestoreId;
		/// <summary>
		/// Owned by the form and disposed on reload and in Dispose. In finished mode it holds only
		/// the current page, at most 100 rows read at m_nOffset. Otherwise it is the full list
		/// given to the constructor, which bwRestore walks from start to end.
		/// </summary>
		private RestoreHistoryFileList m_datRestoreHistoryFileList;
		/// <summary>
		/// Index of the first file on the shown page. It only moves by 100 or is reset to 0, so it
		/// stays a multiple of MAX_HISTORY_PLINE, which the row arithmetic in
		/// bwRestore_ProgressChanged relies on.
		/// </summary>
		private int m_nOffset;
		/// <summary>
		/// Bars of the rows now on screen, indexed by row within the page (0 to 99). DispFileList
		/// rebuilds them on each draw, and only in running mode.
		/// </summary>
		private List<ProgressBar> m_lstSituation;
		/// <summary>
		/// Progress percent for every file in the full list, indexed like BackupFileDataList. It
		/// survives page changes, so a redrawn page shows its bars where they were left.
		/// </summary>
		private List<int> m_lstSituationValue;
		/// <summary>
		/// Status labels of the rows now on screen, indexed by row within the page, in both modes.
		/// </summary>
		private List<VELRINIXStatusLabel> m_lstStatusLabel;
		/// <summary>
		/// Display status for each file. During a restore it covers the full list; after a page
		/// load in finished mode it covers only that page's rows.
		/// </summary>
		private List<int> m_lstStatusValue;
		/// <summary>
		/// These totals and counters are written by bwRestore on its worker thread and read by
		/// tmrStatus_Tick once a second to build the status line.
		/// </summary>
		private int m_nFileCount;
		private int m_nCompletedFileCount;
		/// <summary>
		/// Seconds value from Time.GetTime32, taken when RestoreFiles starts. Elapsed time is the
		/// current GetTime32 minus this value.
		/// </summary>
		private int m_t32StartTime;
		private long m_nFileSize;
		/// <summary>
		/// Sum of bytes written to temporary files so far, grown by each downloaded piece. With
		/// m_nFileSize it gives the speed used for the remaining-time estimate.
		/// </summary>
		private long m_nCompletedFileSize;
		/// <summary>
		/// 1-based number of the shown page, moved by the Prev and Next buttons.
		/// </summary>
		private int m_nPage;
		/// <summary>
		/// Pages needed for m_datHistoryData.FileCount at 100 per page, set in Disp. It is zero
		/// when there are no files, which keeps the processing screen up.
		/// </summary>
		private int m_nPageCount;

		// 1ページの表示件数
		private const int MAX_HISTORY_PLINE = 100;
		// 行の高さ
		private const int RESTORE_HISTORY_COUNT_HEIGHT = 30;
		// 1回のダウンロードサイズ（2MB）
		private const long BACKUP_FILE_READ_DATA_MAX = 2097152L;
		// データファイルの文字コード
		private const DatEncoding DEFAULT_TEXT_ENCODING = DatEncoding.UTF8;

		// エラーコード
		private const int BASE_E_SUCCESS = 0;
		/// <summary>
		/// Error codes returned by the steps of this form. Nonzero codes travel from the workers to
		/// RunWorkerCompleted as the exception message and are shown with
		/// VELRINIXCommon.DisplayError.
		/// </summary>
		private const int BASE_E_OUTOFMEMORY = 1002;
		private const int USER_E_OPEN_RESTORE_TMPFILE = 1101;
		private const int USER_E_WRITE_RESTORE_TMPFILE = 1103;
		private const int USER_E_DELETE_TARGETFILE = 1104;
		private const int USER_E_CREATE_TARGETFILE = 1105;
		private const int USER_E_CREATE_RESTORE_TMPFILE = 1106;
		private const int USER_E_CREATE_FOLDER = 1203;
		private const int USER_E_SESSION = 1802;
		private const int USER_E_UNEXPECTED = 9999;

		// 進捗通知の種別
		private const int READ_HISTORY_DATA_BEFORE = -1;
		/// <summary>
		/// Tags placed first in each ReportProgress argument array. READ_HISTORY_DATA_BEFORE and
		/// SET_HISTORY_RESTORE_START_AT both use -1, which works because each worker has its own
		/// ProgressChanged handler.
		/// </summary>
		private const int SET_HISTORY_RESTORE_START_AT = -1;
		private const int SET_HISTORY_RESTORE_END_AT = -2;
		private const int SET_HISTORY_FROMFOLDER = -3;
		private const int SET_HISTORY_TOFOLDER = -4;
		private const int UPDATE_HISTORY_LIST = -8;
		private const int UPDATE_HISTORY_STATUS = -9;
		private const int UPDATE_HISTORY_SITUATION = -10;

		// ステータスラベルの表示状態
		private const int DISPLAY_STATUS_RESTORING = 3;
		/// <summary>
		/// Values passed to VELRINIXStatusLabel.SetStatus and kept in m_lstStatusValue.
		/// </summary>
		private const int DISPLAY_STATUS_SUCCESS = 4;
		private const int DISPLAY_STATUS_FAILED = 5;
		private const int DISPLAY_STATUS_WAIT = 6;
		private const int DISPLAY_STATUS_TARGET_OUT = 7;
		private const int DISPLAY_STATUS_NONE = 9;

		// 復元ファイルのステータス
		private const char RESTORE_HISTORY_FILESTATUS_SUCCESS = '1';
		/// <summary>
		/// Character statuses written to BackupFileData.Status and saved with the file list.
		/// DispFileList turns them back into display statuses in finished mode.
		/// </summary>
		private const char RESTORE_HISTORY_FILESTATUS_RESTORING = '2';
		private const char RESTORE_HISTORY_FILESTATUS_TARGET_OUT = '3';

		/// <summary>
		/// 復元終了通知イベント
		/// </summary>
		public event EventHandler RestoreCompleted = null;

		/// <summary>
		/// 復元終了イベント発行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void raise_RestoreCompleted(object sender, EventArgs e) {
			// The handler is copied to a local first, so a subscriber removed between the null
			// check and the call cannot cause a null call.
			EventHandler handler = RestoreCompleted;
			if (handler != null) {
				handler(sender, e);
			}
		}

		#region イベント処理

		/// <summary>
		/// 表示時イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void VELRINIXRestoreState2Form_Shown(object sender, EventArgs e) {
			// With no pages, DispFileList never hides the processing screen, so it is shown here
			// once the form appears.
			if (1 > m_nPageCount) {
				DispProcessingScreen("処理中", true);
			}
		}

		/// <summary>
		/// 閉じるボタン・ｘボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void VELRINIXRestoreState2Form_FormClosing(object sender, FormClosingEventArgs e) {
			// 復元終了前は閉じずに非表示にする
			if ('4' != m_cOperationMode) {
				HideSelf(true, FormId.NONE);
				// Cancelling the close keeps the form and its workers alive, so a running restore
				// goes on while hidden. bwRestore_RunWorkerCompleted closes a hidden form when the
				// run ends.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 復元画面の閉じるボタン・xボタンが押された場合、処理を終了させる。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void VELRINIXRestoreState2Form_FormClosed(object sender, FormClosedEventArgs e) {
			// The timer is stopped and both workers are asked to cancel. The workers check
			// CancellationPending between steps and between pieces.
			if (null != tmrStatus && tmrStatus.Enabled) {
				tmrStatus.Enabled = false;
			}
			if (null != bwRestoreHistoryDetail && bwRestoreHistoryDetail.IsBusy) {
				bwRestoreHistoryDetail.CancelAsync();
			}
			if (null != bwRestore && bwRestore.IsBusy) {
				bwRestore.CancelAsync();
			}
		}

		/// <summary>
		/// トップボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void btnTop_Click(object sender, EventArgs e)
		{
			// Before the restore finishes, the form is only hidden so bwRestore keeps running;
			// once the mode is '4' it is closed. The other navigation buttons follow the same
			// rule, each with its own target form.
			if ('4' != m_cOperationMode)
			{
				HideSelf(true, FormId.Widget);
			} else {
				CloseSelf(true, FormId.Widget);
			}
		}

		/// <summary>
		/// バックアップ設定ボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void btnBackupSettings_Click(object sender, EventArgs e)
		{
			if ('4' != m_cOperationMode)
			{
				HideSelf(true, FormId.BackupSetting);
			} else {
				CloseSelf(true, FormId.BackupSetting);
			}
		}

		/// <summary>
		/// バックアップ状況ボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void btnBackupState_Click(object sender, EventArgs e)
		{
			if ('4' != m_cOperationMode)
			{
				HideSelf(true, FormId.BackupState);
			} else {
				CloseSelf(true, FormId.BackupState);
			}
		}

		/// <summary>
		/// 復元設定ボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void btnRestoreSettings_Click(object sender, EventArgs e)
		{
			if ('4' != m_cOperationMode)
			{
				HideSelf(true, FormId.RestoreSetting);
			} else {
				CloseSelf(true, FormId.RestoreSetting);
			}
		}

		/// <summary>
		/// 戻るボタン押下イベント
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void btnBack_Click(object sender, EventArgs e) {
			// Back passes false and no target form, unlike the navigation buttons, which pass true
			// and a form ID.
			if ('4' != m_cOperationMode) {
				HideSelf(false, FormId.NONE);
			} else {
				CloseSelf(false);
			}
		}

		/// <summary>
		/// 復元履歴詳細読込時DoWorkイベントハンドラ
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void bwRestoreHistoryDetail_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread and loads one page of the history detail into a new list.
			// It only runs in finished mode, started by Disp or the paging buttons through
			// AsyncLoadRestoreHistoryDetail.
			int ret;
			RestoreHistoryFileList datRestoreHistoryFileList;
			int nIndex;

			// this refers to backgroundworker
			BackgroundWorker worker = sender as BackgroundWorker;
			// The history is shown through ReportProgress so the labels are set on the UI thread
			// before the page loads.
			worker.ReportProgress(0, new Object[] { READ_HISTORY_DATA_BEFORE });

			// 処理中止
			if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
			{
				// A cancelled load sets e.Cancel, so the completed handler neither shows an error
				// nor draws the list.
				e.Cancel = true;
			} else {
				// nullを代入してからでないと、メモリリークになってしまう
				if (null != m_datRestoreHistoryFileList)
				{
					m_datRestoreHistoryFileList.Dispose();
					m_datRestoreHistoryFileList = null;
				}
				// 復元履歴ファイルリストを作成
				datRestoreHistoryFileList = RestoreHistoryFileList.Create();
				// The field takes the new list before it is filled, so on a load error the partly
				// filled list is still owned by the form and is released by the next load or by
				// Dispose. The load reads up to 100 rows from m_nOffset; on page 3 that is rows
				// 200 to 299.
				m_datRestoreHistoryFileList = datRestoreHistoryFileList;
				if (null == datRestoreHistoryFileList)
				{
					// A null from Create is treated as out of memory and logged, then thrown below
					// as a code like any load error.
					ret = BASE_E_OUTOFMEMORY;
					BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
										"VELRINIX::VELRINIXRestoreState2Form::bwRestoreHistoryDetail_DoWork",
										222,
										BaseError.GetErrorMessage(BASE_E_OUTOFMEMORY));
				} else {
					// 復元の履歴ファイルリストを取得
					ret = Bratadex.Velrinix.Utils.Dat.LoadRestoreHistoryFileList(
						DEFAULT_TEXT_ENCODING,
						VELRINIXGlobal.LoginData.AccountId,
						m_datHistoryData.ClientRestoreId,
						m_nOffset,
						MAX_HISTORY_PLINE,
						datRestoreHistoryFileList);
				}
				if (0 != ret) {
					// The code is thrown as the exception message so RunWorkerCompleted can parse
					// it back into a number.
					throw new Exception(Convert.ToString(ret));
				}

				// ステータスラベルリスト・ステータスリストをクリア・生成する
				if (null != m_lstStatusLabel)
				{
					// Clearing only drops the references. The old labels are still children of the
					// row panels, which DispFileList disposes along with the list panel's
					// controls.
					m_lstStatusLabel.Clear();
				} else {
					m_lstStatusLabel = new List<VELRINIXStatusLabel>();
				}
				if (null != m_lstStatusValue)
				{
					m_lstStatusValue.Clear();
				} else {
					m_lstStatusValue = new List<int>();
				}

				// Each loaded row starts as DISPLAY_STATUS_NONE, so there is one value per row on
				// this page.
				for (nIndex = 0; nIndex < m_datRestoreHistoryFileList.BackupFileDataList.Count; nIndex++) {
					m_lstStatusValue.Add(DISPLAY_STATUS_NONE);
				}
			}
		}

		/// <summary>
		/// 復元履歴詳細読込時進捗変更イベントハンドラ
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void bwRestoreHistoryDetail_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// Runs on the UI thread. The only tag this handler acts on is
			// READ_HISTORY_DATA_BEFORE.
			int nDataIndex;

			nDataIndex = (int)((Object[])(e.UserState))[0];
			switch (nDataIndex)
			{
			case READ_HISTORY_DATA_BEFORE:
				// 履歴データ読込前
				int ret = DispHistoryData(m_datHistoryData);
				if (0 != ret)
				{
					VELRINIXCommon.DisplayError(ret);
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 復元履歴詳細読込終了時イベントハンドラ
		/// </summary>
		/// <param name="sender">発生元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void bwRestoreHistoryDetail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			string Message;
			int nError = 0;

			// Worker errors arrive as exceptions whose message is the code, so a message of 1002
			// becomes 1002. Any other message is logged and shown as USER_E_UNEXPECTED. The form
			// is closed only if it is visible. Without an error or a cancellation, the loaded page
			// is drawn.
			if (null != e.Error)
			{
				Message = e.Error.Message;
				if (!int.TryParse(Message, out nError))
				{
					BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
										"VELRINIX::VELRINIXRestoreState2Form::bwRestoreHistoryDetail_RunWorkerCompleted",
										300,
										Message);
					nError = USER_E_UNEXPECTED;
				}
				VELRINIXCommon.DisplayError(nError);
				if (Visible)
				{
					CloseSelf(false);
				}
			} else if (!e.Cancelled) {
				// ファイルリストを表示
				DispFileList();
			}
		}

		/// <summary>
		/// 復元開始時DoWorkイベント
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void bwRestore_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread after AsyncRestore. It sets up the totals and the per-file
			// value lists, hands the steps to RestoreFiles, and turns a nonzero code from it into
			// an exception.
			int ret;
			int nIndex;
			BackgroundWorker worker;
			int nDataIndex;

			worker = sender as BackgroundWorker;
			nDataIndex = 0;

			// The totals are taken from the full list before the run starts. The timer reads them
			// every second.
			m_nFileCount = m_datRestoreHistoryFileList.BackupFileDataList.Count;
			// Total bytes of the list. The remaining-time estimate divides this by the measured
			// speed.
			m_nFileSize = m_datRestoreHistoryFileList.FileSize;

			// 復元状況進捗バーリスト・進捗値リストを生成する
			m_lstSituation = new List<ProgressBar>();
			// The new bar list made just above is filled by DispFileList with one bar per visible
			// row once UPDATE_HISTORY_LIST makes it draw. This value list starts every file at 0
			// percent.
			m_lstSituationValue = new List<int>();
			// There is one progress value and one status per file in the whole list, indexed the
			// same way as BackupFileDataList.
			for (nIndex = 0; nIndex < m_datRestoreHistoryFileList.BackupFileDataList.Count; nIndex++)
			{
				m_lstSituationValue.Add(0);
			}

			// ステータスラベルリスト・ステータスリストを生成する
			m_lstStatusLabel = new List<VELRINIXStatusLabel>();
			m_lstStatusValue = new List<int>();
			for (nIndex = 0; nIndex < m_datRestoreHistoryFileList.BackupFileDataList.Count; nIndex++)
			{
				// Every file starts as waiting. RestoreFiles moves each one on to restoring,
				// success, target-out or failed.
				m_lstStatusValue.Add(DISPLAY_STATUS_WAIT);
			}

			// nDataIndex is passed by reference, so on failure it still names the file being
			// worked on. That row is marked failed before the error code is thrown.
			ret = RestoreFiles(worker, e, ref nDataIndex);
			if (0 != ret)
			{
				// エラー処理
				worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_STATUS,
								nDataIndex,
								DISPLAY_STATUS_FAILED });

				// The error code travels to RunWorkerCompleted as the exception message. There it
				// is read back with int.TryParse, and any non-numeric message becomes
				// USER_E_UNEXPECTED.
				throw new Exception(Convert.ToString(ret));
			}
		}

		/// <summary>
		/// 復元処理本体
		/// </summary>
		/// <param name="worker">非同期処理</param>
		/// <param name="e">イベントの引数</param>
		/// <param name="nDataIndex">処理中のファイル番号</param>
		/// <returns>0：正常（中止を含む）、0以外：エラーコード</returns>
		private int RestoreFiles(BackgroundWorker worker, DoWorkEventArgs e, ref int nDataIndex)
		{
			// Runs the restore steps in order: session, start time, source details, folder labels,
			// a first save of the list, then each file. It returns 0 on success and on
			// cancellation, which is marked only through e.Cancel. Any other value is the error
			// code of the failing step, and nDataIndex then names the file that was in progress.
			int ret;
			int nIndex;
			BackupFileData datBackupFileData;
			string[] lstChild;
			string strTargetPath;
			int count;
			BinaryData bin = null;
			System.IO.FileStream fs = null;
			string strNowDateFile = null;
			string strNowDate = null;
			Exception exWrite = null;
			Exception exOpen = null;

			// The finally block disposes a BinaryData left behind by a return in the middle of a
			// piece. After a normal piece, bin is already null.
			try
			{
				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					// Returning 0 with e.Cancel set makes bwRestore_RunWorkerCompleted see a
					// cancelled run and record status '2' with error status '1'. The same check is
					// repeated between every step and every piece.
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}

				// セッション維持タスクに接続
				ret = SessionKeeper.Recover();
				// Any nonzero code is passed up unchanged. If it is USER_E_SESSION,
				// bwRestore_RunWorkerCompleted resets the user state instead of showing an error.
				if (0 != ret)
				{
					return ret;
				}

				// 処理開始日時を取得
				strNowDate = "";
				Bratadex.Velrinix.Utils.Common.GetNowDate(ref strNowDate);
				// The 32-bit start time is what the status timer subtracts from the current time
				// to get elapsed seconds.
				m_t32StartTime = Time.GetTime32();

				// 開始日時文字列を作成
				strNowDateFile = "";
				// The start date string is converted for display and sent to the UI thread with
				// SET_HISTORY_RESTORE_START_AT. The end label is then blanked until the run
				// finishes and the completed handler fills it.
				ret = Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(strNowDate, ref strNowDateFile);
				if (0 != ret)
				{
					return ret;
				}

				worker.ReportProgress(0, new Object[] { SET_HISTORY_RESTORE_START_AT,
										strNowDateFile });

				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}
				// 終了日時をクリア
				worker.ReportProgress(0, new Object[] { SET_HISTORY_RESTORE_END_AT,
										"" });

				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}
				// 復元元の情報を取得
				FileData fileData = FileData.Create();
				// The FileData receives details of the source entry named by
				// m_datHistoryData.FromFileId. Its FilePath becomes the source folder label.
				if (null == fileData)
				{
					ret = BASE_E_OUTOFMEMORY;
					BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
										"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
										404,
										BaseError.GetErrorMessage(BASE_E_OUTOFMEMORY));
					return ret;
				}
				ret = Api.GetFileDetail(
							VELRINIXGlobal.ConnectSettings,
							VELRINIXGlobal.ClientData,
							VELRINIXGlobal.LoginSessionId,
							m_datHistoryData.FromFileId,
							fileData);
				if (0 != ret)
				{
					return ret;
				}

				worker.ReportProgress(0, new Object[] { SET_HISTORY_FROMFOLDER,
									fileData.FilePath });

				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}

				// The target folder label is set from the history record itself, without a server
				// call.
				worker.ReportProgress(0, new Object[] { SET_HISTORY_TOFOLDER,
									m_datHistoryData.ToFolder });

				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}

				// 復元ステータスを更新
				ret = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryFileList(
							DEFAULT_TEXT_ENCODING,
							VELRINIXGlobal.LoginData.AccountId,
							m_datHistoryData.ClientRestoreId,
							m_datRestoreHistoryFileList);
				// The list is saved once before any file is touched and again after each file
				// below, so the stored statuses follow the run.
				if (0 != ret)
				{
					return ret;
				}

				// 処理中止
				if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
				{
					e.Cancel = true;
					return BASE_E_SUCCESS;
				}
				// ファイルリストを表示
				worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_LIST });

				// 復元ファイルリストの件数分繰り返す。
				for (nIndex = 0; nIndex < m_datRestoreHistoryFileList.BackupFileDataList.Count; nIndex++)
				{
					// 処理中止
					if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
					{
						e.Cancel = true;
						return BASE_E_SUCCESS;
					}

					// nIndex walks the whole list. nDataIndex, used in the progress messages,
					// moves in step with it, so both name the same file.
					datBackupFileData = m_datRestoreHistoryFileList.BackupFileDataList[nIndex];

					// 復元対象外ファイルか？
					if (m_datHistoryData.NotExistDownloadFlag == false && true != datBackupFileData.Target)
					{
						// A skipped file is marked '3' and shown as out of scope, but it still
						// gets its bar set to 100, is saved and is counted as completed further
						// down. When NotExistDownloadFlag is true, no file is skipped and every
						// one is restored.
						datBackupFileData.Status = RESTORE_HISTORY_FILESTATUS_TARGET_OUT;
						worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_STATUS,
												nDataIndex,
												DISPLAY_STATUS_TARGET_OUT });
					} else {
						// 復元対象ファイルの場合
						datBackupFileData.Status = RESTORE_HISTORY_FILESTATUS_RESTORING;
						// Target is forced to true so the saved list shows each restored file as a
						// target in finished mode.
						datBackupFileData.Target = true;

						// The target path is built from ToFolder by appending each ':' level with
						// a backslash. For example, FileRelativePath docs:a.txt under C:\R gives
						// C:\R\docs\a.txt, and C:\R\docs is created if missing.
						strTargetPath = m_datHistoryData.ToFolder;
						// FileRelativePath uses ':' between path levels. Each level is checked
						// before any folder is made, so a bad name creates nothing at the target.
						lstChild = datBackupFileData.FileRelativePath.Split(':');
						for(count=0; count < lstChild.Length; count++)
						{
							// One bad level fails the whole run with USER_E_CREATE_TARGETFILE, not
							// just this file.
							if (!IsValidPathSegment(lstChild[count]))
							{
								ret = USER_E_CREATE_TARGETFILE;
								BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
													"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
													495,
													BaseError.GetErrorMessage(USER_E_CREATE_TARGETFILE));
								return ret;
							}
						}
						// Only the levels before the last are created as folders. The last level
						// is made below as either a folder or a file, depending on FolderFlag.
						for(count=0; count < lstChild.Length; count++)
						{
							// After this loop, strTargetPath is the full path of the last level.
							strTargetPath += "\\" + lstChild[count];
							// フォルダ作成
							if((lstChild.Length-1) > count && Path.FileExist(strTargetPath) == false
							  && Path.MkDir(strTargetPath) == false){
								ret = USER_E_CREATE_FOLDER;
								BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
													"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
													498,
													BaseError.GetErrorMessage(USER_E_CREATE_FOLDER));
								return ret;
							}
						}

						// A folder entry is created if absent and gets no download, no temporary
						// file and no bar steps before the final 100.
						if(datBackupFileData.FolderFlag == true)
						{
							if (Path.FileExist(strTargetPath) == false
							 && Path.MkDir(strTargetPath) == false)
							{
								ret = USER_E_CREATE_FOLDER;
								BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
													"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
													508,
													BaseError.GetErrorMessage(USER_E_CREATE_FOLDER));
								return ret;
							}
						}
						else
						{
							// The row shows restoring before the first piece is requested.
							worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_STATUS,
													nDataIndex,
													DISPLAY_STATUS_RESTORING });

							// 書き込み先の一時ファイルパスを作成
							string tmpPath = "";
							// The temporary name is ToFolder plus the current 32-bit time. Up to
							// 10 names are tried, and an existing file is never reused. If all 10
							// are taken, tmpPath stays empty and the file fails with
							// USER_E_CREATE_RESTORE_TMPFILE.
							for(int i=0; i<10; i++)
							{
								tmpPath = m_datHistoryData.ToFolder + "\\" + Time.GetTime32();
								if(Path.FileExist(tmpPath) == false){
									break;
								}
								tmpPath = "";
							}
							if (string.IsNullOrEmpty(tmpPath))
							{
								ret = USER_E_CREATE_RESTORE_TMPFILE;
								BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
													"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
													532,
													BaseError.GetErrorMessage(USER_E_CREATE_RESTORE_TMPFILE));
								return ret;
							}

							// ファイルサイズから分割ダウンロードの回数を求める（2MBずつ）
							long i64FileSize;
							long i64PieceCount;
							long i64Index;
							long i64Offset;
							int nPercent;

							// FileSize from the list decides how many pieces are requested. The
							// bytes actually written come from each piece's bin.Size.
							i64FileSize = datBackupFileData.FileSize;

							// The piece count is the file size divided by 2 MB, rounded up. For
							// example, 5,242,880 bytes is 2 whole pieces plus a 1,048,576-byte
							// remainder, so 3 downloads. A zero-byte file still gets one download,
							// so an empty temporary file is created and renamed into place.
							i64PieceCount = (i64FileSize / BACKUP_FILE_READ_DATA_MAX);
							if ((0 == i64PieceCount) && (0 == i64FileSize))
							{
								i64PieceCount = 1;
							} else {
								if (i64FileSize % BACKUP_FILE_READ_DATA_MAX != 0)
								{
									i64PieceCount += 1;
								}
							}

							// Each piece repeats the cancel check, so a cancel takes effect
							// between the pieces of a large file.
							for (i64Index = 0; i64Index < i64PieceCount; i64Index++)
							{
								// 処理中止
								if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
								{
									e.Cancel = true;
									return BASE_E_SUCCESS;
								}

								// The offset of piece i is i times 2 MB, so the third piece, index
								// 2, starts at 4,194,304.
								i64Offset = i64Index * BACKUP_FILE_READ_DATA_MAX;

								// 復元ファイルの一部をダウンロード
								bin = BinaryData.Create();
								// A null BinaryData is treated as out of memory and ends the run.
								if (null == bin)
								{
									ret = BASE_E_OUTOFMEMORY;
									BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
														"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
														562,
														BaseError.GetErrorMessage(BASE_E_OUTOFMEMORY));
									return ret;
								}
								// Requests up to 2 MB at the offset, for the file with
								// datBackupFileData.FileId as of m_datHistoryData.TargetDate. A
								// nonzero code ends the run with this file marked failed.
								ret = Api.AutobackupDownload(
										VELRINIXGlobal.ConnectSettings,
										VELRINIXGlobal.ClientData,
										VELRINIXGlobal.LoginSessionId,
										i64Offset,
										BACKUP_FILE_READ_DATA_MAX,
										datBackupFileData.FileId,
										m_datHistoryData.TargetDate,
										bin);
								if (0 != ret)
								{
									return ret;
								}

								// 一時ファイルを追記モードで開く
								try{
									// The stream is opened in append mode and closed after each
									// piece. Pieces must therefore be written in order, and the
									// temporary file must start out absent.
									fs = new System.IO.FileStream(tmpPath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
								}
								catch(Exception e3)
								{
									exOpen = e3;
									Debug.WriteLine(exOpen);
									ret = USER_E_OPEN_RESTORE_TMPFILE;
									BaseLog.WriteFileErrorLogWithException("VELRINIXRestoreState2Form.cpp",
										"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
										590,
										BaseError.GetErrorMessage(USER_E_OPEN_RESTORE_TMPFILE), exOpen, tmpPath);
									return ret;
								}
								try{
									// Only bin.Size bytes are written, so a short last piece adds
									// just its real length.
									fs.Write(bin.Data, 0, (int)bin.Size);
								}
								catch(Exception e3)
								{
									exWrite = e3;
									// The stream is closed before returning so the temporary file
									// is not held open.
									fs.Close();
									fs = null;
									Debug.WriteLine(exWrite);
									ret = USER_E_WRITE_RESTORE_TMPFILE;
									BaseLog.WriteFileErrorLogWithException("VELRINIXRestoreState2Form.cpp",
										"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
										603,
										BaseError.GetErrorMessage(USER_E_WRITE_RESTORE_TMPFILE), exWrite, tmpPath);
									return ret;
								}
								fs.Close();
								fs = null;

								// 復元ファイルサイズの更新
								m_nCompletedFileSize += bin.Size;

								// The piece buffer is released as soon as it is written, and bin
								// is set to null so the finally block does not release it again.
								if (null != bin)
								{
									bin.Dispose();
									bin = null;
								}

								// 進捗率（ダウンロード中は最大99）
								nPercent = (int)(((i64Index + 1) * 100) / i64PieceCount);
								// The percent is pieces done over all pieces, held at 99 until the
								// file is renamed and its attributes set. For 3 pieces the bar
								// goes 33, 66, 99, and 100 comes only from the message sent after
								// the file is finished.
								if (99 < nPercent)
								{
									nPercent = 99;
								}
								worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_SITUATION,
														nDataIndex,
														nPercent });
							}

							// 対象ファイルが存在する場合は削除する
							if (Path.FileExist(strTargetPath))
							{
								// An existing file at the target is removed first so the temporary
								// file can take its name. A failed delete ends the run.
								if(Path.Unlink(strTargetPath) == false)
								{
									ret = USER_E_DELETE_TARGETFILE;
									BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
														"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
														629,
														BaseError.GetErrorMessage(USER_E_DELETE_TARGETFILE));
									return ret;
								}
							}
							// 一時ファイルを対象ファイルにリネーム
							if(Path.Rename(tmpPath, strTargetPath) == false)
							{
								// A failed rename is logged with both paths.
								ret = USER_E_CREATE_TARGETFILE;
								BaseLog2.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
													"VELRINIX::VELRINIXRestoreState2Form::bwRestore_DoWork",
													638,
													BaseError.GetErrorMessage(USER_E_CREATE_TARGETFILE),
													null,
													"tmpPath", tmpPath, "filepath", strTargetPath);
								return ret;
							}
						}

						// ファイル属性・日時をバックアップ時の値に戻す
						ret = Bratadex.Velrinix.Utils.Common.SetFileAttribute(strTargetPath,
													datBackupFileData.LastAccess,
													datBackupFileData.LastModified,
													datBackupFileData.HiddenFlag,
													datBackupFileData.FolderFlag);
						// Attributes and times are restored for folders as well as files. A
						// nonzero code ends the run.
						if (0 != ret)
						{
							return ret;
						}

						// Success is set only after the attributes are in place. It is written to
						// storage by the save that follows this file.
						datBackupFileData.Status = RESTORE_HISTORY_FILESTATUS_SUCCESS;

						worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_STATUS,
												nDataIndex,
												DISPLAY_STATUS_SUCCESS });
					}
					// 復元状況進捗バーを完了にする
					worker.ReportProgress(0, new Object[] { UPDATE_HISTORY_SITUATION,
											nDataIndex,
											100 });

					// 復元ステータスを更新
					ret = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryFileList(
								DEFAULT_TEXT_ENCODING,
								VELRINIXGlobal.LoginData.AccountId,
								m_datHistoryData.ClientRestoreId,
								m_datRestoreHistoryFileList);
					// Because the list is saved after each file, an interrupted run leaves
					// finished files at '1' and the current one at '2', which DispFileList shows
					// as failed in finished mode.
					if (0 != ret)
					{
						return ret;
					}

					// The count includes skipped and folder entries, so the status line counts
					// them as completed too.
					m_nCompletedFileCount++;
					// nDataIndex always advances together with nIndex. Both count every file,
					// including those out of scope.
					nDataIndex++;
				}
				return BASE_E_SUCCESS;
			}
			finally
			{
				if(bin != null)
				{
					bin.Dispose();
				}
			}
		}

		/// <summary>
		/// 復元先パスの1階層分の名前として使えるか判定する
		/// </summary>
		/// <param name="strSegment">階層名</param>
		/// <returns>true：使用可、false：使用不可</returns>
		private static bool IsValidPathSegment(string strSegment)
		{
			if (null == strSegment)
			{
				return false;
			}
			// Rejects null, names made only of spaces and dots such as . or .. or a single space,
			// and names holding a backslash or a slash. The empty string passes. A name with a
			// trailing dot also passes, as long as something is left after trimming.
			if (0 < strSegment.Length && 0 == strSegment.TrimEnd(' ', '.').Length)
			{
				return false;
			}
			return strSegment.IndexOfAny(new char[] { '\\', '/' }) < 0;
		}

		/// <summary>
		/// 復元進捗時ProgressChangedイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bwRestore_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// Runs on the UI thread for each bwRestore report. The argument array holds the tag,
			// then either a file index and a value, or a text.
			Object[] lstArg = (Object[])e.UserState;
			int nSubIndex;
			int nSubValue;
			int nLineIndex;

			switch ((int)lstArg[0])
			{
			case UPDATE_HISTORY_SITUATION:
				// 復元状況進捗バーを更新
				nSubIndex = (int)lstArg[1];
				nSubValue = (int)lstArg[2];
				if (Visible) {
					if (m_nOffset <= nSubIndex && m_nOffset + MAX_HISTORY_PLINE > nSubIndex) {
						// This is the index modulo 100, which matches the row on screen because
						// m_nOffset is always a multiple of MAX_HISTORY_PLINE. For example, file
						// 257 on the page at offset 200 is row 57. The range check above keeps
						// rows from other pages from being touched.
						nLineIndex = nSubIndex - ((nSubIndex / MAX_HISTORY_PLINE) * MAX_HISTORY_PLINE);
						// The count check skips reports that arrive before DispFileList has built
						// bars for this page, such as those sent before UPDATE_HISTORY_LIST, while
						// the bar list is still empty.
						if (null != m_lstSituation
							&& m_lstSituation.Count > nLineIndex) {
							m_lstSituation[nLineIndex].Value = nSubValue;
						}
					}
				}
				// The stored value is always updated, even when the form is hidden or another page
				// is shown. DispFileList restores bars from this list when the page is drawn
				// again.
				m_lstSituationValue[nSubIndex] = nSubValue;
				break;
			case UPDATE_HISTORY_STATUS:
				// ステータスを更新
				nSubIndex = (int)lstArg[1];
				nSubValue = (int)lstArg[2];
				if (Visible) {
					if (m_nOffset <= nSubIndex && m_nOffset + MAX_HISTORY_PLINE > nSubIndex) {
						nLineIndex = nSubIndex - ((nSubIndex / MAX_HISTORY_PLINE) * MAX_HISTORY_PLINE);
						if (null != m_lstStatusLabel
							&& m_lstStatusLabel.Count > nLineIndex) {
							m_lstStatusLabel[nLineIndex].SetStatus(nSubValue);
						}
					}
				}
				// The stored status is always kept, for the same reason as the progress values, so
				// a redraw shows the latest state.
				m_lstStatusValue[nSubIndex] = nSubValue;
				break;
			case UPDATE_HISTORY_LIST:
				// ファイルリストを表示
				if (Visible) {
					// A hidden form skips the redraw. The stored value lists keep the state for
					// the next draw.
					DispFileList();
				}
				break;
			case SET_HISTORY_TOFOLDER:
				// Header labels are set even while the form is hidden.
				lblToFolder.Text = lstArg[1] as string;
				break;
			case SET_HISTORY_FROMFOLDER:
				lblFromFolder.Text = lstArg[1] as string;
				break;
			case SET_HISTORY_RESTORE_END_AT:
				lblRestoreEndAt.Text = lstArg[1] as string;
				break;
			case SET_HISTORY_RESTORE_START_AT:
				lblRestoreStartAt.Text = lstArg[1] as string;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 復元終了時RunWorkerCompletedイベント
		/// </summary>
		/// <param name="sender">送信元オブジェクト</param>
		/// <param name="e">イベントの引数</param>
		private void bwRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// Runs on the UI thread after bwRestore ends by success, cancellation or error. It
			// stops the timer, records the outcome in the history, saves the history and the file
			// list, shows the result and switches the form to finished mode.
			int ret = 0;
			char cErrorStatus;
			char cStatus;
			bool bSuccess = false;
			string strEndAt = null;
			string strEndAtValue = null;
			string strText = null;

			// ステータスタイマを停止
			if (null != tmrStatus && tmrStatus.Enabled)
			{
				tmrStatus.Enabled = false;
			}

			// The end time is taken at once, before the saves, and is written to the history as
			// EndAt.
			strEndAt = "";
			Bratadex.Velrinix.Utils.Common.GetNowDate(ref strEndAt);

			// Outcome characters saved in the history: an error gives status '2' and error status
			// '9', a cancellation gives '2' and '1', and success gives '1' and '\0'.
			// GetStatusAndErrorStatusText turns the pair into the text shown.
			if (null != e.Error)
			{
				// 失敗
				cStatus = '2';
				cErrorStatus = '9';
			} else if (e.Cancelled) {
				// 中断
				cStatus = '2';
				cErrorStatus = '1';
			} else {
				// 正常
				cStatus = '1';
				cErrorStatus = '\0';
			}

			// 復元履歴を更新
			m_datHistoryData.EndAt = strEndAt;
			// The outcome and end time are set on m_datHistoryData before the global
			// RestoreHistoryList is saved.
			m_datHistoryData.Status = cStatus;
			m_datHistoryData.ErrorStatus = cErrorStatus;
			// The history list is saved first, then the file list. Later steps only run if the
			// earlier save returned 0, and the first nonzero code is the one shown.
			ret = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryList(
						DEFAULT_TEXT_ENCODING,
						VELRINIXGlobal.LoginData.AccountId,
						VELRINIXGlobal.RestoreHistoryList);
			if (0 == ret)
			{
				// 復元ステータスを更新
				if (null != m_datRestoreHistoryFileList)
				{
					// A null file list skips this save and keeps ret at 0.
					ret = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryFileList(
								DEFAULT_TEXT_ENCODING,
								VELRINIXGlobal.LoginData.AccountId,
								m_datHistoryData.ClientRestoreId,
								m_datRestoreHistoryFileList);
				}
				if (0 == ret)
				{
					strEndAtValue = "";
					// 日時（yyyymmddhhmmss）を日時文字列（yyyy/mm/dd hh:mm:ss）に変換
					ret = Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(m_datHistoryData.EndAt, ref strEndAtValue);
					// The end label and status text are updated only when both saves and the date
					// conversion succeed.
					if (0 == ret)
					{
						lblRestoreEndAt.Text = strEndAtValue;
						strText = "";
						// A status pair for which no text can be produced counts as
						// USER_E_UNEXPECTED.
						if (!m_datHistoryData.GetStatusAndErrorStatusText(ref strText))
						{
							ret = USER_E_UNEXPECTED;
						} else {
							// 復元状態を設定
							DispStatus(strText);

							// A cancelled run has no Error, so it also sets bSuccess and shows no
							// dialog. Only a worker error, or a failed save or conversion, goes to
							// the error path below.
							if (null == e.Error)
							{
								bSuccess = true;
							} else {
								string Message;
								// エラーコードを取得
								Message = e.Error.Message;
								// The worker's code is parsed from the exception message. A
								// message that is not a number is logged and becomes
								// USER_E_UNEXPECTED.
								if (!int.TryParse(Message, out ret))
								{
									BaseLog.WriteErrorLog("VELRINIXRestoreState2Form.cpp",
														"VELRINIX::VELRINIXRestoreState2Form::bwRestore_RunWorkerCompleted",
														851,
														Message);
									ret = USER_E_UNEXPECTED;
								}
							}
						}
					}
				}
			}

			if (!bSuccess)
			{
				// A session error resets the user state instead of showing an error dialog.
				if (USER_E_SESSION == ret)
				{
					// ユーザ状態を初期化する
					SessionKeeper.InitializeUserState();
				} else {
					// エラーを表示する
					VELRINIXCommon.DisplayError(ret);
					if (Visible)
					{
						CloseSelf(false);
					}
				}
			}

			// This undoes ChangeIconUpload from AsyncRestore whatever the outcome, and
			// RestoreCompleted is raised for every outcome too.
			ChangeIconNormal();

			// 復元終了イベントを発行する
			raise_RestoreCompleted(this, new EventArgs());

			// Mode '4' marks the restore as finished, which lets the form close for real. A hidden
			// form is closed here because no user action would close it later.
			if (Visible)
			{
				m_cOperationMode = '4';
			} else {
				// 表示されていない場合は閉じる
				m_cOperationMode = '4';
				CloseSelf(false);
			}
		}

		/// <summary>
		/// ステータスタイマ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tmrStatus_Tick(object sender, EventArgs e)
		{
			// 復元状態を設定
			DispStatus(m_nFileCount,
						m_nCompletedFileCount,
						(double)(Time.GetTime32() - m_t32StartTime),
						m_nFileSize,
						m_nCompletedFileSize);
		}

		/// <summary>
		/// 前へボタンが押された場合、ファイルリストを再表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnListPrev_Click(object sender, EventArgs e) {
			// Prev only acts when the page is not the first. It shows the processing screen, which
			// DispFileList hides after drawing.
			if (0 < m_nOffset) {
				DispProcessingScreen("処理中", true);

				m_nPage--;

				// オフセットを減らす。
				if (MAX_HISTORY_PLINE > m_nOffset) {
					// The clamp keeps the offset from going negative. Since offsets are multiples
					// of 100, a nonzero offset takes the subtract branch.
					m_nOffset = 0;
				} else {
					m_nOffset = m_nOffset - MAX_HISTORY_PLINE;
				}

				// 表示する。
				if ('4' == m_cOperationMode) {
					// In finished mode the held list is only one page, so the new page must be
					// read from storage. During a restore the full list is held and the slice is
					// drawn at once.
					AsyncLoadRestoreHistoryDetail();
				} else {
					DispFileList();
				}
			}
		}

		/// <summary>
		/// 次へボタンが押された場合、ファイルリストを再表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnListNext_Click(object sender, EventArgs e) {
			// The Next button does nothing when no files lie beyond the current page.
			if (m_datHistoryData.FileCount > m_nOffset + MAX_HISTORY_PLINE) {
				DispProcessingScreen("処理中", true);

				// The page number and offset move together: page n starts at offset (n-1)*100.
				m_nPage++;

				// オフセットを増やす。
				m_nOffset = m_nOffset + MAX_HISTORY_PLINE;

				// 表示する。
				if ('4' == m_cOperationMode) {
					AsyncLoadRestoreHistoryDetail();
				} else {
					DispFileList();
				}
			}
		}

		/// <summary>
		/// 非同期重複防止用復元履歴詳細取得
		/// </summary>
		private void AsyncLoadRestoreHistoryDetail()
		{
			// This guard stops two page loads from running at once.
			if (!bwRestoreHistoryDetail.IsBusy) {
				bwRestoreHistoryDetail.RunWorkerAsync();
			}
		}

		/// <summary>
		/// 非同期重複防止用復元処理
		/// </summary>
		private void AsyncRestore() {
			// This guard stops a second run from starting while one is busy. The timer is
			// restarted so the elapsed time counts from this run.
			if (!bwRestore.IsBusy) {

				// ステータスタイマを開始する
				if (null != tmrStatus && tmrStatus.Enabled)
				{
					tmrStatus.Enabled = false;
				}
				tmrStatus.Enabled = true;

				// 処理中のアイコンに変更 (UIスレッドで)
				ChangeIconUpload();

				bwRestore.RunWorkerAsync();
			}
		}
		#endregion イベント処理

		#region Input Output

		/// <summary>
		/// Fills the header labels from a history record. Returns 0 on success, or the error code
		/// from a date conversion or status-text lookup. An empty EndAt clears the end label
		/// instead of being converted. A Status of '\0' clears the status text.
		/// </summary>
		private int DispHistoryData(HistoryData datHistoryData)
		{
			int ret;
			string strStartAt = null;
			string strEndAt = null;
			string strStatus = null;

			strStartAt = "";
			// 日時（yyyymmddhhmmss）を日時文字列（yyyy/mm/dd hh:mm:ss）に変換
			ret = Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(datHistoryData.StartAt, ref strStartAt);
			// If the start-date conversion fails, every label is left unchanged and that code is
			// returned.
			if (0 == ret)
			{
				lblRestoreStartAt.Text = strStartAt;

				if (!string.IsNullOrEmpty(datHistoryData.EndAt)) {
					strEndAt = "";
					// 日時（yyyymmddhhmmss）を日時文字列（yyyy/mm/dd hh:mm:ss）に変換
					ret = Bratadex.Velrinix.Utils.Common.ConvDateTimeToDateTimeStr(datHistoryData.EndAt, ref strEndAt);
					if (0 != ret) {
						return ret;
					}
					lblRestoreEndAt.Text = strEndAt;
				} else {
					lblRestoreEndAt.Text = "";
				}

				// The folder labels take the history's stored FromFolder and ToFolder. During a
				// run, the source label is later replaced by the path from GetFileDetail.
				lblFromFolder.Text = datHistoryData.FromFolder;
				lblToFolder.Text = datHistoryData.ToFolder;

				if (datHistoryData.Status != '\0')
				{
					strStatus = "";
					if (!datHistoryData.GetStatusAndErrorStatusText(ref strStatus))
					{
						return USER_E_UNEXPECTED;
					}

					DispStatus(strStatus);
				} else {
					DispStatus("");
				}
				ret = BASE_E_SUCCESS;
			}

			return ret;
		}

		/// <summary>
		/// Rebuilds the header and rows of the list panel for the current page, after disposing the
		/// controls of the previous draw. Finished mode shows source, destination, a target mark
		/// and status; running mode shows source, a progress bar and status, filled from the stored
		/// per-file values. It also writes the page label, enables Prev and Next, and hides the
		/// processing screen when pages exist.
		/// </summary>
		private void DispFileList()
		{
			VELRINIXLabel lblFileRelativePath;
			VELRINIXLabel lblRestoreRelativePath;
			int nForePanelX;
			Panel pnlRow;
			VELRINIXLabel lblSituation;
			VELRINIXLabel lblRestoreTarget;
			int nStartIndex;
			int nEndIndex;
			int nRow;
			Color color;
			int nTop;
			VELRINIXLabel lblStatusHeader;
			int ii;
			int jj;
			int nStart;
			int nEnd;

			// 前回表示分の進捗バー・ステータスラベルを破棄
			if (null != m_lstSituation)
			{
				// Bars and labels from the last draw are disposed and their slots set to null. The
				// lists keep their length and are refilled below.
				for (ii = 0; ii < m_lstSituation.Count; ii++)
				{
					if (null != m_lstSituation[ii])
					{
						m_lstSituation[ii].Dispose();
						m_lstSituation[ii] = null;
					}
				}
			}
			if (null != m_lstStatusLabel)
			{
				for (jj = 0; jj < m_lstStatusLabel.Count; jj++)
				{
					if (null != m_lstStatusLabel[jj])
					{
						m_lstStatusLabel[jj].Dispose();
						m_lstStatusLabel[jj] = null;
					}
				}
			}

			// ヘッダのファイル相対パスラベルを追加。
			for (ii = pnlRowHeader.Controls.Count - 1; ii >= 0; ii--)
			{
				// Controls are disposed from the end, because disposing a control removes it from
				// its parent's collection. Clear below then empties anything left.
				pnlRowHeader.Controls[ii].Dispose();
			}
			for (jj = pnlHistoryDetailList.Controls.Count - 1; jj >= 0; jj--)
			{
				pnlHistoryDetailList.Controls[jj].Dispose();
			}
			pnlRowHeader.Controls.Clear();
			pnlHistoryDetailList.Controls.Clear();

			lblFileRelativePath = new VELRINIXLabel();

			lblFileRelativePath.BackColor = Color.FromArgb(242, 242, 242);
			lblFileRelativePath.AutoSize = false;
			lblFileRelativePath.BorderStyle = BorderStyle.FixedSingle;
			lblFileRelativePath.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			lblFileRelativePath.Location = new Point(0, 0);
			lblFileRelativePath.Name = "lblFileRelativePathHeader";
			// Columns are 190, 190 and 140 pixels wide, and each starts one pixel before the
			// previous one ends. In finished mode they start at 0, 189, 378 and 517, leaving the
			// status header 617 minus 517, that is 100 pixels. In running mode the status column
			// starts at 328 and is 289 wide.
			lblFileRelativePath.Size = new Size(190, pnlRowHeader.Height);
			if ('4' == m_cOperationMode)
			{
				lblFileRelativePath.Text = "復元元";
			} else {
				lblFileRelativePath.Text = "復元ファイル";
			}
			lblFileRelativePath.TextAlign = HorizontalAlignment.Center;
			pnlRowHeader.Controls.Add(lblFileRelativePath);

			nForePanelX = lblFileRelativePath.Width - 1;

			if ('4' == m_cOperationMode)
			{
				lblRestoreRelativePath = new VELRINIXLabel();

				lblRestoreRelativePath.BackColor = Color.FromArgb(242, 242, 242);
				lblRestoreRelativePath.AutoSize = false;
				lblRestoreRelativePath.BorderStyle = BorderStyle.FixedSingle;
				lblRestoreRelativePath.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
				lblRestoreRelativePath.Location = new Point(nForePanelX, 0);
				lblRestoreRelativePath.Name = "lblRestoreRelativePathHeader";
				lblRestoreRelativePath.Size = new Size(190, pnlRowHeader.Height);
				// 復元先
				lblRestoreRelativePath.Text = "復元先";
				lblRestoreRelativePath.TextAlign = HorizontalAlignment.Center;
				pnlRowHeader.Controls.Add(lblRestoreRelativePath);

				nForePanelX = (lblRestoreRelativePath.Width + nForePanelX) - 1;
			}

			if ('4' == m_cOperationMode)
			{
				lblRestoreTarget = new VELRINIXLabel();

				lblRestoreTarget.BackColor = Color.FromArgb(242, 242, 242);
				lblRestoreTarget.AutoSize = false;
				lblRestoreTarget.BorderStyle = BorderStyle.FixedSingle;
				lblRestoreTarget.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
				lblRestoreTarget.Location = new Point(nForePanelX, 0);
				lblRestoreTarget.Name = "lblRestoreTargetHeader";
				lblRestoreTarget.Size = new Size(140, pnlRowHeader.Height);
				lblRestoreTarget.Text = "復元対象";
				lblRestoreTarget.TextAlign = HorizontalAlignment.Center;
				pnlRowHeader.Controls.Add(lblRestoreTarget);

				nForePanelX = (lblRestoreTarget.Width + nForePanelX) - 1;
			} else {
				lblSituation = new VELRINIXLabel();

				lblSituation.BackColor = Color.FromArgb(242, 242, 242);
				lblSituation.AutoSize = false;
				lblSituation.BorderStyle = BorderStyle.FixedSingle;
				lblSituation.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
				lblSituation.Location = new Point(nForePanelX, 0);
				lblSituation.Name = "lblSituationHeader";
				lblSituation.Size = new Size(140, pnlRowHeader.Height);
				lblSituation.Text = "状況";
				lblSituation.TextAlign = HorizontalAlignment.Center;
				pnlRowHeader.Controls.Add(lblSituation);

				nForePanelX = (lblSituation.Width + nForePanelX) - 1;
			}

			lblStatusHeader = new VELRINIXLabel();

			lblStatusHeader.BackColor = Color.FromArgb(242, 242, 242);
			lblStatusHeader.AutoSize = false;
			lblStatusHeader.BorderStyle = BorderStyle.FixedSingle;
			lblStatusHeader.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
			lblStatusHeader.Location = new Point(nForePanelX, 0);
			lblStatusHeader.Name = "lblStatusHeader";
			lblStatusHeader.Size = new Size(pnlRowHeader.Width - nForePanelX, pnlRowHeader.Height);
			// ステータス
			lblStatusHeader.Text = "ステータス";
			lblStatusHeader.TextAlign = HorizontalAlignment.Center;
			pnlRowHeader.Controls.Add(lblStatusHeader);

			// Rows are laid out from the top of the panel, and nTop grows by each row's height
			// less one.
			nTop = 0;

			// In finished mode the loaded list holds only the current page, so all of it is shown
			// from index 0. During a restore the full list is held, so the page slice at m_nOffset
			// is taken.
			if ('4' == m_cOperationMode)
			{
				// 復元終了後は読み込んだ履歴詳細をすべて表示する
				nStartIndex = 0;
				nEndIndex = m_datRestoreHistoryFileList.BackupFileDataList.Count;
			} else {
				// 復元中は表示ページの範囲を表示する
				nStartIndex = m_nOffset;
				nEndIndex = nStartIndex + MAX_HISTORY_PLINE;
				if (m_datRestoreHistoryFileList.BackupFileDataList.Count < nEndIndex)
				{
					nEndIndex = m_datRestoreHistoryFileList.BackupFileDataList.Count;
				}
			}

			for (nRow = nStartIndex; nRow < nEndIndex; nRow++)
			{
				// Stripes alternate by row within the page, so every page starts with light blue.
				if (0 == (nRow - nStartIndex) % 2)
				{
					color = Color.FromArgb(238, 247, 248);	// 薄い水色
				} else {
					color = Color.FromArgb(255, 255, 255);	// 白
				}

				// 行パネルを作る。
				pnlRow = new Panel();
				pnlRow.BackColor = color;
				pnlRow.BorderStyle = BorderStyle.None;
				pnlRow.Location = new Point(0, nTop);
				pnlRow.Name = "pnlRow" + (nRow - nStartIndex).ToString();
				pnlRow.Size = new System.Drawing.Size(pnlHistoryDetailList.Width - 21, RESTORE_HISTORY_COUNT_HEIGHT);
				pnlRow.TabIndex = 0;
				pnlHistoryDetailList.Controls.Add(pnlRow);

				// ファイルパスラベルを追加
				lblFileRelativePath = new VELRINIXLabel();

				lblFileRelativePath.BackColor = color;
				lblFileRelativePath.AutoSize = false;
				lblFileRelativePath.BorderStyle = BorderStyle.FixedSingle;
				lblFileRelativePath.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
				lblFileRelativePath.Location = new Point(0, 0);
				lblFileRelativePath.Name = "lblFileRelativePath" + (nRow - nStartIndex).ToString();
				lblFileRelativePath.Size = new Size(190, pnlRow.Height);
				// 区切り文字':'を'\'に置換して表示
				lblFileRelativePath.Text = m_datRestoreHistoryFileList.BackupFileDataList[nRow].FileRelativePath.Replace(":", "\\");

				pnlRow.Controls.Add(lblFileRelativePath);

				nForePanelX = lblFileRelativePath.Width - 1;

				if ('4' == m_cOperationMode)
				{
					// 復元先表示ラベル
					lblRestoreRelativePath = new VELRINIXLabel();

					lblRestoreRelativePath.BackColor = color;
					lblRestoreRelativePath.AutoSize = false;
					lblRestoreRelativePath.BorderStyle = BorderStyle.FixedSingle;
					lblRestoreRelativePath.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Pixel, 128);
					lblRestoreRelativePath.Location = new Point(nForePanelX, 0);
					lblRestoreRelativePath.Name = "lblRestoreRelativePath" + (nRow - nStartIndex).ToString();
					lblRestoreRelativePath.Size = new Size(190, pnlRow.Height);
					// The destination column shows the same relative path as the source column.
					lblRestoreRelativePath.Text = m_datRestoreHistoryFileList.BackupFileDataList[nRow].FileRelativePath.Replace(":", "\\");

					pnlRow.Controls.Add(lblRestoreRelativePath);

					nForePanelX = (lblRestoreRelativePath.Width + nForePanelX) - 1;
				}

				if ('4' == m_cOperationMode)
				{
					// 復元対象表示ラベル
					lblRestoreTarget = new VELRINIXLabel();

					lblRestoreTarget.BackColor = color;
					lblRestoreTarget.AutoSize = false;
					lblRestoreTarget.BorderStyle = BorderStyle.FixedSingle;
					lblRestoreTarget.Font = new Font("MS UI Gothic", 12, FontStyle.Regular, GraphicsUnit.Point, 128);
					lblRestoreTarget.Location = new Point(nForePanelX, 0);
					lblRestoreTarget.Name = "lblRestoreTarget" + (nRow - nStartIndex).ToString();
					lblRestoreTarget.Size = new Size(140, pnlRow.Height);
					if (m_datRestoreHistoryFileList.BackupFileDataList[nRow].Target)
					{
						// 対象
						lblRestoreTarget.Text = "○";
					} else {
						// 対象外
						lblRestoreTarget.Text = "";
					}
					lblRestoreTarget.TextAlign = HorizontalAlignment.Center;
					pnlRow.Controls.Add(lblRestoreTarget);

					nForePanelX = (lblRestoreTarget.Width + nForePanelX) - 1;
				} else {
					lblSituation = new VELRINIXLabel();

					lblSituation.BackColor = color;
					lblSituation.AutoSize = false;
					lblSituation.BorderStyle = BorderStyle.FixedSingle;
					lblSituation.Location = new Point(nForePanelX, 0);
					lblSituation.Name = "lblSituation" + (nRow - nStartIndex).ToString();
					lblSituation.Size = new Size(140, pnlRow.Height);

					pnlRow.Controls.Add(lblSituation);

					// 復元状況表示進捗バーリストを生成
					if (null == m_lstSituation)
					{
						m_lstSituation = new List<ProgressBar>();
					}
					// 表示件数の方が多い場合は対象インデックスをnullで埋める
					if (nRow - nStartIndex >= m_lstSituation.Count)
					{
						// The slot list only grows: a new row past its end adds a slot. The first
						// draw of a 100-row page adds 100 slots, and later draws reuse them.
						m_lstSituation.Add(null);
					}
					m_lstSituation[nRow - nStartIndex] = new ProgressBar();
					m_lstSituation[nRow - nStartIndex].Name = "pbSituation" + (nRow - nStartIndex).ToString();
					m_lstSituation[nRow - nStartIndex].Size = new Size(120, 16);
					// A bar is shown under the same rule RestoreFiles uses for restoring: every
					// row when NotExistDownloadFlag is set, otherwise only target rows.
					if (m_datHistoryData.NotExistDownloadFlag
						|| m_datRestoreHistoryFileList.BackupFileDataList[nRow].Target)
					{
						m_lstSituation[nRow - nStartIndex].Visible = true;
					} else {
						m_lstSituation[nRow - nStartIndex].Visible = false;
					}

					// Bars are indexed by row within the page, and stored values by index in the
					// full list. On the page at offset 100, row 5 takes file 105's value.
					if (null != m_lstSituationValue)
					{
						// 保持している進捗値を設定
						m_lstSituation[nRow - nStartIndex].Value = m_lstSituationValue[nRow];
					} else {
						m_lstSituation[nRow - nStartIndex].Value = 0;
					}
					// The 120 by 16 bar is centred in the 140 by 30 cell, at 10 and 7.
					m_lstSituation[nRow - nStartIndex].Location = new Point(
						(lblSituation.Width - m_lstSituation[nRow - nStartIndex].Width) / 2,
						(lblSituation.Height - m_lstSituation[nRow - nStartIndex].Height) / 2);
					lblSituation.Controls.Add(m_lstSituation[nRow - nStartIndex]);

					nForePanelX = (lblSituation.Width + nForePanelX) - 1;
				}

				// ステータスラベルを追加
				if (null == m_lstStatusLabel)
				{
					m_lstStatusLabel = new List<VELRINIXStatusLabel>();
				}
				// 表示件数の方が多い場合は対象インデックスをnullで埋める
				if (nRow - nStartIndex >= m_lstStatusLabel.Count)
				{
					m_lstStatusLabel.Add(null);
				}
				// The status label fills the rest of the row, from nForePanelX to the row's right
				// edge.
				m_lstStatusLabel[nRow - nStartIndex] = new VELRINIXStatusLabel(pnlRow.Width - nForePanelX, pnlRow.Height);
				m_lstStatusLabel[nRow - nStartIndex].BorderStyle = BorderStyle.FixedSingle;
				m_lstStatusLabel[nRow - nStartIndex].Name = "lblStatus" + (nRow - nStartIndex).ToString();
				m_lstStatusLabel[nRow - nStartIndex].Location = new Point(nForePanelX, 0);
				if ('4' == m_cOperationMode)
				{
					// In finished mode, statuses come from the saved file list: '1' shows success,
					// '2' shows failure, and '3' or anything else shows nothing.
					if (RESTORE_HISTORY_FILESTATUS_SUCCESS == m_datRestoreHistoryFileList.BackupFileDataList[nRow].Status)
					{
						m_lstStatusLabel[nRow - nStartIndex].SetStatus(DISPLAY_STATUS_SUCCESS);
					} else if (RESTORE_HISTORY_FILESTATUS_RESTORING == m_datRestoreHistoryFileList.BackupFileDataList[nRow].Status) {
						// In finished mode, a file still marked restoring is shown as failed,
						// together with the run's error status.
						m_lstStatusLabel[nRow - nStartIndex].SetStatus(DISPLAY_STATUS_FAILED, m_datHistoryData.ErrorStatus);
					} else {
						m_lstStatusLabel[nRow - nStartIndex].SetStatus(DISPLAY_STATUS_NONE);
					}
				} else {
					// During a restore, the stored per-file status is used, indexed in the full
					// list.
					if (null != m_lstStatusValue)
					{
						// 保持しているステータスを設定
						m_lstStatusLabel[nRow - nStartIndex].SetStatus(m_lstStatusValue[nRow]);
					} else {
						m_lstStatusLabel[nRow - nStartIndex].SetStatus(DISPLAY_STATUS_WAIT);
					}
				}
				pnlRow.Controls.Add(m_lstStatusLabel[nRow - nStartIndex]);

				// Each row starts one pixel higher than the previous row's height, so neighbouring
				// borders overlap instead of doubling. The -1 on column positions does the same
				// horizontally.
				nTop = pnlRow.Height + nTop - 1;
			}
			// 一覧パネルにフォーカスを移動する
			pnlHistoryDetailList.Focus();

			// ページ表示・ページ移動ボタン表示制御
			nEnd = m_nPage * MAX_HISTORY_PLINE;
			// For page 3 of 250 files, nEnd is 300 and nStart is 201, then nEnd is cut to 250,
			// giving 201～250.
			nStart = nEnd - MAX_HISTORY_PLINE + 1;
			if (m_datHistoryData.FileCount < nEnd) {
				nEnd = m_datHistoryData.FileCount;
			} else {
				nEnd = ((1 <= nEnd)? (nEnd): (1));
			}
			lblPage.Text = nStart.ToString() + "～" + nEnd.ToString() + "件目を表示（全 " + m_datHistoryData.FileCount.ToString() + "件）";

			// Prev is off on the first page and Next on the last. With 0 pages, Next is off as
			// well, since 0 is at most the page number.
			if (1 >= m_nPage)
			{
				btnListPrev.Enabled = false;
			} else {
				btnListPrev.Enabled = true;
			}

			if (m_nPageCount <= m_nPage)
			{
				btnListNext.Enabled = false;
			} else {
				btnListNext.Enabled = true;
			}

			// The processing screen is hidden only when at least one page exists. With no files it
			// stays up, as set in the Shown handler.
			if (1 <= m_nPageCount) {
				HideProcessingScreen ();
			}
		}

		/// <summary>
		/// 復元状態を設定
		/// </summary>
		/// <param name="nFileCount"></param>
		/// <param name="nCompletedFileCount"></param>
		/// <param name="dElapsedTime"></param>
		/// <param name="nFileSize"></param>
		/// <param name="nCompletedFileSize"></param>
		private void DispStatus(int nFileCount, int nCompletedFileCount, double dElapsedTime, long nFileSize, long nCompletedFileSize)
		{
			// 残り時間
			string strRestOfTime;
			// 経過時間
			string strElapsedTime;
            // The status line is built from counts, elapsed seconds and byte totals. Elapsed time
            // is broken into hours, minutes and seconds, and the remaining time is estimated from
            // the average speed so far.
            Int64 i64ElapsedTime;
            Int64 i64Remain;
            Int64 i64Speed;
            Int64 mod;
            int hour;
            int min;


			// 初期化
			strElapsedTime = "";
			// 経過時間
			i64ElapsedTime = (Int64)dElapsedTime;
			i64Remain = i64ElapsedTime;
			mod = i64ElapsedTime;
			// Elapsed seconds are split into hours, minutes and seconds. For example, 3725 becomes
			// "1時間2分5秒". Zero-valued hours or minutes are left out.
			if (3600 <= i64ElapsedTime)
			{
				hour = (int)(mod / 60 / 60);
				if (0 < hour)
				{
					strElapsedTime += hour.ToString() + "時間";
					mod = mod - (hour * 3600);
				}
			}
			if (60 <= i64ElapsedTime)
			{
				min = (int)(mod / 60);
				if (0 < min)
				{
					strElapsedTime += min.ToString() + "分";
					mod = mod - (min * 60);
				}
			}
			strElapsedTime += mod + "秒";

			// 残り時間
			strRestOfTime = "";
			// Once every file is counted as done, the remaining time shows "-". Before any bytes
			// arrive, it shows "計算中...".
			if (nFileCount <= nCompletedFileCount)
			{
				strRestOfTime += "-";
			} else {
				// The remaining time is total bytes over average speed, minus elapsed, and never
				// less than 60 seconds. With 10,000,000 bytes in total and 2,000,000 done after 20
				// seconds, the speed is 100,000 bytes a second and the whole run 100 seconds, so
				// 80 seconds remain, shown as 約1分20秒....
				if (0 < nCompletedFileSize && 0 < i64ElapsedTime)
				{
					// 平均速度
					i64Speed = nCompletedFileSize / i64ElapsedTime;
					if (0 < i64Speed)
					{
						i64Remain = nFileSize / i64Speed;
					} else {
						// If fewer bytes than seconds have passed, the speed truncates to 0. The
						// estimate then becomes negative and is raised to 60, shown as 約1分0秒....
						i64Remain = (Int64)0;
					}
					i64Remain -= i64ElapsedTime;
					if (60 > i64Remain)
					{
						i64Remain = 60;
					}
					strRestOfTime += "約";
					mod = i64Remain;
					if (3600 <= i64Remain)
					{
						hour = (int)(mod / 60 / 60);
						if (0 < hour)
						{
							strRestOfTime += hour.ToString() + "時間";
							mod = mod - (hour * 3600);
						}
					}
					if (60 <= i64Remain)
					{
						min = (int)(mod / 60);
						if (0 < min)
						{
							strRestOfTime += min.ToString() + "分";
							mod = mod - (min * 60);
						}
					}
					strRestOfTime += mod + "秒...";
				} else {
					strRestOfTime += "計算中...";
				}
			}

			if (0 < strRestOfTime.Length)
			{
				lblStatus.Text = "現在" + nFileCount + "ファイル中" + nCompletedFileCount + "ファイルが完了しています。　　　　　"
								 + "経過時間：" + strElapsedTime + " ／ " + "残り時間：" + strRestOfTime;
			} else {
				lblStatus.Text = "現在" + nFileCount + "ファイル中" + nCompletedFileCount + "ファイルが完了しています。　　　　　"
								 + "経過時間：" + strElapsedTime;
			}
			// Focus goes back to the list panel on each update, as in DispFileList.
			pnlHistoryDetailList.Focus();
		}

		/// <summary>
		/// 復元状態を設定
		/// </summary>
		/// <param name="strText">設定文字列</param>
		private void DispStatus(string strText)
		{
			lblStatus.Text = strText;
		}

		/// <summary>
		/// 開始日時を設定
		/// </summary>
		/// <param name="strBackupStartAt">変更文字列</param>
		private void DispBackupStartAt(string strBackupStartAt)
		{
			lblRestoreStartAt.Text = strBackupStartAt;
		}
		#endregion Input Output

		#region get

		/// <summary>
		/// 履歴データ取得
		/// </summary>
		/// <returns>履歴データ</returns>
		public ref HistoryData GetHistoryData()
		{
			// Returns a reference to the field itself, so a caller can read the form's history
			// record or replace it.
			return ref m_datHistoryData;
		}

		/// <summary>
		/// 動作モード値取得
		/// </summary>
		/// <returns>動作モード値</returns>
		public char GetOperationMode()
		{
			return m_cOperationMode;
		}

		/// <summary>
		/// 復元履歴データユニークIDの文字列参照
		/// </summary>
		/// <returns>文字列参照</returns>
		public string GetClientRestoreId()
		{
			return m_strClientRestoreId;
		}
		#endregion get

		#region public

		/// <summary>
		/// 復元処理
		/// </summary>
		public void Exec()
		{
			// 復元終了後でなければ復元を開始する
			if ('4' != m_cOperationMode)
			{
				// A finished form ignores Exec, and AsyncRestore also ignores a call while
				// bwRestore is busy.
				AsyncRestore();
			}
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void Disp()
		{
			int ret;
			RestoreHistoryFileList datRestoreHistoryFileList;

			// A temporary list is used only to learn the total count. The shown page comes later
			// from DispFileList or the detail load.
			datRestoreHistoryFileList = RestoreHistoryFileList.Create();
			if (null == datRestoreHistoryFileList)
			{
				// メモリ不足
				ret = 14;
			} else {
				// Only one row is loaded here. The call is used just to read
				// BackupFileDataCountOnLoad, the total file count behind the paging.
				ret = Bratadex.Velrinix.Utils.Dat.LoadRestoreHistoryFileList(
							DEFAULT_TEXT_ENCODING,
							VELRINIXGlobal.LoginData.AccountId,
							m_datHistoryData.ClientRestoreId,
							0,
							1,
							datRestoreHistoryFileList);
			}
			if (0 != ret)
			{
				VELRINIXCommon.DisplayError(ret);
			} else {
				// FileCount is overwritten with the stored total, which the page label and the
				// Next button read.
				m_datHistoryData.FileCount = datRestoreHistoryFileList.BackupFileDataCountOnLoad;

				// ページ数
				m_nPage = 1;
				// The page count is FileCount divided by 100, rounded up. For example, 250 files
				// give 3 pages, and 0 files give 0 pages.
				m_nPageCount = m_datHistoryData.FileCount / MAX_HISTORY_PLINE;
				// 250 files give 2 whole pages plus a remainder of 50, so one more page, 3 in all.
				if (0 != (m_datHistoryData.FileCount % MAX_HISTORY_PLINE))
				{
					m_nPageCount = m_nPageCount + 1;
				}

				// 表示ブロックの復元ファイルリストのオフセットを初期化
				m_nOffset = 0;

				// 復元終了後は履歴詳細を読み込んでから表示する
				if ('4' == m_cOperationMode)
				{
					// The load finishes later on the UI thread, so in finished mode ShowSelf below
					// runs before the list is drawn.
					AsyncLoadRestoreHistoryDetail();
				} else {
					// 履歴エリアの表示
					DispFileList();
				}

				// 表示する
				ShowSelf();
			}
		}

		/// <summary>
		/// キャンセル
		/// </summary>
		/// <param name="cOperationMode">設定する動作モード</param>
		public void Cancel(char cOperationMode)
		{
			// After the restore has finished, the mode is left as it is, and nothing is cancelled.
			if ('4' != m_cOperationMode)
			{
				// The new mode is stored before cancelling, and the worker stops at its next
				// check. bwRestore_RunWorkerCompleted then records the run as cancelled and sets
				// the mode to '4'.
				m_cOperationMode = cOperationMode;

				// 非同期処理を中断する
				if (null != bwRestore && bwRestore.IsBusy) {
					bwRestore.CancelAsync();
				}
			}
		}

		#endregion public

		public VELRINIXRestoreState2Form(HistoryData datHistoryData, RestoreHistoryFileList datRestoreHistoryFileList, char cOperationMode)
		{
			bool bCreated = false;

			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Every field is reset explicitly before the arguments are applied. A null history
				// or list leaves its field null.
				m_datHistoryData = null;

				m_cOperationMode = default(char);
				m_strClientRestoreId = null;
				m_datRestoreHistoryFileList = null;
				m_nOffset = 0;
				m_lstSituation = null;
				m_lstSituationValue = null;
				m_lstStatusLabel = null;
				m_lstStatusValue = null;
				m_nFileCount = 0;
				m_nCompletedFileCount = 0;
				m_t32StartTime = 0;
				m_nFileSize = 0;
				m_nCompletedFileSize = 0;
				m_nPage = 0;
				m_nPageCount = 0;

				// 戻るボタンの初期化
				btnBack.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
				btnBack.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");

				if (null != datHistoryData) {
					// 履歴のユニークIDを保持
					m_datHistoryData = datHistoryData;
					if (null != datHistoryData.ClientRestoreId) {
						m_strClientRestoreId = m_datHistoryData.ClientRestoreId;
					}
				}

				if (null != datRestoreHistoryFileList) {
					// The list becomes owned by the form: Dispose and the detail load dispose it.
					m_datRestoreHistoryFileList = datRestoreHistoryFileList;
				}

				// 動作モードを保持
				m_cOperationMode = cOperationMode;

				// ボタンの初期化
				btnListPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonListPrev.png");
				btnListPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonListPrevOver.png");
				btnListNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonListNext.png");
				btnListNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonListNextOver.png");

				bCreated = true;
			}
			finally
			{
				// If any step of construction throws, the form's resources are released here
				// before the exception leaves the constructor.
				if (!bCreated)
				{
					// The constructor raised an exception so release the object
					// immediately in here.
					base.Dispose(true);
				}
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Container for components such as tmrStatus, disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		//Required by the Windows Form Designer
		private System.Windows.Forms.Timer  tmrStatus;

		/// <summary>
		/// 終了日時
		/// </summary>
		private VELRINIXLabel lblRestoreEndAt;

		/// <summary>
		/// ToFolder
		/// </summary>
		private VELRINIXLabel lblToFolder;

		/// <summary>
		/// FromFolder
		/// </summary>
		private VELRINIXLabel lblFromFolder;

		/// <summary>
		/// 開始日時
		/// </summary>
		private VELRINIXLabel lblRestoreStartAt;

		/// <summary>
		/// ステータス
		/// </summary>
		private VELRINIXLabel lblStatus;

		/// <summary>
		/// 履歴詳細パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlHistoryDetailList;

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private VELRINIXImageButton btnBack;

		/// <summary>
		/// 復元履歴詳細読込非同期処理
		/// </summary>
		private System.ComponentModel.BackgroundWorker bwRestoreHistoryDetail;

		/// <summary>
		/// 復元非同期処理
		/// </summary>
		private System.ComponentModel.BackgroundWorker bwRestore;

		/// <summary>
		/// Top　ボタン
		/// </summary>
		private System.Windows.Forms.Button btnTop;

		/// <summary>
		/// 復元状況ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRestoreState;

		/// <summary>
		/// 復元設定ボタン
		/// </summary>
		private System.Windows.Forms.Button btnRestoreSettings;

		/// <summary>
		/// バックアップ状況ボタン
		/// </summary>
		private System.Windows.Forms.Button btnBackupState;

		/// <summary>
		/// バックアップ設定ボタン
		/// </summary>
		private System.Windows.Forms.Button btnBackupSettings;

		/// <summary>
		/// Label1
		/// </summary>
		private VELRINIXLabel velrinixLabel1;

		/// <summary>
		/// Label2
		/// </summary>
		private VELRINIXLabel velrinixLabel2;

		/// <summary>
		/// PictureBox1
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// PictureBox3
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox3;

		/// <summary>
		/// PictureBox2
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox2;

		/// <summary>
		/// 復元元フォルダ
		/// </summary>
		private VELRINIXLabel velrinixLabel3;

		/// <summary>
		/// 復元先フォルダ
		/// </summary>
		private VELRINIXLabel velrinixLabel4;

		/// <summary>
		/// ステータス
		/// </summary>
		private VELRINIXLabel velrinixLabel5;

		/// <summary>
		/// タイトル行パネル
		/// </summary>
		private System.Windows.Forms.Panel pnlRowHeader;

		/// <summary>
		/// ページ番号のラベル
		/// </summary>
		private VELRINIXLabel lblPage;

		/// <summary>
		/// 前へボタン
		/// </summary>
		private VELRINIXImageButton btnListPrev;

		/// <summary>
		/// 次へボタン
		/// </summary>
		private VELRINIXImageButton btnListNext;

		//Required method for Designer support - do not modify
		//the following method

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIX.VELRINIXRestoreState2Form));
			this.lblRestoreEndAt = new VELRINIX.VELRINIXLabel();
			this.lblToFolder = new VELRINIX.VELRINIXLabel();
			this.lblFromFolder = new VELRINIX.VELRINIXLabel();
			this.lblRestoreStartAt = new VELRINIX.VELRINIXLabel();
			this.lblStatus = new VELRINIX.VELRINIXLabel();
			this.pnlHistoryDetailList = new System.Windows.Forms.Panel();
			this.btnBack = new VELRINIX.VELRINIXImageButton();
			this.bwRestoreHistoryDetail = new System.ComponentModel.BackgroundWorker();
			this.bwRestore = new System.ComponentModel.BackgroundWorker();
			this.tmrStatus = new System.Windows.Forms.Timer(this.components);
			this.btnTop = new System.Windows.Forms.Button();
			this.btnRestoreState = new System.Windows.Forms.Button();
			this.btnRestoreSettings = new System.Windows.Forms.Button();
			this.btnBackupState = new System.Windows.Forms.Button();
			this.btnBackupSettings = new System.Windows.Forms.Button();
			this.velrinixLabel1 = new VELRINIX.VELRINIXLabel();
			this.velrinixLabel2 = new VELRINIX.VELRINIXLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.velrinixLabel3 = new VELRINIX.VELRINIXLabel();
			this.velrinixLabel4 = new VELRINIX.VELRINIXLabel();
			this.velrinixLabel5 = new VELRINIX.VELRINIXLabel();
			this.pnlRowHeader = new System.Windows.Forms.Panel();
			this.lblPage = new VELRINIX.VELRINIXLabel();
			this.btnListPrev = new VELRINIX.VELRINIXImageButton();
			this.btnListNext = new VELRINIX.VELRINIXImageButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// lblRestoreEndAt
			// 
			this.lblRestoreEndAt.BackColor = System.Drawing.Color.Transparent;
			this.lblRestoreEndAt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblRestoreEndAt.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblRestoreEndAt.Location = new System.Drawing.Point(406, 54);
			this.lblRestoreEndAt.Name = "lblRestoreEndAt";
			this.lblRestoreEndAt.ReadOnly = true;
			this.lblRestoreEndAt.Size = new System.Drawing.Size(183, 12);
			this.lblRestoreEndAt.TabIndex = 47;
			this.lblRestoreEndAt.TabStop = false;
			this.lblRestoreEndAt.Text = "0000/00/00 00:00:00";
			// 
			// lblToFolder
			// 
			this.lblToFolder.BackColor = System.Drawing.Color.Transparent;
			this.lblToFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblToFolder.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblToFolder.Location = new System.Drawing.Point(112, 106);
			this.lblToFolder.Name = "lblToFolder";
			this.lblToFolder.ReadOnly = true;
			this.lblToFolder.Size = new System.Drawing.Size(546, 12);
			this.lblToFolder.TabIndex = 46;
			this.lblToFolder.TabStop = false;
			this.lblToFolder.Text = "XXXXX";
			// 
			// lblFromFolder
			// 
			this.lblFromFolder.BackColor = System.Drawing.Color.Transparent;
			this.lblFromFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblFromFolder.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblFromFolder.Location = new System.Drawing.Point(112, 80);
			this.lblFromFolder.Name = "lblFromFolder";
			this.lblFromFolder.ReadOnly = true;
			this.lblFromFolder.Size = new System.Drawing.Size(546, 12);
			this.lblFromFolder.TabIndex = 45;
			this.lblFromFolder.TabStop = false;
			this.lblFromFolder.Text = "XXXXX";
			// 
			// lblRestoreStartAt
			// 
			this.lblRestoreStartAt.BackColor = System.Drawing.Color.Transparent;
			this.lblRestoreStartAt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblRestoreStartAt.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblRestoreStartAt.Location = new System.Drawing.Point(86, 54);
			this.lblRestoreStartAt.Name = "lblRestoreStartAt";
			this.lblRestoreStartAt.ReadOnly = true;
			this.lblRestoreStartAt.Size = new System.Drawing.Size(183, 12);
			this.lblRestoreStartAt.TabIndex = 41;
			this.lblRestoreStartAt.TabStop = false;
			this.lblRestoreStartAt.Text = "0000/00/00 00:00:00";
			// 
			// lblStatus
			// 
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblStatus.Location = new System.Drawing.Point(86, 132);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.ReadOnly = true;
			this.lblStatus.Size = new System.Drawing.Size(572, 12);
			this.lblStatus.TabIndex = 49;
			this.lblStatus.TabStop = false;
			this.lblStatus.Text = "　　　　　\r\n　　　　　\r\n　　　　　";
			// 
			// pnlHistoryDetailList
			// 
			this.pnlHistoryDetailList.AutoScroll = true;
			this.pnlHistoryDetailList.Location = new System.Drawing.Point(20, 177);
			this.pnlHistoryDetailList.Name = "pnlHistoryDetailList";
			this.pnlHistoryDetailList.Size = new System.Drawing.Size(638, 184);
			this.pnlHistoryDetailList.TabIndex = 50;
			// 
			// btnBack
			// 
			this.btnBack.AutoSize = true;
			this.btnBack.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnBack.BackColor = System.Drawing.Color.Transparent;
			this.btnBack.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
			this.btnBack.ImageHover = null;
			this.btnBack.ImageNormal = null;
			this.btnBack.Location = new System.Drawing.Point(20, 367);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(138, 43);
			this.btnBack.TabIndex = 1;
			this.btnBack.UseVisualStyleBackColor = false;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// bwRestoreHistoryDetail
			// 
			this.bwRestoreHistoryDetail.WorkerReportsProgress = true;
			this.bwRestoreHistoryDetail.WorkerSupportsCancellation = true;
			this.bwRestoreHistoryDetail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestoreHistoryDetail_DoWork);
			this.bwRestoreHistoryDetail.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwRestoreHistoryDetail_ProgressChanged);
			this.bwRestoreHistoryDetail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRestoreHistoryDetail_RunWorkerCompleted);
			// 
			// bwRestore
			// 
			this.bwRestore.WorkerReportsProgress = true;
			this.bwRestore.WorkerSupportsCancellation = true;
			this.bwRestore.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestore_DoWork);
			this.bwRestore.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwRestore_ProgressChanged);
			this.bwRestore.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRestore_RunWorkerCompleted);
			// 
			// tmrStatus
			// 
			this.tmrStatus.Interval = 1000;
			this.tmrStatus.Tick += new System.EventHandler(this.tmrStatus_Tick);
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
			this.btnTop.TabIndex = 64;
			this.btnTop.TabStop = false;
			this.btnTop.UseVisualStyleBackColor = false;
			this.btnTop.Click += new System.EventHandler(this.btnTop_Click);
			// 
			// btnRestoreState
			// 
			this.btnRestoreState.BackColor = System.Drawing.Color.Transparent;
			this.btnRestoreState.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreState.BackgroundImage")));
			this.btnRestoreState.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRestoreState.Cursor = System.Windows.Forms.Cursors.Default;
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
			this.btnRestoreState.TabIndex = 63;
			this.btnRestoreState.TabStop = false;
			this.btnRestoreState.Text = "復元状況";
			this.btnRestoreState.UseVisualStyleBackColor = false;
			// 
			// btnRestoreSettings
			// 
			this.btnRestoreSettings.BackColor = System.Drawing.Color.Transparent;
			this.btnRestoreSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRestoreSettings.BackgroundImage")));
			this.btnRestoreSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRestoreSettings.Cursor = System.Windows.Forms.Cursors.Hand;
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
			this.btnRestoreSettings.TabIndex = 62;
			this.btnRestoreSettings.TabStop = false;
			this.btnRestoreSettings.Text = "復元設定";
			this.btnRestoreSettings.UseVisualStyleBackColor = false;
			this.btnRestoreSettings.Click += new System.EventHandler(this.btnRestoreSettings_Click);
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
			this.btnBackupState.TabIndex = 61;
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
			this.btnBackupSettings.TabIndex = 60;
			this.btnBackupSettings.TabStop = false;
			this.btnBackupSettings.Text = "バックアップ設定";
			this.btnBackupSettings.UseVisualStyleBackColor = false;
			this.btnBackupSettings.Click += new System.EventHandler(this.btnBackupSettings_Click);
			// 
			// velrinixLabel1
			// 
			this.velrinixLabel1.BackColor = System.Drawing.Color.Transparent;
			this.velrinixLabel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.velrinixLabel1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.velrinixLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(167)))), ((int)(((byte)(52)))));
			this.velrinixLabel1.Location = new System.Drawing.Point(340, 54);
			this.velrinixLabel1.Name = "velrinixLabel1";
			this.velrinixLabel1.ReadOnly = true;
			this.velrinixLabel1.Size = new System.Drawing.Size(93, 12);
			this.velrinixLabel1.TabIndex = 66;
			this.velrinixLabel1.TabStop = false;
			this.velrinixLabel1.Text = "終了日時：";
			// 
			// velrinixLabel2
			// 
			this.velrinixLabel2.BackColor = System.Drawing.Color.Transparent;
			this.velrinixLabel2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.velrinixLabel2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.velrinixLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(167)))), ((int)(((byte)(52)))));
			this.velrinixLabel2.Location = new System.Drawing.Point(20, 54);
			this.velrinixLabel2.Name = "velrinixLabel2";
			this.velrinixLabel2.ReadOnly = true;
			this.velrinixLabel2.Size = new System.Drawing.Size(93, 12);
			this.velrinixLabel2.TabIndex = 65;
			this.velrinixLabel2.TabStop = false;
			this.velrinixLabel2.Text = "開始日時：";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(9, 70);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(660, 2);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 67;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(9, 122);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(660, 2);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox3.TabIndex = 69;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(9, 96);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(660, 2);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 68;
			this.pictureBox2.TabStop = false;
			// 
			// velrinixLabel3
			// 
			this.velrinixLabel3.BackColor = System.Drawing.Color.Transparent;
			this.velrinixLabel3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.velrinixLabel3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.velrinixLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(167)))), ((int)(((byte)(52)))));
			this.velrinixLabel3.Location = new System.Drawing.Point(20, 80);
			this.velrinixLabel3.Name = "velrinixLabel3";
			this.velrinixLabel3.ReadOnly = true;
			this.velrinixLabel3.Size = new System.Drawing.Size(182, 12);
			this.velrinixLabel3.TabIndex = 71;
			this.velrinixLabel3.TabStop = false;
			this.velrinixLabel3.Text = "復元元フォルダ：";
			// 
			// velrinixLabel4
			// 
			this.velrinixLabel4.BackColor = System.Drawing.Color.Transparent;
			this.velrinixLabel4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.velrinixLabel4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.velrinixLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(167)))), ((int)(((byte)(52)))));
			this.velrinixLabel4.Location = new System.Drawing.Point(20, 106);
			this.velrinixLabel4.Name = "velrinixLabel4";
			this.velrinixLabel4.ReadOnly = true;
			this.velrinixLabel4.Size = new System.Drawing.Size(182, 12);
			this.velrinixLabel4.TabIndex = 70;
			this.velrinixLabel4.TabStop = false;
			this.velrinixLabel4.Text = "復元先フォルダ：";
			// 
			// velrinixLabel5
			// 
			this.velrinixLabel5.BackColor = System.Drawing.Color.Transparent;
			this.velrinixLabel5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.velrinixLabel5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.velrinixLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(167)))), ((int)(((byte)(52)))));
			this.velrinixLabel5.Location = new System.Drawing.Point(20, 132);
			this.velrinixLabel5.Name = "velrinixLabel5";
			this.velrinixLabel5.ReadOnly = true;
			this.velrinixLabel5.Size = new System.Drawing.Size(89, 12);
			this.velrinixLabel5.TabIndex = 72;
			this.velrinixLabel5.TabStop = false;
			this.velrinixLabel5.Text = "ステータス：";
			// 
			// pnlRowHeader
			// 
			this.pnlRowHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.pnlRowHeader.Location = new System.Drawing.Point(20, 158);
			this.pnlRowHeader.Name = "pnlRowHeader";
			this.pnlRowHeader.Size = new System.Drawing.Size(617, 20);
			this.pnlRowHeader.TabIndex = 0;
			// 
			// lblPage
			// 
			this.lblPage.BackColor = System.Drawing.Color.Transparent;
			this.lblPage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblPage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
			this.lblPage.Location = new System.Drawing.Point(198, 377);
			this.lblPage.Name = "lblPage";
			this.lblPage.ReadOnly = true;
			this.lblPage.Size = new System.Drawing.Size(332, 12);
			this.lblPage.TabIndex = 73;
			this.lblPage.TabStop = false;
			this.lblPage.Text = "　　　　　";
			this.lblPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnListPrev
			// 
			this.btnListPrev.BackColor = System.Drawing.Color.Transparent;
			this.btnListPrev.FlatAppearance.BorderSize = 0;
			this.btnListPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnListPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnListPrev.Image")));
			this.btnListPrev.ImageHover = null;
			this.btnListPrev.ImageNormal = null;
			this.btnListPrev.Location = new System.Drawing.Point(536, 367);
			this.btnListPrev.Name = "btnListPrev";
			this.btnListPrev.Size = new System.Drawing.Size(58, 28);
			this.btnListPrev.TabIndex = 74;
			this.btnListPrev.UseVisualStyleBackColor = false;
			this.btnListPrev.Click += new System.EventHandler(this.btnListPrev_Click);
			// 
			// btnListNext
			// 
			this.btnListNext.BackColor = System.Drawing.Color.Transparent;
			this.btnListNext.FlatAppearance.BorderSize = 0;
			this.btnListNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnListNext.Image = ((System.Drawing.Image)(resources.GetObject("btnListNext.Image")));
			this.btnListNext.ImageHover = null;
			this.btnListNext.ImageNormal = null;
			this.btnListNext.Location = new System.Drawing.Point(600, 367);
			this.btnListNext.Name = "btnListNext";
			this.btnListNext.Size = new System.Drawing.Size(58, 28);
			this.btnListNext.TabIndex = 75;
			this.btnListNext.UseVisualStyleBackColor = false;
			this.btnListNext.Click += new System.EventHandler(this.btnListNext_Click);
			// 
			// VELRINIXRestoreState2Form
			// 
			this.ClientSize = new System.Drawing.Size(678, 420);
			this.Controls.Add(this.lblPage);
			this.Controls.Add(this.pnlRowHeader);
			this.Controls.Add(this.btnListPrev);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.btnListNext);
			this.Controls.Add(this.velrinixLabel5);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lblRestoreStartAt);
			this.Controls.Add(this.lblRestoreEndAt);
			this.Controls.Add(this.velrinixLabel1);
			this.Controls.Add(this.velrinixLabel2);
			this.Controls.Add(this.btnTop);
			this.Controls.Add(this.btnRestoreState);
			this.Controls.Add(this.btnRestoreSettings);
			this.Controls.Add(this.btnBackupState);
			this.Controls.Add(this.btnBackupSettings);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.pnlHistoryDetailList);
			this.Controls.Add(this.lblToFolder);
			this.Controls.Add(this.lblFromFolder);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.velrinixLabel3);
			this.Controls.Add(this.velrinixLabel4);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VELRINIXRestoreState2Form";
			this.ShowIcon = true;
			this.Text = "クラウド保管箱 自動バックアップツール";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VELRINIXRestoreState2Form_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreState2Form_FormClosed);
			this.Shown += new System.EventHandler(this.VELRINIXRestoreState2Form_Shown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		///
		/// Clean up any resources being used.
		/// 
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The file list is disposed here. The other lists are only dropped, because
					// their controls are disposed along with the panels that hold them.
					m_datHistoryData = null;
					if (null != m_datRestoreHistoryFileList)
					{
						m_datRestoreHistoryFileList.Dispose();
						m_datRestoreHistoryFileList = null;
					}
					m_lstSituation = null;
					m_lstSituationValue = null;
					m_lstStatusLabel = null;
					m_lstStatusValue = null;
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// base.Dispose runs in finally, so the form's own resources are released even
					// if disposing the file list throws.
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}
		#endregion
	}
}
