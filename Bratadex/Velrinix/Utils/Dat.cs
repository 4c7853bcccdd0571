/*
 * Reads, writes and migrates the application's .dat data files, and builds a few values from them.
 * The static Load and Save methods all follow one pattern. They check their arguments, then
 * resolve a file path from the data type, account id, optional history id and DatEncoding through
 * TeltaNix Path.GetFilePath. They then hand that path to the data object's own Load or Save, which
 * reports its result through a ref error code. Instance state is two DatFiles flag sets:
 * LoadedFromSjis gates every Migrate method, and several Migrate methods add a type to
 * MigrationFailed when its UTF8 save fails. The Migrate methods rewrite data with DatEncoding.UTF8
 * and then move the DatEncoding.SJIS files into migration folders; CreateMigrationSettings writes
 * a marker file that AlreadyMigrated tests for.
 */
using System;
using System.Diagnostics;
using Bratadex.Api;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Utils;
using System.IO;
using Path = Bratadex.TeltaNix.Path;
using String = System.String;

namespace Bratadex.Velrinix.Utils
{
    using File = System.IO.File;
    using Debug = System.Diagnostics.Debug;
    /*****************************************************************//**
    * @brief DATユーティリティのC#側ヘルパー実装クラス。
    * 
    * @par説明
    * DATユーティリティAPIの内部実装をC#側で実現するヘルパークラス。
    * @see BaseError
    * 
    * @~english
    * @brief DAT Util
    * 
    * @see BaseError
    *********************************************************************/
    public class Dat : IDisposable
    {
        /*-----------------------------------------------------------------*/
        /**
        * @~japanese
        * @brief インスタンスを作成します。
        * @param[in] なし
        * @return インスタンス
        * @~english
        * @brief Creates an instance.
        */
        public static Dat Create()
        {
            // Returns null instead of throwing when construction raises OutOfMemoryException. The
            // failure is logged with the ALLOC message and written to the debug output, so callers
            // must test the result for null.
            Dat pUtilsDat = null;
            try
            {
                pUtilsDat = new Dat();
            }
            catch (OutOfMemoryException oe)
            {
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::Create", 40, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), oe);
                Debug.WriteLine(oe);
            }
            return pUtilsDat;
        }

