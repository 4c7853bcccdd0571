/*
 * Runs the Api service calls against a LocalServer started anew for each test, and checks both the
 * numeric result, where 0 means success, and the objects each call fills in. Every test starts
 * with Login, which asserts a zero result and returns the session id that the later calls take.
 * The constructor prepares the shared test home, clears VELRINIXGlobal.ExitDoing and makes a work
 * folder for the local files, and Dispose stops the server. The large test files are sized just
 * past one or two multiples of PART, so the chunked transfers end on a partial chunk.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Xunit;
using Path = System.IO.Path;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The service calls (Api over Transmission) against the local stand-in server.
    /// </summary>
    public class TransmissionTests : IDisposable
    {
        /// <summary>
        /// 2097152 is 2 × 1024 × 1024 bytes. It is the length asked for in each AutobackupDownload
        /// call, and big files are sized relative to it.
        /// </summary>
        private const int PART = 2097152;
        private readonly LocalServer m_srv;
        private readonly ConnectSettings m_cs = ConnectSettings.Create();
        private readonly ClientData m_cd = ClientData.Create();
        private readonly string m_strWork;

        public TransmissionTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            // VELRINIXGlobal is static and outlives each test, so this flag is set here rather
            // than assumed false from an earlier test.
            VELRINIXGlobal.ExitDoing = false;
            // TestHome.Dir is shared by the whole run, so each test gets its own uniquely named
            // folder under it. This keeps one test's local files apart from another's.
            m_strWork = Path.Combine(TestHome.Dir, "tr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strWork);
        }

        public void Dispose()
        {
            m_srv.Dispose();
        }

        private string Login()
        {
            LoginData ld = LoginData.Create();
            Assert.Equal(0, Api.Login(m_cs, m_cd, "user1", "pass1", ld));
            return ld.SessionId;
        }

        /// <summary>
        /// A fixed seed gives the same bytes on every run, so sizes and contents can be compared
        /// exactly. A different seed per file keeps the files distinct.
        /// </summary>
        private static byte[] RandomBytes(int nSize, int nSeed)
        {
            byte[] ary = new byte[nSize];
            new Random(nSeed).NextBytes(ary);
            return ary;
        }

        [Fact]
        public void LoginChecksThePassword()
        {
            LoginData ld = LoginData.Create();
            Assert.Equal(0, Api.Login(m_cs, m_cd, "user1", "pass1", ld));
            Assert.NotEmpty(ld.SessionId);
            Assert.Equal("ユーザー1", ld.Nickname);
            // With the wrong password, Login returns 8002 instead of 0.
            Assert.Equal(8002, Api.Login(m_cs, m_cd, "user1", "wrong", LoginData.Create()));
        }

        [Fact]
        public void UploadedFolderIsListedWithItsFiles()
        {
            string strSession = Login();
            FileData myFolder = FileData.Create();
            Assert.Equal(0, Api.GetMyFolder(m_cs, m_cd, strSession, myFolder));
            string strDir = Path.Combine(m_strWork, "photos");
            Directory.CreateDirectory(strDir);
            File.WriteAllBytes(Path.Combine(strDir, "big.bin"), RandomBytes(PART + 100, 1));
            File.WriteAllBytes(Path.Combine(strDir, "small.bin"), RandomBytes(10, 2));
            TagDataList tags = TagDataList.Create();
            TagData tag = TagData.Create();
            tag.TagName = "旅行";
            tags.Add(tag);

            string strFolderId = string.Empty;
            bool bBadName = false;
            // Upload puts strDir into My Folder (myFolder.FileId) and writes the id of the new
            // folder into strFolderId, which the listing below reads.
            Assert.Equal(0, Api.Upload(m_cs, m_cd, strSession, myFolder.FileId, strDir, tags, ref strFolderId, ref bBadName, ErrorInfo.Create(), new BackgroundWorker()));

            // Each file starts anew at offset 0 and continues by its own id, so both are stored whole.
            FileDataList list = FileDataList.Create();
            Assert.Equal(0, Api.GetFileList(m_cs, m_cd, strSession, strFolderId, null, null, -1, 0, "all", null, null, null, list));
            // The listing order is not part of the check, so the name and size pairs are sorted.
            // big.bin must report PART + 100 = 2097252 bytes.
            Assert.Equal(new[] { "big.bin " + (PART + 100), "small.bin 10" }, list.Select(f => f.FileName + " " + f.FileSize).OrderBy(x => x));
            FileData detail = FileData.Create();
            Assert.Equal(0, Api.GetFileDetail(m_cs, m_cd, strSession, list.First(f => f.FileName == "big.bin").FileId, detail));
            Assert.Equal("/My Folder/photos/big.bin", detail.FilePath);
            Assert.Equal(PART + 100, detail.FileSize);
            Assert.Equal("旅行", detail.TagDataList.Single().TagName);
        }

        [Fact]
        public void AutobackupGenerationRestoresTheSameBytes()
        {
            string strSession = Login();
            string strToFolderId = string.Empty;
            Assert.Equal(0, Api.CreateToFolder(m_cs, m_cd, strSession, "backup", '0', ref strToFolderId, ErrorInfo.Create()));
            string strSrc = Path.Combine(m_strWork, "src");
            Directory.CreateDirectory(Path.Combine(strSrc, "sub"));
            byte[] aryBig = RandomBytes(2 * PART + 7, 3);
            File.WriteAllBytes(Path.Combine(strSrc, "sub", "big.bin"), aryBig);
            File.WriteAllText(Path.Combine(strSrc, "a.txt"), "a");

            string strAutobackupId = string.Empty;
            // The id from AutobackupStart ties together the following AutobackupUpload and
            // AutobackupEnd calls, which run in that order.
            Assert.Equal(0, Api.AutobackupStart(m_cs, m_cd, strSession, "client1", strSrc, strToFolderId, 2, aryBig.Length + 1, ref strAutobackupId));
            string strSrcId = string.Empty;
            Assert.Equal(0, Api.AutobackupUpload(m_cs, m_cd, strSession, strAutobackupId, strToFolderId, strSrc, m_strWork, true, true, ref strSrcId, ErrorInfo.Create()));
            HistoryData history = HistoryData.Create();
            Assert.Equal(0, Api.AutobackupEnd(m_cs, m_cd, strSession, strAutobackupId, '\0', history));
            // Only the two files, a.txt and sub/big.bin, are counted; the folders are not.
            Assert.Equal(2, history.FileCount);
            Assert.Equal('1', history.Status);

            RestorePointDataList points = RestorePointDataList.Create();
            Assert.Equal(0, Api.GetRestorePointList(m_cs, m_cd, strSession, strSrcId, points));
            // The run's single generation appears as one restore point, dated with
            // history.StartAt.
            Assert.Equal(new[] { history.StartAt }, points.Select(p => p.TargetDate));

            // Target tells what already exists under the local restore folder.
            string strRestore = Path.Combine(m_strWork, "restore");
            Directory.CreateDirectory(Path.Combine(strRestore, "src"));
            File.WriteAllText(Path.Combine(strRestore, "src", "a.txt"), "old");
            RestoreHistoryFileList files = RestoreHistoryFileList.Create();
            // history.StartAt selects the generation, and strRestore is the local folder that
            // entries are compared with.
            Assert.Equal(0, Api.GetRestoreFileList(m_cs, m_cd, strSession, strSrcId, history.StartAt, -1, 0, strRestore, files));
            // Relative paths are joined with ':' and start with the source folder's name, so
            // src/sub/big.bin becomes "src:sub:big.bin".
            Assert.Equal(new[] { "src", "src:a.txt", "src:sub", "src:sub:big.bin" },
                         files.BackupFileDataList.Select(f => f.FileRelativePath).OrderBy(x => x, StringComparer.Ordinal));
            // Only src and src:a.txt were created under strRestore above, so only they are marked.
            // sub and big.bin exist only in the backup.
            Assert.Equal(new[] { "src", "src:a.txt" },
                         files.BackupFileDataList.Where(f => f.Target).Select(f => f.FileRelativePath).OrderBy(x => x, StringComparer.Ordinal));

            BackupFileData big = files.BackupFileDataList.Single(f => f.FileName == "big.bin");
            MemoryStream got = new MemoryStream();
            // For a FileSize of 2 × 2097152 + 7 = 4194311, the offsets are 0, 2097152 and 4194304.
            // The last chunk holds 7 bytes, which is why bin.Size, not PART, decides how much is
            // copied.
            for (long nOffset = 0; nOffset < big.FileSize; nOffset += PART)
            {
                BinaryData bin = BinaryData.Create();
                Assert.Equal(0, Api.AutobackupDownload(m_cs, m_cd, strSession, nOffset, PART, big.FileId, history.StartAt, bin));
                got.Write(bin.Data, 0, (int)bin.Size);
            }
            // The chunks put back together must match the original bytes exactly.
            Assert.Equal(aryBig, got.ToArray());
        }

        [Fact]
        public void EndedSessionGives1802()
        {
            string strSession = Login();
            Assert.Equal(0, Api.Logout(m_cs, m_cd, strSession));
            bool bValid = true;
            // CheckLogin still returns 0 after logout. It reports the ended session through
            // bValid, not through its result code.
            Assert.Equal(0, Api.CheckLogin(m_cs, m_cd, strSession, ref bValid));
            Assert.False(bValid);
            // A data call made with the ended session fails with 1802.
            Assert.Equal(1802, Api.GetFileList(m_cs, m_cd, strSession, null, null, null, -1, 0, "all", null, null, null, FileDataList.Create()));
        }

        [Fact]
        public void NoticeImageComesByRelativeAndAbsoluteUrl()
        {
            string strSession = Login();
            NoticeList notices = NoticeList.Create();
            Assert.Equal(0, Api.GetNoticeList(m_cs, m_cd, strSession, true, notices));
            // A second fetch into the same list replaces the notices rather than adding to them.
            Assert.Equal(0, Api.GetNoticeList(m_cs, m_cd, strSession, true, notices));
            // The notices keep the server's order, and the second one carries the image.
            Assert.Equal(new[] { '1', '2' }, notices.NoticeDataList.Select(n => n.NoticeType));

            string strImage = notices.NoticeDataList[1].Image;
            byte[] aryExpected = File.ReadAllBytes(Path.Combine(m_srv.DataDir, "images", "notice.png"));
            BinaryData relative = BinaryData.Create();
            // The Image value works as given by the server, and also below with the server's
            // scheme, host and port put in front of it. Both must return the same bytes as the
            // file in the server's data folder.
            Assert.Equal(0, Api.GetBinary(m_cs, m_cd, strImage, relative));
            Assert.Equal(aryExpected, relative.Data);
            BinaryData absolute = BinaryData.Create();
            Assert.Equal(0, Api.GetBinary(m_cs, m_cd, "http://127.0.0.1:" + m_srv.Port + strImage, absolute));
            Assert.Equal(aryExpected, absolute.Data);
            // An image path the server does not have returns 8008.
            Assert.Equal(8008, Api.GetBinary(m_cs, m_cd, "/images/missing.png", BinaryData.Create()));
        }
    }
}
