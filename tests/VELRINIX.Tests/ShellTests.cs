/*
 * Covers the program's start and shell: the login screen and tray menu after Execute,
 * LoadAccountData bringing back saved or old-format files, SessionKeeper.Recover after the server
 * ends a session, and where a menu close leads. NewApp starts the app the way these tests, and
 * other test classes, expect it. Most state sits in VELRINIXGlobal statics. So the constructor
 * resets the home folder, and each test sets the account id before any load.
 */
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The program's start and shell: Execute, the after-login load, SessionKeeper, the screen routing.
    /// </summary>
    public class ShellTests
    {
        public ShellTests()
        {
            TestHome.Init();
        }

        /// <summary>The program started as Main does it (settings loaded, login screen open).</summary>
        internal static VELRINIXApp NewApp()
        {
            // Cleared first, so a true value left by an earlier test in the same process does not
            // carry into this start.
            VELRINIXGlobal.ExitDoing = false;
            VELRINIXApp app = new VELRINIXApp();
            // The global is set before Execute, so it already refers to this app while Execute
            // runs.
            VELRINIXGlobal.AppContext = app;
            app.Execute();
            return app;
        }

        [Fact]
        public void Execute_OpensLoginFormAndTrayMenu()
        {
            using (Ui ui = new Ui())
            using (VELRINIXApp app = NewApp())
            {
                Assert.NotNull(VELRINIXGlobal.LoginForm);
                Assert.True(VELRINIXGlobal.LoginForm.Visible);
                // The tray menu built by Execute has six items.
                Assert.Equal(6, app.TaskTrayIcon.ContextMenuStrip.Items.Count);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void LoadAccountData_BringsBackWhatAnEarlierRunSaved()
        {
            using (VELRINIXApp app = NewApp())
            {
                // The account id picks whose files LoadAccountData reads and which account the
                // saves below write to.
                VELRINIXGlobal.LoginData.AccountId = "shell-load";
                Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
                VELRINIXGlobal.BackupSettings.BackupTiming = '2';
                VELRINIXGlobal.BackupSettings.BackupTimingHour = 5;
                Assert.Equal(0, Dat.SaveBackupSettings(DatEncoding.UTF8, "shell-load", VELRINIXGlobal.BackupSettings));
                VELRINIXGlobal.WidgetSettings.WidgetTheme = '3';
                Assert.Equal(0, Dat.SaveWidgetSettings(DatEncoding.UTF8, "shell-load", VELRINIXGlobal.WidgetSettings));
                // ReadNotice records the notice as read, and the reload below shows that the
                // record was kept.
                Assert.Equal(0, VELRINIXGlobal.ReadNotice("notice-1"));

                // The second load replaces the globals with what was just saved, so each assertion
                // checks the file and not the values set in memory.
                Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
                Assert.Equal('2', VELRINIXGlobal.BackupSettings.BackupTiming);
                Assert.Equal(5, VELRINIXGlobal.BackupSettings.BackupTimingHour);
                Assert.Equal('3', VELRINIXGlobal.WidgetSettings.WidgetTheme);
                Assert.True(VELRINIXGlobal.NoticeList.CheckRead("notice-1"));
                // After loading, the restore management holds the app's own tray icon.
                Assert.Same(app.TaskTrayIcon, VELRINIXGlobal.RestoreManagement.NotifyIcon);
            }
        }

        [Fact]
        public void LoadAccountData_MigratesAnOldFormatFile()
        {
            using (VELRINIXApp app = NewApp())
            {
                WidgetSettings old = WidgetSettings.Create();
                old.WidgetTheme = '2';
                // The settings are saved in the SJIS encoding before the account is loaded.
                Assert.Equal(0, Dat.SaveWidgetSettings(DatEncoding.SJIS, "shell-migrate", old));
                VELRINIXGlobal.LoginData.AccountId = "shell-migrate";

                // The load reads the SJIS file and keeps its theme, reports no failed migration,
                // and leaves the file only in UTF8.
                Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
                Assert.Equal('2', VELRINIXGlobal.WidgetSettings.WidgetTheme);
                Assert.Equal(DatFiles.None, VELRINIXGlobal.Dat.MigrationFailed);
                Assert.False(Path.Exists("shell-migrate", string.Empty, typeof(WidgetSettings), DatEncoding.SJIS));
                Assert.True(Path.Exists("shell-migrate", string.Empty, typeof(WidgetSettings), DatEncoding.UTF8));
            }
        }

        [Fact]
        public void Recover_LogsInAgainAfterTheServerForgotTheSession()
        {
            using (LocalServer srv = new LocalServer())
            using (VELRINIXApp app = NewApp())
            {
                VELRINIXGlobal.LoginSettings.UserName = "user1";
                VELRINIXGlobal.LoginSettings.Password = "pass1";
                Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
                string strOldSessionId = VELRINIXGlobal.LoginSessionId;
                // The server forgets the session, while the saved user name and password stay in
                // place.
                Assert.Equal(0, Api.Logout(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, strOldSessionId));

                // Recover logs in again with the saved credentials and gets a new session id,
                // which CheckLogin then confirms.
                Assert.Equal(0, SessionKeeper.Recover());
                Assert.NotEqual(strOldSessionId, VELRINIXGlobal.LoginSessionId);
                bool bLogined = false;
                Assert.Equal(0, Api.CheckLogin(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, ref bLogined));
                Assert.True(bLogined);

                // After a logout the saved credentials are blank, so the session cannot come back.
                Assert.Equal(0, Api.Logout(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId));
                VELRINIXGlobal.LoginSettings.Password = string.Empty;
                // With the password blank, Recover cannot log in and returns NotLogin.
                Assert.Equal((int)EResult.NotLogin, SessionKeeper.Recover());
            }
        }

        [Fact]
        public void LogoutFromTheMenu_WithTheWidgetVisible_ReturnsToLogin()
        {
            using (Ui ui = new Ui())
            using (VELRINIXApp app = NewApp())
            {
                VELRINIXGlobal.LoginData.AccountId = "shell-route";
                Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
                // The widget is made visible, so the close below must also clear WidgetForm.
                VELRINIXGlobal.WidgetSettings.WidgetVisible = true;
                app.OpenForm((int)EFormType.TOP);

                // Closing the menu with the session error code leaves neither the menu nor the
                // widget open, and the login screen is shown.
                VELRINIXGlobal.TopForm.CloseSelf(false, FormId.SessionMgmtError);

                Assert.Null(VELRINIXGlobal.TopForm);
                Assert.Null(VELRINIXGlobal.WidgetForm);
                Assert.NotNull(VELRINIXGlobal.LoginForm);
            }
        }
    }
}
