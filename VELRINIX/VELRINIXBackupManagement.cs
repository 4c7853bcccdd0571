using System;
#if DEBUG
using System.Diagnostics;
#endif
using System.Drawing;
#if DEBUGLOG
#endif
using System.Windows.Forms;
using System.Reflection;

using Bratadex;
using Bratadex.Api;
using Bratadex.TeltaNix;
using Bratadex.Utils;
using String = System.String;
using VELRINIX;

namespace VELRINIX
{
	/// <summary>
	/// バックアップ管理クラス
	/// </summary>
	public class VELRINIXBackupManagement : IDisposable
	{
		/// <summary>
		/// パラメータ（共通）
		/// </summary>

		// 開始位置
		private	Point	m_ptLocation;

		/// <summary>
		///  挙動制御（バックアップ実行）
		/// <summary>

		// 実行リスト
		private	BackupState2List	m_lstBackupState2;

		/// <summary>
		///  挙動制御（バックアップ表示）
		/// <summary>

		// 通知アイコンの領域
		private	NotifyIcon	m_NotifyIcon;

		/// <summary>
		/// 構造初期化
		/// </summary>
		/// <returns>VELRINIXBackupManagement</returns>
		public static VELRINIXBackupManagement Create()
		{
			VELRINIXBackupManagement obj = null;

			try
			{
				obj = new VELRINIXBackupManagement();
			}
			catch (OutOfMemoryException ex)
			{
				// エラー
				BaseLog.WriteErrorLogWithException("Libs\\VELRINIXBackupManagement.cpp", "VELRINIX::VELRINIXBackupManagement::Create", 33, BaseError.GetErrorMessage(1002), ex);

#if DEBUG
				Debug.WriteLine(ex);
#endif
			}

			return obj;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VELRINIXBackupManagement()
		{
			m_ptLocation = new Point(0, 0);

			m_lstBackupState2 = new BackupState2List();

			m_NotifyIcon = null;
		}


		/// <summary>
		/// 子リソースを解放
		/// </summary>
		private void ReleaseChildResources()
		{
			// 動的メモリ解放
			//ポインタの無効化（各要素の解放処理）
			{
				if (null != m_lstBackupState2)
				{
					IDisposable tDisp = m_lstBackupState2 as IDisposable;
					if (null != tDisp)
					{
						tDisp.Dispose();
					}

					m_lstBackupState2 = null;
				}
			}

		}

		/// <summary>
		/// バックアップ実行
		/// </summary>
		/// <param name="datHistoryData">データベース：履歴データの参照</param>
		/// <param name="cExecutionMode">実行モード</param>
		/// <param name="BackupCompletedEventHandler">バックアップ完了イベントハンドラ</param>
		public void ExecBackup(ref HistoryData datHistoryData, char cExecutionMode, EventHandler<VELRINIXBackupState2Form.BackupCompleteEventArgs> BackupCompletedEventHandler)
		{
			VELRINIXBackupState2Form	tVELRINIXBackupState2 = null;

			char	cOperationMode = '\0';

			if ('0' == CheckExecBackup(datHistoryData.ClientAutobackupId))
			{
				if ('2' == cExecutionMode)
				{
					cOperationMode = '2';
				}
				else if ('1' == cExecutionMode)
				{
					cOperationMode = '1';
				}

				tVELRINIXBackupState2 = new VELRINIXBackupState2Form(datHistoryData, cOperationMode);
				tVELRINIXBackupState2.Visible = false;
				tVELRINIXBackupState2.Disposed += new EventHandler(DisposedBackup);
				tVELRINIXBackupState2.VisibleChanged += new EventHandler(VisibleChangedBackup);

				if (null != BackupCompletedEventHandler)
				{
					tVELRINIXBackupState2.BackupCompleted += BackupCompletedEventHandler;
				}

				tVELRINIXBackupState2.Location2 = new Point(0,0);
				tVELRINIXBackupState2.NotifyIcon = m_NotifyIcon;

				m_lstBackupState2.Add(tVELRINIXBackupState2);

				int nVELRINIXBackupState2Index = m_lstBackupState2.Count - 1;
				((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2Index]).Exec();
			}
		}

		/// <summary>
		/// バックアップ表示
		/// </summary>
		/// <param name="datHistoryData">データベース：履歴データの参照</param>
		/// <param name="ptLocation">開始位置</param>
		/// <param name="closedHandler">クローズ イベントハンドラ</param>
		/// <param name="visibleChangedHandler">可視化 イベントハンドラ</param>
		/// <returns>バックアップ実行（化）中状態</returns>
		public VELRINIXBackupState2Form DispBackup(HistoryData datHistoryData, Point ptLocation, FormClosedEventHandler closedHandler, EventHandler visibleChangedHandler)
		{
			int nVELRINIXBackupState2FormIndex = SearchDispIndex(datHistoryData.ClientAutobackupId);

			if (!CheckDispBackup(datHistoryData.ClientAutobackupId))
			{
				nVELRINIXBackupState2FormIndex = SearchDispIndex(datHistoryData.ClientAutobackupId);

				if (0 > nVELRINIXBackupState2FormIndex)
				{
					VELRINIXBackupState2Form	tVELRINIXBackupState2 = new VELRINIXBackupState2Form(datHistoryData, '4');
					tVELRINIXBackupState2.Disposed += new EventHandler(DisposedBackup);

					if (null != closedHandler)
					{
						tVELRINIXBackupState2.FormClosed += closedHandler;
					}

					if (null != visibleChangedHandler)
					{
						tVELRINIXBackupState2.VisibleChanged += visibleChangedHandler;
					}
					tVELRINIXBackupState2.VisibleChanged += new EventHandler(VisibleChangedBackup);

					tVELRINIXBackupState2.Location2 = ptLocation;
					tVELRINIXBackupState2.NotifyIcon = m_NotifyIcon;

					m_lstBackupState2.Add(tVELRINIXBackupState2);

					nVELRINIXBackupState2FormIndex = m_lstBackupState2.Count - 1;
				}
				else
				{
					if (null != closedHandler)
					{
						((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex]).FormClosed += closedHandler;
					}

					if (null != visibleChangedHandler)
					{
						((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex]).VisibleChanged += visibleChangedHandler;
					}

					((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex]).Location2 = ptLocation;
					((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex]).Location = ptLocation;
				}

				((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex]).Disp();
			}

			return (VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2FormIndex];
		}

		/// <summary>
		/// バックアップ実行中キャンセル
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		public void CancelBackup(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = SearchExecIndex(strClientAutobackupId);

			if (0 <= nVELRINIXBackupState2Index)
			{
				((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2Index]).Cancel('3');
			}
		}

		/// <summary>
		/// すべてのバックアップ実行中キャンセル
		/// </summary>
		public void CancelBackupAll()
		{
			if (null != VELRINIXGlobal.BackupSettings)
			{
				// バックアップ
				for (int ni = 0; VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count > ni; ni++)
				{
					string strClientAutobackupId = VELRINIXGlobal.BackupSettings.BackupFolderDataList[ni].ClientAutobackupId;

					if (!String.IsNullOrEmpty(strClientAutobackupId))
					{
						CancelBackup(strClientAutobackupId);
					}
				}
			}
		}

		/// <summary>
		/// バックアップ実行状態確認
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		/// <return>バックアップ実行状態</return>
		public char CheckExecBackup(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = SearchExecIndex(strClientAutobackupId);

			if (0 > nVELRINIXBackupState2Index)
			{
				return '0';
			}
			else
			{
				int iOperationMode = ((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2Index]).GetOperationMode();
				switch (iOperationMode)
				{
				case '1':
					return '1';
				case '2':
					return '2';
				case '3':
					return '3';
				default:
					return '0';
				}
			}
		}

		/// <summary>
		/// バックアップ実行状態確認
		/// </summary>
		/// <return>バックアップ実行状態（バックアップまたは実行中ならtrue）</return>
		public bool CheckBackupExec()
		{
			bool	bReturn = false;
			string	strClientAutobackupId;

			if (null == VELRINIXGlobal.BackupSettings)
			{
				return false;
			}

			for (int ni = 0; VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count > ni; ni++)
			{
				strClientAutobackupId = VELRINIXGlobal.BackupSettings.BackupFolderDataList[ni].ClientAutobackupId;

				if (!String.IsNullOrEmpty(strClientAutobackupId))
				{
					if ('0' != CheckExecBackup(strClientAutobackupId))
					{
						bReturn = true;

						break;	// for
					}
				}
			}

			return bReturn;
		}

		/// <summary>
		/// バックアップ表示状態確認
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		/// <return>バックアップ表示状態</return>
		public bool CheckDispBackup(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = SearchDispIndex(strClientAutobackupId);
			if (0 > nVELRINIXBackupState2Index)
			{
				return false;
			}
			else
			{
				return ((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2Index]).Visible ? true : false;
			}
		}

		/// <summary>
		/// バックアップ表示位置取得
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		/// <return>バックアップ表示位置</return>
		public Point GetBackupLocation(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = SearchDispIndex(strClientAutobackupId);

			if (0 > nVELRINIXBackupState2Index)
			{
				return new Point(0,0);
			}
			return ((VELRINIXBackupState2Form)m_lstBackupState2[nVELRINIXBackupState2Index]).Location;
		}

		/// <summary>
		///  NotifyIconのセットを行う
		/// </summary>
		/// <param name="notifyIcon">NotifyIconのHandle</param>
		public void SetNotifyIcon(NotifyIcon notifyIcon)
		{
			m_NotifyIcon = notifyIcon;
		}

		/// <summary>
		///  tasktrayIconの変更を行う（Normal）
		/// </summary>
		public void ChangeIconNormal()
		{
			m_NotifyIcon.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("app.ico"));
		}

