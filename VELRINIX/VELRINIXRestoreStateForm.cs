/*
 * Shows the restore history as a scrollable table of at most 20 rows and keeps the displayed
 * statuses current. Each time the form becomes visible, a BackgroundWorker rechecks the pending
 * entries in the shared VELRINIXGlobal.RestoreHistoryList, saves the list if any entry changed,
 * and then DispScreen rebuilds the rows on the UI thread. A one-second timer compares the snapshot
 * of drawn statuses in m_aryStatusList with the same shared list, and redraws when the count
 * differs or a pending entry's check returns '0'. Each row's detail button opens a second form
 * through RestoreManagement, whose close or hide events decide whether this form reappears or
 * closes itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using VELRINIX;
using Bratadex.Utils;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Utils;
using Bratadex.TeltaNix.Enum;

namespace VELRINIX
{
	/// <summary>
	///復元状況画面クラス
	/// </summary>
	public class VELRINIXRestoreStateForm : VELRINIXExForm
	{
/* BEGIN MEMBER */
		/// <summary>
		///復元状態リスト
		/// </summary>
		private Char[] m_aryStatusList;

		/// <summary>
		/// Holds one row panel per drawn history entry; DispScreen disposes and rebuilds its
		/// contents on every redraw.
		/// </summary>
		private System.Windows.Forms.Panel pnlHistoryList;
		/// <summary>
		/// Supports cancellation, but DoWork checks CancellationPending only once, before it scans
		/// the list.
		/// </summary>
		private System.ComponentModel.BackgroundWorker bwRestoreHistory;
		private System.Windows.Forms.Button btnTop;
		private System.Windows.Forms.Button btnRestoreState;
		private System.Windows.Forms.Button btnRestoreSettings;
		private System.Windows.Forms.Button btnBackupState;
		private System.Windows.Forms.Button btnBackupSettings;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Ticks every 1000 ms from Load until FormClosed, polling for status changes.
		/// </summary>
		private System.Windows.Forms.Timer tmrCheckRestore;
		private System.ComponentModel.IContainer components;
/* END MEMBER */

