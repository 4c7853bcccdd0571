/*
 * Holds the restore history of one account. It supplies HistoryListFile with the name
 * RestoreHistoryList and a log base of 15000, so its Load and Save errors log lines from 15110 to
 * 15273. The property override only forwards to the base and adds a category attribute.
 */
using System;
using System.ComponentModel;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// 復元履歴リスト (アカウントごとのファイル、新しい順)
	/// </summary>
	[Serializable()]
	public class RestoreHistoryList : HistoryListFile {
		public static string FileBaseMultiBytes {
			get { return "VELRINIXRestoreHistoryList"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static RestoreHistoryList Create() {
			RestoreHistoryList r = null;
			try {
				r = new RestoreHistoryList();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryList::Create", 15041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public RestoreHistoryList() : base("RestoreHistoryList", 15000) {
		}

		[Category("復元履歴")]
		public override HistoryDataList HistoryDataList {
			get { return base.HistoryDataList; }
			set { base.HistoryDataList = value; }
		}
	}
}
