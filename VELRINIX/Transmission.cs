/*
 * Client for the storage service's HTTP API, created from the connection settings and client data.
 * Create captures the proxy and User-Agent, and Connect records the target URL and the ErrorInfo
 * that later calls report into. Every public call builds a form, sends one request through Send
 * and maps the XML reply into the caller's data objects. Call wraps Send with XML loading and
 * treats an unreadable reply as 1316. Fail logs every error and copies the code, HTTP status and
 * service error code into the ErrorInfo. Connect must run before any request, because Send builds
 * each URL from m_strTarget.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Utils;

namespace VELRINIX
{
    //
    // 通信クラス
    //
    // Wire protocol (stubs/StorageServer serves exactly this):
    //  Base URL  appSettings "ServiceBaseUrl" of VELRINIX.exe.config, held in Transmission.BaseUrl.
    //  Request   POST {BaseUrl}{name}, one a call. Arguments are application/x-www-form-urlencoded
    //            UTF-8 in the body; upload and autobackup_upload send the chunk as the body
    //            (application/octet-stream) and their arguments in the query string. A repeated
    //            "tag" is a list. Headers: X-Session-Id, X-Autobackup-Id, X-File-Offset,
    //            X-File-Size (whole file), X-File-Part-Size (this chunk).
    //  Calls     login(login_id, password)  logout  check_login  usage  messages
    //            file_detail(file_id)  set_upload_folder(folder_name, type)
    //            file_list(file_id, order_by, sort_by, limit, offset, kind, from_date_time,
    //              to_date_time, file_types: the type chars, e.g. "129")
    //            tag_list(order_by, sort_by)  restore_point_list(file_id)
    //            restore_file_list(file_id, target_date, limit, offset)
    //            autobackup_download(file_id, target_date; offset, part size)
    //            create_folder(parent_file_id, folder_name, type, tag*, atime, mtime, hidden: 1/0)
    //            upload(parent_file_id, file_name, tag*, file_id; offset, size, part size)
    //            autobackup_start(client_autobackup_id, from_folder, to_folder_id,
    //              backup_file_count, backup_file_size)
    //            autobackup_upload(parent_file_id, file_name, file_relative_path, atime, mtime,
    //              hidden, file_id; autobackup id, offset, size, part size)
    //            autobackup_end(error_status; autobackup id)
    //            file_id goes only with offset > 0: offset 0 starts the file anew.
    //  Reply     200 with the <response> of the Xml/<Call> class (login adds session_id,
    //            check_login is Xml/CheckLogin), or the bytes for autobackup_download. Any other
    //            status carries Xml/Error <response><error_code/><error_message/></response>;
    //            401 with 1802 means the session is not valid. Relative paths in
    //            restore_file_list are ':'-separated.
    //  Binary    GET {path} on the host given to Connect(host, port): the bytes, 404 = 8008.
    //
    public class Transmission
    {
        /// <summary>
        /// サービスのベースURL（設定 ServiceBaseUrl。テストが差し替える）
        /// </summary>
        public static string BaseUrl = ConfigurationManager.AppSettings["ServiceBaseUrl"];

        /// <summary>
        /// This is the source name written to the log by Fail and GetBinary.
        /// </summary>
        private const string FILE_NAME = "Utils\\Transmission.cpp";
        private const string CONTENT_FORM = "application/x-www-form-urlencoded";
        private const string CONTENT_BINARY = "application/octet-stream";
        /// <summary>
        /// 60 seconds, used both as the whole-request timeout and as the limit for each read or
        /// write on the request and response streams.
        /// </summary>
        private const int TIMEOUT = 60000;

        /// <summary>
        /// プロキシ設定（UseProxyがfalseのときはシステムの設定）
        /// </summary>
        private bool m_bUseProxy;
        /// <summary>
        /// Host and port are used only when m_bUseProxy is true.
        /// </summary>
        private string m_strProxyHost;
        private int m_nProxyPort;
        /// <summary>
        /// User-Agent（クライアント情報）
        /// </summary>
        private string m_strUserAgent;
        /// <summary>
        /// 接続先（スキーム・ホスト・ポート、末尾の/なし）
        /// </summary>
        private string m_strTarget;
        /// <summary>
        /// Connectで渡されたエラー情報
        /// </summary>
        private ErrorInfo m_objErrorInfo;

        //
        // 通信クラスの生成
        //
        public static Transmission Create(ConnectSettings datConnectSettings, ClientData dataClientData)
        {
            Transmission objTransmission = null;
            try
            {
                objTransmission = new Transmission();
                // The proxy is used only when it is enabled and has a host. If it is enabled with
                // an empty host, requests fall back to the system settings.
                if (datConnectSettings != null && datConnectSettings.UseProxy && !string.IsNullOrEmpty(datConnectSettings.ProxyHost))
                {
                    objTransmission.m_bUseProxy = true;
                    objTransmission.m_strProxyHost = datConnectSettings.ProxyHost;
                    objTransmission.m_nProxyPort = datConnectSettings.ProxyPort;
                }
                if (dataClientData != null)
                {
                    // For example, AppVersion a, OSVersion o and a 1920 by 1080 screen give
                    // "VELRINIX/a (o; 1920x1080)". Without ClientData no User-Agent is set.
                    objTransmission.m_strUserAgent = string.Format("VELRINIX/{0} ({1}; {2}x{3})", dataClientData.AppVersion,
                        dataClientData.OSVersion, dataClientData.ResolutionWidth, dataClientData.ResolutionHeight);
                }
            }
            catch (OutOfMemoryException e)
            {
                // Only out-of-memory is caught. The caller gets null and has to check for it.
                System.Diagnostics.Debug.WriteLine(e);
                return null;
            }
            return objTransmission;
        }

        //
        // HTTP接続（サービス）: 要求ごとに接続するため、接続先を記録するだけ
        //
        public int Connect(ErrorInfo ei)
        {
            Uri objUri;
            // ei is stored before the URL check, so later calls report into it even if the check
            // fails. On failure m_strTarget keeps its earlier value.
            m_objErrorInfo = ei;
            if (!Uri.TryCreate(BaseUrl, UriKind.Absolute, out objUri))
            {
                return Fail(1001, "Connect", 117, ei, 0, 0);
            }
            // Trailing slashes are trimmed because Send always puts one '/' before the call name.
            // A base ending in "/api/" becomes ".../api", and login is then sent to
            // ".../api/login".
            m_strTarget = BaseUrl.TrimEnd('/');
            return 0;
        }

        //
        // HTTP接続（指定ホスト）: 443はhttps、それ以外はhttp
        //
        public int Connect(string strHost, int nPort, ErrorInfo ei)
        {
            m_objErrorInfo = ei;
            m_strTarget = (443 == nPort ? "https://" : "http://") + strHost + ":" + nPort;
            return 0;
        }

        //
        // HTTP切断
        //
        public void Disconnect(ErrorInfo ei)
        {
            // From here on, failures are only logged, because Fail gets a null ErrorInfo. Requests
            // need a new Connect first.
            m_strTarget = null;
            m_objErrorInfo = null;
        }

        //
        // ログイン
        //
        public int Login(string strLoginId, string strPassword, LoginData dataLoginData)
        {
            Xml.Login.Root objXml;
            // Header(null) leaves the session id empty, so login is sent without X-Session-Id.
            int nRC = Call("login", Form("login_id", strLoginId, "password", strPassword), Header(null), null, m_objErrorInfo, 150, Xml.Login.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            // A 200 reply without a session id fails with 1312, and dataLoginData is then left
            // untouched.
            if (string.IsNullOrEmpty(objXml.SessionId))
            {
                return Fail(1312, "Login", 157, m_objErrorInfo, 200, 0); // セッションIDなし
            }
            dataLoginData.SessionId = objXml.SessionId;
            dataLoginData.AccountId = objXml.AccountId;
            dataLoginData.LoginId = objXml.LoginId;
            dataLoginData.Nickname = objXml.Nickname;
            dataLoginData.Email = objXml.Email;
            // Each one-char field takes the first char of the reply text, or '\0' when the text is
            // missing or empty.
            dataLoginData.Registration = ToChar(objXml.Registration);
            dataLoginData.Authority = ToChar(objXml.Authority);
            dataLoginData.UserStatus = ToChar(objXml.UserStatus);
            return 0;
        }

        //
        // ログアウト
        //
        public int Logout(string strSessionId)
        {
            byte[] aryReply = null;
            // Logout calls Send directly because the reply body is not used. The empty form still
            // makes the request a POST with length 0.
            return Send("logout", string.Empty, null, Header(strSessionId), m_objErrorInfo, 178, ref aryReply);
        }

        //
        // ログインセッション状態チェック（bResult: True 有効 / False 無効）
        //
        public int CheckLogin(string strSessionId, ref bool bResult)
        {
            Xml.CheckLogin.Root objXml;
            // The empty form makes this a POST, like logout.
            int nRC = Call("check_login", string.Empty, Header(strSessionId), null, m_objErrorInfo, 187, Xml.CheckLogin.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            if (string.IsNullOrEmpty(objXml.SessionStatus))
            {
                return Fail(1313, "CheckLogin", 194, m_objErrorInfo, 200, 0); // セッション状態なし
            }
            // Only the exact text "1" counts as valid. Any other non-empty status returns 0 with
            // bResult false.
            bResult = ("1" == objXml.SessionStatus);
            return 0;
        }

        //
        // 使用量情報取得（お知らせ種別'1'。再試行に備え、前回分を除いてから追加する）
        //
        public int GetUsage(string strSessionId, bool bGetUsage, NoticeList dataNoticeList)
        {
            // Old usage notices are removed before bGetUsage is checked, so passing false clears
            // them and adds nothing.
            dataNoticeList.NoticeDataList.RemoveAll(n => '1' == n.NoticeType);
            if (!bGetUsage)
            {
                return 0;
            }
            Xml.Usage.Root objXml;
            int nRC = Call("usage", string.Empty, Header(strSessionId), null, m_objErrorInfo, 212, Xml.Usage.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            NoticeData dataNotice = NoticeData.Create();
            dataNotice.NoticeType = '1';
            dataNotice.Threshold = ToInt(objXml.Threshold);
            // 応答にIDとタイトルはないので、しきい値ごとに作る（既読はしきい値ごと）
            dataNotice.NoticeId = "usage" + dataNotice.Threshold;
            dataNotice.Title = "ご利用容量のお知らせ";
            dataNotice.PlanName = objXml.PlanName;
            dataNotice.PlanChangeUrl = objXml.PlanChangeUrl;
            dataNotice.Capacity = objXml.Capacity;
            dataNotice.UsedCapacity = objXml.UsedCapacity;
            dataNotice.FreeSpace = objXml.FreeSpace;
            dataNotice.UsedRate = ToDouble(objXml.UsedRate);
            dataNotice.MyUsedCapacity = objXml.MyUsedCapacity;
            dataNotice.MyUsedRate = ToDouble(objXml.MyUsedRate);
            dataNotice.OtherUsedCapacity = objXml.OtherUsedCapacity;
            dataNotice.OtherUsedRate = ToDouble(objXml.OtherUsedRate);
            dataNoticeList.NoticeDataList.Add(dataNotice);
            return 0;
        }

        //
        // インフォメーション取得（お知らせ種別'2'。前回分を除いてから追加する）
        //
        public int GetMessage(string strSessionId, NoticeList dataNoticeList)
        {
            // Every notice that is not a usage notice is removed, so usage and messages can be
            // refreshed separately. The removal happens before the request, so a failed call
            // leaves no messages.
            dataNoticeList.NoticeDataList.RemoveAll(n => '1' != n.NoticeType);
            Xml.Message.Root objXml;
            int nRC = Call("messages", string.Empty, Header(strSessionId), null, m_objErrorInfo, 246, Xml.Message.Root.Load, out objXml);
            // A reply without a message list returns 0 and adds nothing.
            if (nRC != 0 || objXml.Messages == null || objXml.Messages.MessageList == null)
            {
                return nRC;
            }
            foreach (Xml.Message.Message objMessage in objXml.Messages.MessageList)
            {
                NoticeData dataNotice = NoticeData.Create();
                dataNotice.NoticeType = '2';
                // The service's message id serves both as NoticeId and MessageId.
                dataNotice.NoticeId = objMessage.MessageId;
                dataNotice.MessageId = objMessage.MessageId;
                dataNotice.Title = objMessage.Title;
                dataNotice.Contents = objMessage.Contents;
                dataNotice.Image = objMessage.Image;
                dataNotice.Url = objMessage.Url;
                dataNotice.ImageWidth = ToInt(objMessage.ImageWidth);
                dataNotice.ImageHeight = ToInt(objMessage.ImageHeight);
                // Next is true only for the text "1".
                dataNotice.Next = ("1" == objMessage.Next);
                dataNotice.StartDateTime = objMessage.StartDateTime;
                dataNotice.EndDateTime = objMessage.EndDateTime;
                dataNotice.Area = objMessage.Area;
                dataNoticeList.NoticeDataList.Add(dataNotice);
            }
            return 0;
        }

        //
        // バイナリ取得（Connect(host, port)の接続先から。メモリとファイルの一方または両方に出力）
        //
        public int GetBinary(string strPath, BinaryData dataBinaryData, string strFilePath)
        {
            byte[] aryReply = null;
            // With no form, body or header, Send makes this a plain GET of m_strTarget plus
            // strPath, with no session header. A '/' is added only when strPath lacks one.
            int nRC = Send(strPath, null, null, null, m_objErrorInfo, 282, ref aryReply);
            if (nRC != 0)
            {
                return nRC;
            }
            // The file is written before dataBinaryData is set, so if the write fails the memory
            // copy is not filled either.
            if (!string.IsNullOrEmpty(strFilePath))
            {
                try
                {
                    System.IO.File.WriteAllBytes(strFilePath, aryReply);
                }
                catch (Exception e)
                {
                    // The log line also carries the target path and the byte count.
                    BaseLog.WriteFileErrorLogWithException(FILE_NAME, "VELRINIX::Transmission::GetBinary", 295, BaseError.GetErrorMessage(1103), e, strFilePath, aryReply.Length);
                    return 1103; // ファイル書込失敗
                }
            }
            if (dataBinaryData != null)
            {
                dataBinaryData.Data = aryReply;
                // Size is the number of bytes actually received.
                dataBinaryData.Size = (uint)aryReply.Length;
            }
            return 0;
        }

        //
        // ファイル詳細取得
        //
        public int GetFileDetail(string strSessionId, string strFileId, FileData dataFileData)
        {
            Xml.FileDetail.Root objXml;
            int nRC = Call("file_detail", Form("file_id", strFileId), Header(strSessionId), null, m_objErrorInfo, 313, Xml.FileDetail.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            Xml.FileDetail.File objFile = objXml.File;
            if (objFile == null)
            {
                return Fail(1316, "GetFileDetail", 321, m_objErrorInfo, 200, 0);
            }
            // Type is '1' for a folder and '2' for anything else, both taken from FolderFlg being
            // "1".
            dataFileData.Type = ("1" == objFile.FolderFlg) ? '1' : '2';
            dataFileData.FileId = objFile.FileId;
            dataFileData.FilePath = objFile.FilePath;
            dataFileData.FileType = ToChar(objFile.FileType);
            dataFileData.FolderFlag = ToChar(objFile.FolderFlg);
            dataFileData.FileName = objFile.FileName;
            dataFileData.SaveTime = objFile.SaveTime;
            dataFileData.ModifiedTime = objFile.ModifiedTime;
            dataFileData.FileSize = ToLong(objFile.FileSize);
            dataFileData.Extension = objFile.Extension;
            dataFileData.ThumbUrl = objFile.ThumbUrl;
            dataFileData.PreviewUrl = objFile.PreviewUrl;
            dataFileData.ShareStatus = ToChar(objFile.ShareStatus);
            // Tags are replaced only when the caller supplied a list. With a null TagDataList the
            // reply's tags are ignored.
            if (dataFileData.TagDataList != null)
            {
                dataFileData.TagDataList.Clear();
                if (objFile.Tags != null && objFile.Tags.TagList != null)
                {
                    foreach (Xml.FileDetail.Tag objTag in objFile.Tags.TagList)
                    {
                        TagData dataTag = TagData.Create();
                        dataTag.TagName = objTag.TagName;
                        dataFileData.TagDataList.Add(dataTag);
                    }
                }
            }
            return 0;
        }

        //
        // アップロードフォルダ取得（バックアップ先フォルダの作成）
        //
        public int SetUploadFolder(string strSessionId, string strFolderName, string strType, ref string strFileId, ErrorInfo ei)
        {
            Xml.SetUploadFolder.Root objXml;
            // This call reports into the ei it is given rather than the one stored by Connect.
            int nRC = Call("set_upload_folder", Form("folder_name", strFolderName, "type", strType), Header(strSessionId), null, ei, 357, Xml.SetUploadFolder.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            if (string.IsNullOrEmpty(objXml.FileId))
            {
                return Fail(1316, "SetUploadFolder", 364, ei, 200, 0);
            }
            strFileId = objXml.FileId;
            return 0;
        }

        //
        // ファイル一覧取得（fileTypesの'\0'は詰め物として無視する）
        //
        public int GetFileList(string strSessionId, string strFileId, string strOrderBy, string strSortBy, int nLimit, long nOffset,
            string strKind, string strFromDateTime, string strToDateTime, char[] aryFileType, FileDataList lstFileData)
        {
            // The list and its totals are reset before the request, so a failed call leaves them
            // empty and zero.
            lstFileData.Clear();
            lstFileData.FolderCount = 0;
            lstFileData.FileCount = 0;
            lstFileData.FileSize = 0;

            // Example: {'1','2','\0','9'} gives "129". A null array drops file_types from the
            // form, because Form skips null values.
            string strFileTypes = (aryFileType == null) ? null : new string(aryFileType).Replace("\0", string.Empty);
            string strForm = Form("file_id", strFileId, "order_by", strOrderBy, "sort_by", strSortBy, "limit", nLimit.ToString(),
                "offset", nOffset.ToString(), "kind", strKind, "from_date_time", strFromDateTime, "to_date_time", strToDateTime,
                "file_types", strFileTypes);
            Xml.FileList.Root objXml;
            int nRC = Call("file_list", strForm, Header(strSessionId), null, m_objErrorInfo, 385, Xml.FileList.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            // Folders are added before files. FolderCount counts only folders, and FileCount only
            // files.
            if (objXml.Folders != null && objXml.Folders.FolderList != null)
            {
                foreach (Xml.FileList.Folder objFolder in objXml.Folders.FolderList)
                {
                    FileData dataFile = FileData.Create();
                    dataFile.Type = '1';
                    dataFile.FileId = objFolder.FileId;
                    dataFile.FilePath = objFolder.FilePath;
                    dataFile.FileType = ToChar(objFolder.FileType);
                    dataFile.FolderFlag = '1';
                    dataFile.FileName = objFolder.FolderName;
                    dataFile.SaveTime = objFolder.SaveTime;
                    dataFile.ThumbUrl = objFolder.ThumbUrl;
                    dataFile.ShareStatus = ToChar(objFolder.ShareStatus);
                    lstFileData.Add(dataFile);
                    lstFileData.FolderCount++;
                }
            }
            if (objXml.Files != null && objXml.Files.FileList != null)
            {
                foreach (Xml.FileList.File objFile in objXml.Files.FileList)
                {
                    FileData dataFile = FileData.Create();
                    dataFile.Type = '2';
                    dataFile.FileId = objFile.FileId;
                    dataFile.FilePath = objFile.FilePath;
                    dataFile.FileType = ToChar(objFile.FileType);
                    dataFile.FolderFlag = '0';
                    dataFile.FileName = objFile.FileName;
                    dataFile.SaveTime = objFile.SaveTime;
                    dataFile.ModifiedTime = objFile.ModifiedTime;
                    dataFile.FileSize = ToLong(objFile.FileSize);
                    dataFile.Extension = objFile.Extension;
                    dataFile.ThumbUrl = objFile.ThumbUrl;
                    dataFile.PreviewUrl = objFile.PreviewUrl;
                    dataFile.ShareStatus = ToChar(objFile.ShareStatus);
                    lstFileData.Add(dataFile);
                    lstFileData.FileCount++;
                    // FileSize sums the files of this page only, and folders add nothing.
                    lstFileData.FileSize += dataFile.FileSize;
                }
            }
            return 0;
        }

        //
        // 検索リソースタグ情報一覧取得（strOrderBy: 列名、strSortBy: asc / desc）
        //
        public int GetTagList(string strSessionId, string strOrderBy, string strSortBy, TagDataList lstTagData)
        {
            // Cleared first, so a failed call or a reply without tags leaves an empty list.
            lstTagData.Clear();
            Xml.TagList.Root objXml;
            int nRC = Call("tag_list", Form("order_by", strOrderBy, "sort_by", strSortBy), Header(strSessionId), null, m_objErrorInfo, 445, Xml.TagList.Root.Load, out objXml);
            if (nRC != 0 || objXml.Tags == null || objXml.Tags.TagList == null)
            {
                return nRC;
            }
            foreach (Xml.TagList.Tag objTag in objXml.Tags.TagList)
            {
                TagData dataTag = TagData.Create();
                dataTag.TagName = objTag.TagName;
                dataTag.UseTime = objTag.UseTime;
                lstTagData.Add(dataTag);
            }
            return 0;
        }

        //
        // 復元ポイント一覧取得
        //
        public int GetRestorePointList(string strSessionId, string strFileId, RestorePointDataList lstRestorePointData)
        {
            // Cleared first, like the tag list, so a failure or an empty reply leaves no restore
            // points.
            lstRestorePointData.Clear();
            Xml.RestorePointList.Root objXml;
            int nRC = Call("restore_point_list", Form("file_id", strFileId), Header(strSessionId), null, m_objErrorInfo, 468, Xml.RestorePointList.Root.Load, out objXml);
            if (nRC != 0 || objXml.RestorePoints == null || objXml.RestorePoints.RestorePointList == null)
            {
                return nRC;
            }
            foreach (Xml.RestorePointList.RestorePoint objPoint in objXml.RestorePoints.RestorePointList)
            {
                RestorePointData dataPoint = RestorePointData.Create();
                dataPoint.TargetDate = objPoint.TargetDate;
                lstRestorePointData.Add(dataPoint);
            }
            return 0;
        }

        //
        // 自動バックアップ用復元対象情報取得（Target: strLocalDirPath配下に同じものがある）
        //
        public int GetRestoreFileList(string strSessionId, string strFileId, string strTargetDate, int nLimit, long nOffset,
            string strLocalDirPath, RestoreHistoryFileList datRestoreHistoryFileList)
        {
            // The list and the size are reset first, so a failed call leaves them empty and zero.
            datRestoreHistoryFileList.BackupFileDataList.Clear();
            datRestoreHistoryFileList.FileSize = 0;
            Xml.RestoreFileList.Root objXml;
            int nRC = Call("restore_file_list", Form("file_id", strFileId, "target_date", strTargetDate, "limit", nLimit.ToString(), "offset", nOffset.ToString()),
                Header(strSessionId), null, m_objErrorInfo, 494, Xml.RestoreFileList.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            // FileSize is the total the reply reports, not a sum of the entries listed on this
            // page.
            datRestoreHistoryFileList.FileSize = ToLong(objXml.BackupFileSize);
            if (objXml.BackupFiles == null || objXml.BackupFiles.BackupFileList == null)
            {
                return 0;
            }
            foreach (Xml.RestoreFileList.BackupFile objFile in objXml.BackupFiles.BackupFileList)
            {
                BackupFileData datFile = BackupFileData.Create();
                datFile.FileId = objFile.FileId;
                datFile.FilePath = objFile.FilePath;
                datFile.FileRelativePath = objFile.FileRelativePath;
                // ToRelativePath starts out equal to the server's relative path.
                datFile.ToRelativePath = objFile.FileRelativePath;
                datFile.FileName = objFile.FileName;
                datFile.FileSize = ToLong(objFile.FileSize);
                datFile.FolderFlag = ("1" == objFile.FolderFlg);
                datFile.LastAccess = ToInt(objFile.Atime);
                datFile.LastModified = ToInt(objFile.Mtime);
                datFile.HiddenFlag = ("1" == objFile.HiddenFlg);
                // Target is true only when the same item already exists under strLocalDirPath, as
                // a folder for folders and as a file for files.
                datFile.Target = ExistsLocally(strLocalDirPath, objFile.FileRelativePath, datFile.FolderFlag);
                datRestoreHistoryFileList.BackupFileDataList.Add(datFile);
            }
            return 0;
        }

        //
        // 自動バックアップ用復元用ダウンロード（[nOffset, nOffset + nFilePartSize)のバイト）
        //
        public int AutobackupDownload(string strSessionId, long nOffset, long nFilePartSize, string strFileId, string strTargetDate, BinaryData dataBinaryData)
        {
            S_REQUEST_HEADER_INFO objHeader = Header(strSessionId);
            // The -1 in the whole-size position leaves X-File-Size out, because Send writes size
            // headers only for values of 0 or more. Only the offset and part size are sent.
            objHeader.Set(null, null, null, nOffset, -1, nFilePartSize);
            byte[] aryReply = null;
            int nRC = Send("autobackup_download", Form("file_id", strFileId, "target_date", strTargetDate), null, objHeader, m_objErrorInfo, 534, ref aryReply);
            if (nRC != 0)
            {
                return nRC;
            }
            // The whole reply body is taken as the requested bytes.
            dataBinaryData.Data = aryReply;
            dataBinaryData.Size = (uint)aryReply.Length;
            return 0;
        }

        //
        // フォルダ作成（strFileIdは出力のみ）
        //
        public int CreateFolder(string strSessionId, string strParentFileId, string strFolderName, char cType, TagDataList lstTagData,
            int t32Atime, int t32Mtime, bool bHiddenFlag, ref string strFileId, ErrorInfo ei)
        {
            // Tags follow the other fields as repeated "&tag=" pairs, which the wire protocol
            // reads as a list.
            string strForm = Form("parent_file_id", strParentFileId, "folder_name", strFolderName, "type", cType.ToString(),
                "atime", t32Atime.ToString(), "mtime", t32Mtime.ToString(), "hidden", bHiddenFlag ? "1" : "0") + TagForm(lstTagData);
            Xml.Folder.Root objXml;
            int nRC = Call("create_folder", strForm, Header(strSessionId), null, ei, 556, Xml.Folder.Root.Load, out objXml);
            // On success the new folder's id is written to strFileId. An empty id in the reply
            // gives 1316.
            return (nRC != 0) ? nRC : ReturnFileId(objXml.FileId, ref strFileId, "CreateFolder", ei);
        }

        //
        // アップロード（1チャンク。オフセット0は新しいファイルの始まりなのでファイルIDを送らない）
        //
        public int Upload(string strSessionId, string strParentFileId, long nFileOffset, long nFileSize, string strFileName,
            BinaryData dataBinaryData, TagDataList lstTagData, ref string strFileId, ErrorInfo ei)
        {
            S_REQUEST_HEADER_INFO objHeader = Header(strSessionId);
            // The chunk length comes from dataBinaryData.Size, and the whole-file size from
            // nFileSize.
            objHeader.Set(CONTENT_BINARY, null, null, nFileOffset, nFileSize, dataBinaryData.Size);
            // The first chunk (offset 0) sends no file_id, so the server starts a new file. A
            // later chunk, say at offset 1048576, sends the id that the first chunk's reply stored
            // in strFileId.
            string strForm = Form("parent_file_id", strParentFileId, "file_name", strFileName, "file_id", (0 < nFileOffset) ? strFileId : null) + TagForm(lstTagData);
            Xml.Upload.Root objXml;
            // Because a body is given, Send puts the form in the query string and the chunk in the
            // request body.
            int nRC = Call("upload", strForm, objHeader, dataBinaryData, ei, 571, Xml.Upload.Root.Load, out objXml);
            return (nRC != 0) ? nRC : ReturnFileId(objXml.FileId, ref strFileId, "Upload", ei);
        }

        //
        // 自動バックアップ開始要求
        //
        public int AutobackupStart(string strSessionId, string strClientAutobackupId, string strFromFolder, string strToFolderId,
            int nBackupFileCount, long nBackupFileSize, ref string strAutobackupId)
        {
            string strForm = Form("client_autobackup_id", strClientAutobackupId, "from_folder", strFromFolder, "to_folder_id", strToFolderId,
                "backup_file_count", nBackupFileCount.ToString(), "backup_file_size", nBackupFileSize.ToString());
            Xml.AutobackupStart.Root objXml;
            int nRC = Call("autobackup_start", strForm, Header(strSessionId), null, m_objErrorInfo, 586, Xml.AutobackupStart.Root.Load, out objXml);
            // ReturnFileId handles the autobackup id the same way: an empty one gives 1316, and
            // strAutobackupId is set only on success.
            return (nRC != 0) ? nRC : ReturnFileId(objXml.AutobackupId, ref strAutobackupId, "AutobackupStart", m_objErrorInfo);
        }

        //
        // 自動バックアップ用ファイルアップロード（1チャンク。オフセット0ではファイルIDを送らない）
        //
        public int AutobackupUpload(string strSessionId, string strAutobackupId, string strParentFileId, long nFileOffset, long nFileSize,
            string strFileName, string strFileRelativePath, int t32Atime, int t32Mtime, bool bHiddenFlag, BinaryData dataBinaryData,
            ref string strFileId, ErrorInfo ei)
        {
            S_REQUEST_HEADER_INFO objHeader = Header(strSessionId);
            // The autobackup id travels in the X-Autobackup-Id header, not in the form.
            objHeader.Set(CONTENT_BINARY, null, strAutobackupId, nFileOffset, nFileSize, dataBinaryData.Size);
            string strForm = Form("parent_file_id", strParentFileId, "file_name", strFileName, "file_relative_path", strFileRelativePath,
                "atime", t32Atime.ToString(), "mtime", t32Mtime.ToString(), "hidden", bHiddenFlag ? "1" : "0",
                "file_id", (0 < nFileOffset) ? strFileId : null);
            Xml.Upload.Root objXml;
            int nRC = Call("autobackup_upload", strForm, objHeader, dataBinaryData, ei, 604, Xml.Upload.Root.Load, out objXml);
            return (nRC != 0) ? nRC : ReturnFileId(objXml.FileId, ref strFileId, "AutobackupUpload", ei);
        }

        //
        // 自動バックアップ終了要求（cErrorStatus '\0' はエラーなし）
        //
        public int AutobackupEnd(string strSessionId, string strAutobackupId, char cErrorStatus, HistoryData datHistoryData)
        {
            S_REQUEST_HEADER_INFO objHeader = Header(strSessionId);
            objHeader.Set(null, null, strAutobackupId);
            Xml.AutobackupEnd.Root objXml;
            // '\0' is sent as an empty error_status rather than being left out. Any other char is
            // sent as its one-char text.
            int nRC = Call("autobackup_end", Form("error_status", ('\0' == cErrorStatus) ? string.Empty : cErrorStatus.ToString()),
                objHeader, null, m_objErrorInfo, 617, Xml.AutobackupEnd.Root.Load, out objXml);
            if (nRC != 0)
            {
                return nRC;
            }
            Xml.AutobackupEnd.History objHistory = objXml.History;
            if (objHistory == null)
            {
                // A 200 reply without a history element gives 1316 and leaves datHistoryData
                // unchanged.
                return Fail(1316, "AutobackupEnd", 625, m_objErrorInfo, 200, 0);
            }
            datHistoryData.AutobackupId = objHistory.AutobackupId;
            datHistoryData.ClientAutobackupId = objHistory.ClientAutobackupId;
            datHistoryData.StartAt = objHistory.BackupStartAt;
            datHistoryData.EndAt = objHistory.BackupEndAt;
            datHistoryData.FromFolder = objHistory.FromFolder;
            datHistoryData.ToFolder = objHistory.ToFolder;
            datHistoryData.FileCount = ToInt(objHistory.BackupFileCount);
            datHistoryData.FileSize = ToLong(objHistory.BackupFileSize);
            datHistoryData.FileSizeText = objHistory.BackupFileSizeText;
            datHistoryData.Status = ToChar(objHistory.Status);
            datHistoryData.ErrorStatus = ToChar(objHistory.ErrorStatus);
            return 0;
        }

        #region 共通処理

        //
        // 要求を送り、<response>を読み込む。読めない応答は1316
        //
        private int Call<T>(string strName, string strForm, S_REQUEST_HEADER_INFO objHeader, BinaryData dataBody, ErrorInfo ei, int nLine,
            Func<string, T> load, out T objXml) where T : class
        {
            // objXml is null whenever the result is non-zero.
            objXml = null;
            byte[] aryReply = null;
            int nRC = Send(strName, strForm, dataBody, objHeader, ei, nLine, ref aryReply);
            // The assignment runs only after Send succeeded. If load returns null, success becomes
            // 1316, logged with status 200.
            if (nRC == 0 && null == (objXml = load(Encoding.UTF8.GetString(aryReply))))
            {
                nRC = Fail(1316, strName, nLine, ei, 200, 0);
            }
            return nRC;
        }

        //
        // 要求を1つ送り、応答本文を受け取る。strFormもdataBodyもnullならGET
        // 戻り値: 0、通信失敗 1301/1303/1305/1306/1309（Apiが再試行する）、エラー応答のサービスの
        // コード（1802 = セッション無効）、エラー応答が読めないとき 401→1802、404→8008、他→1302
        //
        private int Send(string strName, string strForm, BinaryData dataBody, S_REQUEST_HEADER_INFO objHeader, ErrorInfo ei, int nLine, ref byte[] aryReply)
        {
            int nRC = 0;
            int nStatus = 0;
            int nCode = 0;
            HttpWebResponse objResponse = null;
            try
            {
                // A name starting with '/' (a GetBinary path) is appended as it is. Service call
                // names get a '/' in between.
                string strUrl = m_strTarget + (strName.StartsWith("/") ? string.Empty : "/") + strName;
                byte[] aryBody = null;
                int nBodySize = 0;
                // With a body, the form moves to the query string. An empty form still adds a bare
                // "?".
                if (dataBody != null)
                {
                    strUrl += "?" + strForm;
                    // A null Data is sent as an empty array, but the length still comes from Size,
                    // so Size must not exceed the array's length.
                    aryBody = dataBody.Data ?? new byte[0];
                    nBodySize = (int)dataBody.Size;
                }
                else if (strForm != null)
                {
                    aryBody = Encoding.UTF8.GetBytes(strForm);
                    nBodySize = aryBody.Length;
                }

                HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(strUrl);
                // GET is used only when there is neither a body nor a form. An empty form, as for
                // logout and check_login, still gives a POST.
                objRequest.Method = (aryBody == null) ? "GET" : "POST";
                objRequest.Timeout = TIMEOUT;
                objRequest.ReadWriteTimeout = TIMEOUT;
                // With Expect100Continue off, the body is sent at once instead of after a 100
                // Continue reply.
                objRequest.ServicePoint.Expect100Continue = false;
                if (m_bUseProxy)
                {
                    // Without this, the request keeps the default proxy from the system settings.
                    objRequest.Proxy = new WebProxy(m_strProxyHost, m_nProxyPort);
                }
                if (m_strUserAgent != null)
                {
                    objRequest.UserAgent = m_strUserAgent;
                }
                if (objHeader != null)
                {
                    if (!string.IsNullOrEmpty(objHeader.SessionId)) objRequest.Headers["X-Session-Id"] = objHeader.SessionId;
                    if (!string.IsNullOrEmpty(objHeader.AutobackupId)) objRequest.Headers["X-Autobackup-Id"] = objHeader.AutobackupId;
                    // Values below 0 leave the header out, while 0 itself is sent.
                    if (0 <= objHeader.FileOffset) objRequest.Headers["X-File-Offset"] = objHeader.FileOffset.ToString();
                    if (0 <= objHeader.FileSize) objRequest.Headers["X-File-Size"] = objHeader.FileSize.ToString();
                    if (0 <= objHeader.FilePartSize) objRequest.Headers["X-File-Part-Size"] = objHeader.FilePartSize.ToString();
                }
                if (aryBody != null)
                {
                    // A header object supplies the content type, form or binary. Without one the
                    // form type is used.
                    objRequest.ContentType = (objHeader != null) ? objHeader.ContentType : CONTENT_FORM;
                    objRequest.ContentLength = nBodySize;
                    using (Stream objStream = objRequest.GetRequestStream())
                    {
                        objStream.Write(aryBody, 0, nBodySize);
                    }
                }
                // GetResponse throws WebException for error status codes, so error replies are
                // handled in the catch below.
                objResponse = (HttpWebResponse)objRequest.GetResponse();
                aryReply = ReadAll(objResponse);
            }
            catch (WebException e)
            {
                // e.Response is set when the server answered with an error status. Without a
                // response the failure came before any reply, and e.Status decides the code.
                objResponse = e.Response as HttpWebResponse;
                if (objResponse == null)
                {
                    switch (e.Status)
                    {
                        case WebExceptionStatus.Timeout: nRC = 1303; break;             // 受信タイムアウト
                        case WebExceptionStatus.SendFailure: nRC = 1306; break;         // 送信失敗
                        case WebExceptionStatus.ReceiveFailure:
                        case WebExceptionStatus.ConnectionClosed:
                        case WebExceptionStatus.KeepAliveFailure: nRC = 1305; break;    // 受信失敗
                        case WebExceptionStatus.ConnectFailure:
                        case WebExceptionStatus.NameResolutionFailure:
                        case WebExceptionStatus.ProxyNameResolutionFailure: nRC = 1309; break; // 接続失敗
                        default: nRC = 1301; break;                                     // グローバル通信エラー
                    }
                }
                else
                {
                    nStatus = (int)objResponse.StatusCode;
                    Xml.Error.Root objError = null;
                    try
                    {
                        // A failure while reading or parsing the error body is ignored, and the
                        // HTTP status decides below.
                        string strError = Encoding.UTF8.GetString(ReadAll(objResponse));
                        // Only a body whose first non-blank char is '<' is parsed as XML.
                        objError = strError.TrimStart().StartsWith("<") ? Xml.Error.Root.Load(strError) : null;
                    }
                    catch (Exception)
                    {
                    }
                    if (objError != null)
                    {
                        int.TryParse(objError.ErrorCode, out nCode);
                    }
                    // The service code wins when it is 1802 or BaseError has a message for it.
                    // Otherwise a 401 gives 1802, a 404 gives 8008, and a 500 or any other status
                    // gives 1302.
                    if (1802 == nCode || (0 < nCode && 0 < BaseError.GetErrorMessage(nCode).Length))
                    {
                        nRC = nCode;
                    }
                    else
                    {
                        nRC = (401 == nStatus) ? 1802 : (404 == nStatus) ? 8008 : 1302;
                    }
                }
            }
            catch (IOException)
            {
                // An IOException, such as a stream cut off mid-read, maps to 1305 like other
                // receive failures.
                nRC = 1305; // 受信失敗
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                nRC = 1301;
            }
            finally
            {
                // The response is closed here on both paths. ReadAll has already copied its body.
                if (objResponse != null)
                {
                    objResponse.Close();
                }
            }
            // Every non-zero result goes through Fail, so each failure is logged once. nStatus and
            // nCode stay 0 when no reply arrived.
            return (nRC == 0) ? 0 : Fail(nRC, strName, nLine, ei, nStatus, nCode);
        }

        //
        // 失敗を記録する（ログとエラー情報）
        //
        private static int Fail(int nRC, string strName, int nLine, ErrorInfo ei, int nStatus, int nCode)
        {
            string strFunction = "VELRINIX::Transmission::" + strName;
            BaseLog.WriteErrorLog(FILE_NAME, strFunction, nLine, BaseError.GetErrorMessage(nRC));
            // With a null ei, for example after Disconnect, the failure is only logged.
            if (ei != null)
            {
                ei.SetErrorInfo(nRC, FILE_NAME, strFunction, nLine, null);
                ei.ResponseStatusCode = nStatus;
                ei.ResponseErrorCode = nCode;
            }
            return nRC;
        }

        //
        // 応答のIDを返す（空なら1316）
        //
        private static int ReturnFileId(string strReplyId, ref string strId, string strName, ErrorInfo ei)
        {
            if (string.IsNullOrEmpty(strReplyId))
            {
                return Fail(1316, strName, 0, ei, 200, 0);
            }
            strId = strReplyId;
            return 0;
        }

        private static byte[] ReadAll(HttpWebResponse objResponse)
        {
            using (Stream objStream = objResponse.GetResponseStream())
            using (MemoryStream objMemory = new MemoryStream())
            {
                // The whole body is held in memory, download chunks included.
                objStream.CopyTo(objMemory);
                return objMemory.ToArray();
            }
        }

        private static S_REQUEST_HEADER_INFO Header(string strSessionId)
        {
            S_REQUEST_HEADER_INFO objHeader = new S_REQUEST_HEADER_INFO();
            // A null session id becomes "", which Send does not send as X-Session-Id.
            objHeader.Set(CONTENT_FORM, strSessionId ?? string.Empty);
            return objHeader;
        }

        //
        // name=value&... （値がnullの組は送らない）
        //
        private static string Form(params string[] aryNameValue)
        {
            StringBuilder objBuilder = new StringBuilder();
            // Arguments come as name, value pairs, and a trailing unpaired name is ignored.
            // Example: Form("a", "x y", "b", null, "c", "1") gives "a=x%20y&c=1".
            for (int i = 0; i + 1 < aryNameValue.Length; i += 2)
            {
                if (aryNameValue[i + 1] == null)
                {
                    continue;
                }
                if (0 < objBuilder.Length)
                {
                    objBuilder.Append('&');
                }
                // Only values are escaped; names are written as given.
                objBuilder.Append(aryNameValue[i]).Append('=').Append(Uri.EscapeDataString(aryNameValue[i + 1]));
            }
            return objBuilder.ToString();
        }

        private static string TagForm(TagDataList lstTagData)
        {
            StringBuilder objBuilder = new StringBuilder();
            if (lstTagData != null)
            {
                foreach (TagData dataTag in lstTagData)
                {
                    // A null tag name is sent as an empty tag rather than skipped.
                    objBuilder.Append("&tag=").Append(Uri.EscapeDataString(dataTag.TagName ?? string.Empty));
                }
            }
            return objBuilder.ToString();
        }

        //
        // ':'区切りの相対パスのものがローカルフォルダ配下にあるか
        //
        private static bool ExistsLocally(string strLocalDirPath, string strRelativePath, bool bFolder)
        {
            if (string.IsNullOrEmpty(strLocalDirPath) || string.IsNullOrEmpty(strRelativePath))
            {
                return false;
            }
            try
            {
                string strPath = strLocalDirPath;
                // Example: "a:b:c.txt" under local folder D is checked as D, a, b, c.txt joined
                // with the platform's separator.
                foreach (string strName in strRelativePath.Split(':'))
                {
                    strPath = System.IO.Path.Combine(strPath, strName);
                }
                return bFolder ? Directory.Exists(strPath) : System.IO.File.Exists(strPath);
            }
            catch (ArgumentException)
            {
                // Path characters that Path.Combine rejects make the item count as not present
                // locally.
                return false;
            }
        }

        private static char ToChar(string s)
        {
            // Null or empty becomes '\0'. Otherwise only the first char is kept.
            return string.IsNullOrEmpty(s) ? '\0' : s[0];
        }

        private static int ToInt(string s)
        {
            int n;
            // Parsing ignores the user's culture. A missing or malformed value such as "12a"
            // becomes 0.
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        private static long ToLong(string s)
        {
            long n;
            return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        private static double ToDouble(string s)
        {
            double d;
            // Float style with the invariant culture reads "85.5" as 85.5 under any locale. "85,5"
            // fails and gives 0.
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        #endregion
    }
}