/* BEGIN EVENT_HANDLER */
		#region VELRINIXRestoreStateForm_Load(画面ロード時イベントハンドラー)
		/// <summary>
		///画面ロード時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void VELRINIXRestoreStateForm_Load(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
            // CancelAsync only has an effect if DoWork has not yet passed its initial
            // CancellationPending check, and in that case the completed handler closes this form.
            try
            {
                if (this.bwRestoreHistory != null &&
                    this.bwRestoreHistory.IsBusy)
                {
                    this.bwRestoreHistory.CancelAsync();
                }
                // The timer returns early until DispScreen has built the status snapshot, so
                // enabling it before the first draw is harmless.
                this.tmrCheckRestore.Enabled = true;
            }
            catch
            {
                throw;
            }
		}
		#endregion

		#region VELRINIXRestoreStateForm_FormClosed(フォームの閉じる時イベントハンドラー)
		/// <summary>
		///フォームの閉じる時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void VELRINIXRestoreStateForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			#region ローカル変数
			#endregion
            try
            {
                // The timer is stopped before the worker is cancelled, so no tick can start a
                // redraw on a closed form.
                if (this.tmrCheckRestore != null &&
                    this.tmrCheckRestore.Enabled)
                {
                    this.tmrCheckRestore.Enabled = false;
                }
                if (this.bwRestoreHistory != null &&
                    this.bwRestoreHistory.IsBusy)
                {
                    this.bwRestoreHistory.CancelAsync();
                }
            }
            catch
            {
                throw;
            }
		}
		#endregion

		#region VELRINIXRestoreStateForm_VisibleChanged(画面の表示状態が変更された時のイベント処理)
		/// <summary>
		///画面の表示状態が変更された時のイベント処理
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void VELRINIXRestoreStateForm_VisibleChanged(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
            try
            {
                // The history is rechecked on every showing but not on hiding;
                // AsyncLoadRestoreHistory does nothing if a run is still busy.
                if (this.Visible)
                {
                    this.AsyncLoadRestoreHistory();
                }
            }
            catch
            {
                throw;
            }
		}
		#endregion

		#region btnTop_Click(トップに戻るボタンクリック時イベントハンドラー)
		/// <summary>
		///トップに戻るボタンクリック時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void btnTop_Click(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
			// Each tab button closes this form with false and a TOP_FROM value; the buttons differ
			// only in which value they pass.
			this.CloseSelf(false, (Int32)TOP_FROM.TOP);
		}
		#endregion

		#region btnBackupSettings_Click(バックアップ設定ボタンクリック時イベントハンドラー)
		/// <summary>
		///バックアップ設定ボタンクリック時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void btnBackupSettings_Click(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
			this.CloseSelf(false, (Int32)TOP_FROM.BACKUP_SETTINGS);
		}
		#endregion

		#region btnBackupState_Click(バックアップ状況ボタンクリック時イベントハンドラー)
		/// <summary>
		///バックアップ状況ボタンクリック時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void btnBackupState_Click(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
			this.CloseSelf(false, (Int32)TOP_FROM.BACKUP_LIST);
		}
		#endregion

		#region btnRestoreSettings_Click(復元設定ボタンクリック時イベントハンドラー)
		/// <summary>
		///復元設定ボタンクリック時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <returns>なし</returns>
		private void btnRestoreSettings_Click(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
			this.CloseSelf(false, (Int32)TOP_FROM.RESTORE_SETTINGS);
		}
		#endregion

		#region btnDetail_Click(詳細ボタンクリック時イベントハンドラー)
		/// <summary>
		///詳細ボタンクリック時イベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void btnDetail_Click(object sender, EventArgs e)
		{
			#region ローカル変数
			#endregion
            // DispScreen stored the row index i as a boxed Int32 in Tag, so the unboxed value
            // indexes HistoryDataList directly and is below 20.
            Int32 iTag = (Int32)((Button)sender).Tag;
            this.OpenRestoreState2Form(VELRINIXGlobal.RestoreHistoryList.HistoryDataList[iTag]);
            // The form is hidden rather than closed, so the RestoreState2Form handlers can show it
            // again at the second form's location.
            this.HideSelf();
		}
		#endregion

		#region tmrCheckRestore_Tick(復元確認タイマーイベントハンドラー)
		/// <summary>
		///復元確認タイマーイベントハンドラー
		/// </summary>
		/// <param name="sender">イベント発生オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void tmrCheckRestore_Tick(object sender, EventArgs e)
		{
			#region ローカル変数
			Int32 iRet = 0;
			#endregion
            try
            {
                bool bStatusChanged = false;
                
                // The list has not been drawn yet, so there is nothing to compare against.
                if (m_aryStatusList == null)
                {
                    return;
                }
                // A different count means entries were added or removed since the last draw, so
                // the whole table is redrawn and the per-entry scan waits for the next tick.
                if (m_aryStatusList.Length !=  VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Count)
                {
                    iRet = this.DispScreen();
                    if (0 != iRet)
                    {
                        VELRINIXCommon.DisplayError(iRet);
                    }
                    return;
                }

                // Only entries drawn as pending ('0') are checked. Entries past the 20th were
                // never drawn and stay '\0' in the snapshot, so this loop skips them.
                for (Int32 i = 0; i < VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Count; i++)
                {
                    if (m_aryStatusList[i] != '0')
                    {
                        continue;
                    }
                    // When the check returns '0', an entry whose live Status is already '1' stays
                    // '1'. Any other entry becomes '2' and receives error '9' only if it has no
                    // error code yet. These changes stay in memory; only the worker saves the
                    // list.
                    if (VELRINIXGlobal.RestoreManagement.CheckExecRestore(VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].ClientRestoreId) == '0')
                    {
                        if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status == '1')
                        {
                            VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status = '1';
                        }
                        else
                        {
                            VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status = '2';
                            if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].ErrorStatus == '\0')
                            {
                                VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].ErrorStatus = '9';
                            }
                        }
                        bStatusChanged = true;
                    }
                }
                // Without a change, the table is left alone rather than rebuilt every second.
                if (!bStatusChanged)
                {
                    return;
                }
                iRet = this.DispScreen();
            }
            catch
            {
                throw;
            }
			// A nonzero code from either redraw path is shown here, outside the try block.
			if (0 != iRet)
			{
                VELRINIXCommon.DisplayError(iRet);
			}
		}
		#endregion

        #region bwRestoreHistory_DoWork(バックグラウンドワーカスレッド処理)
        /// <summary>
        ///バックグラウンドワーカスレッド処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void bwRestoreHistory_DoWork(object sender, DoWorkEventArgs e)
        {
            #region ローカル変数
            #endregion
            // Runs on a worker thread and touches only the shared history list, not controls; the
            // redraw happens in RunWorkerCompleted.
            BackgroundWorker bw = sender as BackgroundWorker;
            try
            {
                // A pending exit of the application is treated like a cancellation, so the
                // completed handler closes this form.
                if (bw.CancellationPending || VELRINIXGlobal.ExitDoing)
                {
                    e.Cancel = true;
                    return;
                }

                bool bApdReq = false;
                for (Int32 i = 0; i < VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Count; i++)
                {
                    HistoryData datHistoryData = VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i];
                    // Unlike the timer, which works from the drawn snapshot, this reads the live
                    // Status and writes '2' and '9' outright for each pending entry whose check
                    // returns '0'.
                    if (datHistoryData.Status == '0')
                    {
                        Char cRet = VELRINIXGlobal.RestoreManagement.CheckExecRestore(datHistoryData.ClientRestoreId);
                        if(cRet == '0')
                        {
                            datHistoryData.Status = '2';
                            datHistoryData.ErrorStatus = '9';
                            bApdReq = true;
                        }
                    }
                }
                // The file is rewritten only when at least one entry changed in this pass.
                if(!bApdReq)
                {
                    return;
                }
                // The save result is carried as the exception message, so RunWorkerCompleted can
                // parse it back. For example, a return of 12 throws Exception("12") and later
                // reaches DisplayError as 12.
                Int32 iRet = Bratadex.Velrinix.Utils.Dat.SaveRestoreHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.RestoreHistoryList);
                if (0 != iRet)
                {
                    throw new Exception(Convert.ToString(iRet));
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region bwRestoreHistory_RunWorkerCompleted(バックグラウンドワーカ処理完了時イベント)
        /// <summary>
        ///バックグラウンドワーカ処理完了時イベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void bwRestoreHistory_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            #region ローカル変数
            Int32 iRet = 0;
            #endregion
            // e.Error holds the exception rethrown from DoWork.
            if (e.Error != null)
            {
                String strErrMsg = e.Error.Message;
                // A message that is not an integer came from some other exception; it is logged
                // and reported as 9999.
                if (!Int32.TryParse(strErrMsg, out iRet))
                {
                    BaseLog.WriteErrorLog("VELRINIXRestoreStateForm.cpp", "VELRINIX::VELRINIXRestoreStateForm::bwRestoreHistory_RunWorkerCompleted", 153, strErrMsg);
                    iRet = 9999;
                }
            }
            else if (e.Cancelled)
            {
                // Reached only when DoWork set e.Cancel, that is on cancellation or application
                // exit before the scan.
                this.CloseSelf(false);
                return;
			}
            else
            {
                // A successful run redraws the table even when nothing was saved, which also gives
                // the timer its first snapshot.
                iRet = this.DispScreen();
                if (0 == iRet)
                {
                    return;
                }
            }
            VELRINIXCommon.DisplayError(iRet);
        }
        #endregion


        #region RestoreState2Form_FormClosed(復元状況２画面クローズイベントハンドラー)
        /// <summary>
        ///復元状況２画面クローズイベントハンドラー
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RestoreState2Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The second form can raise events after this form has been disposed; such events are
            // ignored.
            if (this.IsDisposed)
            {
                return;
            }
            VELRINIXRestoreState2Form frm = sender as VELRINIXRestoreState2Form;
            // Copying the second form's position back lets this form reappear wherever the user
            // moved the second form.
            this.Location = frm.Location;
            // When ParentClose is set, a nonzero OpenFormId is forwarded to CloseSelf; zero leads
            // to CloseSelf(true) instead.
            if (frm.ParentClose)
            {
                if (0 != frm.OpenFormId)
                {
                    this.CloseSelf(false, frm.OpenFormId);
                }
                else
                {
                    this.CloseSelf(true);
                }
            }
            else
            {
                this.ShowSelf();
            }
        }
        #endregion

        #region RestoreState2Form_VisibleChanged(復元状況２画面の表示状態が変更された時のイベント処理)
        /// <summary>
        ///復元状況２画面の表示状態が変更された時のイベント処理
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        /// <returns>なし</returns>
        private void RestoreState2Form_VisibleChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            VELRINIXRestoreState2Form frm = sender as VELRINIXRestoreState2Form;
            // Only hiding matters here; the branch mirrors RestoreState2Form_FormClosed, so both
            // closing and hiding the second form end in the same decision.
            if (!frm.Visible)
            {
                this.Location = frm.Location;
                if (frm.ParentClose)
                {
                    if (0 != frm.OpenFormId)
                    {
                        this.CloseSelf(false, frm.OpenFormId);
                    }
                    else
                    {
                        this.CloseSelf(true);
                    }
                }
                else
                {
                    this.ShowSelf();
                }
            }
        }
        #endregion
