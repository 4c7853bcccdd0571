/*
 * Runs one backup or one restore through VELRINIXBackupManagement and VELRINIXRestoreManagement
 * against a LocalServer, after the login that StartLoggedIn performs. Its static helpers are
 * shared with BackupJobTests. Each run starts with a completion callback, and the test pumps the
 * message loop until that callback has set a flag. Results are checked in the in-memory
 * HistoryData, in the history and detail files read through Dat, and in the server's generation
 * list. Tree compares a source folder with a restored one by relative paths and file contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using Xunit;
using IOPath = System.IO.Path;

namespace VELRINIX.Tests
{
    /// <summary>
    /// One backup run of a folder through VELRINIXBackupManagement, and a restore of the generation
    /// it made, against the local server.
    /// </summary>
    public class BackupRunTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;
        private readonly string m_strWork;
        /// <summary>
        /// Set by the completion callback of the current run. The private StartBackup clears it
        /// first, so a flag left over from an earlier run cannot end the wait early.
        /// </summary>
        private bool m_bBackupDone;

        public BackupRunTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = StartLoggedIn();
            m_strWork = IOPath.Combine(TestHome.Dir, "run-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The program started as after a login of user1: a session, the account's data and a backup
        /// destination "backup" on the local server (shared by the backup job tests).
        /// </summary>
        internal static VELRINIXApp StartLoggedIn()
        {
            VELRINIXApp app = ShellTests.NewApp();
            // Logs in as user1 with pass1. Each call must return 0, so a failed login or account
            // load stops the test here.
            Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
            Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
            string strToFolderId = string.Empty;
            Assert.Equal(0, Api.CreateToFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                               "backup", '0', ref strToFolderId, ErrorInfo.Create()));
            // The new destination's id is stored only in the in-memory settings, where StartBackup
            // reads it as the target and Restore reads it as the source.
            VELRINIXGlobal.BackupSettings.ToFolderId = strToFolderId;
            return app;
        }

        public void Dispose()
        {
            m_app.Dispose();
            m_srv.Dispose();
        }

        /// <summary>Nested folders, an empty one, a file over 2 MB and a Japanese file name.</summary>
        private string MakeSource()
        {
            return MakeSource(m_strWork);
        }

        internal static string MakeSource(string strWork)
        {
            string strSrc = IOPath.Combine(strWork, "src");
            Directory.CreateDirectory(IOPath.Combine(strSrc, "sub", "deep"));
            Directory.CreateDirectory(IOPath.Combine(strSrc, "empty"));
            File.WriteAllText(IOPath.Combine(strSrc, "a.txt"), "hello");
            // 2 * 1024 * 1024 + 12345 = 2,109,497 bytes, just over 2 MB. Random(7) has a fixed
            // seed, so the bytes are the same on every run.
            byte[] aryBig = new byte[2 * 1024 * 1024 + 12345];
            new Random(7).NextBytes(aryBig);
            File.WriteAllBytes(IOPath.Combine(strSrc, "sub", "big.bin"), aryBig);
            File.WriteAllText(IOPath.Combine(strSrc, "sub", "deep", "日本語の名前.txt"), "こんにちは");
            return strSrc;
        }

        private HistoryData StartBackup(string strFolder)
        {
            m_bBackupDone = false;
            return StartBackup(strFolder, (s, e) => m_bBackupDone = true);
        }

        /// <summary>Adds the folder to the backup settings (in memory) as the folder input screen does.</summary>
        internal static BackupFolderData AddFolder(string strFolder)
        {
            BackupFolderData folder = BackupFolderData.Create();
            folder.FolderPath = strFolder;
            string strNow = string.Empty;
            // The current date string becomes AddDate, which StartBackup also uses as the
            // history's StartAt and FromFileId.
            Common.GetNowDate(ref strNow);
            folder.AddDate = strNow;
            VELRINIXGlobal.BackupSettings.BackupFolderDataList.Add(folder);
            return folder;
        }

        /// <summary>Starts a manual run of the folder the way the settings screen's "run now" does.</summary>
        internal static HistoryData StartBackup(string strFolder, EventHandler<VELRINIXBackupState2Form.BackupCompleteEventArgs> completed)
        {
            BackupFolderData folder = AddFolder(strFolder);
            string strNow = folder.AddDate;
            string strId = string.Empty;
            // The id is made from the folder entry and becomes the key that links the history
            // entry, its detail file and CancelBackup.
            Assert.True(folder.MakeClientAutobackupId(ref strId));
            folder.ClientAutobackupId = strId;

            HistoryData history = HistoryData.Create();
            history.StartAt = strNow;
            history.FromFolder = folder.FolderPath;
            history.FromFileId = folder.AddDate;
            history.FromFolderFlag = '\x0001';
            history.ToFileId = VELRINIXGlobal.BackupSettings.ToFolderId;
            history.Status = '0';
            history.ExecMode = '2';
            history.ClientAutobackupId = strId;
            // Inserted at index 0 because the list is kept newest first, which the tests'
            // HistoryDataList[0] lookups rely on; the list is saved before ExecBackup starts.
            VELRINIXGlobal.BackupHistoryList.HistoryDataList.Insert(0, history);
            Assert.Equal(0, Dat.SaveBackupHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupHistoryList));
            // history is passed by ref; the completion callback is the only signal that the run
            // has ended.
            VELRINIXGlobal.BackupManagement.ExecBackup(ref history, '2', completed);
            return history;
        }

        private HistoryData RunBackup(string strFolder)
        {
            HistoryData history = StartBackup(strFolder);
            // Waits up to 60000 ms for the callback, pumping messages meanwhile.
            Assert.True(Ui.PumpUntil(() => m_bBackupDone, 60000));
            return history;
        }

        /// <summary>The server's latest generation of the backup destination.</summary>
        internal static string LatestTargetDate()
        {
            RestorePointDataList points = RestorePointDataList.Create();
            Assert.Equal(0, Api.GetRestorePointList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                    VELRINIXGlobal.BackupSettings.ToFolderId, points));
            // Takes the largest TargetDate among the destination's restore points.
            return points.Max(p => p.TargetDate);
        }

        internal static RestoreHistoryFileList Generation(string strTargetDate, string strLocalDir)
        {
            RestoreHistoryFileList list = RestoreHistoryFileList.Create();
            // Lists the generation's files for the destination. Restore passes its target folder
            // as strLocalDir, while the manual-backup test passes a folder it never creates.
            Assert.Equal(0, Api.GetRestoreFileList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                   VELRINIXGlobal.BackupSettings.ToFolderId, strTargetDate, -1, 0, strLocalDir, list));
            return list;
        }

        /// <summary>Every folder and file below the folder, as "relative path" or "relative path=bytes".</summary>
        internal static List<string> Tree(string strRoot)
        {
            List<string> lst = new List<string>();
            foreach (string strDir in Directory.GetDirectories(strRoot, "*", SearchOption.AllDirectories))
                lst.Add(strDir.Substring(strRoot.Length));
            foreach (string strFile in Directory.GetFiles(strRoot, "*", SearchOption.AllDirectories))
                lst.Add(strFile.Substring(strRoot.Length) + "=" + Convert.ToBase64String(File.ReadAllBytes(strFile)));
            // Ordinal sorting makes the order independent of enumeration order and culture.
            lst.Sort(StringComparer.Ordinal);
            return lst;
        }

        [Fact]
        public void ManualBackupEndsDoneSavesHistoryAndFillsTheGeneration()
        {
            HistoryData history = RunBackup(MakeSource());

            Assert.Equal('1', history.Status);
            Assert.False(string.IsNullOrEmpty(history.AutobackupId));
            BackupHistoryList saved = BackupHistoryList.Create();
            Assert.Equal(0, Dat.LoadBackupHistoryList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, saved));
            Assert.Equal(history.ClientAutobackupId, saved.HistoryDataList[0].ClientAutobackupId);
            Assert.Equal('1', saved.HistoryDataList[0].Status);
            BackupHistoryFileList detail = BackupHistoryFileList.Create();
            Assert.Equal(0, Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, history.ClientAutobackupId, -1, -1, detail));
            // The run's detail file holds six entries, all with status '1'.
            Assert.Equal(6, detail.BackupFileDataList.Count);
            Assert.All(detail.BackupFileDataList, d => Assert.Equal('1', d.Status));

            List<string> lstSent = Generation(LatestTargetDate(), IOPath.Combine(m_strWork, "none"))
                .BackupFileDataList.Select(d => d.FileRelativePath).ToList();
            // The server lists relative paths with ':' between the parts, and the list includes
            // the empty folder.
            Assert.Contains("src:sub:big.bin", lstSent);
            Assert.Contains("src:sub:deep:日本語の名前.txt", lstSent);
            Assert.Contains("src:empty", lstSent);
        }

        [Fact]
        public void RestoreOfTheGenerationGivesBackTheSameFoldersAndBytes()
        {
            string strSrc = MakeSource();
            Assert.Equal('1', RunBackup(strSrc).Status);
            string strDest = IOPath.Combine(m_strWork, "restore");

            // The restore creates a "src" folder inside strDest, and that folder is compared with
            // the source tree.
            Assert.Equal('1', Restore(LatestTargetDate(), strDest).Status);
            Assert.Equal(Tree(strSrc), Tree(IOPath.Combine(strDest, "src")));
        }

        /// <summary>Restores the generation into the folder as the restore wizard's last step does it,
        /// with "download the missing files" answered yes; returns once the run has ended.</summary>
        internal static HistoryData Restore(string strTargetDate, string strDest)
        {
            Directory.CreateDirectory(strDest);
            HistoryData history = HistoryData.Create();
            string strNow = string.Empty;
            Common.GetNowDate(ref strNow);
            history.StartAt = strNow;
            history.FromFileId = VELRINIXGlobal.BackupSettings.ToFolderId;
            history.FromFolderFlag = '1';
            history.ToFolder = strDest;
            history.Status = '0';
            history.ExecMode = '2';
            history.TargetDate = strTargetDate;
            // NotExistDownloadFlag set to true is the "yes" answer to downloading missing files.
            history.NotExistDownloadFlag = true;
            string strRestoreId = string.Empty;
            Assert.True(history.MakeClientRestoreId(ref strRestoreId));
            history.ClientRestoreId = strRestoreId;
            VELRINIXGlobal.RestoreHistoryList.HistoryDataList.Insert(0, history);
            bool bDone = false;
            // ExecRestore must return 0 when the restore starts; bDone is then set from the
            // callback.
            Assert.Equal(0, VELRINIXGlobal.RestoreManagement.ExecRestore(history, Generation(strTargetDate, strDest), (s, e) => bDone = true));
            Assert.True(Ui.PumpUntil(() => bDone, 60000));
            return history;
        }

        [Fact]
        public void CancelStopsTheRunWithTheCancelKind()
        {
            HistoryData history = StartBackup(MakeSource());
            // Cancelled straight after StartBackup returns, while the run is still active.
            VELRINIXGlobal.BackupManagement.CancelBackup(history.ClientAutobackupId);
            Assert.True(Ui.PumpUntil(() => m_bBackupDone, 60000));

            // Cancel (kind 1) ends the run as failed '2' with the abort detail '9', before anything is sent.
            Assert.Equal('2', history.Status);
            Assert.Equal('9', history.ErrorStatus);
            Assert.True(string.IsNullOrEmpty(history.AutobackupId));
        }
    }
}
