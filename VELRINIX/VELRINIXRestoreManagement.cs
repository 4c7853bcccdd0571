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
using VELRINIX;

namespace VELRINIX
{
	/// <summary>
	/// RestoreState2Formのリスト
	/// </summary>
	public class RestoreState2List : System.Collections.Generic.List<System.Windows.Forms.Form>
	{
	}

	/// <summary>
	/// リストア管理クラス
	/// </summary>
	public class VELRINIXRestoreManagement : IDisposable
	{
		/// <summary>
		/// パラメータ（共通）
		/// </summary>

		// 開始位置
		private	Point	m_ptLocation;

		/// <summary>
		///  挙動制御（リストア実行）
		/// <summary>

		// 実行リスト
		private RestoreState2List	m_lstRestoreState2;

		/// <summary>
		///  挙動制御（リストア表示）
		/// <summary>

		// 通知アイコンの領域
		private	NotifyIcon	m_NotifyIcon;

		/// <summary>
		/// 構造初期化
		/// </summary>
		/// <returns>VELRINIXRestoreManagement</returns>
		public static VELRINIXRestoreManagement Create()
		{
			VELRINIXRestoreManagement obj = null;

			try
			{
				obj = new VELRINIXRestoreManagement();
			}
			catch (OutOfMemoryException ex)
			{
				// エラー
				BaseLog.WriteErrorLogWithException("Libs\\VELRINIXRestoreManagement.cpp", "VELRINIX::VELRINIXRestoreManagement::Create", 32, BaseError.GetErrorMessage(1002), ex);

#if DEBUG
				Debug.WriteLine(ex);
#endif
			}

			return obj;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VELRINIXRestoreManagement()
		{
			m_ptLocation = new Point(0, 0);

			m_lstRestoreState2 = new RestoreState2List();
		}


		/// <summary>
		/// 子リソースを解放
		/// </summary>
		private void ReleaseChildResources()
		{
			// 動的メモリ解放
			//ポインタの無効化（各要素の解放処理）
			{
				if (null != m_lstRestoreState2)
				{
					IDisposable tDisp = m_lstRestoreState2 as IDisposable;
					if (null != tDisp)
					{
						tDisp.Dispose();
					}

					m_lstRestoreState2 = null;
				}
			}

		}

		/// <summary>
		/// リストア実行
		/// </summary>
		/// <param name="datHistoryData">データベース：履歴データの参照</param>
		/// <param name="datRestoreHistoryFileList">リストア履歴内ファイルリスト</param>
		/// <param name="RestoreCompleted">リストア完了イベントハンドラ</param>
		/// <returns>エラーコード</returns>
		public int ExecRestore(HistoryData datHistoryData, RestoreHistoryFileList datRestoreHistoryFileList, EventHandler RestoreCompleted)
		{
			VELRINIXRestoreState2Form	tVELRINIXRestoreState2 = null;
			int nErrorCode = 0;

			if ('0' == CheckExecRestore(datHistoryData.ClientRestoreId))
			{
				if (!Bratadex.Api.Path.FileExist(datHistoryData.ToFolder))
				{
					nErrorCode = 1004;
					BaseLog.WriteErrorLog("Libs\\VELRINIXRestoreManagement.cpp", "VELRINIX::VELRINIXRestoreManagement::ExecRestore", 89, BaseError.GetErrorMessage(1004));	// エラーコード[1004]
				}
				else
				{
					tVELRINIXRestoreState2 = new VELRINIXRestoreState2Form(datHistoryData, datRestoreHistoryFileList, '2');
					tVELRINIXRestoreState2.Visible = false;
					tVELRINIXRestoreState2.Disposed += new EventHandler(Disposed);
					tVELRINIXRestoreState2.VisibleChanged += new EventHandler(VisibleChanged);

					if (RestoreCompleted != null)
					{
						tVELRINIXRestoreState2.RestoreCompleted += RestoreCompleted;
					}

					tVELRINIXRestoreState2.Location2 = new Point(0,0);
					tVELRINIXRestoreState2.NotifyIcon = m_NotifyIcon;

					m_lstRestoreState2.Add(tVELRINIXRestoreState2);

					int nVELRINIXRestoreState2Index = m_lstRestoreState2.Count - 1;
					((m_lstRestoreState2[nVELRINIXRestoreState2Index]) as VELRINIXRestoreState2Form).Exec();

					nErrorCode = 0;
				}
			}
			
			return nErrorCode;
		}

		/// <summary>
		/// リストア表示
		/// </summary>
		/// <param name="datHistoryData">データベース：履歴データの参照</param>
		/// <param name="ptLocation">開始位置</param>
		/// <param name="FormClosed">クローズ イベントハンドラ</param>
		/// <param name="VisibleChanged">可視化 イベントハンドラ</param>
		/// <returns>リストア実行（化）中状態</returns>
		public VELRINIXRestoreState2Form DispRestore(HistoryData datHistoryData, Point ptLocation, FormClosedEventHandler FormClosed, EventHandler VisibleChanged)
		{
            VELRINIXRestoreState2Form tVELRINIXRestoreState2 = null;
			if (!CheckDispRestore(datHistoryData.ClientRestoreId))
			{
				int nVELRINIXRestoreState2Index = -1;
				nVELRINIXRestoreState2Index = SearchDispIndex(datHistoryData.ClientRestoreId);

				if (0 > nVELRINIXRestoreState2Index)
				{
					tVELRINIXRestoreState2 = new VELRINIXRestoreState2Form(datHistoryData, null, '4');
					tVELRINIXRestoreState2.Disposed += new EventHandler(Disposed);

					if (null != FormClosed)
					{
						tVELRINIXRestoreState2.FormClosed += FormClosed;
					}

					if (null != VisibleChanged)
					{
						tVELRINIXRestoreState2.VisibleChanged += VisibleChanged;
					}
					tVELRINIXRestoreState2.VisibleChanged += new EventHandler(this.VisibleChanged);

					tVELRINIXRestoreState2.Location2 = ptLocation;
					tVELRINIXRestoreState2.NotifyIcon = m_NotifyIcon;

					m_lstRestoreState2.Add(tVELRINIXRestoreState2);

					nVELRINIXRestoreState2Index = m_lstRestoreState2.Count - 1;
				}
				else
				{
					tVELRINIXRestoreState2 = (m_lstRestoreState2[nVELRINIXRestoreState2Index]) as VELRINIXRestoreState2Form;

					if (null != FormClosed)
					{
						tVELRINIXRestoreState2.FormClosed += FormClosed;
					}

					if (null != VisibleChanged)
					{
						tVELRINIXRestoreState2.VisibleChanged += VisibleChanged;
					}

					tVELRINIXRestoreState2.Location2 = ptLocation;
					tVELRINIXRestoreState2.Location = ptLocation;
				}

				tVELRINIXRestoreState2.Disp();
			}

			return tVELRINIXRestoreState2;
		}

		/// <summary>
		/// リストア実行中キャンセル
		/// </summary>
		/// <param name="strClientRestoreId">クライアント展開先</param>
		public void CancelRestore(string strClientRestoreId)
		{
			int nVELRINIXRestoreState2Index = SearchExecIndex(strClientRestoreId);

			if (0 <= nVELRINIXRestoreState2Index)
			{
				(m_lstRestoreState2[nVELRINIXRestoreState2Index] as VELRINIXRestoreState2Form).Cancel('3');
			}
		}

		/// <summary>
		/// すべてのリストア実行中キャンセル
		/// </summary>
		public void CancelRestoreAll()
		{
			int nLoop;
			string strClientRestoreId = string.Empty;

			RestoreState2List tVELRINIXRestoreState2List = m_lstRestoreState2;
			if (tVELRINIXRestoreState2List != null)
			{
				for (nLoop = 0; m_lstRestoreState2.Count > nLoop; nLoop++)
				{
					strClientRestoreId = (m_lstRestoreState2[nLoop] as VELRINIXRestoreState2Form).GetClientRestoreId();
					if (!string.IsNullOrEmpty(strClientRestoreId))
					{
						CancelRestore(strClientRestoreId);
					}
				}
			}
		}

		/// <summary>
		/// リストア実行状態確認
		/// </summary>
		/// <param name="strClientRestoreId">クライアント展開先</param>
		/// <returns>リストア実行状態</returns>
		public char CheckExecRestore(string strClientRestoreId)
		{
			int nVELRINIXRestoreState2Index = SearchExecIndex(strClientRestoreId);

			if (0 > nVELRINIXRestoreState2Index)
			{
				return '0';
			}
			else
			{
				int nOperationMode = (m_lstRestoreState2[nVELRINIXRestoreState2Index] as VELRINIXRestoreState2Form).GetOperationMode();
				switch (nOperationMode)
				{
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
		/// リストア実行状態確認
		/// </summary>
		/// <returns>リストア実行状態（リストアまたは実行中ならtrue）</returns>
		public bool CheckRestoreExec()
		{
			bool	   bReturn = false;
			int		   nLoop;
			string	   strClientRestoreId = string.Empty;
			RestoreState2List tVELRINIXRestoreState2List = m_lstRestoreState2;
			if (tVELRINIXRestoreState2List == null)
			{
				return false;
			}

			for (nLoop = 0; m_lstRestoreState2.Count > nLoop; nLoop++)
			{
				strClientRestoreId = (m_lstRestoreState2[nLoop] as VELRINIXRestoreState2Form).GetClientRestoreId();
				if (!string.IsNullOrEmpty(strClientRestoreId))
				{
					if ('0' != CheckExecRestore(strClientRestoreId))
					{
						bReturn = true;

						break;	// for nLoop
					}
				}
			}

			return bReturn;
		}

		/// <summary>
		/// リストア表示状態確認
		/// </summary>
		/// <param name="strRestoreId">クライアント展開先</param>
		/// <returns>リストア表示状態</returns>
		public bool CheckDispRestore(string strRestoreId)
		{
			int nVELRINIXRestoreState2Index = SearchDispIndex(strRestoreId);
			if (0 > nVELRINIXRestoreState2Index)
			{
				return false;
			}
			else
			{
				return (m_lstRestoreState2[nVELRINIXRestoreState2Index] as VELRINIXRestoreState2Form).Visible ? true : false;
			}
		}

		/// <summary>
		/// リストア表示位置取得
		/// </summary>
		/// <param name="strRestoreId">クライアント展開先</param>
		/// <returns>リストア表示位置</returns>
		public Point GetRestoreLocation(string strRestoreId)
		{
			int nVELRINIXRestoreState2Index = SearchDispIndex(strRestoreId);

			if (0 > nVELRINIXRestoreState2Index)
			{
				return new Point(0,0);
			}
			return (m_lstRestoreState2[nVELRINIXRestoreState2Index] as VELRINIXRestoreState2Form).Location;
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
		/// VELRINIXRestoreState2Formのクローズイベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">プロパティ</param>
		private void Disposed(object sender, EventArgs e)
		{
			VELRINIXRestoreState2Form VELRINIXRestoreState2Remove = sender as VELRINIXRestoreState2Form;
			int nVELRINIXRestoreState2Index = 0;

			if (!string.IsNullOrEmpty(VELRINIXRestoreState2Remove.GetClientRestoreId()))
			{
				nVELRINIXRestoreState2Index = (null != m_lstRestoreState2) ? m_lstRestoreState2.IndexOf(VELRINIXRestoreState2Remove) : -1;

				if (nVELRINIXRestoreState2Index >= 0)
				{
					if (m_lstRestoreState2[nVELRINIXRestoreState2Index] != null)
					{
						System.IDisposable tDisp = m_lstRestoreState2[nVELRINIXRestoreState2Index] as System.IDisposable;
						m_lstRestoreState2[nVELRINIXRestoreState2Index] = null;
						if (null != tDisp)
						{
							tDisp.Dispose();
						}
					}

					m_lstRestoreState2.RemoveAt(nVELRINIXRestoreState2Index);
				}
			}
		}

		/// <summary>
		/// VELRINIXRestoreState2Formの表示イベント
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e">プロパティ</param>
		private void VisibleChanged(object sender, EventArgs e)
		{
			VELRINIXRestoreState2Form state2Change = sender as VELRINIXRestoreState2Form;
			bool bVisible = state2Change.Visible;
		}

		/// <summary>
		/// リストア実行の検索
		/// </summary>
		/// <param name="strClientRestoreId">クライアント展開先</param>
		/// <returns>リストア実行のインデックス</returns>
		private int SearchExecIndex(string strClientRestoreId)
		{
			int nVELRINIXRestoreState2Index = -1;
			int nLoop;
			VELRINIXRestoreState2Form state2Form;
			RestoreState2List tVELRINIXRestoreState2List = m_lstRestoreState2;
			if (null == tVELRINIXRestoreState2List)
			{
				nVELRINIXRestoreState2Index = -1;
			}
			else
			{
				for (nLoop = 0; m_lstRestoreState2.Count > nLoop; nLoop++)
				{
					state2Form = (m_lstRestoreState2[nLoop] as VELRINIXRestoreState2Form);
					if (state2Form.IsDisposed)
					{
						continue;
					}
					if ('4' == state2Form.GetOperationMode())
					{
						continue;
					}
					if (null == state2Form.GetClientRestoreId())
					{
						continue;
					}
					if (state2Form.GetClientRestoreId() != strClientRestoreId)
					{
						continue;
					}

					nVELRINIXRestoreState2Index = nLoop;
					break;	// for nLoop
				}
			}

			return nVELRINIXRestoreState2Index;
		}

		/// <summary>
		/// リストア表示の検索
		/// </summary>
		/// <param name="strRestoreId">クライアント展開先</param>
		/// <returns>リストア表示のインデックス</returns>
		private int SearchDispIndex(string strRestoreId)
		{
			int nVELRINIXRestoreState2Index = -1;
			int nLoop;
			VELRINIXRestoreState2Form state2Form;
			RestoreState2List tVELRINIXRestoreState2List = m_lstRestoreState2;
			if (null == tVELRINIXRestoreState2List)
			{
				nVELRINIXRestoreState2Index = -1;
			}
			else
			{
				for (nLoop = 0; m_lstRestoreState2.Count > nLoop; nLoop++)
				{
					state2Form = (m_lstRestoreState2[nLoop] as VELRINIXRestoreState2Form);
					if (state2Form.IsDisposed)
					{
						continue;
					}
					if (null == state2Form.GetClientRestoreId())
					{
						continue;
					}
					if (state2Form.GetClientRestoreId() != strRestoreId)
					{
						continue;
					}

					nVELRINIXRestoreState2Index = nLoop;
					break;	// for nLoop
				}
			}

			return nVELRINIXRestoreState2Index;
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
		public RestoreState2List RestoreState2List
		{
			get
			{
				return m_lstRestoreState2;
			}
			set
			{
				m_lstRestoreState2 = value;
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
