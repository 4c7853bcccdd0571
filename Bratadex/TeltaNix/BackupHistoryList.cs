/*
 * Adds a categorised HistoryDataList property and a null-on-failure factory to HistoryListFile,
 * which does all other list and file handling; the base constructor gets a fixed name and number.
 */
using System;
using System.ComponentModel;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// バックアップ履歴リスト (アカウントごとのファイル、新しい順)
	/// </summary>
	[Serializable()]
	public class BackupHistoryList : HistoryListFile {
		public static string FileBaseMultiBytes {
			get { return "VELRINIXBackupHistoryList"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static BackupHistoryList Create() {
			BackupHistoryList r = null;
			try {
				r = new BackupHistoryList();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryList::Create", 14041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public BackupHistoryList() : base("BackupHistoryList", 14000) {
		}

		[Category("バックアップ履歴")]
		public override HistoryDataList HistoryDataList {
			get { return base.HistoryDataList; }
			set { base.HistoryDataList = value; }
		}
	}
}
