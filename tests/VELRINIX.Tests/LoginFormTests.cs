using System;
using System.Windows.Forms;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;
using Xunit;
using static VELRINIX.Tests.Ui;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The login and connection settings screens, opened by the program's own App against the
    /// local server.
    /// </summary>
    public class LoginFormTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;

        public LoginFormTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = new VELRINIXApp();
            VELRINIXGlobal.AppContext = m_app;
            // Start-up as Main does it: loads the settings and opens the login screen.
            m_app.Execute();
        }

        public void Dispose()
        {
            m_app.Dispose();
            m_srv.Dispose();
        }

        private static VELRINIXLoginForm LoginAs(string strId, string strPassword)
        {
            VELRINIXLoginForm form = VELRINIXGlobal.LoginForm;
            Ctl<TextBox>(form, "txtLoginId").Text = strId;
            Ctl<TextBox>(form, "txtPassword").Text = strPassword;
            Ctl<Button>(form, "btnLogin").PerformClick();
            return form;
        }

        private static LoginSettings SavedLogin()
        {
            LoginSettings datSaved = LoginSettings.Create();
            Assert.Equal(0, Dat.LoadLoginSettings(DatEncoding.UTF8, datSaved));
            return datSaved;
        }

        [Fact]
        public void RightPasswordSavesCredentialsAndGoesOnToSetup()
        {
            using (Ui ui = new Ui())
            {
                LoginAs("user1", "pass1");
                Assert.True(Ui.PumpUntil(() => null == VELRINIXGlobal.LoginForm));
                // AfterLogin: a new account has no finished backup setup, so the wizard opens.
                Assert.NotNull(VELRINIXGlobal.ToFolderInputForm);
                Assert.True(SessionKeeper.HasSessionId());
                // The notice load that the login started ends here, not in a later test.
                Assert.True(Ui.PumpUntil(() => !m_app.NoticeWorker.IsBusy));
                Assert.Empty(ui.Messages);
            }
            LoginSettings datSaved = SavedLogin();
            Assert.Equal("user1", datSaved.UserName);
            Assert.Equal("pass1", datSaved.Password);
        }

        [Fact]
        public void WrongPasswordShows8002AndStays()
        {
            using (Ui ui = new Ui())
            {
                VELRINIXLoginForm form = LoginAs("user1", "wrong");
                Assert.True(Ui.PumpUntil(() => ui.Showed(8002)));
                Assert.Same(form, VELRINIXGlobal.LoginForm);
                Assert.True(form.Visible);
                Assert.False(SessionKeeper.HasSessionId());
            }
            Assert.NotEqual("wrong", SavedLogin().Password);
        }

        [Fact]
        public void EmptyIdIsRefusedWithoutACall()
        {
            using (Ui ui = new Ui())
            {
                VELRINIXLoginForm form = LoginAs("", "pass1");
                // Shown inside the click itself, before any worker could have answered.
                Assert.Equal(new[] { Bratadex.Utils.BaseError.GetErrorMessage(8002) }, ui.Messages);
                Ui.PumpUntil(() => false, 500);
                Assert.Single(ui.Messages);
                Assert.Same(form, VELRINIXGlobal.LoginForm);
                Assert.False(SessionKeeper.HasSessionId());
            }
        }

        [Fact]
        public void ConnectionSettingsRefusePort70000AndSaveAValidOne()
        {
            try
            {
                using (Ui ui = new Ui())
                {
                    // The tray item "接続設定を表示する", with no one logged in.
                    m_app.OpenForm((int)EFormType.CONNECT_SETTINGS);
                    VELRINIXConnectionSettingsForm form = VELRINIXGlobal.ConnectionSettingsForm;
                    Ctl<CheckBox>(form, "chkUseProxy").Checked = true;
                    Ctl<TextBox>(form, "txtHost").Text = "proxy.invalid";
                    Ctl<TextBox>(form, "txtPort").Text = "70000";
                    Ctl<Button>(form, "btnOK").PerformClick();
                    Assert.True(ui.Showed(8010));
                    Assert.Same(form, VELRINIXGlobal.ConnectionSettingsForm);

                    Ctl<TextBox>(form, "txtPort").Text = "8080";
                    Ctl<Button>(form, "btnOK").PerformClick();
                    Assert.Single(ui.Messages);
                    // Without a session the program goes back to the login screen.
                    Assert.Null(VELRINIXGlobal.ConnectionSettingsForm);
                    Assert.NotNull(VELRINIXGlobal.LoginForm);
                }
                ConnectSettings datSaved = ConnectSettings.Create();
                Assert.Equal(0, Dat.LoadConnectSettings(DatEncoding.UTF8, datSaved));
                Assert.True(datSaved.UseProxy);
                Assert.Equal("proxy.invalid", datSaved.ProxyHost);
                Assert.Equal(8080, datSaved.ProxyPort);
            }
            finally
            {
                // The other tests share this home folder: leave it without a proxy.
                Dat.SaveConnectSettings(DatEncoding.UTF8, ConnectSettings.Create());
            }
        }
    }
}
