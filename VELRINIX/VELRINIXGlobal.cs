/*
 * Holds the state shared across the application: the settings objects, the history lists, the open
 * form instances and the status and error constants. Each Make method replaces its global with a
 * new Create result and returns 1002 if that result is null. Otherwise it returns 0 or the code
 * from the Dat loader. LoadAccountData needs LoginData, LoginSettings, ConnectSettings and
 * AppContext already set, because it reads the account id, passes the two settings objects to
 * migration and attaches the tray icon. ReadNotice relies on NoticeList and LoginData having been
 * loaded.
 */
using System.Drawing;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;
using Bratadex.Utils;

namespace VELRINIX
{
    /// <summary>
    /// アプリケーション全体で共有する情報
    /// </summary>
    public static class VELRINIXGlobal
    {
        /// <summary>エラーなし</summary>
        public const int ID_ERROR_NONE = 0;
        /// <summary>ウィジェット表示の画面ID</summary>
        public const int ID_FORM_WIDGETFORM = FormId.WidgetOpen;

        /// <summary>状態：実行中</summary>
        public const int ID_STATUS_RUNNING = 1;
        /// <summary>状態：アップロード中</summary>
        public const int ID_STATUS_UPLOAD = 2;
        /// <summary>状態：復元中</summary>
        public const int ID_STATUS_RESTORE = 3;
        /// <summary>状態：完了</summary>
        public const int ID_STATUS_DONE = 4;
        /// <summary>状態：エラー</summary>
        public const int ID_STATUS_ERROR = 5;
        /// <summary>状態：待機中</summary>
        public const int ID_STATUS_WAIT = 6;
        /// <summary>状態：未完了</summary>
        public const int ID_STATUS_STOP = 7;
        /// <summary>状態：差分なし</summary>
        public const int ID_STATUS_NODIFF = 8;
        /// <summary>状態：未実行</summary>
        public const int ID_STATUS_NOEXEC = 9;

        /// <summary>エラー詳細：システムエラー（履歴のエラー状態 '1'）</summary>
        public const int ID_ERROR_STATUS_SEVERE = '1';
        /// <summary>エラー詳細：容量不足</summary>
        public const int ID_ERROR_STATUS_CAPACITY_PROHIBITION = '2';
        /// <summary>エラー詳細：禁止文字検出</summary>
        public const int ID_ERROR_STATUS_PROHIBITION_CHARACTER = '3';
        /// <summary>エラー詳細：ファイルパス長超過</summary>
        public const int ID_ERROR_STATUS_FILE_PATH_LENGTH = '6';
        /// <summary>エラー詳細：パス不正</summary>
        public const int ID_ERRDETAIL_PATH = '8';
        /// <summary>エラー詳細：中断</summary>
        public const int ID_ERRDETAIL_ABORT = '9';

        /// <summary>アプリケーションコンテキスト</summary>
        public static VELRINIXApp AppContext;
        /// <summary>DATユーティリティ</summary>
        public static Dat Dat;
        /// <summary>ログイン情報</summary>
        public static LoginData LoginData;
        /// <summary>ログイン設定（保存した認証情報）</summary>
        public static LoginSettings LoginSettings;
        /// <summary>接続設定</summary>
        public static ConnectSettings ConnectSettings;
        /// <summary>クライアント情報</summary>
        public static ClientData ClientData;
        /// <summary>バックアップ設定</summary>
        public static BackupSettings BackupSettings;
        /// <summary>ウィジェット設定</summary>
        public static WidgetSettings WidgetSettings;
        /// <summary>お知らせ設定</summary>
        public static NoticeSettings NoticeSettings;
        /// <summary>バックアップ履歴</summary>
        public static BackupHistoryList BackupHistoryList;
        /// <summary>復元履歴</summary>
        public static RestoreHistoryList RestoreHistoryList;
        /// <summary>お知らせ一覧（既読情報を含む）</summary>
        public static NoticeList NoticeList;
        /// <summary>バックアップ管理</summary>
        public static VELRINIXBackupManagement BackupManagement;
        /// <summary>復元管理</summary>
        public static VELRINIXRestoreManagement RestoreManagement;

