/*
 * Builds the file and folder paths where the tool's settings, history and log data are stored, and
 * checks whether those files exist. Each path starts at an encoding folder chosen by GetDirPath.
 * SJIS data sits beside the executable or in its VirtualStore copy. UTF8 data sits under the
 * roaming application-data folder. GetFilePath maps a data class type and an encoding to a fixed
 * .dat name placed in one of three spots: the encoding root, an account subfolder, or an account
 * plus backup/restore-id subfolder. Exists and the GetCandidateEncoding overloads build on
 * GetFilePath to decide which encoding's files a caller should read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using PathApi = Bratadex.Api.Path;
using Bratadex.TeltaNix.Enum;

namespace Bratadex.TeltaNix
{
	using File = System.IO.File;
	/// <summary>
	/// パス情報格納クラス
	/// </summary>
	//****************************************************************************
	// Public クラス
	//****************************************************************************
	public class Path
	{
		//------------------------------------------------------------
		//Module定数
		//------------------------------------------------------------
		/// <summary>
		/// 西日本ディレクトリ
		/// </summary>
		public static string GroupDir { get { return "CALTEVEX west"; } }
		
		/// <summary>
		/// アプリディレクトリ
		/// </summary>
		public static string AppDir { get { return "FletsAzukeruWestBackupTool"; } }

		/// <summary>
		/// お引越し補助データフォルダ
		/// </summary>
		public static string MigrationDataDir { get { return "MigrationData"; } }

		/// <summary>
		/// 設定保存ファイル
		/// </summary>
		public static string MigrationSettingsFileName { get { return "VELRINIXMigrationSettingsU.dat"; } }


		//****************************************************************************
		// Public メソッド
		//****************************************************************************
		//------------------------------------------------------------
		//AppData\Roaming配下の「グループ名\アプリ名」フォルダのフルパスを返す
		//------------------------------------------------------------
		public static string GetAppDataDirPath()
		{
			// The roaming root comes from PathApi. GetDirPath(UTF8), the migration helpers and
			// GetMigrationSettingsFilePath all start from this same result.
			string appDataRoamingDir = PathApi.GetRoamingDirPath();
			// Gives Roaming\CALTEVEX west\FletsAzukeruWestBackupTool, the root for all UTF8 data
			// and for the migration folders.
			return System.IO.Path.Combine(appDataRoamingDir, GroupDir, AppDir);
		}

		//絶対パスの取得
		public static string GetModuleDirPath() { return PathApi.GetStartupDirPath(); }

		//------------------------------------------------------------
		//VitualStore格納フォルダの取得
		//------------------------------------------------------------
		public static string GetVirtualStoreDirPath()
		{
			// SJIS lookups join this folder with the executable's folder path minus its drive root
			// to look for a redirected copy of the module folder.
			return System.IO.Path.Combine(PathApi.GetLocalAppDataDirPath(), "VirtualStore");
		}

		//------------------------------------------------------------
		//お引越し補助データ格納フォルダの取得
		//------------------------------------------------------------
		public static string GetMigrationDirPath()
		{
			// The migration tree always lives in the UTF8 application-data folder, whatever
			// encoding the rest of the caller's data uses.
			string appDataDir = Path.GetAppDataDirPath();
			return System.IO.Path.Combine(appDataDir, Path.MigrationDataDir);
		}

		//------------------------------------------------------------
		//お引越し補助データ格納フォルダの取得
		//------------------------------------------------------------
		public static string GetMigrationAccountDirPath(string strAccountId)
		{
			// Gives MigrationData\<account>. A null account id makes Path.Combine throw
			// ArgumentNullException, while an empty one returns the MigrationData folder itself.
			return System.IO.Path.Combine(GetMigrationDirPath(), strAccountId);
		}

		//------------------------------------------------------------
		//ファイルリスト格納フォルダの取得
		//------------------------------------------------------------
		public static string GetMigrationHistoryFileListDirPath(string strAccountId, string strBackupRestoreId)
		{
			// Nests the backup/restore id under the account folder, e.g. account "A1" and id "42"
			// give ...\MigrationData\A1\42.
			return System.IO.Path.Combine(GetMigrationAccountDirPath(strAccountId), strBackupRestoreId);
		}

		//------------------------------------------------------------
		/// <summary>
		/// ユーザー設定の保存ファイルのパスを返却します
		/// </summary>
		/// <param name="strAccountId">アカウントID</param>
		//------------------------------------------------------------
		public static string GetMigrationSettingsFilePath(string strAccountId)
		{
			string accountDir = string.Empty;

			// A null or empty account id yields an empty string rather than a path, so callers
			// must check for that before using the result.
			if (!String.IsNullOrEmpty(strAccountId))
			{
				// The settings file is always placed under the UTF8 encoding folder, never under
				// the SJIS module folder, regardless of which encoding other data for the account
				// uses.
				string encodinDir = Path.GetDirPath(DatEncoding.UTF8);
				accountDir = System.IO.Path.Combine(encodinDir, strAccountId); 
			}
			else
			{
				return string.Empty;
			}

			return System.IO.Path.Combine(accountDir, MigrationSettingsFileName);
		}


		//------------------------------------------------------------
		//ディレクトリパス取得
		//------------------------------------------------------------
		public static string GetDirPath(DatEncoding enumDatEncoding, string strAccountId, string strBackupRestoreId)
		{
			// Gives <encoding folder>\<account>\<backup/restore id>, the same folder GetFilePath
			// uses for the history file lists. Neither id is checked: a null id throws, and an
			// empty one collapses that level.
			return System.IO.Path.Combine(System.IO.Path.Combine(Path.GetDirPath(enumDatEncoding), strAccountId), strBackupRestoreId);
		}

		//------------------------------------------------------------
		//ディレクトリパス取得
		//------------------------------------------------------------
		public static string GetDirPath(DatEncoding enumDatEncoding, string strAccountId)
		{
			// Unlike GetAccountFolderPath, the account id is not checked here, so an empty id
			// returns the bare encoding folder.
			return System.IO.Path.Combine(Path.GetDirPath(enumDatEncoding), strAccountId);
		}

		//------------------------------------------------------------
		//ディレクトリパス取得
		//------------------------------------------------------------
		public static string GetDirPath(DatEncoding enumDatEncoding)
		{
			// Stays empty for an encoding value outside the two cases, which leaves every path
			// built on it relative.
			string strDirPath = String.Empty;

			switch (enumDatEncoding)
			{
				case DatEncoding.SJIS:
					{
						// Strips the drive root so the rest of the folder path can be re-rooted
						// under VirtualStore. For example, module dir C:\Program Files\App has
						// root C:\ and relative part Program Files\App.
						string moduleDir = Path.GetModuleDirPath();
						string rootPath = System.IO.Path.GetPathRoot(moduleDir);
						var relativeModuleDir = moduleDir.Substring(rootPath.Length);

						// That example becomes <LocalAppData>\VirtualStore\Program Files\App.
						var virtualStoreDir = System.IO.Path.Combine(Path.GetVirtualStoreDirPath(), relativeModuleDir);
						// Only the existence of the redirected folder decides the choice; its
						// contents are not checked. So an empty VirtualStore copy still wins over
						// the module folder.
						if (Directory.Exists(virtualStoreDir))
						{
							strDirPath = virtualStoreDir;
						}
						else
						{
							// With no redirected copy, SJIS data is read beside the executable
							// itself.
							strDirPath = moduleDir;
						}
					}
					break;
				case DatEncoding.UTF8:
					strDirPath = Path.GetAppDataDirPath();
					break;
			}
			return strDirPath;
		}

		//------------------------------------------------------------
		//ファイルパス取得
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GetFilePath(string strAccountId, string strBackupRestoreId, Type typClass, DatEncoding enumDatEncoding, ref string strFilePath)
		{
			// This overload discards the sub path. The sub path is filled only for
			// BackupHistoryFileList, so this overload suits callers that need only the main file.
			string subFilePath = null;
			subFilePath = string.Empty;
			return GetFilePath(strAccountId, strBackupRestoreId, typClass, enumDatEncoding, ref strFilePath, ref subFilePath);
		}


		//------------------------------------------------------------
		//ファイルパス取得
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GetFilePath(string strAccountId, string strBackupRestoreId, Type typClass, DatEncoding enumDatEncoding, ref string strMainFilePath, ref string strSubFilePath)
		{
			// A null type returns false before any path is built. This also keeps Exists from
			// calling Equals on a null type.
			if (typClass == null)
			{ return false;  }

			string fileName = String.Empty;
			// The encoding folder is resolved before the type is examined. So the SJIS
			// VirtualStore directory check runs even when the type is later rejected.
			string dirPath = Path.GetDirPath(enumDatEncoding);

			string fileInfo = String.Empty;

			// Connection and login settings sit directly in the encoding folder and need no
			// account id. That is why GetCandidateEncoding(Type) can find them even though it
			// passes empty ids.
			if (typClass == typeof(ConnectSettings))
			{
				switch(enumDatEncoding)
				{
				    // The UTF8 name is the SJIS name plus a trailing U. An encoding outside these
				    // cases leaves fileName empty, so the file name becomes just ".dat".
				    case DatEncoding.SJIS:	fileName = "VELRINIXConnectSettings";		break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXConnectSettingsU";		break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, fileInfo);
				return true;
			}
			else if (typClass == typeof(LoginSettings))
			{
				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXLoginSettings";			break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXLoginSettingsU";			break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, fileInfo);
				return true;
			}
			else if (typClass == typeof(AutobackupNextSchedule))
			{
				// From here on every type is stored per account, so a null or empty account id
				// fails instead of building a path at the encoding root.
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXAutobackupNextSchedule";		break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXAutobackupNextScheduleU";	break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;
			}
			else if (typClass == typeof(BackupHistoryList))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXBackupHistoryList";		break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXBackupHistoryListU";		break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;
			}
			else if (typClass == typeof(BackupSettings))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXBackupSettings";			break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXBackupSettingsU";		break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;
			}
			else if (typClass == typeof(NoticeSettings))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXNoticeSettings";			break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXNoticeSettingsU";		break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;
			}
			else if (typClass == typeof(ReadNotice))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXReadNotice";				break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXReadNoticeU";			break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;
			}
			else if (typClass == typeof(RestoreHistoryList))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXRestoreHistoryList";		break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXRestoreHistoryListU";	break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;

			}
			else if (typClass == typeof(WidgetSettings))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXWidgetSettings";			break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXWidgetSettingsU";		break;
			    }
				fileInfo = fileName + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, fileInfo);
				return true;

			}
			else if (typClass == typeof(BackupHistoryFileList))
			{
				// File lists live one level deeper, under the backup or restore id, so both ids
				// are required.
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }
				if (String.IsNullOrEmpty(strBackupRestoreId))
				{ return false;  }

				switch(enumDatEncoding)
				{
				    // In this branch fileInfo holds the companion error-status list name rather
				    // than a finished file name, and the two names become the main and sub paths.
				    case DatEncoding.SJIS:	fileName = "VELRINIXBackupHistoryFileList";	 fileInfo = "VELRINIXBackupHistoryFileErrorStatusList";	 break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXBackupHistoryFileListU";	 fileInfo = "VELRINIXBackupHistoryFileErrorStatusListU";	 break;
			    }
				var strMainFile = fileName + ".dat";
				var strSubFile = fileInfo + ".dat";
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, strBackupRestoreId, strMainFile);
				// Only this type sets strSubFilePath; for every other type the caller's value is
				// left as passed in.
				strSubFilePath = System.IO.Path.Combine(dirPath, strAccountId, strBackupRestoreId, strSubFile);
				return true;

			}
			else if (typClass == typeof(RestoreHistoryFileList))
			{
				if (String.IsNullOrEmpty(strAccountId))
				{ return false;  }
				if (String.IsNullOrEmpty(strBackupRestoreId))
				{ return false;  }
				switch(enumDatEncoding)
				{
				    case DatEncoding.SJIS:	fileName = "VELRINIXRestoreHistoryFileList";	break;
				    case DatEncoding.UTF8:	fileName = "VELRINIXRestoreHistoryFileListU";	break;
			    }
				fileInfo = fileName + ".dat";
				// Restore file lists have no error-status companion, so only the main path is set.
				strMainFilePath = System.IO.Path.Combine(dirPath, strAccountId, strBackupRestoreId, fileInfo);
				return true;
			}
			// A type not listed above is unsupported and leaves both out paths unchanged.
			return false;
		}

		//------------------------------------------------------------
		//ログファイルパス取得
		//------------------------------------------------------------
		public static string GetLogFilePath(DatEncoding enumDatEncoding)
		{
			// The log has no account level. There is one log per encoding folder, VELRINIX.log or
			// FBSU.log.
			string dirPath = Path.GetDirPath(enumDatEncoding);
			// An encoding outside the two cases leaves the name empty, so the result is just the
			// encoding folder path.
			string fileName = String.Empty;
			switch(enumDatEncoding)
			{
			    case DatEncoding.SJIS:	fileName = "VELRINIX.log";							break;
			    case DatEncoding.UTF8:	fileName = "FBSU.log";							break;
		    }
			return System.IO.Path.Combine(dirPath, fileName);
		}

		//------------------------------------------------------------
		//指定のアカウントフォルダのガイドを取得する
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool GetAccountFolderPath(string strAccountId, DatEncoding enumDatEncoding, ref string strFolderPath)
		{
			// A null or empty account id fails and leaves strFolderPath as the caller passed it.
			if (String.IsNullOrEmpty(strAccountId))
			{ return false;  }

			strFolderPath = System.IO.Path.Combine(Path.GetDirPath(enumDatEncoding), strAccountId);
			return true;
		}

		//------------------------------------------------------------
		//ファイル存在チェック
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Exists(string strAccountId, string strBackupRestoreId, Type typClass, DatEncoding enumDatEncoding)
		{
			string vFilePath = null;
			string vSepFilePath = null;
			vFilePath = string.Empty;
			vSepFilePath = string.Empty;

			// A path that can't be resolved (unsupported type or missing ids) counts as not
			// existing.
			if (!GetFilePath(strAccountId, strBackupRestoreId, typClass, enumDatEncoding, ref vFilePath, ref vSepFilePath))
			{ return false; }
			if (!File.Exists(vFilePath))
			{ return false; }
			// A backup file list counts as present only when its error-status companion file
			// exists too; one without the other reports false.
			if (typClass.Equals(typeof(BackupHistoryFileList)))
			{
				if (!File.Exists(vSepFilePath))
				{ return false; }
			}

			return true;
		}

		//------------------------------------------------------------
		//ログファイル存在チェック
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool LogExists(DatEncoding enumDatEncoding)
		{
			return PathApi.FileExist(GetLogFilePath(enumDatEncoding)) ? true : false;
		}

		//------------------------------------------------------------
		//アカウントフォルダ存在チェック
		//------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool AccountFolderExists(string strAccountId, DatEncoding enumDatEncoding)
		{
			string vFolderPath = String.Empty;
			// A null or empty id reports false without touching the disk.
			if (!String.IsNullOrEmpty(strAccountId))
			{
				string encodinDir = Path.GetDirPath(enumDatEncoding);
				vFolderPath = System.IO.Path.Combine(encodinDir, strAccountId); 
			}
			else
			{
				return false;
			}
			return PathApi.FileExist(vFolderPath) ? true : false;
		}

		//------------------------------------------------------------
		//存在するファイルにはＦＢＳＵ→ＦＢＳの順で返す
		//存在しない場合はＦＢＳＵを返す
		//------------------------------------------------------------
		public static DatEncoding GetCandidateEncoding(Type typClass)
		{
			string vStr = string.Empty;

			DatEncoding vDatEncoding;
			// Empty strings are passed as both account and backup/restore id, so only
			// ConnectSettings and LoginSettings can ever be found here; any per-account type falls
			// through to UTF8. UTF8 is checked first, so when both encodings' files exist the UTF8
			// one wins.
			if (Path.Exists(vStr, vStr, typClass, DatEncoding.UTF8)) vDatEncoding = DatEncoding.UTF8;
			else if (Path.Exists(vStr, vStr, typClass, DatEncoding.SJIS)) vDatEncoding = DatEncoding.SJIS;
			else vDatEncoding = DatEncoding.UTF8;

			return vDatEncoding;
		}

		//------------------------------------------------------------
		//ＦＢＳのファイルが存在する場合はＦＢＳを返す
		//存在しない場合はＦＢＳＵを返す
		//------------------------------------------------------------
		public static DatEncoding GetCandidateEncoding(string strAccountId, Type typClass)
		{
			DatEncoding vDatEncoding;
			// Unlike the single-argument overload, only SJIS is probed: UTF8 is returned whether
			// or not its file exists. With an empty backup/restore id, the two file-list types
			// never resolve, so they always get UTF8 here.
			if (Path.Exists(strAccountId, string.Empty, typClass, DatEncoding.SJIS)) vDatEncoding = DatEncoding.SJIS;
			else vDatEncoding = DatEncoding.UTF8;

			return vDatEncoding;
		}

		//------------------------------------------------------------
		//ＦＢＳのファイルが存在する場合はＦＢＳを返す
		//存在しない場合はＦＢＳＵを返す
		//------------------------------------------------------------
		public static DatEncoding GetCandidateEncoding(string strAccountId, string strBackupRestoreId, Type typClass)
		{
			DatEncoding vDatEncoding;
			// The same SJIS-first rule applies, but the backup/restore id is passed through so the
			// file-list types can be found. For BackupHistoryFileList, both the list and its
			// error-status file must exist in SJIS for SJIS to be chosen.
			if (Path.Exists(strAccountId, strBackupRestoreId, typClass, DatEncoding.SJIS)) vDatEncoding = DatEncoding.SJIS;
			else vDatEncoding = DatEncoding.UTF8;
			return vDatEncoding;
		}

	}
}
