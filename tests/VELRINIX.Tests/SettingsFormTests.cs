/*
 * Drives the backup timing, widget settings and notice settings forms through the Ui helpers by
 * setting controls and clicking buttons. Each test then loads what the form wrote with Dat, using
 * the same loaders the program uses. The constructor resets the home folder and rebuilds login,
 * connection and client data. It also gives each test a new random account id, so every settings
 * file for that account starts absent. The forms work on VELRINIXGlobal state, so each test
 * assigns the globals it needs before showing its form. The widget test also logs in to a
 * LocalServer so the form can look up the user's folder.
 */
using System;
using System.Windows.Forms;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Utils;
using Xunit;
using static VELRINIX.Tests.Ui;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The backup timing, widget settings and notice settings screens: what each saves, read back
    /// through the program's own Dat loaders.
    /// </summary>
    public class SettingsFormTests
    {
        public SettingsFormTests()
        {
            TestHome.Init();
            Assert.Equal(0, VELRINIXGlobal.MakeLoginData());
            Assert.Equal(0, VELRINIXGlobal.MakeConnectSettings(DatEncoding.UTF8));
            Assert.Equal(0, VELRINIXGlobal.MakeClientData());
            // The random suffix keeps each test's files apart from those of any other test or
            // earlier run.
            VELRINIXGlobal.LoginData.AccountId = "forms2-" + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void WeeklyTimingNeedsAWeekdayThenIsSavedWithItsNextSchedule()
        {
            string strAccountId = VELRINIXGlobal.LoginData.AccountId;
            VELRINIXGlobal.BackupSettings = BackupSettings.Create(strAccountId, null);
            // The timing form works on these two globals, so both are set fresh before it is
            // shown.
            VELRINIXGlobal.BackupManagement = VELRINIXBackupManagement.Create();

            using (Ui ui = new Ui())
            using (VELRINIXBackupTimingInputForm form = new VELRINIXBackupTimingInputForm())
            {
                // Opened as setup step 3: no timing has been set yet.
                form.Show();
                Ctl<RadioButton>(form, "rdoWeekly").Checked = true;
                // Combo indexes match the values: 21 and 30 come back as hour 21 and minute 30
                // further down.
                Ctl<ComboBox>(form, "cmbHour").SelectedIndex = 21;
                Ctl<ComboBox>(form, "cmbMin").SelectedIndex = 30;
                Click(form, "btnNext");
                // A weekly timing with no weekday ticked is refused with message 1001, and the
                // form stays open.
                Assert.True(ui.Showed(1001));
                Assert.False(form.IsDisposed);
                BackupSettings datSaved = BackupSettings.Create(strAccountId, null);
                Assert.Equal(0, Dat.LoadBackupSettings(DatEncoding.UTF8, strAccountId, datSaved));
                // After the refused click the saved settings still do not count as a finished
                // setup.
                Assert.False(datSaved.CheckInitializeCompleted());

                Ctl<CheckBox>(form, "chkWed").Checked = true;
                Click(form, "btnNext");
                // With a weekday ticked, the same button saves and closes the form.
                Assert.True(form.IsDisposed);
                // Setup finished: on to the main menu.
                Assert.True(form.ParentClose);
                Assert.Equal(6, form.OpenFormId);
            }

            BackupSettings datRead = BackupSettings.Create(strAccountId, null);
            Assert.Equal(0, Dat.LoadBackupSettings(DatEncoding.UTF8, strAccountId, datRead));
            Assert.Equal('2', datRead.BackupTiming);
            Assert.True(datRead.BackupTimingDayOfWeek.Wed);
            Assert.False(datRead.BackupTimingDayOfWeek.Mon);
            Assert.Equal(21, datRead.BackupTimingHour);
            Assert.Equal(30, datRead.BackupTimingMin);

            AutobackupNextSchedule datSchedule = AutobackupNextSchedule.Create(strAccountId, null);
            Assert.Equal(0, Dat.LoadAutobackupNextSchedule(DatEncoding.UTF8, strAccountId, datSchedule));
            // The form also wrote the next schedule: Wednesday at 21:30.
            DateTime dtNext = (DateTime)datSchedule.GetScheduleTime();
            Assert.Equal(DayOfWeek.Wednesday, dtNext.DayOfWeek);
            Assert.Equal(21, dtNext.Hour);
            Assert.Equal(30, dtNext.Minute);
            // A weekly run must fall later than now and at most seven days ahead.
            Assert.True(dtNext > DateTime.Now && dtNext <= DateTime.Now.AddDays(7));
        }

        [Fact]
        public void WidgetSettingsRefuseNoFolderThenSaveAndOpenTheWidget()
        {
            using (LocalServer srv = new LocalServer())
            using (Ui ui = new Ui())
            {
                // The form needs a logged-in session to look up the user's own folder, and
                // GetMyFolder below fetches that same folder to compare against.
                Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
                string strAccountId = VELRINIXGlobal.LoginData.AccountId;
                FileData datMyFolder = FileData.Create();
                Assert.Equal(0, Api.GetMyFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, datMyFolder));
                VELRINIXGlobal.WidgetSettings = WidgetSettings.Create();

                using (VELRINIXWidgetSettingsForm form = new VELRINIXWidgetSettingsForm())
                {
                    form.Show();
                    // OK before the destination is known: refused, nothing saved.
                    Click(form, "btnOK");
                    // Message 8017 refuses an OK while no destination folder is set, and the load
                    // below confirms that ToFolderId was not saved.
                    Assert.True(ui.Showed(8017));
                    Assert.False(form.IsDisposed);
                    WidgetSettings datSaved = WidgetSettings.Create();
                    Assert.Equal(0, Dat.LoadWidgetSettings(DatEncoding.UTF8, strAccountId, datSaved));
                    Assert.Equal(string.Empty, datSaved.ToFolderId);

                    // With no folder set, the user's own folder is shown and taken.
                    TextBox txtPath = Ctl<TextBox>(form, "txtToFolderPath");
                    // The path is filled in after the form is shown, so the test pumps messages
                    // until it appears.
                    Assert.True(Ui.PumpUntil(() => 0 < txtPath.Text.Length));
                    Assert.Equal(datMyFolder.FilePath, txtPath.Text);
                    Ctl<RadioButton>(form, "rdoTheme3").Checked = true;
                    // Each YesNo button moves its setting from the default '1' to '2', which the
                    // load below reads back.
                    Click(form, "btnWidgetPosYesNo");
                    Click(form, "btnUploadSettingYesNo");
                    Click(form, "btnOK");
                    Assert.True(form.IsDisposed);
                    // The uploader stays on, so the menu closes and the widget opens.
                    Assert.True(form.ParentClose);
                    Assert.Equal(VELRINIXGlobal.ID_FORM_WIDGETFORM, form.OpenFormId);
                }

                WidgetSettings datRead = WidgetSettings.Create();
                Assert.Equal(0, Dat.LoadWidgetSettings(DatEncoding.UTF8, strAccountId, datRead));
                Assert.True(datRead.WidgetVisible);
                Assert.Equal('3', datRead.WidgetTheme);
                Assert.Equal('2', datRead.WidgetPos);
                Assert.Equal('2', datRead.UploadSetting);
                Assert.Equal(datMyFolder.FileId, datRead.ToFolderId);
                // The single message is the 8017 refusal; the successful OK raises none.
                Assert.Single(ui.Messages);
            }
        }

        [Fact]
        public void NoticeSwitchIsSavedAndReadBack()
        {
            string strAccountId = VELRINIXGlobal.LoginData.AccountId;
            // The global starts at the default, where notices are enabled, so the first click
            // turns them off.
            VELRINIXGlobal.NoticeSettings = NoticeSettings.Create();
            NoticeSettings datRead = NoticeSettings.Create();

            using (VELRINIXNoticeSettingsForm form = new VELRINIXNoticeSettingsForm())
            {
                form.Show();
                Click(form, "btnNoticeOnOff");
                // The form saves on each click, so the file is read while the form is still open.
                Assert.Equal(0, Dat.LoadNoticeSettings(DatEncoding.UTF8, strAccountId, datRead));
                Assert.False(datRead.NoticeEnable);

                Click(form, "btnNoticeOnOff");
                Assert.Equal(0, Dat.LoadNoticeSettings(DatEncoding.UTF8, strAccountId, datRead));
                Assert.True(datRead.NoticeEnable);

                Click(form, "btnBack");
                Assert.True(form.IsDisposed);
                // Back closes only this form and does not close the screen that opened it.
                Assert.False(form.ParentClose);
            }
        }
    }
}