        /// <summary>ログイン画面</summary>
        public static VELRINIXLoginForm LoginForm;
        /// <summary>バックアップ先フォルダ入力画面</summary>
        public static VELRINIXToFolderInputForm ToFolderInputForm;
        /// <summary>バックアップ元フォルダ入力画面</summary>
        public static VELRINIXFromFolderInputForm FromFolderInputForm;
        /// <summary>バックアップタイミング入力画面</summary>
        public static VELRINIXBackupTimingInputForm BackupTimingInputForm;
        /// <summary>メインメニュー画面</summary>
        public static VELRINIXTopForm TopForm;
        /// <summary>接続設定画面</summary>
        public static VELRINIXConnectionSettingsForm ConnectionSettingsForm;
        /// <summary>ウィジェット画面</summary>
        public static VELRINIXWidgetForm WidgetForm;
        /// <summary>お知らせ画面</summary>
        public static VELRINIXNoticeForm NoticeForm;

        /// <summary>画面表示位置（初期値は作業領域の中央）</summary>
        public static Point Location = new Point(
            (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 678) / 2,
            (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 420) / 2);
        /// <summary>ウィジェット表示位置</summary>
        public static Point WidgetLocation;
        /// <summary>表示中のお知らせ番号（-1：なし）</summary>
        public static int DisplayNoticeIndex = -1;
        /// <summary>実行中の自動バックアップフォルダ番号（-1：なし）</summary>
        public static int ExecBackupFolderIndex = -1;
        /// <summary>終了処理中フラグ</summary>
        public static volatile bool ExitDoing;

        /// <summary>
        /// ログインセッションID
        /// </summary>
        public static string LoginSessionId
        {
            // Returns an empty string rather than failing while no login data exists, for example
            // before login.
            get { return null == LoginData ? string.Empty : LoginData.SessionId; }
        }

        /// <summary>
        /// ログイン情報を作成する
        /// </summary>
        public static int MakeLoginData()
        {
            LoginData = LoginData.Create();
            // 1002 is the shared code used throughout this class for an object that could not be
            // created.
            return null == LoginData ? 1002 : 0;
        }

        /// <summary>
        /// ログイン設定を作成し、保存済みの設定を読み込む
        /// </summary>
        public static int MakeLoginSettings(DatEncoding enumDatEncoding)
        {
            LoginSettings = LoginSettings.Create();
            if (null == LoginSettings)
            {
                return 1002;
            }
            // The new object stays assigned even when loading fails, and the loader's error code
            // is passed back to the caller.
            return Dat.LoadLoginSettings(enumDatEncoding, LoginSettings);
        }

        /// <summary>
        /// 接続設定を作成し、保存済みの設定を読み込む
        /// </summary>
        public static int MakeConnectSettings(DatEncoding enumDatEncoding)
        {
            ConnectSettings = ConnectSettings.Create();
            if (null == ConnectSettings)
            {
                return 1002;
            }
            // As with login settings, a failed load leaves a freshly created ConnectSettings in
            // place and returns the load error.
            return Dat.LoadConnectSettings(enumDatEncoding, ConnectSettings);
        }

        /// <summary>
        /// クライアント情報（バージョン、OS、画面サイズ）を作成する
        /// </summary>
        public static int MakeClientData()
        {
            ClientData = ClientData.Create();
            if (null == ClientData)
            {
                return 1002;
            }
            // Taken from the file version resource of the running executable.
            ClientData.AppVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath).FileVersion;
            ClientData.OSVersion = System.Environment.OSVersion.VersionString;
            // Uses Bounds, the full primary screen size, unlike the working area used for
            // Location, and casts it to uint.
            ClientData.ResolutionWidth = (uint)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            ClientData.ResolutionHeight = (uint)System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            return 0;
        }

