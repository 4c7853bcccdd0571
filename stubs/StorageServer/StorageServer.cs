// Stand-in for the storage service (not the service itself): an HttpListener on 127.0.0.1 that
// serves the protocol written at the top of VELRINIX/Transmission.cs from the data folder
// (accounts.txt, messages.txt, images/, store/). Start: StorageServer.exe <dataDir> <port>.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace VELRINIX.Stubs
{
    /// <summary>A service error: its code goes back in the error reply with the HTTP status.</summary>
    public class ServiceError : Exception
    {
        public readonly int Status, Code;
        public ServiceError(int nStatus, int nCode, string strMessage) : base(strMessage) { Status = nStatus; Code = nCode; }
    }

    public class StorageServer : IDisposable
    {
        private readonly string m_strDataDir;
        private readonly HttpListener m_objListener = new HttpListener();
        private readonly object m_objLock = new object();
        private readonly Dictionary<string, Account> m_dicSession = new Dictionary<string, Account>();
        private readonly List<Account> m_lstAccount;

        public static int Main(string[] args)
        {
            int nPort;
            if (args.Length != 2 || !int.TryParse(args[1], out nPort))
            {
                Console.Error.WriteLine("usage: StorageServer.exe <dataDir> <port>");
                return 2;
            }
            using (StorageServer objServer = new StorageServer(args[0], nPort))
            {
                objServer.Start();
                Console.WriteLine("Storage stand-in on http://127.0.0.1:{0}/, data in {1}", nPort, Path.GetFullPath(args[0]));
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        /// <summary>Copies the sample accounts.txt, messages.txt and images/ into a data folder that lacks them.</summary>
        public StorageServer(string strDataDir, int nPort)
        {
            m_strDataDir = strDataDir;
            string strSample = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(strDataDir, "images"));
            foreach (string strName in new[] { "accounts.txt", "messages.txt", Path.Combine("images", "notice.png") })
            {
                if (!File.Exists(Path.Combine(strDataDir, strName)) && File.Exists(Path.Combine(strSample, strName)))
                {
                    File.Copy(Path.Combine(strSample, strName), Path.Combine(strDataDir, strName));
                }
            }
            m_lstAccount = Account.LoadAll(strDataDir);
            m_objListener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
        }

        public void Start()
        {
            m_objListener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            m_objListener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_objListener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                ThreadPool.QueueUserWorkItem(o => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            byte[] aryOut;
            string strType = "application/octet-stream";
            try
            {
                object objReply;
                lock (m_objLock)
                {
                    objReply = Dispatch(ctx.Request);
                }
                aryOut = objReply as byte[];
                if (aryOut == null)
                {
                    aryOut = Encoding.UTF8.GetBytes(((XElement)objReply).ToString(SaveOptions.DisableFormatting));
                    strType = "text/xml; charset=utf-8";
                }
            }
            catch (Exception e)
            {
                ServiceError objError = e as ServiceError ?? new ServiceError(500, 9999, e.ToString());
                ctx.Response.StatusCode = objError.Status;
                aryOut = Encoding.UTF8.GetBytes(new XElement("response", new XElement("error_code", objError.Code), new XElement("error_message", objError.Message)).ToString());
                strType = "text/xml; charset=utf-8";
            }
            try
            {
                ctx.Response.ContentType = strType;
                ctx.Response.ContentLength64 = aryOut.Length;
                ctx.Response.OutputStream.Write(aryOut, 0, aryOut.Length);
                ctx.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private object Dispatch(HttpListenerRequest req)
        {
            string[] aryUrl = req.RawUrl.Split(new[] { '?' }, 2);
            string strName = Uri.UnescapeDataString(aryUrl[0]).Trim('/');
            if (req.HttpMethod == "GET")
            {
                return Image(strName);
            }
            NameValueCollection a = HttpUtility.ParseQueryString(aryUrl.Length > 1 ? aryUrl[1] : string.Empty);
            byte[] aryBody;
            using (MemoryStream ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                aryBody = ms.ToArray();
            }
            if ((req.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded"))
            {
                a.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(aryBody)));
            }
            if (strName == "login")
            {
                return Login(a["login_id"], a["password"]);
            }
            Account acc;
            m_dicSession.TryGetValue(req.Headers["X-Session-Id"] ?? string.Empty, out acc);
            if (strName == "check_login")
            {
                return Response(E("session_status", acc != null ? "1" : "0"));
            }
            if (acc == null)
            {
                throw new ServiceError(401, 1802, "not logged in");
            }
            long nOffset = Long(req.Headers["X-File-Offset"]), nPart = Long(req.Headers["X-File-Part-Size"]);
            object objReply;
            switch (strName)
            {
                case "logout": m_dicSession.Remove(req.Headers["X-Session-Id"]); return Response();
                case "usage": return Usage(acc);
                case "messages": return Messages();
                case "file_detail": return Response(Detail(acc, Get(acc, a["file_id"], null)));
                case "file_list": return FileList(acc, a);
                case "tag_list": return TagList(acc, a["order_by"], a["sort_by"]);
                case "restore_point_list": return RestorePoints(acc, Get(acc, a["file_id"], null));
                case "restore_file_list": return RestoreFiles(acc, Get(acc, a["file_id"], null), a);
                case "autobackup_download": return Download(acc, Get(acc, a["file_id"], null), a["target_date"], nOffset, nPart);
                case "set_upload_folder": objReply = Folder(acc, acc.Root("3"), a["folder_name"], "9", null, 0, 0, false); break;
                case "create_folder":
                    objReply = Folder(acc, Get(acc, a["parent_file_id"], true), a["folder_name"], a["type"] ?? "9", a.GetValues("tag"), (int)Long(a["atime"]), (int)Long(a["mtime"]), a["hidden"] == "1");
                    break;
                case "upload": objReply = Upload(acc, a, nOffset, aryBody); break;
                case "autobackup_start": objReply = AutobackupStart(acc, a); break;
                case "autobackup_upload": objReply = AutobackupUpload(acc, GetRun(acc, req.Headers["X-Autobackup-Id"]), a, nOffset, aryBody); break;
                case "autobackup_end": objReply = AutobackupEnd(acc, GetRun(acc, req.Headers["X-Autobackup-Id"]), a["error_status"]); break;
                default: throw new ServiceError(404, 1004, "no such call: " + strName);
            }
            acc.Save();
            return objReply;
        }

        #region accounts and notices

        private XElement Login(string strLoginId, string strPassword)
        {
            Account acc = m_lstAccount.FirstOrDefault(x => x.LoginId == strLoginId);
            if (acc == null || acc.Password != strPassword)
            {
                throw new ServiceError(403, 8002, "wrong login id or password");
            }
            if (acc.Status == "provisional")
            {
                throw new ServiceError(403, 8003, "provisional account");
            }
            if (acc.Status != "normal")
            {
                throw new ServiceError(403, 8008, "suspended account");
            }
            string strSession = Guid.NewGuid().ToString("N");
            m_dicSession[strSession] = acc;
            return Response(E("account_id", acc.Id), E("login_id", acc.LoginId), E("nickname", acc.Nickname), E("email", acc.Email),
                E("registration", "1"), E("authority", "1"), E("user_status", "1"), E("session_id", strSession));
        }

        private static XElement Usage(Account acc)
        {
            long nUsed = acc.UsedBytes();
            double dRate = (acc.Capacity > 0) ? nUsed * 100.0 / acc.Capacity : 100.0;
            string strRate = dRate.ToString("0.0", CultureInfo.InvariantCulture);
            return Response(E("plan_name", SizeText(acc.Capacity)), E("plan_change_url", string.Empty), E("capacity", SizeText(acc.Capacity)),
                E("used_capacity", SizeText(nUsed)), E("free_space", SizeText(Math.Max(0, acc.Capacity - nUsed))), E("used_rate", strRate),
                E("threshold", dRate >= 90 ? "90" : dRate >= 80 ? "80" : "0"), E("my_used_capacity", SizeText(nUsed)), E("my_used_rate", strRate),
                E("other_used_capacity", SizeText(0)), E("other_used_rate", "0.0"));
        }

        /// <summary>The lines of messages.txt whose start/end window holds now.</summary>
        private XElement Messages()
        {
            string strNow = Account.Now();
            string strFile = Path.Combine(m_strDataDir, "messages.txt");
            XElement objMessages = new XElement("messages");
            foreach (string strLine in File.Exists(strFile) ? File.ReadAllLines(strFile, Encoding.UTF8) : new string[0])
            {
                string[] f = strLine.Split('\t');
                if (strLine.StartsWith("#") || f.Length < 11 || (f[8] != "" && string.CompareOrdinal(strNow, f[8]) < 0) || (f[9] != "" && string.CompareOrdinal(strNow, f[9]) > 0))
                {
                    continue;
                }
                objMessages.Add(new XElement("message", E("message_id", f[0]), E("title", f[1]), E("contents", f[2].Replace("\\n", "\n")), E("image", f[3]),
                    E("url", f[4]), E("image_width", f[5]), E("image_height", f[6]), E("next", f[7]), E("start_date_time", f[8]),
                    E("end_date_time", f[9]), E("area", f[10])));
            }
            objMessages.SetAttributeValue("count", objMessages.Elements().Count());
            return Response(objMessages);
        }

        private byte[] Image(string strPath)
        {
            string strFile = Path.Combine(m_strDataDir, "images", Path.GetFileName(strPath));
            if (!strPath.StartsWith("images/") || !File.Exists(strFile))
            {
                throw new ServiceError(404, 8008, "not found: " + strPath);
            }
            return File.ReadAllBytes(strFile);
        }

        #endregion

        #region stored tree

        private static Node Get(Account acc, string strId, bool? bFolder)
        {
            Node n = acc.Find(strId);
            if (n == null || (bFolder.HasValue && n.Folder != bFolder.Value))
            {
                throw new ServiceError(404, 1004, "no such file or folder: " + strId);
            }
            return n;
        }

        private static XElement Detail(Account acc, Node n)
        {
            XElement objTags = new XElement("tags", new XAttribute("count", n.Tags.Count), n.Tags.Select(t => new XElement("tag", E("tag_name", t))));
            return new XElement("file", E("file_id", n.Id), E("file_path", acc.PathOf(n)), E("file_type", n.FileType), E("parent_file_type", ParentType(acc, n)),
                E("storage_sub_folder", string.Empty), E("folder_flg", n.Folder ? "1" : "0"), E("file_name", n.Name), E("save_time", n.SaveTime),
                E("modified_time", n.ModifiedTime), E("file_size", n.Size), E("extension", n.Folder ? string.Empty : Path.GetExtension(n.Name).TrimStart('.')),
                E("thumb_url", string.Empty), E("preview_url", string.Empty), E("share_status", "0"), objTags);
        }

        /// <summary>Children of file_id (root when empty): kind folder or all, file_types, dates, order, offset, limit.</summary>
        private static XElement FileList(Account acc, NameValueCollection a)
        {
            if (!string.IsNullOrEmpty(a["file_id"]))
            {
                Get(acc, a["file_id"], true);
            }
            string strTypes = a["file_types"], strFrom = a["from_date_time"], strTo = a["to_date_time"], strOrder = a["order_by"];
            IEnumerable<Node> e = acc.Children(a["file_id"] ?? "").Where(n =>
                (n.Folder || a["kind"] != "folder") && (string.IsNullOrEmpty(strTypes) || strTypes.Contains(n.FileType)) &&
                (string.IsNullOrEmpty(strFrom) || string.CompareOrdinal(n.SaveTime, strFrom) >= 0) &&
                (string.IsNullOrEmpty(strTo) || string.CompareOrdinal(n.SaveTime, strTo) <= 0));
            Func<Node, object> key = (strOrder == "save_time") ? n => n.SaveTime : (strOrder == "modified_time") ? n => n.ModifiedTime :
                (strOrder == "file_size") ? n => n.Size : (Func<Node, object>)(n => n.Name);
            e = (a["sort_by"] == "desc") ? e.OrderBy(n => !n.Folder).ThenByDescending(key) : e.OrderBy(n => !n.Folder).ThenBy(key);
            long nOffset = Long(a["offset"]), nLimit = a["limit"] == null ? -1 : Long(a["limit"]);
            List<Node> lst = e.Skip((int)Math.Max(0, nOffset)).Take(nLimit < 0 ? int.MaxValue : (int)nLimit).ToList();
            XElement objFolders = new XElement("folders", new XAttribute("count", lst.Count(n => n.Folder)), lst.Where(n => n.Folder).Select(n =>
                new XElement("folder", E("file_id", n.Id), E("file_path", acc.PathOf(n)), E("file_type", n.FileType), E("parent_file_type", ParentType(acc, n)),
                    E("storage_sub_folder", string.Empty), E("folder_name", n.Name), E("save_time", n.SaveTime), E("thumb_url", string.Empty), E("share_status", "0"))));
            XElement objFiles = new XElement("files", new XAttribute("count", lst.Count(n => !n.Folder)), lst.Where(n => !n.Folder).Select(n =>
                new XElement("file", E("file_id", n.Id), E("file_path", acc.PathOf(n)), E("file_type", n.FileType), E("parent_file_type", ParentType(acc, n)),
                    E("storage_sub_folder", string.Empty), E("file_name", n.Name), E("save_time", n.SaveTime), E("modified_time", n.ModifiedTime),
                    E("upload_date_time", n.SaveTime), E("file_size", n.Size), E("extension", Path.GetExtension(n.Name).TrimStart('.')),
                    E("thumb_url", string.Empty), E("preview_url", string.Empty), E("share_status", "0"))));
            return Response(objFolders, objFiles);
        }

        private static XElement TagList(Account acc, string strOrderBy, string strSortBy)
        {
            Func<TagUse, string> key = (strOrderBy == "tag_name") ? (Func<TagUse, string>)(t => t.Name) : t => t.UseTime;
            IEnumerable<TagUse> e = (strSortBy == "asc") ? acc.Tree.Tags.OrderBy(key, StringComparer.Ordinal) : acc.Tree.Tags.OrderByDescending(key, StringComparer.Ordinal);
            return Response(new XElement("tags", new XAttribute("count", acc.Tree.Tags.Count), e.Select(t => new XElement("tag", E("tag_name", t.Name), E("use_time", t.UseTime)))));
        }

        /// <summary>Folder names: not empty (8001), none of \ / : , ; * ? " &lt; &gt; | (8011), no leading '.' (8012), at most 255 (8013).</summary>
        private static void CheckName(string strName)
        {
            if (string.IsNullOrEmpty(strName)) throw new ServiceError(400, 8001, "folder name missing");
            if (strName.IndexOfAny("\\/:,;*?\"<>|".ToCharArray()) >= 0) throw new ServiceError(400, 8011, "forbidden character in folder name");
            if (strName.StartsWith(".")) throw new ServiceError(400, 8012, "folder name starts with a period");
            if (strName.Length > 255) throw new ServiceError(400, 8013, "folder name longer than 255");
        }

        /// <summary>Creates a folder, or returns the one of that name. In an open autobackup run under its
        /// destination, the folder joins that run's generation.</summary>
        private static XElement Folder(Account acc, Node parent, string strName, string strType, string[] aryTag, int nAtime, int nMtime, bool bHidden)
        {
            CheckName(strName);
            Node n = acc.Children(parent.Id).FirstOrDefault(c => c.Folder && c.Name == strName)
                ?? acc.Add(new Node { ParentId = parent.Id, Name = strName, Folder = true, FileType = strType, Atime = nAtime, Mtime = nMtime, Hidden = bHidden });
            SetTags(acc, n, aryTag);
            foreach (Run r in acc.Tree.Runs.Where(r => r.Open && acc.IsUnder(parent, r.ToFolderId) && !n.Dates.Contains(r.Date)))
            {
                n.Dates.Add(r.Date);
            }
            return Response(E("file_id", n.Id));
        }

        private static void SetTags(Account acc, Node n, string[] aryTag)
        {
            foreach (string strTag in aryTag ?? new string[0])
            {
                if (!n.Tags.Contains(strTag)) n.Tags.Add(strTag);
                TagUse t = acc.Tree.Tags.FirstOrDefault(x => x.Name == strTag);
                if (t == null) acc.Tree.Tags.Add(t = new TagUse { Name = strTag });
                t.UseTime = Account.Now();
            }
        }

        /// <summary>Offset 0 starts the named file in the parent anew; a later chunk continues file_id.</summary>
        private static Node StartOrContinue(Account acc, NameValueCollection a, long nOffset, int nLength)
        {
            if (acc.UsedBytes() + nLength > acc.Capacity)
            {
                throw new ServiceError(400, 9001, "capacity exceeded");
            }
            if (nOffset > 0)
            {
                return Get(acc, a["file_id"], false);
            }
            Node parent = Get(acc, a["parent_file_id"], true);
            string strName = a["file_name"];
            if (string.IsNullOrEmpty(strName)) throw new ServiceError(400, 1001, "file name missing");
            return acc.Children(parent.Id).FirstOrDefault(c => !c.Folder && c.Name == strName)
                ?? acc.Add(new Node { ParentId = parent.Id, Name = strName, FileType = "2" });
        }

        private static long WriteChunk(string strPath, long nOffset, byte[] aryData)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            if (nOffset > 0 && (!File.Exists(strPath) || new FileInfo(strPath).Length < nOffset))
            {
                throw new ServiceError(400, 1001, "chunk does not follow the stored part");
            }
            using (FileStream fs = new FileStream(strPath, nOffset == 0 ? FileMode.Create : FileMode.Open, FileAccess.Write))
            {
                fs.SetLength(nOffset);
                fs.Position = nOffset;
                fs.Write(aryData, 0, aryData.Length);
                return fs.Length;
            }
        }

        private static XElement Upload(Account acc, NameValueCollection a, long nOffset, byte[] aryBody)
        {
            Node n = StartOrContinue(acc, a, nOffset, aryBody.Length);
            if (nOffset == 0)
            {
                SetTags(acc, n, a.GetValues("tag"));
            }
            n.Size = WriteChunk(acc.BlobPath(n, null), nOffset, aryBody);
            n.SaveTime = n.ModifiedTime = Account.Now();
            return Response(E("file_id", n.Id));
        }

        private static string ParentType(Account acc, Node n)
        {
            Node p = acc.Find(n.ParentId);
            return p == null ? string.Empty : p.FileType;
        }

        #endregion

        #region backup and restore

        private static Run GetRun(Account acc, string strId)
        {
            Run r = acc.Tree.Runs.FirstOrDefault(x => x.Id == strId);
            if (r == null || !r.Open)
            {
                throw new ServiceError(404, 1004, "no such open autobackup run: " + strId);
            }
            return r;
        }

        /// <summary>A run whose generation is named by its start time, made unique per account.</summary>
        private static XElement AutobackupStart(Account acc, NameValueCollection a)
        {
            Get(acc, a["to_folder_id"], true);
            DateTime dt = DateTime.Now;
            while (acc.Tree.Runs.Any(x => x.Date == dt.ToString("yyyyMMddHHmmss")))
            {
                dt = dt.AddSeconds(1);
            }
            Run r = new Run { Id = Guid.NewGuid().ToString("N"), ClientId = a["client_autobackup_id"], FromFolder = a["from_folder"], ToFolderId = a["to_folder_id"], Date = dt.ToString("yyyyMMddHHmmss"), Open = true,
                FileCount = Long(a["backup_file_count"]), FileSize = Long(a["backup_file_size"]) };
            acc.Tree.Runs.Add(r);
            return Response(E("autobackup_id", r.Id));
        }

        /// <summary>Stores a chunk of the run's copy of a file; the relative path is kept ':'-separated.</summary>
        private static XElement AutobackupUpload(Account acc, Run r, NameValueCollection a, long nOffset, byte[] aryBody)
        {
            Node n = StartOrContinue(acc, a, nOffset, aryBody.Length);
            if (!acc.IsUnder(n, r.ToFolderId))
            {
                throw new ServiceError(400, 1004, "file outside the run's destination");
            }
            Copy c = n.Copies.FirstOrDefault(x => x.Date == r.Date);
            if (nOffset == 0)
            {
                n.Copies.Remove(c);
                n.Copies.Add(c = new Copy { Date = r.Date, RelativePath = (a["file_relative_path"] ?? n.Name).Replace('\\', ':').Replace('/', ':'),
                    Atime = (int)Long(a["atime"]), Mtime = (int)Long(a["mtime"]), Hidden = a["hidden"] == "1" });
            }
            else if (c == null)
            {
                throw new ServiceError(400, 1001, "chunk without a start");
            }
            c.Size = n.Size = WriteChunk(acc.BlobPath(n, r.Date), nOffset, aryBody);
            n.Atime = c.Atime;
            n.Mtime = c.Mtime;
            n.Hidden = c.Hidden;
            n.SaveTime = n.ModifiedTime = Account.Now();
            return Response(E("file_id", n.Id));
        }

        /// <summary>Closes the run and returns its history: the files and bytes the client counted at its start
        /// (the unchanged files it does not send included).</summary>
        private static XElement AutobackupEnd(Account acc, Run r, string strErrorStatus)
        {
            r.Open = false;
            r.EndAt = Account.Now();
            r.ErrorStatus = strErrorStatus ?? string.Empty;
            Node to = acc.Find(r.ToFolderId);
            return Response(new XElement("history", E("autobackup_id", r.Id), E("client_autobackup_id", r.ClientId), E("backup_start_at", r.Date),
                E("backup_end_at", r.EndAt), E("from_folder", r.FromFolder), E("to_folder", to == null ? string.Empty : acc.PathOf(to)),
                E("backup_file_count", r.FileCount), E("backup_file_size", r.FileSize), E("backup_file_size_text", SizeText(r.FileSize)),
                E("status", r.ErrorStatus == "" ? "1" : "2"), E("error_status", r.ErrorStatus)));
        }

        /// <summary>The generations of closed runs that hold the item or something under it, newest first.</summary>
        private static XElement RestorePoints(Account acc, Node item)
        {
            HashSet<string> setDates = new HashSet<string>(acc.Subtree(item).SelectMany(n => n.Copies.Select(c => c.Date).Concat(n.Dates)));
            List<string> lst = acc.Tree.Runs.Where(r => !r.Open && setDates.Contains(r.Date)).Select(r => r.Date).OrderByDescending(d => d, StringComparer.Ordinal).ToList();
            return Response(new XElement("restore_points", new XAttribute("count", lst.Count), lst.Select(d => new XElement("restore_point", E("target_date", d)))));
        }

        /// <summary>The item's folders and files as generation target_date holds them, parents first.</summary>
        private static XElement RestoreFiles(Account acc, Node item, NameValueCollection a)
        {
            string strDate = a["target_date"];
            Run r = acc.Tree.Runs.FirstOrDefault(x => x.Date == strDate);
            List<XElement> lst = new List<XElement>();
            long nSize = 0;
            foreach (Node n in r == null ? new Node[0] : acc.Subtree(item))
            {
                Copy c = CopyAsOf(n, strDate);
                if (c == null && !n.Dates.Contains(strDate))
                {
                    continue;
                }
                // A folder's relative path runs from below the run's destination, as the files' do.
                string strRelative = c != null ? c.RelativePath : string.Empty;
                for (Node p = n; c == null && p != null && p.Id != r.ToFolderId; p = acc.Find(p.ParentId))
                {
                    strRelative = p.Name + (strRelative == "" ? "" : ":" + strRelative);
                }
                nSize += c != null ? c.Size : 0;
                lst.Add(new XElement("backup_file", E("file_id", n.Id), E("file_path", acc.PathOf(n)), E("file_relative_path", strRelative),
                    E("file_name", n.Name), E("file_size", c != null ? c.Size : 0), E("folder_flg", c != null ? "0" : "1"),
                    E("atime", c != null ? c.Atime : n.Atime), E("mtime", c != null ? c.Mtime : n.Mtime), E("hidden_flg", (c != null ? c.Hidden : n.Hidden) ? "1" : "0")));
            }
            long nOffset = Long(a["offset"]), nLimit = a["limit"] == null ? -1 : Long(a["limit"]);
            List<XElement> lstPage = lst.Skip((int)Math.Max(0, nOffset)).Take(nLimit < 0 ? int.MaxValue : (int)nLimit).ToList();
            return Response(E("backup_file_count", lst.Count), E("backup_file_size", nSize), E("backup_file_size_text", SizeText(nSize)),
                new XElement("backup_files", new XAttribute("count", lstPage.Count), lstPage));
        }

        /// <summary>A run sends only the files changed since the folder's last run, so a generation holds
        /// each file's latest copy at or before its date.</summary>
        private static Copy CopyAsOf(Node n, string strDate)
        {
            return n.Copies.Where(c => string.CompareOrdinal(c.Date, strDate) <= 0).OrderBy(c => c.Date, StringComparer.Ordinal).LastOrDefault();
        }

        /// <summary>Bytes [offset, offset + part) of the file as generation target_date holds it.</summary>
        private static byte[] Download(Account acc, Node n, string strDate, long nOffset, long nPart)
        {
            Copy c = CopyAsOf(n, strDate);
            if (c == null)
            {
                throw new ServiceError(404, 1004, "no copy of " + n.Id + " in " + strDate);
            }
            using (FileStream fs = File.OpenRead(acc.BlobPath(n, c.Date)))
            {
                long nStart = Math.Min(Math.Max(0, nOffset), fs.Length);
                byte[] ary = new byte[Math.Min(nPart < 0 ? fs.Length : nPart, fs.Length - nStart)];
                fs.Position = nStart;
                int nRead = 0;
                while (nRead < ary.Length)
                {
                    nRead += fs.Read(ary, nRead, ary.Length - nRead);
                }
                return ary;
            }
        }

        #endregion

        private static XElement Response(params object[] aryContent)
        {
            return new XElement("response", aryContent);
        }

        private static XElement E(string strName, object objValue)
        {
            return new XElement(strName, objValue ?? string.Empty);
        }

        private static long Long(string s)
        {
            long n;
            return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        private static string SizeText(long nBytes)
        {
            string[] aryUnit = { "B", "KB", "MB", "GB", "TB" };
            double d = nBytes;
            int i = 0;
            for (; d >= 1024 && i < aryUnit.Length - 1; i++)
            {
                d /= 1024;
            }
            return (i == 0) ? nBytes + " B" : d.ToString("0.0", CultureInfo.InvariantCulture) + " " + aryUnit[i];
        }
    }
}
