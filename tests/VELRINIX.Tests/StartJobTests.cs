using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using Xunit;
using static VELRINIX.Tests.Ui;
using IOPath = System.IO.Path;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The jobs from the program's start against the local server: the start itself, the login with
    /// the setup wizard, the tab bars of the backup and restore screens, and the menu's links, the
    /// web page item, logout and exit.
    /// </summary>
    public class StartJobTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;
        private string m_strAccountId;

        public StartJobTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = ShellTests.NewApp();
        }

        public void Dispose()
        {
            m_app.Dispose();
            // The other tests share this home folder and account: leave its setup unfinished.
            if (null != m_strAccountId)
            {
                Dat.SaveBackupSettings(DatEncoding.UTF8, m_strAccountId, BackupSettings.Create(m_strAccountId, null));
            }
            VELRINIXGlobal.ExitDoing = false;
            m_srv.Dispose();
        }

        private static void ClickLink(Control parent, string strName)
        {
            LinkLabel lnk = Ctl<LinkLabel>(parent, strName);
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(lnk, new object[] { new LinkLabelLinkClickedEventArgs(lnk.Links[0]) });
        }

        private static void LoginAs(string strId, string strPassword)
        {
            VELRINIXLoginForm form = Shown<VELRINIXLoginForm>();
            Ctl<TextBox>(form, "txtLoginId").Text = strId;
            Ctl<TextBox>(form, "txtPassword").Text = strPassword;
            Click(form, "btnLogin");
        }

        /// <summary>Picks the folder in the folder dialog that the button opens, as the user would.</summary>
        private static void PickFolder(Form form, string strPath)
        {
            Type typDialogForm = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
            using (Timer tmr = new Timer { Interval = 50 })
            {
                tmr.Tick += (s, e) =>
                {
                    Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => typDialogForm.IsInstanceOfType(f) && f.Visible);
                    if (null == dlg) return;
                    tmr.Stop();
                    ((FolderBrowserDialog)typDialogForm.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg)).SelectedPath = strPath;
                    dlg.DialogResult = DialogResult.OK;
                };
                tmr.Start();
                Click(form, "btnSelectFolder");
            }
        }

        /// <summary>As after a login of user1 whose setup is finished.</summary>
        private void LoggedInAfterSetup()
        {
            Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
            Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
            m_strAccountId = VELRINIXGlobal.LoginData.AccountId;
            VELRINIXGlobal.BackupSettings.BackupTiming = '1';
        }

        [Fact]
        public void SecondStartSays9007()
        {
            // The first start, with this test's settings folder, holds the lock there until it ends.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + new Uri(typeof(VELRINIXApp).Assembly.CodeBase).LocalPath + "\"") { UseShellExecute = false };
            foreach (string strVar in new[] { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME" })
            {
                psi.EnvironmentVariables[strVar] = Environment.GetEnvironmentVariable(strVar);
            }
            string strLock = IOPath.Combine(Directory.CreateDirectory(Bratadex.TeltaNix.Path.GetAppDataDirPath()).FullName, "VELRINIX.lock");
            using (Process first = Process.Start(psi))
            using (Ui ui = new Ui())
            using (Timer watchdog = new Timer { Interval = 30000 })
            {
                try
                {
                    Assert.True(Ui.PumpUntil(() =>
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(strLock, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                            {
                                fs.Lock(0, 1);
                                fs.Unlock(0, 1);
                            }
                            return false;
                        }
                        catch (IOException)
                        {
                            return true;
                        }
                    }));
                    Assert.False(first.HasExited);

                    // Should the second start not be refused, its message loop is ended here.
                    watchdog.Tick += (s, e) => Application.ExitThread();
                    watchdog.Start();
                    typeof(VELRINIXApp).Assembly.EntryPoint.Invoke(null, null);

                    Assert.Equal(new[] { Bratadex.Utils.BaseError.GetErrorMessage(9007) }, ui.Messages);
                    Assert.False(first.HasExited);
                }
                finally
                {
                    first.Kill();
                    first.WaitForExit();
                }
            }
        }

        [Fact]
        public void FirstLoginGoesThroughTheSetupToTheMenuTheSecondStraightOn()
        {
            string strSrc = Directory.CreateDirectory(IOPath.Combine(TestHome.Dir, "sj-src-" + Guid.NewGuid().ToString("N"))).FullName;
            using (Ui ui = new Ui())
            {
                LoginAs("user1", "pass1");

                // Upload destination: the folder is made on the service.
                VELRINIXToFolderInputForm to = Shown<VELRINIXToFolderInputForm>();
                m_strAccountId = VELRINIXGlobal.LoginData.AccountId;
                TextBox txtName = Ctl<TextBox>(to, "txtFolderName");
                Assert.True(Ui.PumpUntil(() => Environment.MachineName == txtName.Text));
                txtName.Text = "pc-of-test";
                Click(to, "btnNext");
                VELRINIXFromFolderInputForm from = Shown<VELRINIXFromFolderInputForm>();
                FileData fd = FileData.Create();
                Assert.Equal(0, Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                  VELRINIXGlobal.BackupSettings.ToFolderId, fd));
                Assert.Equal("pc-of-test", fd.FileName);

                // The folder to back up: a drive root is refused, a plain folder taken.
                PickFolder(from, IOPath.GetPathRoot(strSrc));
                Assert.True(ui.Showed(8014));
                Assert.Equal(string.Empty, Ctl<TextBox>(from, "txtFromFolder").Text);
                PickFolder(from, strSrc);
                Assert.Equal(strSrc, Ctl<TextBox>(from, "txtFromFolder").Text);
                Click(from, "btnNext");

                // The timing (twelve hours on, so no run falls due), then the menu.
                VELRINIXBackupTimingInputForm timing = Shown<VELRINIXBackupTimingInputForm>();
                Ctl<ComboBox>(timing, "cmbHour").SelectedIndex = (DateTime.Now.Hour + 12) % 24;
                Click(timing, "btnNext");
                VELRINIXTopForm top = Shown<VELRINIXTopForm>();
                Assert.Equal("ユーザー1さん(user1)", Ctl<Control>(top, "lblNickname").Text);
                Assert.Equal(strSrc, VELRINIXGlobal.BackupSettings.BackupFolderDataList.Single().FolderPath);
                // Beside 8014 only the 8016 warning (answered Yes) may come: a folder outside the
                // user's profile but under the folder holding it (for root, /) asks first.
                Assert.All(ui.Messages.Skip(1), m => Assert.Equal(Bratadex.Utils.BaseError.GetErrorMessage(8016), m));
                int nMessages = ui.Messages.Count;

                // Logged out and in again, the account goes past the wizard to the widget.
                ClickLink(top, "lnkLogout");
                LoginAs("user1", "pass1");
                Assert.True(Ui.PumpUntil(() => null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.Visible));
                Assert.Null(VELRINIXGlobal.ToFolderInputForm);
                Assert.Null(VELRINIXGlobal.TopForm);
                // The notice load that the login started ends here, not in a later test.
                Assert.True(Ui.PumpUntil(() => !m_app.NoticeWorker.IsBusy));
                Assert.Equal(nMessages + 1, ui.Messages.Count);
            }
        }

        [Fact]
        public void TabBarsMoveBetweenTheBackupAndRestoreScreens()
        {
            LoggedInAfterSetup();
            Type typBS = typeof(VELRINIXBackupSettingsForm), typBSt = typeof(VELRINIXBackupStateForm);
            Type typRS = typeof(VELRINIXRestoreSettingsForm), typRSt = typeof(VELRINIXRestoreStateForm), typTop = typeof(VELRINIXTopForm);
            // Every tab of every screen once: the tab pressed, and the screen that must follow.
            Tuple<string, Type>[] arySteps =
            {
                Tuple.Create("btnBackup", typBS), Tuple.Create("btnBackupState", typBSt), Tuple.Create("btnBackupSettings", typBS),
                Tuple.Create("btnRestoreSettings", typRS), Tuple.Create("btnBackupSettings", typBS), Tuple.Create("btnRestoreState", typRSt),
                Tuple.Create("btnBackupSettings", typBS), Tuple.Create("btnTop", typTop), Tuple.Create("btnBackup", typBS),
                Tuple.Create("btnBackupState", typBSt), Tuple.Create("btnRestoreSettings", typRS), Tuple.Create("btnBackupState", typBSt),
                Tuple.Create("btnRestoreState", typRSt), Tuple.Create("btnBackupState", typBSt), Tuple.Create("btnTop", typTop),
                Tuple.Create("btnBackup", typBS), Tuple.Create("btnRestoreSettings", typRS), Tuple.Create("btnRestoreState", typRSt),
                Tuple.Create("btnRestoreSettings", typRS), Tuple.Create("btnTop", typTop), Tuple.Create("btnBackup", typBS),
                Tuple.Create("btnRestoreState", typRSt), Tuple.Create("btnTop", typTop),
            };
            using (Ui ui = new Ui())
            {
                m_app.OpenForm((int)EFormType.TOP);
                Form shown = VELRINIXGlobal.TopForm;
                foreach (Tuple<string, Type> step in arySteps)
                {
                    Form prev = shown;
                    Click(prev, step.Item1);
                    shown = Shown(step.Item2);
                    // The screen's load ends before its tab is left, so none ends in a later test.
                    Idle(shown);
                    // The menu hides behind its screens; a screen left by its tab is gone.
                    Assert.True(prev is VELRINIXTopForm ? !prev.Visible : prev.IsDisposed, step.Item1);
                    Assert.Equal(1, Application.OpenForms.Cast<Form>().Count(f => f.Visible));
                }
                Assert.Same(VELRINIXGlobal.TopForm, shown);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void MenuLinksAndWebItemReturnLogoutAndExitAskWhileABackupRuns()
        {
            LoggedInAfterSetup();
            string strToFolderId = string.Empty;
            Assert.Equal(0, Api.CreateToFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                               "job9", '0', ref strToFolderId, ErrorInfo.Create()));
            VELRINIXGlobal.BackupSettings.ToFolderId = strToFolderId;
            // Enough files that the run is still going while the two questions are answered.
            string strSrc = Directory.CreateDirectory(IOPath.Combine(TestHome.Dir, "sj-many-" + Guid.NewGuid().ToString("N"))).FullName;
            for (int i = 0; i < 1000; i++)
            {
                File.WriteAllText(IOPath.Combine(strSrc, i + ".txt"), "file " + i);
            }
            BackupFolderData folder = BackupFolderData.Create();
            folder.FolderPath = strSrc;
            string strNow = string.Empty;
            Common.GetNowDate(ref strNow);
            folder.AddDate = strNow;
            VELRINIXGlobal.BackupSettings.BackupFolderDataList.Add(folder);
            ToolStripItemCollection tray = m_app.TaskTrayIcon.ContextMenuStrip.Items;

            using (Ui ui = new Ui())
            {
                m_app.OpenForm((int)EFormType.TOP);
                VELRINIXTopForm top = VELRINIXGlobal.TopForm;
                ClickLink(top, "lnkAbout");
                Click(Shown<VELRINIXAboutForm>(), "btnBack");
                Assert.True(top.Visible);
                ClickLink(top, "lnkConnectionSettings");
                Click(Shown<VELRINIXConnectionSettingsForm>(), "btnCancel");
                Assert.True(top.Visible);
                // No browser here: the item returns, the program goes on.
                tray["tsmWeb"].PerformClick();
                Assert.Empty(ui.Messages);

                // "Run now" on the settings screen, back to the menu, then log out: 9008, answered No.
                Click(top, "btnBackup");
                VELRINIXBackupSettingsForm settings = Shown<VELRINIXBackupSettingsForm>();
                Click(settings, "this->m_lstExecButton0");
                Assert.True(VELRINIXGlobal.BackupManagement.CheckBackupExec());
                Click(settings, "btnTop");
                ui.Answer = DialogResult.No;
                ClickLink(top, "lnkLogout");
                Assert.True(ui.Showed(9008));
                Assert.True(top.Visible);
                Assert.True(SessionKeeper.HasSessionId());

                // Exit from the tray: 1705, answered Yes, stops the run and ends the program.
                ui.Answer = DialogResult.Yes;
                tray["tsmExit"].PerformClick();
                Assert.True(ui.Showed(1705));
                Assert.False(VELRINIXGlobal.BackupManagement.CheckBackupExec());
                Assert.False(m_app.TaskTrayIcon.Visible);
                Assert.True(top.IsDisposed);
                // Application.ExitThread left a quit message: pump it away before the next test.
                Ui.PumpUntil(() => false, 300);
            }
        }
    }
}
