/*
 * Drives the backup settings screen, the one-minute backup timer and the backup status screens end
 * to end against a LocalServer, using the session and the "backup" destination that
 * BackupRunTests.StartLoggedIn sets up. The constructor puts the shared in-memory settings into a
 * known state, and Dispose writes default settings to the account's file so later tests start from
 * the same point. Saved reads that file back, so assertions check what was persisted and not the
 * in-memory copy. TickAtTheSetTime calls the timer's handler directly, with the timing set to the
 * current minute, and pumps messages until every folder's run has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;
using Xunit;
using static VELRINIX.Tests.Ui;
using IOPath = System.IO.Path;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The backup settings screen (switches, timing, destination, folders, run now and stop), the
    /// scheduled backup by the one-minute timer, and the backup status screen with a run's detail.
    /// </summary>
    public class BackupJobTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;
        /// <summary>
        /// Each test gets its own folder under TestHome.Dir, named with a fresh GUID, so sources
        /// and restore targets from different tests don't collide.
        /// </summary>
        private readonly string m_strWork;

        public BackupJobTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = BackupRunTests.StartLoggedIn();
            // Setup finished, no folders yet (the tests share the account's settings file).
            VELRINIXGlobal.BackupSettings.BackupTiming = '1';
            VELRINIXGlobal.BackupSettings.BackupTimingDayOfMonth = 1;
            // The folder list lives in the shared settings, so it is emptied here and each test
            // works only with the folders it adds.
            VELRINIXGlobal.BackupSettings.BackupFolderDataList.Clear();
            m_strWork = IOPath.Combine(TestHome.Dir, "job-" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            // The id is read before the app is disposed, then used to overwrite the account's
            // settings file with the defaults that BackupSettings.Create gives.
            string strAccountId = VELRINIXGlobal.LoginData.AccountId;
            m_app.Dispose();
            Dat.SaveBackupSettings(DatEncoding.UTF8, strAccountId, BackupSettings.Create(strAccountId, null));
            m_srv.Dispose();
        }

        private static BackupSettings Saved()
        {
            BackupSettings saved = BackupSettings.Create(VELRINIXGlobal.LoginData.AccountId, null);
            // A non-zero result from the load fails the test here, rather than letting it compare
            // against defaults that were never loaded.
            Assert.Equal(0, Dat.LoadBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, saved));
            return saved;
        }

        /// <summary>
        /// A tick of the backup timer (running, as after the login) at the set time: the timing is set
        /// to this minute. Pumps until the run of every folder has ended, calling poll meanwhile.
        /// </summary>
        private void TickAtTheSetTime(Action poll)
        {
            BackupSettings settings = VELRINIXGlobal.BackupSettings;
            settings.AutoBackupFlag = true;
            DateTime dtNow = DateTime.Now;
            // Day, hour and minute all come from one DateTime.Now, so the tick's check of the set
            // time matches the current moment. For example, at 14:07 on the 3rd, the timing
            // becomes day 3 at 14:07.
            settings.BackupTimingDayOfMonth = dtNow.Day;
            settings.BackupTimingHour = dtNow.Hour;
            settings.BackupTimingMin = dtNow.Minute;
            // 60 * 1000 = 60000 ms, the one-minute interval the timer runs at after login.
            m_app.BackupTimer.Interval = 60 * 1000;
            m_app.BackupTimer.Enabled = true;
            typeof(VELRINIXApp).GetMethod("tmrBackup_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(m_app, new object[] { m_app.BackupTimer, EventArgs.Empty });
            // The handler is private, so it is called by reflection instead of waiting for a real
            // tick. A negative ExecBackupFolderIndex ends the wait, because it means no folder is
            // being worked on. poll runs on every pump, so callers can sample state during the
            // runs, within a 60000 ms limit.
            Assert.True(Ui.PumpUntil(() => { poll(); return 0 > VELRINIXGlobal.ExecBackupFolderIndex; }, 60000));
        }

        [Fact]
        public void SettingsScreenSwitchesChangesAddsRunsStopsAndRemovesAFolder()
        {
            string strSrc = BackupRunTests.MakeSource(m_strWork);
            File.WriteAllText(IOPath.Combine(strSrc, ".hidden"), "hidden");
            using (Ui ui = new Ui())
            using (VELRINIXBackupSettingsForm form = new VELRINIXBackupSettingsForm())
            {
                // As the menu opens it; the destination's path comes from the service.
                form.ShowSelf();
                // The label is filled in asynchronously from the service, so the test pumps until
                // the destination made by StartLoggedIn shows as "/Autobackup/backup".
                Assert.True(Ui.PumpUntil(() => "/Autobackup/backup" == Ctl<Control>(form, "lblToFolderPath").Text));

                Ctl<Button>(form, "btnBackupOnOff").PerformClick();
                Ctl<Button>(form, "btnHideFileBackupYesNo").PerformClick();
                // Each click saves at once, so the file shows the switch straight away; the second
                // on/off click then flips the flag back to false.
                Assert.True(Saved().AutoBackupFlag);
                Assert.True(Saved().BackupHiddenFiles);
                Ctl<Button>(form, "btnBackupOnOff").PerformClick();
                Assert.False(Saved().AutoBackupFlag);

                Ctl<Button>(form, "btnChangeBackupTiming").PerformClick();
                VELRINIXBackupTimingInputForm timing = Shown<VELRINIXBackupTimingInputForm>();
                Ctl<RadioButton>(timing, "rdoWeekly").Checked = true;
                Ctl<CheckBox>(timing, "chkFri").Checked = true;
                // Index 6 and index 5 become hour 6 and minute 05 in the label below, with Friday
                // as the only weekday.
                Ctl<ComboBox>(timing, "cmbHour").SelectedIndex = 6;
                Ctl<ComboBox>(timing, "cmbMin").SelectedIndex = 5;
                Ctl<Button>(timing, "btnNext").PerformClick();
                Assert.Same(form, Shown<VELRINIXBackupSettingsForm>());
                Assert.Equal("毎週金 6時05分", Ctl<Control>(form, "lblBackupTiming").Text);

                Ctl<Button>(form, "btnChangeToFolder").PerformClick();
                VELRINIXToFolderInputForm to = Shown<VELRINIXToFolderInputForm>();
                TextBox txtName = Ctl<TextBox>(to, "txtFolderName");
                // The name box starts with the current destination's name, which loads
                // asynchronously, before it is replaced with "other".
                Assert.True(Ui.PumpUntil(() => "backup" == txtName.Text));
                txtName.Text = "other";
                Ctl<Button>(to, "btnNext").PerformClick();
                Assert.Same(form, Shown<VELRINIXBackupSettingsForm>());
                Assert.True(Ui.PumpUntil(() => "/Autobackup/other" == Ctl<Control>(form, "lblToFolderPath").Text));
                string strToFolderId = Saved().ToFolderId;
                FileData fd = FileData.Create();
                // Uses the saved id to confirm on the server that the renamed destination's path
                // is "/Autobackup/other".
                Assert.Equal(0, Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strToFolderId, fd));
                Assert.Equal("/Autobackup/other", fd.FilePath);

                // The folder dialog's checks belong to the setup job; here the picked path is given.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Ctl<LinkLabel>(form, "linkLabel1"), new object[] { EventArgs.Empty });
                VELRINIXFromFolderInputForm from = Shown<VELRINIXFromFolderInputForm>();
                Ctl<TextBox>(from, "txtFromFolder").Text = strSrc;
                // LinkLabel has no PerformClick, hence the reflection call above. btnNext is
                // enabled by hand because the dialog would enable it only after its own checks.
                Ctl<Button>(from, "btnNext").Enabled = true;
                Ctl<Button>(from, "btnNext").PerformClick();
                Assert.Same(form, Shown<VELRINIXBackupSettingsForm>());
                Assert.Equal(strSrc, Saved().BackupFolderDataList.Single().FolderPath);

                // Run now: the row shows "stop" until the run has ended.
                Button btnExec = Ctl<Button>(form, "this->m_lstExecButton0");
                btnExec.PerformClick();
                // While the run is in progress the row's button shows the stop text; the test then
                // waits up to 60000 ms for the run-now text to return.
                Assert.Equal("中断する", btnExec.Text);
                Assert.True(Ui.PumpUntil(() => "今すぐ実行する" == btnExec.Text, 60000));
                // The newest run sits at index 0 of the history list.
                HistoryData run = VELRINIXGlobal.BackupHistoryList.HistoryDataList[0];
                Assert.Equal(strSrc, run.FromFolder);
                Assert.Equal(strToFolderId, run.ToFileId);
                Assert.Equal('1', run.Status);
                BackupHistoryFileList detail = BackupHistoryFileList.Create();
                Assert.Equal(0, Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, run.ClientAutobackupId, -1, -1, detail));
                // The hidden file appears in the run's detail because hidden-file backup was
                // switched on earlier in this test.
                Assert.Contains(IOPath.Combine("src", ".hidden"), detail.BackupFileDataList.Select(d => d.FileRelativePath));

                // Run again and stop it at once.
                btnExec.PerformClick();
                // The second click comes while the run is active, so it stops the run. The result
                // is status '2' with error status '9', the same as CancelBackup gives in
                // BackupRunTests.
                btnExec.PerformClick();
                Assert.True(Ui.PumpUntil(() => "今すぐ実行する" == btnExec.Text, 60000));
                Assert.Equal('2', VELRINIXGlobal.BackupHistoryList.HistoryDataList[0].Status);
                Assert.Equal('9', VELRINIXGlobal.BackupHistoryList.HistoryDataList[0].ErrorStatus);

                Ctl<Button>(form, "btnRelease0").PerformClick();
                Assert.Empty(Saved().BackupFolderDataList);
                // Releasing the folder also removes its row's controls from the form, and no
                // message box was raised during the whole sequence.
                Assert.Empty(form.Controls.Find("btnRelease0", true));
                Assert.Empty(ui.Messages);
                form.Close();
            }
        }

        [Fact]
        public void TimerAtTheSetTimeBacksUpEachFolderOneAfterTheOther()
        {
            string strA = BackupRunTests.MakeSource(IOPath.Combine(m_strWork, "a"));
            string strB = BackupRunTests.MakeSource(IOPath.Combine(m_strWork, "b"));
            // Two source folders, a and b, each with the MakeSource layout, added in that order.
            List<BackupFolderData> lstFolder = new List<BackupFolderData> { BackupRunTests.AddFolder(strA), BackupRunTests.AddFolder(strB) };
            int nHistory = VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count;

            using (Ui ui = new Ui())
            {
                int nMaxRunning = 0;
                // On every pump this counts how many of the two folders CheckExecBackup reports as
                // running (any value but '0') and keeps the highest count seen. A maximum of 1
                // shows the runs never overlapped.
                TickAtTheSetTime(() => nMaxRunning = Math.Max(nMaxRunning,
                    lstFolder.Count(f => '0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(f.ClientAutobackupId))));

                Assert.Equal(1, nMaxRunning);
                // New history entries go in at index 0, so the first two are the newest; reversing
                // them gives the run order, a then b.
                List<HistoryData> lstRun = VELRINIXGlobal.BackupHistoryList.HistoryDataList.Take(2).Reverse().ToList();
                Assert.Equal(nHistory + 2, VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count);
                Assert.Equal(new[] { strA, strB }, lstRun.Select(h => h.FromFolder));
                // The timer-started runs carry ExecMode '1', unlike the '2' that the manual
                // StartBackup sets.
                Assert.All(lstRun, h => Assert.Equal('1', h.ExecMode));
                Assert.All(lstRun, h => Assert.Equal('1', h.Status));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void SecondRunSendsOnlyTheChangedFileAndItsGenerationRestoresTheWholeFolder()
        {
            string strSrc = BackupRunTests.MakeSource(m_strWork);
            BackupRunTests.AddFolder(strSrc);
            using (Ui ui = new Ui())
            {
                TickAtTheSetTime(() => { });
                // Only a.txt changes between the two timer runs; big.bin and the Japanese-named
                // file stay as they were.
                File.WriteAllText(IOPath.Combine(strSrc, "a.txt"), "changed");
                TickAtTheSetTime(() => { });

                BackupHistoryFileList detail = BackupHistoryFileList.Create();
                Assert.Equal(0, Dat.LoadBackupHistoryFileList(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId,
                    VELRINIXGlobal.BackupHistoryList.HistoryDataList[0].ClientAutobackupId, -1, -1, detail));
                // In the second run's detail, a.txt is the only file with status '1', and the two
                // unchanged files carry status '4'.
                Assert.Equal(new[] { IOPath.Combine("src", "a.txt") },
                    detail.BackupFileDataList.Where(d => !d.FolderFlag && '1' == d.Status).Select(d => d.FileRelativePath));
                Assert.Equal(2, detail.BackupFileDataList.Count(d => '4' == d.Status));

                string strDest = IOPath.Combine(m_strWork, "restore");
                // Restoring the latest generation, made by a run that sent one file, still
                // rebuilds the whole source tree byte for byte.
                Assert.Equal('1', BackupRunTests.Restore(BackupRunTests.LatestTargetDate(), strDest).Status);
                Assert.Equal(BackupRunTests.Tree(strSrc), BackupRunTests.Tree(IOPath.Combine(strDest, "src")));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void StatusScreenListsTheRunsAndItsDetailPagesTheFilesByHundred()
        {
            string strSrc = Directory.CreateDirectory(IOPath.Combine(m_strWork, "many")).FullName;
            // 150 files, 000.txt to 149.txt, so the detail screen needs two pages of up to 100
            // rows.
            for (int i = 0; i < 150; i++)
            {
                File.WriteAllText(IOPath.Combine(strSrc, i.ToString("D3") + ".txt"), "file " + i);
            }
            BackupRunTests.AddFolder(strSrc);
            using (Ui ui = new Ui())
            using (VELRINIXBackupStateForm form = new VELRINIXBackupStateForm())
            {
                // Two runs: the second sends nothing, yet its history counts every file.
                TickAtTheSetTime(() => { });
                TickAtTheSetTime(() => { });
                // The status timer, running from the load, can tick before the list is first drawn.
                typeof(VELRINIXBackupStateForm).GetMethod("tmrCheckAutobackup_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                // The status timer's handler was fired by reflection just before this, covering
                // the case where it ticks before the list is first drawn.
                form.ShowSelf();
                Assert.Equal("完了", Ctl<Control>(Ctl<Control>(form, "lblStatus0"), "lblStatusName").Text);
                Assert.Equal(strSrc, Ctl<Control>(form, "lblFromFolder0").Text);
                // The count shows all 150 files, even though the latest run sent none.
                Assert.Equal("150ファイル", Ctl<Control>(form, "lblBackupFileCount0").Text);

                Ctl<Button>(form, "btnDetail0").PerformClick();
                VELRINIXBackupState2Form detail = Shown<VELRINIXBackupState2Form>();
                // Opening the detail screen hides the list screen.
                Assert.False(form.Visible);
                // Asked for again while it is shown, the management hands back the same screen.
                Assert.Same(detail, VELRINIXGlobal.BackupManagement.DispBackup(VELRINIXGlobal.BackupHistoryList.HistoryDataList[0], form.Location, null, null));
                Control lblPage = Ctl<Control>(detail, "lblPage");
                Assert.True(Ui.PumpUntil(() => "1～100件目を表示（全 150件）" == lblPage.Text));
                Assert.Equal(IOPath.Combine("many", "000.txt"), Ctl<Control>(detail, "lblFileRelativePath0").Text);
                // Row 99, the last on the first page, shows the label for a file left unchanged by
                // the second run.
                Assert.Equal("差分なし", Ctl<Control>(Ctl<Control>(detail, "lblStatus99"), "lblStatusName").Text);

                Ctl<Button>(detail, "btnListNext").PerformClick();
                Assert.True(Ui.PumpUntil(() => "101～150件目を表示（全 150件）" == lblPage.Text));
                Assert.Equal(IOPath.Combine("many", "100.txt"), Ctl<Control>(detail, "lblFileRelativePath0").Text);
                // The second page holds the remaining 50 files in rows 0 to 49, so there is no row
                // 50.
                Assert.Empty(detail.Controls.Find("pnlRow50", true));
                Ctl<Button>(detail, "btnListPrev").PerformClick();
                Assert.True(Ui.PumpUntil(() => "1～100件目を表示（全 150件）" == lblPage.Text));

                Ctl<Button>(detail, "btnBack").PerformClick();
                Assert.Same(form, Shown<VELRINIXBackupStateForm>());
                // The list, shown again, reloads; that load ends here, not in a later test.
                Idle(form, "bwAutobackupHistory");
                // Going back disposes the detail screen.
                Assert.True(detail.IsDisposed);
                Assert.Empty(ui.Messages);
                form.Close();
            }
        }
    }
}