/* END EVENT_HANDLER */

/* BEGIN METHOD */
        #region AsyncLoadRestoreHistory(復元履歴の取得処理（非同期版）)
        /// <summary>
        ///復元履歴の取得処理（非同期版）
        /// </summary>
        /// <returns>なし</returns>
        private void AsyncLoadRestoreHistory()
        {
            #region ローカル変数
            #endregion
            // RunWorkerAsync throws InvalidOperationException on a busy worker, so this guard
            // turns a repeated request into a no-op.
            if (!this.bwRestoreHistory.IsBusy)
            {
                this.bwRestoreHistory.RunWorkerAsync();
            }
        }
        #endregion

        #region DispScreen(復元状況リストを画面へ出力)
        /// <summary>
        ///復元状況リストを画面へ出力
        /// </summary>
        /// <returns>エラーコード</returns>
        private Int32 DispScreen()
        {
            #region ローカル変数
            Int32 i = 0;
            Int32 iRet = 0;
            Int32 iWkX = 0;
            String strDisp = null;
            #endregion
            strDisp = null;
            // Disposing a control removes it from its parent's collection, so Controls[0] refers
            // to a new child on each pass until the panel is empty.
            while (this.pnlHistoryList.Controls.Count > 0)
            {
                this.pnlHistoryList.Controls[0].Dispose();
            }
            this.pnlHistoryList.Controls.Clear();
            Int32 iHeight = 0;
            Int32 iListCnt = 0;
            if (VELRINIXGlobal.RestoreHistoryList != null)
            {
                iListCnt = VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Count;
            }
            // The snapshot has a slot for every entry so the timer's length comparison matches the
            // list count, but only the first 20 slots are filled.
            m_aryStatusList = new Char[iListCnt];
            for (i = 0; i < iListCnt; i++)
            {
                //20件まで表示する
                if (20 <= i)
                {
                    break;
                }
                // A pending entry ('0') always gets the highlight colour; other rows alternate by
                // index, so row 0 is tinted and row 1 is white.
                Color clrRow = Color.White;
                if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status == '0')
                {
                    clrRow = Color.FromArgb(255, 245, 215);
                }
                else if (0 == (i % 2))
                {
                    clrRow = Color.FromArgb(238, 247, 248);
                }
                else
                {
                    clrRow = Color.FromArgb(255, 255, 255);
                }
                Panel pnlRow = new Panel();
                pnlRow.BackColor = clrRow;
                pnlRow.BorderStyle = BorderStyle.None;
                pnlRow.Location = new Point(0, iHeight);
                pnlRow.Name = "pnlRow" + i.ToString();
                // With the 638-pixel-wide history panel this gives 617, the same width as the
                // header strip of column titles.
                pnlRow.Size = new Size(this.pnlHistoryList.Width -21, 35 );
                pnlRow.TabIndex = 0;
				this.pnlHistoryList.Controls.Add(pnlRow);

                Label lblStartAt = null;
                strDisp = String.Empty;
                iRet = Common.ConvDateTimeToDateTimeStr(VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].StartAt, ref strDisp);
                if (0 != iRet)
                {
                    // A date conversion failure returns at once, leaving the rows drawn so far and
                    // a partly filled snapshot.
                    return iRet;
                }
                lblStartAt = new Label();
                lblStartAt.BackColor = clrRow;
                lblStartAt.AutoSize = false;
                lblStartAt.BorderStyle = BorderStyle.FixedSingle;
                lblStartAt.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
                lblStartAt.Location = new Point(0, 0);
                lblStartAt.Name = "lblBackupStartAt" + i.ToString();
                lblStartAt.Size = new Size(80, pnlRow.Height);
                lblStartAt.Focus();
                lblStartAt.Text = strDisp;
                lblStartAt.TextAlign = ContentAlignment.TopCenter;
                pnlRow.Controls.Add(lblStartAt);
                // iWkX is the next column's x position. Each column starts one pixel left of the
                // previous column's right edge, so adjacent borders overlap: 0, 79, 158, 300, 442,
                // 541, the same positions as the header labels.
                iWkX = lblStartAt.Width - 1;


                Label lblEndAt = null;
                strDisp = String.Empty;
                iRet = Common.ConvDateTimeToDateTimeStr(VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].EndAt, ref strDisp);
                if (0 != iRet)
                {
                    return iRet;
                }
                lblEndAt = new Label();
                lblEndAt.BackColor = clrRow;
                lblEndAt.AutoSize = false;
                lblEndAt.BorderStyle = BorderStyle.FixedSingle;
                lblEndAt.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
                lblEndAt.Location = new Point(iWkX, 0);
                lblEndAt.Name = "lblBackupEndAt" + i.ToString();
                lblEndAt.Size = new Size(80, pnlRow.Height);
                lblEndAt.Text = strDisp;
                lblEndAt.TextAlign = ContentAlignment.TopCenter;
                pnlRow.Controls.Add(lblEndAt);
                iWkX = lblEndAt.Width + iWkX - 1;

                VELRINIXLabel lblFromFolder;
                lblFromFolder = new VELRINIXLabel();
                lblFromFolder.BackColor = clrRow;
                lblFromFolder.AutoSize = false;
                lblFromFolder.BorderStyle = BorderStyle.FixedSingle;
                lblFromFolder.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
                lblFromFolder.Location = new Point(iWkX, 0);
                lblFromFolder.Name = "lblFromFolder" + i.ToString();
                lblFromFolder.Size = new Size(143,  pnlRow.Height);
                lblFromFolder.Text = VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].FromFolder;
                lblFromFolder.TextAlign = HorizontalAlignment.Center;
                pnlRow.Controls.Add(lblFromFolder);
                iWkX = lblFromFolder.Width + iWkX - 1;

                VELRINIXLabel lblToFolder;
                lblToFolder = new VELRINIXLabel();
                lblToFolder.BackColor = clrRow;
                lblToFolder.AutoSize = false;
                lblToFolder.BorderStyle = BorderStyle.FixedSingle;
                lblToFolder.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(128)));
                lblToFolder.Location = new Point(iWkX, 0);
                lblToFolder.Name = "lblToFolder" + i.ToString();
                lblToFolder.Size = new Size(143,  pnlRow.Height);
                lblToFolder.Text = VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].ToFolder;
                lblToFolder.TextAlign = HorizontalAlignment.Center;
                pnlRow.Controls.Add(lblToFolder);
                iWkX = lblToFolder.Width + iWkX - 1;

                // The status label is created with a width of 100 and the row height of 35.
                VELRINIXStatusLabel lblStatus = new VELRINIXStatusLabel(100, pnlRow.Height);
                
                lblStatus.BorderStyle = BorderStyle.FixedSingle;
                lblStatus.Name = "lblStatus" + i.ToString();
                lblStatus.Location = new Point(iWkX, 0);
                // The Status character selects the label state: '0' is TAIKI, '1' is CHUUDAN, and
                // '2' is ERROR with ErrorStatus passed as its code. Any other value leaves the
                // label unset.
                if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status == '0') 
				{
                lblStatus.SetStatus((Int32)SYORI_JOUKYOU.TAIKI);		//実行中
                }
                else if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status == '1')
                {
                    lblStatus.SetStatus((Int32)SYORI_JOUKYOU.CHUUDAN);		//完了
                }
                else if (VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status == '2')
                {
                    lblStatus.SetStatus((Int32)SYORI_JOUKYOU.ERROR, (Int32)VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].ErrorStatus);
                }
                pnlRow.Controls.Add(lblStatus);
                // Records the status as drawn; the timer compares against this value, not against
                // later changes to the live entry.
                m_aryStatusList[i] = VELRINIXGlobal.RestoreHistoryList.HistoryDataList[i].Status;
                iWkX = lblStatus.Width + iWkX - 1;

                Label lblLink = new Label();
                lblLink.AutoSize = false;
                lblLink.BorderStyle = BorderStyle.FixedSingle;
                lblLink.Location = new Point(iWkX, 0);
                lblLink.Name = "lblLink" + i.ToString();
                // The last cell fills the rest of the row: 617 - 541 = 76 pixels.
                lblLink.Size = new Size(pnlRow.Width - iWkX, pnlRow.Height);
                lblLink.Text = String.Empty;
                lblLink.TextAlign = ContentAlignment.MiddleCenter;
                pnlRow.Controls.Add(lblLink);
                VELRINIXImageButton btnDetail = new VELRINIXImageButton();
                btnDetail.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonDetail.png");
                btnDetail.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonDetailOver.png");
                btnDetail.BackColor = System.Drawing.Color.Transparent;
                btnDetail.FlatStyle = FlatStyle.Flat;
                btnDetail.FlatAppearance.BorderSize = 0;
                btnDetail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                btnDetail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
                btnDetail.Image = Bratadex.Drawing.Image.LoadBmp("imgButtonDetail.png");
                btnDetail.Name = "btnDetail" + i.ToString();
                btnDetail.AutoSize = true;
                btnDetail.TabStop = false;
                // btnDetail_Click reads this index back to find the entry.
                btnDetail.Tag = i;
                btnDetail.UseVisualStyleBackColor = false;
                btnDetail.Cursor = Cursors.Hand;
                btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
                lblLink.Controls.Add(btnDetail);
                // Each row is 35 pixels high but advances by 34, so rows sit at 0, 34, 68 and
                // share one border line.
                iHeight = pnlRow.Height + iHeight - 1;
            }
            this.pnlHistoryList.Focus();
            iRet = 0;
            return iRet;
        }
        #endregion

        #region OpenRestoreState2Form(復元状況２画面表示)
        /// <summary>
        ///復元状況２画面表示
        /// </summary>
        /// <param name="datHistoryData">復元履歴データ</param>
        private void OpenRestoreState2Form(HistoryData datHistoryData)
        {
            // DispRestore returns the form that is kept in m_frmVisible, which Dispose later
            // closes or hides. The two handlers report back when that form closes or is hidden.
            this.m_frmVisible = VELRINIXGlobal.RestoreManagement.DispRestore(datHistoryData, this.Location,
                            new FormClosedEventHandler(this.RestoreState2Form_FormClosed), new EventHandler(this.RestoreState2Form_VisibleChanged));
        }
        #endregion