        /// <summary>
        /// Builds a display string with one label per flag set in enumDatFiles, joined by CRLF, in
        /// a fixed order from ConnectSettings to ApplicationLog, and stops once nLimit labels are
        /// taken. Example: ConnectSettings | BackupSettings | ApplicationLog with nLimit 2 gives
        /// the ConnectSettings label, CRLF, then the BackupSettings label; ApplicationLog is
        /// dropped. With nLimit 3 all three appear. Flags not tested below add nothing.
        /// </summary>
        public static String GetDatFileName(DatFiles enumDatFiles, int nLimit)
        {
            String strFileNames;

            int nCount = 0;
            strFileNames = String.Empty;

            // A limit of zero or less skips every check, so the result is String.Empty.
            if (0 < nLimit)
            {
                // ConnectSettings is the first label, so it needs no separator and the count is
                // set straight to 1 rather than incremented.
                if (enumDatFiles.HasFlag(DatFiles.ConnectSettings))
                {
                    strFileNames += "接続設定";
                    nCount = 1;
                }
                // Each following block is nested inside the previous count test, so once nCount
                // reaches nLimit no later flag is looked at. A flag that is not set does not count
                // toward the limit.
                if (nCount < nLimit)
                {
                    if (enumDatFiles.HasFlag(DatFiles.LoginSettings))
                    {
                        // The separator goes in only when a label is already present, so the
                        // string never starts with CRLF; the same test is repeated before every
                        // later label.
                        if (!String.IsNullOrEmpty(strFileNames))
                        {
                            strFileNames += "\r\n";
                        }
                        strFileNames += "ログイン設定";
                        ++nCount;
                    }
                    if (nCount < nLimit)
                    {
                        if (enumDatFiles.HasFlag(DatFiles.AutobackupNextSchedule))
                        {
                            if (!String.IsNullOrEmpty(strFileNames))
                            {
                                strFileNames += "\r\n";
                            }
                            strFileNames += "次回バックアップ予定";
                            ++nCount;
                        }
                        if (nCount < nLimit)
                        {
                            if (enumDatFiles.HasFlag(DatFiles.BackupHistoryList))
                            {
                                if (!String.IsNullOrEmpty(strFileNames))
                                {
                                    strFileNames += "\r\n";
                                }
                                strFileNames += "バックアップ履歴";
                                ++nCount;
                            }
                            if (nCount < nLimit)
                            {
                                if (enumDatFiles.HasFlag(DatFiles.BackupSettings))
                                {
                                    if (!String.IsNullOrEmpty(strFileNames))
                                    {
                                        strFileNames += "\r\n";
                                    }
                                    strFileNames += "バックアップ設定";
                                    ++nCount;
                                }
                                if (nCount < nLimit)
                                {
                                    if (enumDatFiles.HasFlag(DatFiles.NoticeSettings))
                                    {
                                        if (!String.IsNullOrEmpty(strFileNames))
                                        {
                                            strFileNames += "\r\n";
                                        }
                                        strFileNames += "通知設定";
                                        ++nCount;
                                    }
                                    if (nCount < nLimit)
                                    {
                                        if (enumDatFiles.HasFlag(DatFiles.ReadNotice))
                                        {
                                            if (!String.IsNullOrEmpty(strFileNames))
                                            {
                                                strFileNames += "\r\n";
                                            }
                                            strFileNames += "既読通知";
                                            ++nCount;
                                        }
                                        if (nCount < nLimit)
                                        {
                                            if (enumDatFiles.HasFlag(DatFiles.RestoreHistoryList))
                                            {
                                                if (!String.IsNullOrEmpty(strFileNames))
                                                {
                                                    strFileNames += "\r\n";
                                                }
                                                strFileNames += "復元履歴";
                                                ++nCount;
                                            }
                                            if (nCount < nLimit)
                                            {
                                                if (enumDatFiles.HasFlag(DatFiles.WidgetSettings))
                                                {
                                                    if (!String.IsNullOrEmpty(strFileNames))
                                                    {
                                                        strFileNames += "\r\n";
                                                    }
                                                    strFileNames += "ウィジェット設定";
                                                    ++nCount;
                                                }
                                                if (nCount < nLimit)
                                                {
                                                    if (enumDatFiles.HasFlag(DatFiles.BackupHistoryFileList))
                                                    {
                                                        if (!String.IsNullOrEmpty(strFileNames))
                                                        {
                                                            strFileNames += "\r\n";
                                                        }
                                                        strFileNames += "バックアップ履歴詳細";
                                                        ++nCount;
                                                    }
                                                    if (nCount < nLimit)
                                                    {
                                                        if (enumDatFiles.HasFlag(DatFiles.BackupHistoryFileListError))
                                                        {
                                                            if (!String.IsNullOrEmpty(strFileNames))
                                                            {
                                                                strFileNames += "\r\n";
                                                            }
                                                            strFileNames += "バックアップ履歴詳細エラーステータス";
                                                            ++nCount;
                                                        }
                                                        if (nCount < nLimit)
                                                        {
                                                            if (enumDatFiles.HasFlag(DatFiles.RestoreHistoryFileList))
                                                            {
                                                                if (!String.IsNullOrEmpty(strFileNames))
                                                                {
                                                                    strFileNames += "\r\n";
                                                                }
                                                                strFileNames += "復元履歴詳細";
                                                                ++nCount;
                                                            }
                                                            // The last flag folds its limit test into the same
                                                            // condition because nothing follows it.
                                                            if ((nCount < nLimit) && enumDatFiles.HasFlag(DatFiles.ApplicationLog))
                                                            {
                                                                if (!String.IsNullOrEmpty(strFileNames))
                                                                {
                                                                    strFileNames += "\r\n";
                                                                }
                                                                strFileNames += "アプリケーションログ";
                                                                ++nCount;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Empty when nLimit is not positive or when none of the tested flags is set.
            return strFileNames;
        }

        /// <summary>
        /// Loads the account-independent connect settings into datConnectSettings. Returns 1001 for
        /// a null target and 9999 when no path can be resolved. Returns 0 when the file does not
        /// exist, leaving the object as it was. Otherwise it returns the code that
        /// ConnectSettings.Load writes into nErrorCode.
        /// </summary>
        public static int LoadConnectSettings(DatEncoding enumDatEncoding, ConnectSettings datConnectSettings)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == datConnectSettings)
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            // Both id arguments are empty because this file is resolved without an account or
            // history id; the type and the encoding alone choose it.
            string strEmptyId = String.Empty;
            if (!Path.GetFilePath(strEmptyId, strEmptyId, typeof(ConnectSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            // A missing file is not an error. The still-zero code is returned, so by the code
            // alone a caller cannot tell a missing file from a successful load.
            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            // The code Load writes into nErrorCode is returned unchanged.
            datConnectSettings.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Same steps and codes as LoadConnectSettings, for the login settings file, which is also
        /// resolved with empty account and history ids.
        /// </summary>
        public static int LoadLoginSettings(DatEncoding enumDatEncoding, LoginSettings datLoginSettings)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == datLoginSettings)
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            string strEmptyId = String.Empty;
            if (!Path.GetFilePath(strEmptyId, strEmptyId, typeof(LoginSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datLoginSettings.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Loads the per-account backup settings. Unlike the connect and login loaders, the account
        /// id is required: null or empty returns 1001 before any path is resolved. The id is then
        /// passed as the first argument of GetFilePath.
        /// </summary>
        public static int LoadBackupSettings(DatEncoding enumDatEncoding, String strAccountId, BackupSettings datBackupSettings)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == datBackupSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(BackupSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datBackupSettings.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Per-account loader with the same checks and return codes as LoadBackupSettings, for the
        /// widget settings file.
        /// </summary>
        public static int LoadWidgetSettings(DatEncoding enumDatEncoding, String strAccountId, WidgetSettings datWidgetSettings)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == datWidgetSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(WidgetSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datWidgetSettings.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Per-account loader with the same checks and return codes as LoadBackupSettings, for the
        /// notice settings file.
        /// </summary>
        public static int LoadNoticeSettings(DatEncoding enumDatEncoding, String strAccountId, NoticeSettings datNoticeSettings)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == datNoticeSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(NoticeSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datNoticeSettings.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }
        
        /// <summary>
        /// Loads the read-notice data held inside a NoticeList. Both the list and its ReadNotice
        /// member must be present, otherwise 1001. The path is resolved for typeof(ReadNotice), not
        /// for NoticeList, and the loaded data lands in dataNoticeList.ReadNotice.
        /// </summary>
        public static int LoadReadNotice(DatEncoding enumDatEncoding, String strAccountId, NoticeList dataNoticeList)
        {
            String strDatFilePath;

            int nErrorCode = 0;
            if (null == dataNoticeList)
            {
                return 1001;
            }
            if (null == dataNoticeList.ReadNotice)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(ReadNotice), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            dataNoticeList.ReadNotice.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Per-account loader for the backup history list. GetLatestBackupHistoryDetailList reads
        /// this list to find earlier runs and their ClientAutobackupId values.
        /// </summary>
        public static int LoadBackupHistoryList(DatEncoding enumDatEncoding, String strAccountId, BackupHistoryList datBackupHistoryList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datBackupHistoryList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(BackupHistoryList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datBackupHistoryList.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);
            
            return nErrorCode;
        }

        /// <summary>
        /// Loads the detail list of one backup run, chosen by strClientAutobackupId together with
        /// the account id; all three arguments must be present, otherwise 1001. This data lives in
        /// two files, a main one and an error one, and both paths come from a single GetFilePath
        /// call.
        /// </summary>
        public static int LoadBackupHistoryFileList(DatEncoding enumDatEncoding, String strAccountId, String strClientAutobackupId, Int32 nOffset, Int32 nLimit, BackupHistoryFileList datBackupHistoryFileList)
        {
            String strDatFilePath;
            String strErrorDatFilePath;
            int nErrorCode = 0;

            if (null == datBackupHistoryFileList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strClientAutobackupId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            strErrorDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, strClientAutobackupId, typeof(BackupHistoryFileList), enumDatEncoding, ref strDatFilePath, ref strErrorDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            // Both files must exist. If either one is missing, the method returns 0 and
            // datBackupHistoryFileList is not touched, so a main file without its error file loads
            // nothing.
            if (!Bratadex.Api.Path.FileExist(strErrorDatFilePath))
            {
                return nErrorCode;
            }

            // nOffset and nLimit are passed to BackupHistoryFileList.Load as they are; every
            // caller in this class passes -1 for both.
            datBackupHistoryFileList.Load(strDatFilePath, strErrorDatFilePath, enumDatEncoding, nOffset, nLimit, ref nErrorCode);
            
            return nErrorCode;
        }

        /// <summary>
        /// Per-account loader for the restore history list, whose HistoryDataList
        /// MigrateRestoreHistoryFileList walks.
        /// </summary>
        public static int LoadRestoreHistoryList(DatEncoding enumDatEncoding, String strAccountId, RestoreHistoryList datRestoreHistoryList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datRestoreHistoryList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(RestoreHistoryList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datRestoreHistoryList.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Loads the detail list of one restore run, chosen by strClientRestoreId. Unlike the
        /// backup detail list it is a single file, so only one path is resolved and checked.
        /// nOffset and nLimit go straight to RestoreHistoryFileList.Load.
        /// </summary>
        public static int LoadRestoreHistoryFileList(DatEncoding enumDatEncoding, String strAccountId, String strClientRestoreId, Int32 nOffset, Int32 nLimit, RestoreHistoryFileList datRestoreHistoryFileList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datRestoreHistoryFileList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strClientRestoreId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, strClientRestoreId, typeof(RestoreHistoryFileList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datRestoreHistoryFileList.Load(strDatFilePath, enumDatEncoding, nOffset, nLimit, ref nErrorCode);
            
            return nErrorCode;
        }

        /// <summary>
        /// Per-account loader for the next-schedule data, the same kind of object that
        /// MakeAutobackupNextSchedule builds and writes.
        /// </summary>
        public static int LoadAutobackupNextSchedule(DatEncoding enumDatEncoding, String strAccountId, AutobackupNextSchedule datAutobackupNextSchedule)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datAutobackupNextSchedule)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(AutobackupNextSchedule), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }

            if (!Bratadex.Api.Path.FileExist(strDatFilePath))
            {
                return nErrorCode;
            }

            datAutobackupNextSchedule.Load(strDatFilePath, enumDatEncoding, ref nErrorCode);
            
            return nErrorCode;
        }

        /// <summary>
        /// Writes the account-independent connect settings. The path is resolved the same way as in
        /// LoadConnectSettings, so a save and a later load with the same encoding use the same
        /// file.
        /// </summary>
        public static int SaveConnectSettings(DatEncoding enumDatEncoding, ConnectSettings datConnectSettings)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datConnectSettings)
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            string strAccountId = String.Empty;
            if (!Path.GetFilePath(strAccountId, strAccountId, typeof(ConnectSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            // There is no existence check before saving. Creating or overwriting the file is left
            // to ConnectSettings.Save, whose outcome comes back through nErrorCode.
            datConnectSettings.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Saves the login settings with the same empty-id path resolution and return codes as
        /// SaveConnectSettings; MigrateLoginSettings calls it with DatEncoding.UTF8.
        /// </summary>
        public static int SaveLoginSettings(DatEncoding enumDatEncoding, LoginSettings datLoginSettings)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datLoginSettings)
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            string strAccountId = String.Empty;
            if (!Path.GetFilePath(strAccountId, strAccountId, typeof(LoginSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datLoginSettings.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Saves the per-account backup settings. Returns 1001 for a null object or an empty
        /// account id, 9999 when the path cannot be resolved, and otherwise the code from
        /// BackupSettings.Save.
        /// </summary>
        public static int SaveBackupSettings(DatEncoding enumDatEncoding, String strAccountId, BackupSettings datBackupSettings)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datBackupSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(BackupSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datBackupSettings.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Same checks and codes as SaveBackupSettings, for the widget settings file.
        /// </summary>
        public static int SaveWidgetSettings(DatEncoding enumDatEncoding, String strAccountId, WidgetSettings datWidgetSettings)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datWidgetSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(WidgetSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datWidgetSettings.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Same checks and codes as SaveBackupSettings, for the notice settings file.
        /// </summary>
        public static int SaveNoticeSettings(DatEncoding enumDatEncoding, String strAccountId, NoticeSettings datNoticeSettings)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datNoticeSettings)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(NoticeSettings), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datNoticeSettings.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }
        
        /// <summary>
        /// Writes dataNoticeList.ReadNotice to the file resolved for typeof(ReadNotice). The list
        /// and its ReadNotice member must both be non-null, as in LoadReadNotice.
        /// </summary>
        public static int SaveReadNotice(DatEncoding enumDatEncoding, String strAccountId, NoticeList dataNoticeList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == dataNoticeList)
            {
                return 1001;
            }
            if (null == dataNoticeList.ReadNotice)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;

            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(ReadNotice), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            dataNoticeList.ReadNotice.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Saves the per-account backup history list; MigrateBackupHistoryList uses it to rewrite
        /// the list with DatEncoding.UTF8.
        /// </summary>
        public static int SaveBackupHistoryList(DatEncoding enumDatEncoding, String strAccountId, BackupHistoryList datBackupHistoryList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datBackupHistoryList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(BackupHistoryList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datBackupHistoryList.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Saves one backup run's detail list to its main file and its error file. Both paths are
        /// resolved from the account and strClientAutobackupId in one GetFilePath call, and
        /// BackupHistoryFileList.Save receives both.
        /// </summary>
        public static int SaveBackupHistoryFileList(DatEncoding enumDatEncoding, String strAccountId, String strClientAutobackupId, BackupHistoryFileList datBackupHistoryFileList)
        {
            String strDatFilePath;
            String strErrorDatFilePath;
            int nErrorCode = 0;

            if (null == datBackupHistoryFileList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strClientAutobackupId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            strErrorDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, strClientAutobackupId, typeof(BackupHistoryFileList), enumDatEncoding, ref strDatFilePath, ref strErrorDatFilePath))
            {
                return 9999;
            }

            datBackupHistoryFileList.Save(strDatFilePath, strErrorDatFilePath, enumDatEncoding, ref nErrorCode);
            
            return nErrorCode;
        }

        /// <summary>
        /// Saves the per-account restore history list, with the usual 1001 argument checks and the
        /// 9999 path check.
        /// </summary>
        public static int SaveRestoreHistoryList(DatEncoding enumDatEncoding, String strAccountId, RestoreHistoryList datRestoreHistoryList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datRestoreHistoryList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(RestoreHistoryList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datRestoreHistoryList.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Saves one restore run's detail list, chosen by strClientRestoreId, to a single file;
        /// both ids must be non-empty.
        /// </summary>
        public static int SaveRestoreHistoryFileList(DatEncoding enumDatEncoding, String strAccountId, String strClientRestoreId, RestoreHistoryFileList datRestoreHistoryFileList)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datRestoreHistoryFileList)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strClientRestoreId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, strClientRestoreId, typeof(RestoreHistoryFileList), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datRestoreHistoryFileList.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }
        
        /// <summary>
        /// Saves the next-schedule data, and MigrateAutobackupNextSchedule calls it with
        /// DatEncoding.UTF8. MakeAutobackupNextSchedule does not use it; it resolves the path and
        /// saves on its own.
        /// </summary>
        public static int SaveAutobackupNextSchedule(DatEncoding enumDatEncoding, String strAccountId, AutobackupNextSchedule datAutobackupNextSchedule)
        {
            String strDatFilePath;
            int nErrorCode = 0;

            if (null == datAutobackupNextSchedule)
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, String.Empty, typeof(AutobackupNextSchedule), enumDatEncoding, ref strDatFilePath))
            {
                return 9999;
            }
            
            datAutobackupNextSchedule.Save(strDatFilePath, enumDatEncoding, ref nErrorCode);

            return nErrorCode;
        }

        /// <summary>
        /// Moves one DatEncoding.SJIS dat file of type typClass into a migration folder, under the
        /// name strFileBase plus ".dat". The account id is required even for the two
        /// account-independent types. Codes: 1001 for an empty account id or an unresolved source
        /// path, 1104 when an old copy in the migration folder cannot be removed, 1105 when the
        /// move fails, 0 on success. Each failure is logged.
        /// </summary>
        public static int MoveDatFile(String strAccountId, String strFileBase, Type typClass)
        {
            String strMigrationDirPath;
            String strMigrationDatFilePath;
            String strDatFilePath;

            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveDatFile", 1220, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            // ConnectSettings and LoginSettings go to the shared migration folder, matching their
            // account-independent source path; every other type goes to the account's migration
            // folder.
            if ((typClass == typeof(ConnectSettings)) || (typClass == typeof(LoginSettings)))
            {
                strMigrationDirPath = Path.GetMigrationDirPath();
            }
            else
            {
                strMigrationDirPath = Path.GetMigrationAccountDirPath(strAccountId);
            }

            // For example, a file base of "X" gives X.dat inside the chosen migration folder.
            String strDatFileBase = strFileBase + ".dat";


            strMigrationDatFilePath = System.IO.Path.Combine(strMigrationDirPath, strDatFileBase);

            strDatFilePath = String.Empty;
            // The source is always resolved with DatEncoding.SJIS, the old-format file. The
            // target name comes from strFileBase, so the caller chooses the name used in the
            // migration folder.
            if (!Path.GetFilePath(strAccountId, String.Empty, typClass, DatEncoding.SJIS, ref strDatFilePath))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveDatFile", 1246, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            // An existing target is deleted first so that the move can put the new file in its
            // place; the move is attempted only after that delete succeeds.
            if (Bratadex.Api.Path.FileExist(strMigrationDatFilePath))
            {
                if (!Bratadex.Api.Path.Unlink(strMigrationDatFilePath))
                {
                    BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveDatFile", 1255, BaseError.GetErrorMessage(1104), (string)null, "filePath", strMigrationDatFilePath);
                    return 1104;
                }
            }

            // The source's existence is not checked here. Any failure reported by MoveFile returns
            // 1105 and logs the target path.
            if (!Bratadex.Api.Path.MoveFile(strDatFilePath, strMigrationDatFilePath))
            {
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveDatFile", 1264, BaseError.GetErrorMessage(1105), (string)null, "filePath", strMigrationDatFilePath);
                return 1105;
            }

            return 0;
        }

        /// <summary>
        /// Moves the two old-format detail files of one backup run, the main file and the error
        /// file, into a subfolder named after the run's ClientAutobackupId under the account's
        /// migration folder. It needs a non-empty account id, a HistoryData and its
        /// ClientAutobackupId; otherwise it logs and returns 1001.
        /// </summary>
        public static int MoveBackupHistoryFileList(String strAccountId, HistoryData datHistoryData)
        {
            String strMigrationDirPath;
            String strMigrationDatFileListFilePath;
            String strMigrationDatErrFileListFilePath;
            String strDatFilePath;
            String strErrorDatFilePath;
            String strDatFileBase;
            String strErrorDatFileBase;

            strMigrationDatFileListFilePath = null;
            strMigrationDatErrFileListFilePath = null;

            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1289, BaseError.GetErrorMessage(1001));
                return 1001;
            }
            if (null == datHistoryData)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1294, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            if (String.IsNullOrEmpty(datHistoryData.ClientAutobackupId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1299, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            // The target names come from the two FileBaseMultiBytes constants plus ".dat", not
            // from the source paths.
            strDatFileBase = BackupHistoryFileList.FileBaseMultiBytes1;
            strErrorDatFileBase = BackupHistoryFileList.FileBaseMultiBytes2;

            strDatFileBase += ".dat";
            strErrorDatFileBase += ".dat";

            strMigrationDirPath = Path.GetMigrationAccountDirPath(strAccountId);
            // For example, an account migration folder M and a run id R give M combined with R as
            // the folder for both files.
            strMigrationDirPath = System.IO.Path.Combine(strMigrationDirPath, datHistoryData.ClientAutobackupId);

            strMigrationDatErrFileListFilePath = System.IO.Path.Combine(strMigrationDirPath, strErrorDatFileBase);
            strMigrationDatFileListFilePath = System.IO.Path.Combine(strMigrationDirPath, strDatFileBase);

            strDatFilePath = String.Empty;
            strErrorDatFilePath = String.Empty;
            // Source paths are resolved with DatEncoding.SJIS, so these are the old-format files;
            // both come from the same call.
            if (!Path.GetFilePath(strAccountId, datHistoryData.ClientAutobackupId, typeof(BackupHistoryFileList), DatEncoding.SJIS, ref strDatFilePath, ref strErrorDatFilePath))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1324, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            // The main file is handled first: an old copy is removed, then the file is moved. A
            // failure at this stage returns before the error file is touched.
            if (Bratadex.Api.Path.FileExist(strMigrationDatFileListFilePath))
            {
                if (!Bratadex.Api.Path.Unlink(strMigrationDatFileListFilePath))
                {
                    BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1333, BaseError.GetErrorMessage(1104), (string)null, "filePath", strMigrationDatFileListFilePath);
                    return 1104;
                }
            }

            if (!Bratadex.Api.Path.MoveFile(strDatFilePath, strMigrationDatFileListFilePath))
            {
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1343, BaseError.GetErrorMessage(1105), (string)null, "srcFilePath", strDatFilePath, "dstFilePath", strMigrationDatFileListFilePath);
                return 1105;
            }

            // The error file goes through the same remove-then-move steps. If this stage fails,
            // the main file has already been moved and stays in the migration folder.
            if (Bratadex.Api.Path.FileExist(strMigrationDatErrFileListFilePath))
            {
                if (!Bratadex.Api.Path.Unlink(strMigrationDatErrFileListFilePath))
                {
                    BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1352, BaseError.GetErrorMessage(1104), (string)null, "filePath", strMigrationDatErrFileListFilePath);
                    return 1104;
                }
            }

            if (!Bratadex.Api.Path.MoveFile(strErrorDatFilePath, strMigrationDatErrFileListFilePath))
            {
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveBackupHistoryFileList", 1362, BaseError.GetErrorMessage(1105), (string)null, "srcFilePath", strErrorDatFilePath, "dstFilePath", strMigrationDatErrFileListFilePath);
                return 1105;
            }

            return 0;
        }

        /// <summary>
        /// Restore counterpart of MoveBackupHistoryFileList. It moves one file, named from
        /// RestoreHistoryFileList.FileBaseMultiBytes plus ".dat", into a subfolder named after
        /// ClientRestoreId under the account's migration folder, and uses the same 1001, 1104 and
        /// 1105 codes.
        /// </summary>
        public static int MoveRestoreHistoryFileList(String strAccountId, HistoryData datHistoryData)
        {
            String strMigrationDirPath;
            String strMigrationDatFileListFilePath;
            String strDatFilePath;
            String strDatFileBase;

            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1387, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            if (null == datHistoryData)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1392, BaseError.GetErrorMessage(1001));
                return 1001;
            }
            if (String.IsNullOrEmpty(datHistoryData.ClientRestoreId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1397, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            strDatFileBase = RestoreHistoryFileList.FileBaseMultiBytes;

            strDatFileBase += ".dat";

            strMigrationDirPath = Path.GetMigrationAccountDirPath(strAccountId);
            strMigrationDirPath = System.IO.Path.Combine(strMigrationDirPath, datHistoryData.ClientRestoreId);

            strMigrationDatFileListFilePath = System.IO.Path.Combine(strMigrationDirPath, strDatFileBase);

            strDatFilePath = String.Empty;
            if (!Path.GetFilePath(strAccountId, datHistoryData.ClientRestoreId, typeof(RestoreHistoryFileList), DatEncoding.SJIS, ref strDatFilePath))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1417, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            if (Bratadex.Api.Path.FileExist(strMigrationDatFileListFilePath))
            {
                if (!Bratadex.Api.Path.Unlink(strMigrationDatFileListFilePath))
                {
                    BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1426, BaseError.GetErrorMessage(1104), (string)null, "filePath", strMigrationDatFileListFilePath);
                    return 1104;
                }
            }

            if (!Bratadex.Api.Path.MoveFile(strDatFilePath, strMigrationDatFileListFilePath))
            {
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveRestoreHistoryFileList", 1436, BaseError.GetErrorMessage(1105), (string)null, "srcFilePath", strDatFilePath, "dstFilePath", strMigrationDatFileListFilePath);
                return 1105;
            }
            return 0;
        }

        /// <summary>
        /// Moves the whole tree under strSrcDirPath into strDstDirPath, then deletes the emptied
        /// source folder. Each folder's files are moved first, then each subfolder goes through a
        /// recursive call into the matching destination subfolder, and the source is deleted last.
        /// Example: A holding f and B/g, moved to D, gives D/f and D/B/g; the inner call removes B
        /// and the outer one removes A. Steps already done are not undone when a later one fails.
        /// </summary>
        public static int MoveFiles(String strSrcDirPath, String strDstDirPath)
        {
            int nErrorCode = 0;
            if (string.IsNullOrEmpty(strSrcDirPath))
            {
                return 1001;
            }
            if (string.IsNullOrEmpty(strDstDirPath))
            {
                return 1001;
            }
            
            try
            {
                // The destination folder is created if it does not exist; a failure returns 1203
                // before anything is moved.
                if (!Directory.Exists(strDstDirPath))
                {
                    Directory.CreateDirectory(strDstDirPath);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1203;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveFiles", 1477, BaseError.GetErrorMessage(1203), e);
                return 1203;
            }

            String[] stringFilePaths = null;
            try
            {
                // File.Move with two arguments throws when a file of that name already exists at
                // the destination. Any exception while listing or moving ends this loop with 1105,
                // and files moved before it stay at the destination.
                stringFilePaths = Directory.GetFiles(strSrcDirPath);
                for (int i = 0; i < stringFilePaths.Length; i++)
                {
                    string strFilePath = stringFilePaths[i];
                    string strFileName = System.IO.Path.GetFileName(strFilePath);
                    string strDstFilePath = System.IO.Path.Combine(strDstDirPath, strFileName);

                    File.Move(strFilePath, strDstFilePath);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1105;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveFiles", 1492, BaseError.GetErrorMessage(1105), e);
                return 1105;
            }
            try
            {
                // The same array variable is reused for the list of subfolders.
                stringFilePaths = Directory.GetDirectories(strSrcDirPath);
                for (int i = 0; i < stringFilePaths.Length; i++)
                {
                    string strDirPath = stringFilePaths[i];
                    string strDirName = System.IO.Path.GetFileName(strDirPath);
                    string strDstDirPathSub = System.IO.Path.Combine(strDstDirPath, strDirName);

                    // A non-zero code from a nested call is returned as it is, with no extra log
                    // entry at this level. Exceptions raised while listing subfolders give 1201.
                    nErrorCode = MoveFiles(strDirPath, strDstDirPathSub);
                    if (0 != nErrorCode)
                    {
                        return nErrorCode;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1201;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveFiles", 1510, BaseError.GetErrorMessage(1201), e);
                return 1201;
            }
            try
            {
                // Directory.Delete with one argument removes only an empty folder. It can succeed
                // here because the files and subfolders were moved out above; a failure gives
                // 1202.
                Directory.Delete(strSrcDirPath);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1202;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveFiles", 1521, BaseError.GetErrorMessage(1202), e);
                return 1202;
            }

            return nErrorCode;
        }

        /// <summary>
        /// Deletes one folder after the Bratadex.Api.Path.FileExist test. Returns 1001 when that
        /// test fails, 1202 when the delete throws, and 0 on success.
        /// </summary>
        public static int DeleteDir(String strDirPath)
        {
            int nErrorCode = 0;

            if (!Bratadex.Api.Path.FileExist(strDirPath))
            {
                return 1001;
            }

            try
            {
                // The one-argument Directory.Delete does not remove contents, so a folder that
                // still holds files or subfolders throws. That case yields 1202 and is logged
                // through both log writers, the second one with the folder path.
                Directory.Delete(strDirPath);
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1202;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::DeleteDir", 1547, BaseError.GetErrorMessage(1202), e);
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::DeleteDir", 1548, BaseError.GetErrorMessage(1202), (string)null, "dirPath", strDirPath);
                return 1202;
            }

            return nErrorCode;
        }

        /// <summary>
        /// Builds the next-schedule data from datBackupSettings and writes it at once with
        /// DatEncoding.UTF8. The time comes from NextBackupTiming; if that fails, its code is
        /// returned and nothing is written. Returns 1001 for null settings, the ALLOC code when the
        /// schedule object cannot be created, 9999 when no path is found, or else the code from
        /// Save.
        /// </summary>
        public static int MakeAutobackupNextSchedule(BackupSettings datBackupSettings)
        {
            AutobackupNextSchedule datAutobackupNextSchedule;
            DateTime dtNextBackupTiming;

            int nErrorCode = 0;
            if (null == datBackupSettings)
            {
                nErrorCode = 1001;
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MakeAutobackupNextSchedule", 1571, BaseError.GetErrorMessage(1001));
                return nErrorCode;
            }

            dtNextBackupTiming = new DateTime();
            nErrorCode = Dat.NextBackupTiming(datBackupSettings, ref dtNextBackupTiming);
            if (0 == nErrorCode)
            {
                // Both Create arguments are null; the fields are filled in one by one below.
                datAutobackupNextSchedule = AutobackupNextSchedule.Create(null, null);
                if (null == datAutobackupNextSchedule)
                {
                    nErrorCode = (int)BaseError.Error.ALLOC;
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MakeAutobackupNextSchedule", 1589, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC));
                }
                else
                {
                    datAutobackupNextSchedule.AccountId = datBackupSettings.AccountId;
                    datAutobackupNextSchedule.SaveDirPath = datBackupSettings.SaveDirPath;
                    datAutobackupNextSchedule.AutoBackupFlag = datBackupSettings.AutoBackupFlag;

                    // Only year through minute are copied into BackupTimingDateTime, so the
                    // seconds of the computed DateTime are dropped; 14:30:45, for example, is
                    // stored as hour 14, minute 30.
                    datAutobackupNextSchedule.BackupTimingDateTime.Year = dtNextBackupTiming.Year;
                    datAutobackupNextSchedule.BackupTimingDateTime.Month = dtNextBackupTiming.Month;
                    datAutobackupNextSchedule.BackupTimingDateTime.Day = dtNextBackupTiming.Day;
                    datAutobackupNextSchedule.BackupTimingDateTime.Hour = dtNextBackupTiming.Hour;
                    datAutobackupNextSchedule.BackupTimingDateTime.Min = dtNextBackupTiming.Minute;

                    // The folder list is cleared first, so that afterwards it holds the settings'
                    // folder entries, in the same order.
                    datAutobackupNextSchedule.BackupFolderDataList.Clear();

                    // When the settings' folder list is empty, the loop is skipped and the
                    // schedule's list stays empty.
                    int nCount = datBackupSettings.BackupFolderDataList.Count;
                    if (0 < nCount)
                    {
                        BackupFolderData datBackupFolderData;
                        for (int nPos = 0; nPos < nCount; ++nPos)
                        {
                            datBackupFolderData = datBackupSettings.BackupFolderDataList[nPos];
                            datAutobackupNextSchedule.BackupFolderDataList.Add(datBackupFolderData);
                        }
                    }

                    String strDatFilePath = String.Empty;
                    // The path is resolved from the schedule's runtime type with the multibyte
                    // encoding, the same pair LoadAutobackupNextSchedule uses with
                    // DatEncoding.UTF8.
                    if (!Path.GetFilePath(datBackupSettings.AccountId, String.Empty, datAutobackupNextSchedule.GetType(), DatEncoding.UTF8, ref strDatFilePath))
                    {
                        nErrorCode = 9999;
                        BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MakeAutobackupNextSchedule", 1620, BaseError.GetErrorMessage(9999));
                    }
                    else
                    {
                        // Save reports failure through both its bool result and nErrorCode. Only
                        // the log depends on the bool; the value returned is nErrorCode as Save
                        // left it.
                        if (!datAutobackupNextSchedule.Save(strDatFilePath, DatEncoding.UTF8, ref nErrorCode))
                        {
                            BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MakeAutobackupNextSchedule", 1624, BaseError.GetErrorMessage(nErrorCode));
                        }
                    }
                }
            }
            return nErrorCode;
        }

        /// <summary>
        /// Gets the next backup time by handing the current local time to
        /// datBackupSettings.NextTiming, which writes it into dtNextBackupTiming. Returns 1001 for
        /// null settings, 9999 when NextTiming reports failure, and 0 otherwise.
        /// </summary>
        public static int NextBackupTiming(BackupSettings datBackupSettings, ref DateTime dtNextBackupTiming)
        {
            DateTime dtNow;

            if (null == datBackupSettings)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::NextBackupTiming", 1650, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            // DateTime.Now is local time, so the result follows the machine's clock and time zone.
            dtNow = System.DateTime.Now;
            if (!datBackupSettings.NextTiming(dtNow, ref dtNextBackupTiming))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::NextBackupTiming", 1655, BaseError.GetErrorMessage(9999));
                return 9999;
            }

            return 0;
        }

        /// <summary>
        /// Mirror of NextBackupTiming: it hands the current local time to PrevTiming, which fills
        /// dtPrevBackupTiming, and returns the same 1001, 9999 and 0 codes.
        /// </summary>
        public static int PrevBackupTiming(BackupSettings datBackupSettings, ref DateTime dtPrevBackupTiming)
        {
            DateTime dtNow;

            if (null == datBackupSettings)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::PrevBackupTiming", 1677, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            dtNow = System.DateTime.Now;
            if (!datBackupSettings.PrevTiming(dtNow, ref dtPrevBackupTiming))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::PrevBackupTiming", 1682, BaseError.GetErrorMessage(9999));
                return 9999;
            }

            return 0;
        }

        /// <summary>
        /// Searches the account's backup history for another run on the same folder with the same
        /// from and to file ids, and loads that run's detail list into datBackupHistoryFileList.
        /// Every string argument must be non-empty and the list non-null, otherwise 1001.
        /// </summary>
        public static int GetLatestBackupHistoryDetailList(String strAccountId, String strCurrClientAutobackupId, String strFolderPath, String strFromFileId, String strToFileId, BackupHistoryFileList datBackupHistoryFileList)
        {
            int nResult;
            int nCount;
            HistoryData datHistoryData;
            BackupHistoryList datBackupHistoryList;

            if (String.IsNullOrEmpty(strAccountId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strCurrClientAutobackupId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strFolderPath))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strFromFileId))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strToFileId))
            {
                return 1001;
            }
            if (null == datBackupHistoryFileList)
            {
                return 1001;
            }
            // A new history list is created for each call; if creation returns null, the ALLOC
            // code is logged and returned.
            datBackupHistoryList = BackupHistoryList.Create();
            if (null == datBackupHistoryList)
            {
                nResult = (int)BaseError.Error.ALLOC;
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::GetLatestBackupHistoryDetailList", 1726, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC));
                return nResult;
            }

            // 履歴一覧を取得する。
            nResult = LoadBackupHistoryList(DatEncoding.UTF8, strAccountId, datBackupHistoryList);
            // Any non-zero code from loading the history is returned at once, and the search is
            // skipped.
            if (0 == nResult)
            {
                nCount = datBackupHistoryList.HistoryDataList.Count;
                // Entries are checked in list order, and the first one that passes all the tests
                // is used; no times are compared.
                for (int i = 0; i < nCount; ++i)
                {
                    datHistoryData = datBackupHistoryList.HistoryDataList[i];

                    // The current run is skipped so that it never matches itself. Folder, from
                    // file id and to file id must then all match exactly, since string == is an
                    // ordinal comparison.
                    if (datHistoryData.ClientAutobackupId == strCurrClientAutobackupId)
                        continue;

                    if (datHistoryData.FromFolder != strFolderPath)
                        continue;

                    if (datHistoryData.FromFileId != strFromFileId)
                        continue;

                    if (datHistoryData.ToFileId != strToFileId)
                        continue;

                    String strDetailClientAutobackupId = datHistoryData.ClientAutobackupId;

                    // The matching run's detail list is loaded with -1 for offset and limit, the
                    // search stops, and that load's code becomes the result. If no entry matches,
                    // the result stays at the history load's 0 and the target list is left
                    // unchanged.
                    nResult = LoadBackupHistoryFileList(DatEncoding.UTF8, strAccountId, strDetailClientAutobackupId, -1, -1, datBackupHistoryFileList);
                    break;
                }
            }
            return nResult;
        }

        /// <summary>
        /// Both flag sets start as DatFiles.None, so every Migrate method returns 0 until types are
        /// added to LoadedFromSjis.
        /// </summary>
        public Dat()
        {
            m_enumLoadedFromSjis = DatFiles.None;
            m_enumMigrationFailed = DatFiles.None;
        }

        /// <summary>
        /// Resets both flag sets. These are the class's only fields, so this is all the work
        /// Dispose(true) does.
        /// </summary>
        private void ReleaseResources()
        {
            m_enumLoadedFromSjis = DatFiles.None;
            m_enumMigrationFailed = DatFiles.None;
        }

        /// <summary>
        /// Public reset of both flag sets, doing the same work as ReleaseResources; afterwards
        /// every Migrate method returns 0 until flags are added again.
        /// </summary>
        public void Clear()
        {
            m_enumLoadedFromSjis = DatFiles.None;
            m_enumMigrationFailed = DatFiles.None;
        }

        /// <summary>
        /// Adds types with a bitwise OR, so repeated calls accumulate and adding a type twice
        /// changes nothing.
        /// </summary>
        public void AddLoadedFromSjis(DatFiles enumDatFiles)
        {
            m_enumLoadedFromSjis |= enumDatFiles;
        }

        /// <summary>
        /// Accumulates failed types by OR, the same way the settings migrations record a failed
        /// UTF8 save.
        /// </summary>
        public void AddMigrationFailed(DatFiles enumDatFiles)
        {
            m_enumMigrationFailed |= enumDatFiles;
        }

        /// <summary>
        /// Migrates the login settings only when LoginSettings is in LoadedFromSjis; otherwise it
        /// returns 0 at once. It saves datLoginSettings with DatEncoding.UTF8, then moves the old
        /// file into the shared migration folder.
        /// </summary>
        public int MigrateLoginSettings(String strAccountId, LoginSettings datLoginSettings)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.LoginSettings))
            {
                return 0;
            }

            // A failed save is logged and recorded in MigrationFailed, and the method still goes
            // on to move the old file.
            nResult = Dat.SaveLoginSettings(DatEncoding.UTF8, datLoginSettings);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateLoginSettings", 1862, BaseError.GetErrorMessage(nResult));
                m_enumMigrationFailed |= DatFiles.LoginSettings;
            }

            // The code returned is this move's result, so a failed save is reported only through
            // MigrationFailed and the log.
            nResult = MoveDatFile(strAccountId, LoginSettings.FileBaseMultiBytes, typeof(LoginSettings));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateLoginSettings", 1873, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Connect-settings counterpart of MigrateLoginSettings. It has the same LoadedFromSjis
        /// gate, the same MigrationFailed record on a failed save, and the same move into the
        /// shared migration folder.
        /// </summary>
        public int MigrateConnectSettings(String strAccountId, ConnectSettings datConnectSettings)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.ConnectSettings))
            {
                return 0;
            }

            nResult = Dat.SaveConnectSettings(DatEncoding.UTF8, datConnectSettings);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateConnectSettings", 1907, BaseError.GetErrorMessage(nResult));
                m_enumMigrationFailed |= DatFiles.ConnectSettings;
            }

            nResult = MoveDatFile(strAccountId, ConnectSettings.FileBaseMultiBytes, typeof(ConnectSettings));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateConnectSettings", 1918, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Rewrites the next-schedule data for strAccountId with DatEncoding.UTF8, then moves the
        /// old file into the account's migration folder. A failed save is logged, the move still
        /// runs, and the move's code is returned.
        /// </summary>
        public int MigrateAutobackupNextSchedule(String strAccountId, AutobackupNextSchedule datAutobackupNextSchedule)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.AutobackupNextSchedule))
            {
                return 0;
            }

            nResult = Dat.SaveAutobackupNextSchedule(DatEncoding.UTF8, strAccountId, datAutobackupNextSchedule);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateAutobackupNextSchedule", 1953, BaseError.GetErrorMessage(nResult));
            }

            nResult = MoveDatFile(strAccountId, AutobackupNextSchedule.FileBaseMultiBytes, typeof(AutobackupNextSchedule));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateAutobackupNextSchedule", 1964, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Backup-settings migration: save with DatEncoding.UTF8 and record BackupSettings in
        /// MigrationFailed if that fails. Then move the old file into the account's migration
        /// folder and return the move's code.
        /// </summary>
        public int MigrateBackupSettings(String strAccountId, BackupSettings datBackupSettings)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.BackupSettings))
            {
                return 0;
            }

            nResult = Dat.SaveBackupSettings(DatEncoding.UTF8, strAccountId, datBackupSettings);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupSettings", 1999, BaseError.GetErrorMessage(nResult));
                m_enumMigrationFailed |= DatFiles.BackupSettings;
            }

            nResult = MoveDatFile(strAccountId, BackupSettings.FileBaseMultiBytes, typeof(BackupSettings));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupSettings", 2010, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Same sequence as MigrateBackupSettings, for the widget settings and the WidgetSettings
        /// flag.
        /// </summary>
        public int MigrateWidgetSettings(String strAccountId, WidgetSettings datWidgetSettings)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.WidgetSettings))
            {
                return 0;
            }

            nResult = Dat.SaveWidgetSettings(DatEncoding.UTF8, strAccountId, datWidgetSettings);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateWidgetSettings", 2045, BaseError.GetErrorMessage(nResult));
                m_enumMigrationFailed |= DatFiles.WidgetSettings;
            }

            nResult = MoveDatFile(strAccountId, WidgetSettings.FileBaseMultiBytes, typeof(WidgetSettings));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateWidgetSettings", 2056, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Same sequence as MigrateBackupSettings, for the notice settings and the NoticeSettings
        /// flag.
        /// </summary>
        public int MigrateNoticeSettings(String strAccountId, NoticeSettings datNoticeSettings)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.NoticeSettings))
            {
                return 0;
            }

            nResult = Dat.SaveNoticeSettings(DatEncoding.UTF8, strAccountId, datNoticeSettings);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateNoticeSettings", 2091, BaseError.GetErrorMessage(nResult));
                m_enumMigrationFailed |= DatFiles.NoticeSettings;
            }