		/// <summary>
		///  tasktrayIconの変更を行う（Upload）
		/// </summary>
		public void ChangeIconUpload()
		{
			m_NotifyIcon.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("upload.ico"));
		}

		/// <summary>
		/// バックアップ実行の検索
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		/// <return>バックアップ実行のインデックス</return>
		public int SearchExecIndex(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = -1;
			int nLoop;

			if (null == m_lstBackupState2)
			{
				nVELRINIXBackupState2Index = -1;
			}
			else
			{
				for (nLoop = 0; m_lstBackupState2.Count > nLoop; nLoop++)
				{
					if (((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).IsDisposed)
					{
						continue;
					}
					if ('4' == ((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).GetOperationMode())
					{
						continue;
					}
					if (null == ((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).GetClientAutobackupId())
					{
						continue;
					}
					if (((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).GetClientAutobackupId() != strClientAutobackupId)
					{
						continue;
					}

					nVELRINIXBackupState2Index = nLoop;
					break;	// for nLoop
				}
			}

			return nVELRINIXBackupState2Index;
		}

		/// <summary>
		/// バックアップ表示の検索
		/// </summary>
		/// <param name="strClientAutobackupId">クライアント保管先</param>
		/// <return>バックアップ表示のインデックス</return>
		public int SearchDispIndex(string strClientAutobackupId)
		{
			int nVELRINIXBackupState2Index = -1;
			int nLoop;

			if (null == m_lstBackupState2)
			{
				nVELRINIXBackupState2Index = -1;
			}
			else
			{
				for (nLoop = 0; m_lstBackupState2.Count > nLoop; nLoop++)
				{
					if (((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).IsDisposed)
					{
						continue;
					}
					if (null == ((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).GetClientAutobackupId())
					{
						continue;
					}
					if (((VELRINIXBackupState2Form)m_lstBackupState2[nLoop]).GetClientAutobackupId() != strClientAutobackupId)
					{
						continue;
					}

					nVELRINIXBackupState2Index = nLoop;
					break;	// for nLoop
				}
			}

			return nVELRINIXBackupState2Index;
		}

		/// <summary>
		/// VELRINIXBackupState2Formのクローズイベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">プロパティ</param>
		private void DisposedBackup(object sender, EventArgs e)
		{
			VELRINIXBackupState2Form state2Remove = sender as VELRINIXBackupState2Form;
			int nIndex = 0;

			// バックアップ
			if ((null != state2Remove.GetClientAutobackupId()) && (0 < state2Remove.GetClientAutobackupId().Length))
			{
				nIndex = SearchDispIndex(state2Remove.GetClientAutobackupId());
				if (0 <= nIndex)
				{
					VELRINIXBackupState2Form tVELRINIXBackupState2 = m_lstBackupState2[nIndex] as VELRINIXBackupState2Form;

					m_lstBackupState2.RemoveAt(nIndex);

					if (null != tVELRINIXBackupState2)
					{
						tVELRINIXBackupState2.Dispose();
					}
				}
			}

		}

		/// <summary>
		/// VELRINIXBackupState2Formの表示イベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">プロパティ</param>
		private void VisibleChangedBackup(object sender, EventArgs e)
		{
			VELRINIXBackupState2Form state2Change = sender as VELRINIXBackupState2Form;
			bool bVisible = state2Change.Visible;
		}


		/// <summary>
		/// 開始位置
		/// </summary>
		public Point Location
		{
			get
			{
				return m_ptLocation;
			}
			set
			{
				m_ptLocation = value;
			}
		}

		/// <summary>
		/// 実行リスト
		/// </summary>
		public BackupState2List BackupState2List
		{
			get
			{
				return m_lstBackupState2;
			}
			set
			{
				m_lstBackupState2 = value;
			}
		}

		/// <summary>
		/// 通知アイコンの領域
		/// </summary>
		public NotifyIcon NotifyIcon
		{
			get
			{
				return m_NotifyIcon;
			}
			set
			{
				m_NotifyIcon = value;
			}
		}


		#region IDisposable メンバ

		/// <summary>
		/// ムキューリソースを即時解放
		/// </summary>
		/// <param name="bDisposing">重複防止識別子</param>
		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				ReleaseChildResources();
			}
		}

		/// <summary>
		/// ムキューリソースの即時解放
		/// </summary>
		/// <remarks>
		/// NOTE: Leave out the finalizer altogether if this class doesn't
		/// own unmanaged resources itself, but leave the other methods
		/// exactly as they are. 
		/// </remarks>
		public void Dispose()
		{
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

	}
}