        /// <summary>
        /// ログイン後、アカウントの設定と履歴を読み込み、旧形式データを移行し、
        /// バックアップ／復元管理を作成する
        /// </summary>
        /// <returns>エラーコード</returns>
        public static int LoadAccountData()
        {
            // LoginData must be non-null here; its account id keys every file read below.
            string strAccountId = LoginData.AccountId;
            // Reset before the account data is replaced; this method does not set it back to true.
            SessionKeeper.Initialized = false;

            // All seven objects are created before any is checked, so the globals are already
            // replaced even when the method returns 1002.
            BackupSettings = BackupSettings.Create(strAccountId, null);
            WidgetSettings = WidgetSettings.Create();
            NoticeSettings = NoticeSettings.Create();
            NoticeList = NoticeList.Create();
            BackupHistoryList = BackupHistoryList.Create();
            RestoreHistoryList = RestoreHistoryList.Create();
            // Kept local because it is only needed for loading and migration. It is disposed on
            // every path after the load chain.
            AutobackupNextSchedule datNextSchedule = AutobackupNextSchedule.Create(strAccountId, null);
            if (null == BackupSettings || null == WidgetSettings || null == NoticeSettings || null == NoticeList
                || null == BackupHistoryList || null == RestoreHistoryList || null == datNextSchedule)
            {
                BaseLog.WriteErrorLog("VELRINIXGlobal.cpp", "VELRINIX::VELRINIXGlobal::LoadAccountData", 1, BaseError.GetErrorMessage(1002));
                return 1002;
            }

            // Each later load runs only while nResult is 0, so the first failing file stops the
            // chain. For example, if widget settings returns an error, the notice, history and
            // schedule loads are skipped and that code is logged as step 2.
            int nResult = LoadAccountFile(DatFiles.BackupSettings, typeof(BackupSettings), enc => Dat.LoadBackupSettings(enc, strAccountId, BackupSettings));
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.WidgetSettings, typeof(WidgetSettings), enc => Dat.LoadWidgetSettings(enc, strAccountId, WidgetSettings));
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.NoticeSettings, typeof(NoticeSettings), enc => Dat.LoadNoticeSettings(enc, strAccountId, NoticeSettings));
            // The read-notice file is loaded into NoticeList, so already-read flags are merged
            // into the notice list object.
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.ReadNotice, typeof(Bratadex.TeltaNix.ReadNotice), enc => Dat.LoadReadNotice(enc, strAccountId, NoticeList));
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.BackupHistoryList, typeof(BackupHistoryList), enc => Dat.LoadBackupHistoryList(enc, strAccountId, BackupHistoryList));
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.RestoreHistoryList, typeof(RestoreHistoryList), enc => Dat.LoadRestoreHistoryList(enc, strAccountId, RestoreHistoryList));
            if (0 == nResult) nResult = LoadAccountFile(DatFiles.AutobackupNextSchedule, typeof(AutobackupNextSchedule), enc => Dat.LoadAutobackupNextSchedule(enc, strAccountId, datNextSchedule));
            // Nonzero means one of the seven loads failed. The schedule is released and that
            // load's code is returned before any migration is attempted.
            if (0 != nResult)
            {
                datNextSchedule.Dispose();
                BaseLog.WriteErrorLog("VELRINIXGlobal.cpp", "VELRINIX::VELRINIXGlobal::LoadAccountData", 2, BaseError.GetErrorMessage(nResult));
                return nResult;
            }

            // 旧形式（SJIS）データの移行：失敗したファイルは Dat.MigrationFailed に残る
            bool bMigrated = false;
            // If this check itself returns nonzero, migration is skipped and that code is logged
            // as step 3.
            nResult = Dat.AlreadyMigrated(strAccountId, ref bMigrated);
            if (0 == nResult && !bMigrated)
            {
                // The result of each Migrate call is ignored, so only CreateMigrationSettings
                // decides the outcome. Login and connect settings are migrated here too, so they
                // must already have been created by their Make methods.
                Dat.MigrateLoginSettings(strAccountId, LoginSettings);
                Dat.MigrateConnectSettings(strAccountId, ConnectSettings);
                Dat.MigrateAutobackupNextSchedule(strAccountId, datNextSchedule);
                Dat.MigrateBackupSettings(strAccountId, BackupSettings);
                Dat.MigrateWidgetSettings(strAccountId, WidgetSettings);
                Dat.MigrateNoticeSettings(strAccountId, NoticeSettings);
                Dat.MigrateReadNotice(strAccountId, NoticeList);
                Dat.MigrateBackupHistoryList(strAccountId, BackupHistoryList);
                Dat.MigrateRestoreHistoryList(strAccountId, RestoreHistoryList);
                Dat.MigrateBackupHistoryFileList(strAccountId, BackupHistoryList);
                Dat.MigrateRestoreHistoryFileList(strAccountId, RestoreHistoryList);
                Dat.MoveLogFile();
                Dat.MoveOthersAtAccountDir(strAccountId);
                nResult = Dat.CreateMigrationSettings(strAccountId);
            }
            // Reached after both the migrated and the not-yet-migrated path, so the schedule
            // object is always released before the result is checked.
            datNextSchedule.Dispose();
            if (0 != nResult)
            {
                BaseLog.WriteErrorLog("VELRINIXGlobal.cpp", "VELRINIX::VELRINIXGlobal::LoadAccountData", 3, BaseError.GetErrorMessage(nResult));
                return nResult;
            }

            // Created only after every file has loaded and any migration has succeeded.
            BackupManagement = VELRINIXBackupManagement.Create();
            RestoreManagement = VELRINIXRestoreManagement.Create();
            if (null == BackupManagement || null == RestoreManagement)
            {
                return 1002;
            }
            // AppContext must already be set. The backup manager receives the tray icon through a
            // method, and the restore manager through a property.
            BackupManagement.SetNotifyIcon(AppContext.TaskTrayIcon);
            RestoreManagement.NotifyIcon = AppContext.TaskTrayIcon;
            return 0;
        }

        /// <summary>
        /// アカウントのDATファイルを候補の文字コードで読み込み、旧形式なら移行対象に登録する
        /// </summary>
        private static int LoadAccountFile(DatFiles enumDatFiles, System.Type typClass, System.Func<DatEncoding, int> fnLoad)
        {
            // The encoding is chosen per account and per data type. SJIS marks old-format data and
            // is recorded in Dat before the load runs with that same encoding.
            DatEncoding enumDatEncoding = Bratadex.TeltaNix.Path.GetCandidateEncoding(LoginData.AccountId, typClass);
            if (DatEncoding.SJIS == enumDatEncoding)
            {
                Dat.AddLoadedFromSjis(enumDatFiles);
            }
            // The loader runs with the chosen encoding, and its result becomes the caller's next
            // nResult.
            return fnLoad(enumDatEncoding);
        }

        /// <summary>
        /// お知らせを既読にして保存する
        /// </summary>
        /// <param name="strNoticeId">お知らせID</param>
        public static int ReadNotice(string strNoticeId)
        {
            // An entry is added only when the id is not yet marked read, so repeated calls do not
            // duplicate it.
            if (!NoticeList.CheckRead(strNoticeId))
            {
                ReadNoticeData datReadNoticeData = new ReadNoticeData();
                datReadNoticeData.NoticeId = strNoticeId;
                NoticeList.ReadNotice.ReadNoticeDataList.Add(datReadNoticeData);
            }
            // Saved as UTF-8 on every call, even when the notice was already read and nothing was
            // added.
            return Dat.SaveReadNotice(DatEncoding.UTF8, LoginData.AccountId, NoticeList);
        }
    }
}