            nResult = MoveDatFile(strAccountId, NoticeSettings.FileBaseMultiBytes, typeof(NoticeSettings));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateNoticeSettings", 2102, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Rewrites the read-notice data held in dataNoticeList with DatEncoding.UTF8, then moves
        /// the old ReadNotice file into the account's migration folder. A failed save is logged,
        /// and the move's code is returned.
        /// </summary>
        public int MigrateReadNotice(String strAccountId, NoticeList dataNoticeList)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.ReadNotice))
            {
                return 0;
            }


            nResult = Dat.SaveReadNotice(DatEncoding.UTF8, strAccountId, dataNoticeList);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateReadNotice", 2137, BaseError.GetErrorMessage(nResult));
            }

            nResult = MoveDatFile(strAccountId, ReadNotice.FileBaseMultiBytes, typeof(ReadNotice));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateReadNotice", 2148, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Rewrites the backup history list with DatEncoding.UTF8 and moves the old list file. The
        /// per-run detail files are handled by MigrateBackupHistoryFileList, which is gated on the
        /// same BackupHistoryList flag.
        /// </summary>
        public int MigrateBackupHistoryList(String strAccountId, BackupHistoryList datBackupHistoryList)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.BackupHistoryList))
            {
                return 0;
            }

            nResult = Dat.SaveBackupHistoryList(DatEncoding.UTF8, strAccountId, datBackupHistoryList);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryList", 2183, BaseError.GetErrorMessage(nResult));
            }

            nResult = MoveDatFile(strAccountId, BackupHistoryList.FileBaseMultiBytes, typeof(BackupHistoryList));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryList", 2194, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Restore-history counterpart of MigrateBackupHistoryList; MigrateRestoreHistoryFileList
        /// handles the per-run detail files under the same RestoreHistoryList flag.
        /// </summary>
        public int MigrateRestoreHistoryList(String strAccountId, RestoreHistoryList datRestoreHistoryList)
        {
            int nResult;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.RestoreHistoryList))
            {
                return 0;
            }

            nResult = Dat.SaveRestoreHistoryList(DatEncoding.UTF8, strAccountId, datRestoreHistoryList);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryList", 2229, BaseError.GetErrorMessage(nResult));
            }

            nResult = MoveDatFile(strAccountId, RestoreHistoryList.FileBaseMultiBytes, typeof(RestoreHistoryList));
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryList", 2240, BaseError.GetErrorMessage(nResult));
            }

            return nResult;
        }

        /// <summary>
        /// Migrates the detail files of the runs listed in datBackupHistoryList. For each entry
        /// whose old-format detail file exists, it loads the file with DatEncoding.SJIS and saves
        /// it with DatEncoding.UTF8. It then moves the two old files with MoveBackupHistoryFileList
        /// and moves whatever is left of the run's old folder with MoveFiles.
        /// </summary>
        public int MigrateBackupHistoryFileList(String strAccountId, BackupHistoryList datBackupHistoryList)
        {
            int nResult = 0;
            String strClientAutobackupId;
            BackupHistoryFileList datBackupHistoryFileList;
            HistoryData datHistoryData;

            // There is no flag of its own here: the method runs only when the history list itself
            // is marked in LoadedFromSjis.
            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.BackupHistoryList))
            {
                return 0;
            }

            int nCount;
            int nPos;
            HistoryDataList datHistoryDataList = datBackupHistoryList.HistoryDataList;
            nCount = datHistoryDataList.Count;
            for (nPos = 0; nPos < nCount; ++nPos)
            {
                datHistoryData = datHistoryDataList[nPos];

                strClientAutobackupId = datHistoryData.ClientAutobackupId;
                // Runs without an old-format detail file are skipped, and nResult is not changed
                // for them.
                if (!Path.Exists(strAccountId, strClientAutobackupId, typeof(BackupHistoryFileList), DatEncoding.SJIS))
                {
                    continue;
                }

                // A new object is created for each run. If creation fails, the ALLOC code is set
                // and that run is skipped.
                datBackupHistoryFileList = BackupHistoryFileList.Create();
                if (null == datBackupHistoryFileList)
                {
                    nResult = (int)BaseError.Error.ALLOC;
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryFileList", 2292, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC));
                    continue;
                }

                // The run's list is read with -1 for offset and limit, as elsewhere in this class.
                // A failed load is logged and skips the save and both moves, so that run's old
                // files stay in place.
                nResult = Dat.LoadBackupHistoryFileList(DatEncoding.SJIS, strAccountId, strClientAutobackupId, -1, -1, datBackupHistoryFileList);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryFileList", 2308, BaseError.GetErrorMessage(nResult));
                    continue;
                }

                // The UTF8 copy is written before any old file is moved; if the save fails, the
                // run is skipped and its old files stay where they were.
                nResult = Dat.SaveBackupHistoryFileList(DatEncoding.UTF8, strAccountId, strClientAutobackupId, datBackupHistoryFileList);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryFileList", 2322, BaseError.GetErrorMessage(nResult));
                    continue;
                }

                nResult = MoveBackupHistoryFileList(strAccountId, datHistoryData);

                // The old run folder is resolved with DatEncoding.SJIS from the account and run
                // id. Its remaining contents go to the folder GetMigrationHistoryFileListDirPath
                // gives for that run, and MoveFiles also deletes the emptied source folder.
                String strDir = Path.GetDirPath(DatEncoding.SJIS, strAccountId, strClientAutobackupId);
                String strMigrationHistoryFileListDir = Path.GetMigrationHistoryFileListDirPath(strAccountId, strClientAutobackupId);

                nResult = MoveFiles(strDir, strMigrationHistoryFileListDir);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateBackupHistoryFileList", 2346, BaseError.GetErrorMessage(nResult));
                }
            }
            // Each run is handled on its own, so a failure does not stop the loop; the value
            // returned is the code set by the last step executed.
            return nResult;
        }

        /// <summary>
        /// Restore counterpart of MigrateBackupHistoryFileList, gated on the RestoreHistoryList
        /// flag and keyed by each entry's ClientRestoreId. For each run it loads with
        /// DatEncoding.SJIS, saves with DatEncoding.UTF8, moves the single old detail file with
        /// MoveRestoreHistoryFileList, then moves the rest of the old run folder.
        /// </summary>
        public int MigrateRestoreHistoryFileList(String strAccountId, RestoreHistoryList datRestoreHistoryList)
        {
            int nResult = 0;
            String strClientRestoreId;
            RestoreHistoryFileList datRestoreHistoryFileList;
            HistoryData datHistoryData;

            if (!m_enumLoadedFromSjis.HasFlag(DatFiles.RestoreHistoryList))
            {
                return 0;
            }

            int nCount;
            int nPos;
            HistoryDataList datHistoryDataList = datRestoreHistoryList.HistoryDataList;
            nCount = datHistoryDataList.Count;
            for (nPos = 0; nPos < nCount; ++nPos)
            {
                datHistoryData = datHistoryDataList[nPos];

                strClientRestoreId = datHistoryData.ClientRestoreId;
                if (!Path.Exists(strAccountId, strClientRestoreId, typeof(RestoreHistoryFileList), DatEncoding.SJIS))
                {
                    continue;
                }

                // The skip rule, the per-run object and the continue-on-failure handling match the
                // backup version step for step.
                datRestoreHistoryFileList = RestoreHistoryFileList.Create();
                if (null == datRestoreHistoryFileList)
                {
                    nResult = (int)BaseError.Error.ALLOC;
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryFileList", 2396, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC));
                    continue;
                }

                nResult = Dat.LoadRestoreHistoryFileList(DatEncoding.SJIS, strAccountId, strClientRestoreId, -1, -1, datRestoreHistoryFileList);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryFileList", 2411, BaseError.GetErrorMessage(nResult));
                    continue;
                }

                nResult = Dat.SaveRestoreHistoryFileList(DatEncoding.UTF8, strAccountId, strClientRestoreId, datRestoreHistoryFileList);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryFileList", 2424, BaseError.GetErrorMessage(nResult));
                    continue;
                }

                nResult = MoveRestoreHistoryFileList(strAccountId, datHistoryData);

                String strDir = Path.GetDirPath(DatEncoding.SJIS, strAccountId, strClientRestoreId);
                String strMigrationHistoryFileListDir = Path.GetMigrationHistoryFileListDirPath(strAccountId, strClientRestoreId);

                nResult = MoveFiles(strDir, strMigrationHistoryFileListDir);
                if (0 != nResult)
                {
                    BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MigrateRestoreHistoryFileList", 2447, BaseError.GetErrorMessage(nResult));
                }
            }
            return nResult;
        }

        /// <summary>
        /// Moves VELRINIX.log from the binary data folder into the shared migration folder, replacing an
        /// older copy there. A missing log is not an error and gives 0.
        /// </summary>
        public int MoveLogFile()
        {
            String strSrcFilePath;
            String strDstFilePath;

            String strFileName = "VELRINIX.log";

            // The source is the folder GetDirPath returns for DatEncoding.SJIS with no account id.
            // The destination is the shared migration folder, the one MoveDatFile uses for connect
            // and login settings.
            String strSrcDirPath = Path.GetDirPath(DatEncoding.SJIS);
            String strDstDirPath = Path.GetMigrationDirPath();

            strSrcFilePath = System.IO.Path.Combine(strSrcDirPath, strFileName);
            strDstFilePath = System.IO.Path.Combine(strDstDirPath, strFileName);

            if (!Bratadex.Api.Path.FileExist(strSrcFilePath))
            {
                return 0;
            }

            // As in MoveDatFile, an old log in the destination is removed before the move: 1104 if
            // that removal fails, 1105 if the move fails.
            if (Bratadex.Api.Path.FileExist(strDstFilePath))
            {
                if (!Bratadex.Api.Path.Unlink(strDstFilePath))
                {
                    BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveLogFile", 2484, BaseError.GetErrorMessage(1104), (string)null, "filePath", strDstFilePath);
                    return 1104;
                }
            }

            if (!Bratadex.Api.Path.MoveFile(strSrcFilePath, strDstFilePath))
            {
                BaseLog2.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveLogFile", 2494, BaseError.GetErrorMessage(1105), (string)null, "filePath", strDstFilePath);
                return 1105;
            }
            return 0;
        }

        /// <summary>
        /// Moves everything still in the account's DatEncoding.SJIS folder into the account's
        /// migration folder through MoveFiles, which also deletes the emptied source folder.
        /// Returns 1001 for an empty account id; a missing source folder gives 0.
        /// </summary>
        public int MoveOthersAtAccountDir(String strAccountId)
        {
            String strSrcDirPath;
            String strDstDirPath;
            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveOthersAtAccountDir", 2517, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            int nResult;

            strSrcDirPath = Path.GetDirPath(DatEncoding.SJIS, strAccountId);
            strDstDirPath = Path.GetMigrationAccountDirPath(strAccountId);

            if (!Bratadex.Api.Path.FileExist(strSrcDirPath))
            {
                return 0;
            }
            // Whatever is still in the folder at this point, subfolders included, is carried over;
            // a MoveFiles failure is logged and its code returned.
            nResult = MoveFiles(strSrcDirPath, strDstDirPath);
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::MoveOthersAtAccountDir", 2540, BaseError.GetErrorMessage(nResult));
                return nResult;
            }

            return 0;
        }

        /// <summary>
        /// Writes the empty marker file that AlreadyMigrated tests for. An existing marker is left
        /// untouched and gives 0. Otherwise the marker's folder is created when absent, then a
        /// zero-length file is created. Returns 1001 for an empty account id and 1101 when the file
        /// cannot be created.
        /// </summary>
        public int CreateMigrationSettings(String strAccountId)
        {
            String strMigrationSettingsFilePath = null;
            string strMigrationSettingsDirPath;
            int nErrorCode = 0;

            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::CreateMigrationSettings", 2563, BaseError.GetErrorMessage(1001));
                return 1001;
            }
            strMigrationSettingsFilePath = Path.GetMigrationSettingsFilePath(strAccountId);
            if (Bratadex.Api.Path.FileExist(strMigrationSettingsFilePath))
            {
                return 0;
            }
            strMigrationSettingsDirPath = System.IO.Path.GetDirectoryName(strMigrationSettingsFilePath);
            if (!Directory.Exists(strMigrationSettingsDirPath))
            {
                Directory.CreateDirectory(strMigrationSettingsDirPath);
            }

            try
            {
                // FileMode.Create makes an empty file and Close releases the handle at once;
                // nothing is written, because only the file's presence is tested.
                new FileStream(strMigrationSettingsFilePath, FileMode.Create, FileAccess.Write).Close();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
                nErrorCode = 1101;
                BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::CreateMigrationSettings", 2592, BaseError.GetErrorMessage(1101), e);
                return 1101;
            }
            return nErrorCode;
        }

        /// <summary>
        /// Reports through bMigrated whether the marker file from CreateMigrationSettings exists
        /// for strAccountId. The return value signals only a bad argument (1001); otherwise it is
        /// 0.
        /// </summary>
        public int AlreadyMigrated(String strAccountId, ref bool bMigrated)
        {
            // Cleared first so that the out value is false on every early return.
            bMigrated = false;

            if (String.IsNullOrEmpty(strAccountId))
            {
                BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Utils::Dat::AlreadyMigrated", 2618, BaseError.GetErrorMessage(1001));
                return 1001;
            }

            if (Bratadex.Api.Path.FileExist(Path.GetMigrationSettingsFilePath(strAccountId)))
            {
                bMigrated = true;
            }

            return 0;
        }

        /// @~japanese @brief jisから読込んだdatファイルを取得/設定
        public DatFiles LoadedFromSjis
        {
            get
            {
                return m_enumLoadedFromSjis;
            }
            set
            {
                // Replaces the whole set, unlike AddLoadedFromSjis, which ORs into it; assigning
                // DatFiles.None turns off every Migrate method.
                m_enumLoadedFromSjis = value;
            }
        }

        /// @~japanese @brief 移行に失敗したdatファイルを取得/設定
        public DatFiles MigrationFailed
        {
            get
            {
                return m_enumMigrationFailed;
            }
            set
            {
                // Replaces the recorded failures as a whole, unlike AddMigrationFailed, which adds
                // to them.
                m_enumMigrationFailed = value;
            }
        }
        /// <summary>
        /// With bDisposing true the flag sets are reset; with false nothing happens, since the two
        /// flag fields are all this class holds.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                this.ReleaseResources();
            }
        }
        public void Dispose()
        {
            // Runs the managed cleanup, then calls GC.SuppressFinalize, as the standard dispose
            // pattern does.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The set of DatFiles types that gates the Migrate methods: each one tests a single flag
        /// here and returns 0 when that flag is clear.
        /// </summary>
        private DatFiles m_enumLoadedFromSjis;
        /// <summary>
        /// Types whose migration failed. AddMigrationFailed adds to it, and so do the login,
        /// connect, backup, widget and notice settings migrations when their UTF8 save fails.
        /// </summary>
        private DatFiles m_enumMigrationFailed;
    }
}
