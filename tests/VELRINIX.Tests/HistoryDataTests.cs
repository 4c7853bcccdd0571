/*
 * Round-trips backup and restore history through Dat in the test home. Each test fills objects
 * with distinctive values, saves them, loads them into fresh objects and compares every declared
 * public property through Fields. The history lists are checked in both SJIS and UTF8 with
 * Japanese paths, sizes beyond int range and char flags. The per-run file lists are saved whole
 * and read back a page at a time. A load takes a start index and a count and also reports the
 * total entry count and the saved totals. The last test covers HistoryData's status text and
 * client restore id.
 */
using System;
using System.IO;
using System.Linq;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// Backup and restore history files saved and loaded through Dat: the history lists in both
    /// encodings, and the paged loads of the per-run file lists.
    /// </summary>
    public class HistoryDataTests
    {
        /// <summary>
        /// Every test first checks that the SJIS Dat folder lies under the test home, so all saves
        /// land there.
        /// </summary>
        public HistoryDataTests()
        {
            TestHome.Init();
            Assert.StartsWith(TestHome.Dir, Bratadex.TeltaNix.Path.GetDirPath(DatEncoding.SJIS));
        }

        /// <summary>Every declared property value of the object, as one text.</summary>
        private static string Fields(object o)
        {
            // DeclaredOnly leaves out inherited properties. Convert.ToString turns null into an
            // empty string, so null and empty compare equal.
            return string.Join("|", o.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                .Select(p => p.Name + "=" + Convert.ToString(p.GetValue(o))));
        }

        /// <summary>
        /// Values vary with n, so reloaded entries can be told apart. For n = 1, StartAt is
        /// 20240102030401. FromFolderFlag is a control character and FileSize exceeds the int
        /// range, so the round trip must keep both. NotExistDownloadFlag is true only for odd n.
        /// </summary>
        private static HistoryData MakeHistory(int n)
        {
            HistoryData data = HistoryData.Create();
            data.AutobackupId = "AB" + n;
            data.ClientAutobackupId = "CA" + n;
            data.ClientRestoreId = "CR" + n;
            data.StartAt = "2024010203040" + n;
            data.EndAt = "2024010203050" + n;
            data.FromFolder = @"C:\データ\写真" + n;
            data.FromFileId = "元" + n;
            data.FromFolderFlag = '\u0001';
            data.ToFolder = "/バックアップ/" + n;
            data.ToFileId = "先" + n;
            data.ToFolderFlag = '1';
            data.FileCount = 1000 + n;
            data.FileSize = 5000000000L + n;
            data.FileSizeText = "4.7GB";
            data.Status = '2';
            data.ErrorStatus = '9';
            data.ExecMode = '1';
            data.TargetDate = "20240101";
            data.NotExistDownloadFlag = (n % 2) == 1;
            return data;
        }

        [Theory]
        [InlineData(DatEncoding.SJIS)]
        [InlineData(DatEncoding.UTF8)]
        public void HistoryListsLoadBackAsSavedInBothEncodings(DatEncoding enc)
        {
            // A separate account per encoding keeps the files of the two cases apart.
            string strAccount = "hist-" + enc;

            BackupHistoryList backup = BackupHistoryList.Create();
            // Inserting at 0 puts run 2 first. The load must keep that order, so index 0 after
            // loading is CA2.
            backup.HistoryDataList.Insert(0, MakeHistory(1));
            backup.HistoryDataList.Insert(0, MakeHistory(2));
            Assert.Equal(0, Dat.SaveBackupHistoryList(enc, strAccount, backup));
            BackupHistoryList backup2 = BackupHistoryList.Create();
            Assert.Equal(0, Dat.LoadBackupHistoryList(enc, strAccount, backup2));
            Assert.Equal(backup.HistoryDataList.Select(Fields), backup2.HistoryDataList.Select(Fields));
            Assert.Equal("CA2", backup2.HistoryDataList[0].ClientAutobackupId);

            RestoreHistoryList restore = RestoreHistoryList.Create();
            restore.HistoryDataList.Insert(0, MakeHistory(3));
            Assert.Equal(0, Dat.SaveRestoreHistoryList(enc, strAccount, restore));
            RestoreHistoryList restore2 = RestoreHistoryList.Create();
            // This stale entry in the target shows that loading replaces the list's content
            // instead of appending to it.
            restore2.HistoryDataList.Add(MakeHistory(9));
            Assert.Equal(0, Dat.LoadRestoreHistoryList(enc, strAccount, restore2));
            Assert.Equal(restore.HistoryDataList.Select(Fields), restore2.HistoryDataList.Select(Fields));
        }

        /// <summary>
        /// Only file 0 is a folder and only file 4 is hidden. Sizes are 100+n, so the five sum to
        /// 100+101+102+103+104 = 510, the total set in the tests.
        /// </summary>
        private static BackupFileData MakeFile(int n)
        {
            BackupFileData data = BackupFileData.Create();
            data.FileId = "F" + n;
            data.FilePath = @"C:\データ\ファイル" + n + ".txt";
            data.FileName = "ファイル" + n + ".txt";
            data.FileRelativePath = "ファイル" + n + ".txt";
            data.ToRelativePath = "ファイル" + n + ".txt";
            data.FileSize = 100 + n;
            data.LastAccess = 1700000000 + n;
            data.LastModified = 1600000000 + n;
            data.FolderFlag = n == 0;
            data.HiddenFlag = n == 4;
            data.Target = true;
            data.Status = '1';
            return data;
        }

        [Fact]
        public void BackupFileListPageCarriesItsErrorStatusesAndTheTotal()
        {
            BackupHistoryFileList list = BackupHistoryFileList.Create();
            for (int i = 0; i < 5; i++)
                list.BackupFileDataList.Add(MakeFile(i));
            // Only entries 1 and 3 get an error status; the others keep the default.
            list.BackupFileDataList[1].ErrorStatus = '6';
            list.BackupFileDataList[3].ErrorStatus = '8';
            list.FolderCount = 1;
            list.FileCount = 4;
            list.FileSize = 510;
            Assert.Equal(0, Dat.SaveBackupHistoryFileList(DatEncoding.UTF8, "page", "run1", list));

            BackupHistoryFileList page = BackupHistoryFileList.Create();
            // Start 2 and count 2 select F2 and F3. BackupFileDataCountOnLoad still reports all 5
            // stored entries, and the folder, file and size totals come back as saved.
            Assert.Equal(0, Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, "page", "run1", 2, 2, page));
            Assert.Equal(5, page.BackupFileDataCountOnLoad);
            Assert.Equal(new[] { "F2", "F3" }, page.BackupFileDataList.Select(f => f.FileId));
            Assert.Equal(Fields(list.BackupFileDataList[2]), Fields(page.BackupFileDataList[0]));
            // After loading, ErrorStatusFlag tells which entries carry an error status.
            Assert.False(page.BackupFileDataList[0].ErrorStatusFlag);
            Assert.True(page.BackupFileDataList[1].ErrorStatusFlag);
            Assert.Equal('8', page.BackupFileDataList[1].ErrorStatus);
            Assert.Equal(new long[] { 1, 4, 510 }, new long[] { page.FolderCount, page.FileCount, page.FileSize });

            // Start -1 and count -1 load the whole list into the same object. Five entries show
            // that the earlier page was replaced, and index 1 is F1 with its '6'.
            Assert.Equal(0, Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, "page", "run1", -1, -1, page));
            Assert.Equal(5, page.BackupFileDataList.Count);
            Assert.Equal('6', page.BackupFileDataList[1].ErrorStatus);
        }

        [Fact]
        public void RestoreFileListPageAndTotal()
        {
            RestoreHistoryFileList list = RestoreHistoryFileList.Create();
            for (int i = 0; i < 5; i++)
                list.BackupFileDataList.Add(MakeFile(i));
            list.FileSize = 510;
            Assert.Equal(0, Dat.SaveRestoreHistoryFileList(DatEncoding.UTF8, "page", "restore1", list));

            RestoreHistoryFileList page = RestoreHistoryFileList.Create();
            // Start 0 and count 1 give the first entry only.
            Assert.Equal(0, Dat.LoadRestoreHistoryFileList(DatEncoding.UTF8, "page", "restore1", 0, 1, page));
            Assert.Equal(5, page.BackupFileDataCountOnLoad);
            Assert.Equal(new[] { "F0" }, page.BackupFileDataList.Select(f => f.FileId));

            // A count past the end is cut short: from index 3 only F3 and F4 remain, and the
            // stored total stays 5.
            Assert.Equal(0, Dat.LoadRestoreHistoryFileList(DatEncoding.UTF8, "page", "restore1", 3, 100, page));
            Assert.Equal(new[] { "F3", "F4" }, page.BackupFileDataList.Select(f => f.FileId));
            Assert.Equal(Fields(list.BackupFileDataList[4]), Fields(page.BackupFileDataList[1]));
            Assert.Equal(5, page.BackupFileDataCountOnLoad);
            Assert.Equal(510, page.FileSize);
        }

        [Fact]
        public void StatusTextAndRestoreId()
        {
            // Status '2' with error '6' gives the text for not completed because a file path is
            // over 256 characters. Status '1' with no error gives the completed text. An unknown
            // status makes the method return false.
            HistoryData data = HistoryData.Create();
            string strText = null;
            data.Status = '2';
            data.ErrorStatus = '6';
            Assert.True(data.GetStatusAndErrorStatusText(ref strText));
            Assert.Equal("未完了(ファイルパス長256文字超過)", strText);
            data.Status = '1';
            data.ErrorStatus = '\0';
            Assert.True(data.GetStatusAndErrorStatusText(ref strText));
            Assert.Equal("完了", strText);
            data.Status = 'x';
            Assert.False(data.GetStatusAndErrorStatusText(ref strText));

            // Two calls must give different ids made only of letters and digits.
            string strId1 = null, strId2 = null;
            Assert.True(data.MakeClientRestoreId(ref strId1));
            Assert.True(data.MakeClientRestoreId(ref strId2));
            Assert.NotEqual(strId1, strId2);
            Assert.True(strId1.All(char.IsLetterOrDigit));
        }
    }
}