/* END METHOD */
		#region コンストラクタ
		/// <summary>
		///コンストラクタ
		/// </summary>
		public VELRINIXRestoreStateForm()
		{
			// If InitializeComponent throws, bInit stays false and the partly built form is
			// disposed before the exception propagates.
			bool bInit=false;
			try
			{
				this.InitializeComponent();
				bInit=true;
			}
			finally
			{
				if(false==bInit)
					base.Dispose(true);
			}
		}
		#endregion

		#region Dispose
		/// <summary>
		///リソースを使用しているすべてのアンマネージオブジェクトを解放します
		/// </summary>
		/// <param name="disposing">マネージドオブジェクトを破棄する場合は true、しない場合は false。</param>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// A still-visible second form is closed when GetOperationMode returns '4' and
					// only hidden otherwise; the reference is then dropped so it is not handled
					// twice.
					if(null!=m_frmVisible && m_frmVisible.Visible)
					{
						//オペレーションモードを確認
						if('4' == ((VELRINIXRestoreState2Form)m_frmVisible).GetOperationMode())
						{
							m_frmVisible.CloseSelf();
						}
						else
						{
							m_frmVisible.HideSelf();
						}
						m_frmVisible=null;
					}
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// base.Dispose runs in finally, so the base cleanup still happens if closing
					// the second form throws.
					base.Dispose(disposing);
				}
			}
			else
			{
				// When called without disposing, other forms and components are not touched, only
				// the base cleanup runs.
				base.Dispose(disposing);
			}
		}
		#endregion

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		///デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXRestoreStateForm));
            this.pnlHistoryList = new System.Windows.Forms.Panel();
            this.bwRestoreHistory = new System.ComponentModel.BackgroundWorker();
            this.btnTop = new System.Windows.Forms.Button();
            this.btnRestoreState = new System.Windows.Forms.Button();
            this.btnRestoreSettings = new System.Windows.Forms.Button();
            this.btnBackupState = new System.Windows.Forms.Button();
            this.btnBackupSettings = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tmrCheckRestore = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHistoryList
            // 
            this.pnlHistoryList.AutoScroll = true;
            this.pnlHistoryList.Location = new System.Drawing.Point(20, 69);
            this.pnlHistoryList.Name = "pnlHistoryList";
            this.pnlHistoryList.Size = new System.Drawing.Size(638, 340);
            this.pnlHistoryList.TabIndex = 8;
            // 
            // bwRestoreHistory
            // 
            this.bwRestoreHistory.WorkerReportsProgress = true;
            this.bwRestoreHistory.WorkerSupportsCancellation = true;
            this.bwRestoreHistory.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestoreHistory_DoWork);
            this.bwRestoreHistory.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwRestoreHistory_RunWorkerCompleted);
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
            this.btnRestoreState.TabIndex = 58;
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
            this.btnRestoreSettings.TabIndex = 57;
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
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(20, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(617, 20);
            this.panel1.TabIndex = 60;
            // 
            // label6
            // 
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(442, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(175, 20);
            this.label6.TabIndex = 6;
            this.label6.Text = "ステータス";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(300, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(143, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = "復元先";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(158, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 20);
            this.label3.TabIndex = 3;
            this.label3.Text = "復元元";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(79, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "終了日時";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "開始日時";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrCheckRestore
            // 
            this.tmrCheckRestore.Interval = 1000;
            this.tmrCheckRestore.Tick += new System.EventHandler(this.tmrCheckRestore_Tick);
            // 
            // VELRINIXRestoreStateForm
            // 
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnTop);
            this.Controls.Add(this.btnRestoreState);
            this.Controls.Add(this.btnRestoreSettings);
            this.Controls.Add(this.btnBackupState);
            this.Controls.Add(this.btnBackupSettings);
            this.Controls.Add(this.pnlHistoryList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXRestoreStateForm";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 自動バックアップツール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXRestoreStateForm_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXRestoreStateForm_Load);
            this.VisibleChanged += new System.EventHandler(this.VELRINIXRestoreStateForm_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
