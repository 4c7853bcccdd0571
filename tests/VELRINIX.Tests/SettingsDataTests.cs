/*
 * Saves each settings type through Dat, loads it into a fresh object and compares, in both
 * encodings. It also checks that loads for an account with no saved files succeed and keep the
 * Create defaults, that a cut-short file fails without touching values already held, and how
 * BackupSettings finds the next and previous run for monthly and weekday timing. The constructor
 * resets the home folder, so every file written lands under TestHome.Dir. Save and load calls
 * share an account key, so each load reads what the save just before it wrote. Dat reports success
 * as 0, which every call is asserted to return.
 */
using System;
using System.IO;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// Settings files saved and loaded through Dat in both encodings, and the backup timing rules.
    /// </summary>
    public class SettingsDataTests
    {
        public SettingsDataTests()
        {
            TestHome.Init();
            // Makes sure Dat's directory resolves inside the test home, so these saves write into
            // the per-run folder and not into another settings folder.
            Assert.StartsWith(TestHome.Dir, Bratadex.TeltaNix.Path.GetDirPath(DatEncoding.SJIS));
        }

        [Theory]
        [InlineData(DatEncoding.SJIS)]
        [InlineData(DatEncoding.UTF8)]
        public void SavedSettingsLoadBackInBothEncodings(DatEncoding enc)
        {
            // The key includes the encoding, so the two theory cases write the per-account files
            // under different accounts.
            string strAccount = "acct-" + enc;

            LoginSettings login = LoginSettings.Create();
            // Non-ASCII values make the round trip depend on the chosen encoding writing and
            // reading multi-byte characters correctly.
            login.UserName = "山田太郎";
            login.Password = "ぱすワード1";
            Assert.Equal(0, Dat.SaveLoginSettings(enc, login));
            // A fresh object is loaded each time, so a passing assertion shows the values came
            // from the file and not from the instance that was saved.
            LoginSettings login2 = LoginSettings.Create();
            Assert.Equal(0, Dat.LoadLoginSettings(enc, login2));
            Assert.Equal(new[] { "山田太郎", "ぱすワード1" }, new[] { login2.UserName, login2.Password });

            ConnectSettings connect = ConnectSettings.Create();
            connect.UseProxy = true;
            connect.ProxyHost = "代理.example";
            connect.ProxyPort = 8080;
            Assert.Equal(0, Dat.SaveConnectSettings(enc, connect));
            ConnectSettings connect2 = ConnectSettings.Create();
            Assert.Equal(0, Dat.LoadConnectSettings(enc, connect2));
            Assert.True(connect2.UseProxy);
            Assert.Equal("代理.example", connect2.ProxyHost);
            Assert.Equal(8080, connect2.ProxyPort);

            WidgetSettings widget = WidgetSettings.Create();
            widget.WidgetVisible = false;
            // Widget chars default to '1' each, as the first-run test shows, so '3' and '2' only
            // read back if they were really stored.
            widget.WidgetTheme = '3';
            widget.WidgetPos = '2';
            widget.UploadSetting = '2';
            widget.ToFolderId = "フォルダ42";
            Assert.Equal(0, Dat.SaveWidgetSettings(enc, strAccount, widget));
            WidgetSettings widget2 = WidgetSettings.Create();
            Assert.Equal(0, Dat.LoadWidgetSettings(enc, strAccount, widget2));
            Assert.False(widget2.WidgetVisible);
            Assert.Equal("32", new string(new[] { widget2.WidgetTheme, widget2.WidgetPos }));
            Assert.Equal('2', widget2.UploadSetting);
            Assert.Equal("フォルダ42", widget2.ToFolderId);

            NoticeSettings notice = NoticeSettings.Create();
            // NoticeEnable defaults to true, so false is the value that proves the save.
            notice.NoticeEnable = false;
            Assert.Equal(0, Dat.SaveNoticeSettings(enc, strAccount, notice));
            NoticeSettings notice2 = NoticeSettings.Create();
            Assert.Equal(0, Dat.LoadNoticeSettings(enc, strAccount, notice2));
            Assert.False(notice2.NoticeEnable);

            NoticeList notices = NoticeList.Create();
            notices.ReadNotice.ReadNoticeDataList.Add(new ReadNoticeData("お知らせ1"));
            notices.ReadNotice.ReadNoticeDataList.Add(new ReadNoticeData("n-2"));
            Assert.Equal(0, Dat.SaveReadNotice(enc, strAccount, notices));
            NoticeList notices2 = NoticeList.Create();
            Assert.Equal(0, Dat.LoadReadNotice(enc, strAccount, notices2));
            Assert.True(notices2.CheckRead("お知らせ1") && notices2.CheckRead("n-2"));
            // A count of exactly two shows that the load added no extra entries.
            Assert.Equal(2, notices2.ReadNotice.ReadNoticeDataList.Count);

            // BackupSettings carries the weekday block and the folder records.
            BackupSettings backup = BackupSettings.Create(strAccount, null);
            backup.AutoBackupFlag = true;
            backup.BackupTiming = '2';
            backup.BackupTimingDayOfWeek.Tue = true;
            backup.BackupTimingDayOfWeek.Sun = true;
            backup.BackupTimingHour = 23;
            backup.BackupTimingMin = 5;
            backup.ToFolderPath = "/マイフォルダ/バックアップ";
            foreach (string strPath in new[] { @"C:\写真\2024", @"D:\書類" })
            {
                BackupFolderData folder = BackupFolderData.Create();
                folder.FolderPath = strPath;
                folder.AddDate = "20240102030405";
                string strId = null;
                // MakeClientAutobackupId returns the new id through the ref argument; it is copied
                // onto the record so the id is also part of what must round-trip.
                Assert.True(folder.MakeClientAutobackupId(ref strId));
                folder.ClientAutobackupId = strId;
                backup.BackupFolderDataList.Add(folder);
            }
            Assert.Equal(0, Dat.SaveBackupSettings(enc, strAccount, backup));
            BackupSettings backup2 = BackupSettings.Create(strAccount, null);
            Assert.Equal(0, Dat.LoadBackupSettings(enc, strAccount, backup2));
            // Calls the type's equality operator by its method name, comparing the whole loaded
            // object, with its folder list, against the saved one.
            Assert.True(backup2.op_Equality(backup));
            // FolderName was never set; after the load it is the last segment of the second
            // FolderPath.
            Assert.Equal("書類", backup2.BackupFolderDataList[1].FolderName);

            // The schedule carries the date-time block; two separately built equal schedules
            // compare equal.
            AutobackupNextSchedule schedule = AutobackupNextSchedule.Create(strAccount, null);
            schedule.AutoBackupFlag = true;
            schedule.BackupTimingDateTime.Year = 2024;
            schedule.BackupTimingDateTime.Month = 2;
            // The 29th of February in a leap year, so the cast below only succeeds if
            // GetScheduleTime builds a valid DateTime from the stored fields.
            schedule.BackupTimingDateTime.Day = 29;
            schedule.BackupTimingDateTime.Hour = 23;
            schedule.BackupTimingDateTime.Min = 5;
            BackupFolderData scheduled = BackupFolderData.Create();
            scheduled.FolderPath = @"C:\写真\2024";
            scheduled.AddDate = "20240102030405";
            schedule.BackupFolderDataList.Add(scheduled);
            Assert.Equal(0, Dat.SaveAutobackupNextSchedule(enc, strAccount, schedule));
            AutobackupNextSchedule schedule2 = AutobackupNextSchedule.Create(strAccount, null);
            Assert.Equal(0, Dat.LoadAutobackupNextSchedule(enc, strAccount, schedule2));
            Assert.True(schedule2.op_Equality(schedule));
            // GetScheduleTime does not return a DateTime directly, so the result is cast; seconds
            // come back as zero.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 5, 0), (DateTime)schedule2.GetScheduleTime());
        }

        [Fact]
        public void FirstRunLoadKeepsDefaults()
        {
            // No save ever uses this key, so every load below finds no file.
            const string strAccount = "never-saved";
            WidgetSettings widget = WidgetSettings.Create();
            NoticeSettings notice = NoticeSettings.Create();
            NoticeList notices = NoticeList.Create();
            BackupSettings backup = BackupSettings.Create(strAccount, null);
            AutobackupNextSchedule schedule = AutobackupNextSchedule.Create(strAccount, null);
            // A missing file still counts as success and leaves the freshly created values in
            // place.
            Assert.Equal(0, Dat.LoadWidgetSettings(DatEncoding.UTF8, strAccount, widget));
            Assert.Equal(0, Dat.LoadNoticeSettings(DatEncoding.UTF8, strAccount, notice));
            Assert.Equal(0, Dat.LoadReadNotice(DatEncoding.UTF8, strAccount, notices));
            Assert.Equal(0, Dat.LoadBackupSettings(DatEncoding.UTF8, strAccount, backup));
            Assert.Equal(0, Dat.LoadAutobackupNextSchedule(DatEncoding.UTF8, strAccount, schedule));

            Assert.True(widget.WidgetVisible);
            // The three widget chars all default to '1'.
            Assert.Equal("111", new string(new[] { widget.WidgetTheme, widget.WidgetPos, widget.UploadSetting }));
            Assert.True(notice.NoticeEnable);
            Assert.Empty(notices.ReadNotice.ReadNoticeDataList);
            // Fresh BackupSettings do not count as a finished setup.
            Assert.False(backup.CheckInitializeCompleted());
            // No schedule yet: the time is never reached rather than a null the caller would cast.
            Assert.Equal(DateTime.MaxValue, (DateTime)schedule.GetScheduleTime());
        }

        [Fact]
        public void TruncatedOldFileFailsAndKeepsValues()
        {
            LoginSettings login = LoginSettings.Create();
            login.UserName = "山田";
            login.Password = "pw";
            string strPath = System.IO.Path.Combine(TestHome.Dir, "truncated.dat");
            int nRC = 0;
            Assert.True(login.Save(strPath, DatEncoding.SJIS, ref nRC));
            // Length prefixes count Shift-JIS bytes: 4 + 4 ("山田") + 4 + 2 ("pw").
            Assert.Equal(14, new FileInfo(strPath).Length);
            // Cutting the 14 bytes to 13 leaves the final "pw" string one byte short of its length
            // prefix.
            using (FileStream fs = new FileStream(strPath, FileMode.Open)) fs.SetLength(13);

            LoginSettings login2 = LoginSettings.Create();
            // A value set before the load shows that a failed load does not overwrite what the
            // object already holds.
            login2.UserName = "before";
            Assert.False(login2.Load(strPath, DatEncoding.SJIS, ref nRC));
            // Load reports 1102 through nRC when it fails on the short file.
            Assert.Equal(1102, nRC);
            Assert.Equal("before", login2.UserName);
        }

        [Fact]
        public void MonthlyTimingClampsToMonthEnd()
        {
            BackupSettings backup = BackupSettings.Create("acct", null);
            backup.BackupTiming = '1';
            // Day 31 is later than the last day of shorter months, where the run must clamp to
            // that month's last day.
            backup.BackupTimingDayOfMonth = 31;
            backup.BackupTimingHour = 10;
            backup.BackupTimingMin = 30;
            DateTime next = default(DateTime), prev = default(DateTime);

            Assert.True(backup.NextTiming(new DateTime(2023, 2, 15, 12, 0, 0), ref next));
            Assert.True(backup.PrevTiming(new DateTime(2023, 2, 15, 12, 0, 0), ref prev));
            // From mid-February 2023 the next run clamps to the 28th, since that February has 28
            // days, while the previous run is the 31st of January.
            Assert.Equal(new DateTime(2023, 2, 28, 10, 30, 0), next);
            Assert.Equal(new DateTime(2023, 1, 31, 10, 30, 0), prev);

            // At the exact instant, the previous timing is now and the next one is a month on.
            DateTime now = new DateTime(2024, 4, 30, 10, 30, 0);
            Assert.True(backup.NextTiming(now, ref next));
            Assert.True(backup.PrevTiming(now, ref prev));
            // April has 30 days, so day 31 clamps to the 30th and the run falls exactly on now.
            // The next run is the 31st of May, since May has 31 days.
            Assert.Equal(new DateTime(2024, 5, 31, 10, 30, 0), next);
            Assert.Equal(now, prev);
        }

        [Fact]
        public void WeekdayTimingUsesSelectedDays()
        {
            BackupSettings backup = BackupSettings.Create("acct", null);
            backup.BackupTiming = '2';
            backup.BackupTimingHour = 21;
            DateTime next = default(DateTime), prev = default(DateTime);
            // With no weekday selected both calls return false, so the time passed in does not
            // matter and DateTime.Now is used.
            Assert.False(backup.NextTiming(DateTime.Now, ref next));   // no day selected
            Assert.False(backup.PrevTiming(DateTime.Now, ref prev));

            backup.BackupTimingDayOfWeek.Mon = true;
            backup.BackupTimingDayOfWeek.Thu = true;
            // A Thursday at 22:00 is already past that day's 21:00. The previous run is that same
            // Thursday, and the next is the following Monday, the only other day selected. Minutes
            // stay 0 because BackupTimingMin is never set.
            DateTime thursdayNight = new DateTime(2024, 5, 16, 22, 0, 0);
            Assert.True(backup.NextTiming(thursdayNight, ref next));
            Assert.True(backup.PrevTiming(thursdayNight, ref prev));
            Assert.Equal(new DateTime(2024, 5, 20, 21, 0, 0), next);
            Assert.Equal(new DateTime(2024, 5, 16, 21, 0, 0), prev);

            // A Tuesday morning falls between the selected days: the next run is Thursday and the
            // previous one is the Monday before.
            DateTime tuesday = new DateTime(2024, 5, 14, 9, 0, 0);
            Assert.True(backup.NextTiming(tuesday, ref next));
            Assert.True(backup.PrevTiming(tuesday, ref prev));
            Assert.Equal(new DateTime(2024, 5, 16, 21, 0, 0), next);
            Assert.Equal(new DateTime(2024, 5, 13, 21, 0, 0), prev);
        }

        [Fact]
        public void FileDataInequalityFollowsEquality()
        {
            FileData a = new FileData();
            FileData b = new FileData();
            // Two new FileData objects compare equal, so inequality is false until a single field,
            // FileId, differs.
            Assert.False(a.op_Inequality(b));
            b.FileId = "other";
            Assert.True(a.op_Inequality(b));
        }
    }
}
