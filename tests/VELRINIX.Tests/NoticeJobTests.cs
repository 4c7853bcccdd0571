using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The notices: the worker started after login (and by the hourly timer) fetches the usage and
    /// the messages from the local server, the notice window shows each unread one, and "confirmed"
    /// saves it as read.
    /// </summary>
    public class NoticeJobTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;

        public NoticeJobTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            VELRINIXGlobal.DisplayNoticeIndex = -1;
            m_app = ShellTests.NewApp();
            LogIn();
        }

        /// <summary>As after a login: a session and the account's data (with the read list).</summary>
        private static void LogIn()
        {
            Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
            Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
            // The usage of an empty account is below its threshold: with the indicator off it stays hidden.
            VELRINIXGlobal.NoticeSettings.NoticeEnable = false;
        }

        public void Dispose()
        {
            m_app.Dispose();
            m_srv.Dispose();
        }

        /// <summary>Puts nCount messages with fresh ids (unread) in the server's messages.txt; returns the first id.</summary>
        private string SetMessages(int nCount)
        {
            string strFirst = "n" + Guid.NewGuid().ToString("N"), strLines = string.Empty;
            for (int i = 0; i < nCount; i++)
            {
                strLines += strFirst + i + "\tお知らせ\t本文\t/images/notice.png\thttp://portal.example/\t320\t120\t0\t\t\t\n";
            }
            File.WriteAllText(Path.Combine(m_srv.DataDir, "messages.txt"), strLines);
            return strFirst + "0";
        }

        private static VELRINIXNoticeForm Shown()
        {
            Assert.True(Ui.PumpUntil(() => null != VELRINIXGlobal.NoticeForm && VELRINIXGlobal.NoticeForm.Visible));
            return VELRINIXGlobal.NoticeForm;
        }

        private void FetchAndFindNothing()
        {
            m_app.AsyncLoadNotice();
            Assert.True(Ui.PumpUntil(() => !m_app.NoticeWorker.IsBusy));
            Ui.PumpUntil(() => false, 300);
            Assert.Null(VELRINIXGlobal.NoticeForm);
            Assert.Equal(-1, VELRINIXGlobal.DisplayNoticeIndex);
        }

        [Fact]
        public void AfterLoginAnUnreadMessageIsShownAndConfirmedOnce()
        {
            string strId = SetMessages(1);
            using (Ui ui = new Ui())
            {
                m_app.AfterLogin();
                Assert.Equal(60 * 60 * 1000, m_app.NoticeTimer.Interval);
                VELRINIXNoticeForm form = Shown();
                Assert.Equal(strId, form.NoticeData.NoticeId);
                Assert.Equal("お知らせ", form.Controls["lblMessageTitle"].Text);
                Assert.Equal(new System.Drawing.Size(320, 120), ((PictureBox)form.Controls["picImage"]).Image.Size);

                ((Button)form.Controls["btnOK"]).PerformClick();
                Assert.True(Ui.PumpUntil(() => null == VELRINIXGlobal.NoticeForm));
                LogIn();
                Assert.True(VELRINIXGlobal.NoticeList.CheckRead(strId));
                // A copy of the list has its own read list: disposing the copy leaves the source's.
                new Bratadex.Velrinix.Data.NoticeList(VELRINIXGlobal.NoticeList).Dispose();
                Assert.True(VELRINIXGlobal.NoticeList.CheckRead(strId));
                FetchAndFindNothing();
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void HiddenUsageAloneDoesNotStopTheNextFetch()
        {
            SetMessages(0);
            FetchAndFindNothing();
            string strId = SetMessages(1);
            m_app.AsyncLoadNotice();
            Assert.Equal(strId, Shown().NoticeData.NoticeId);
        }

        [Fact]
        public void LogoutWithANoticeOpenLeavesItForTheNextLogin()
        {
            // Two unread: closing the first at logout must not open the second.
            string strId = SetMessages(2);
            m_app.AsyncLoadNotice();
            Shown();
            m_app.OpenForm((int)EFormType.TOP);
            VELRINIXGlobal.TopForm.CloseSelf(false, FormId.SessionMgmtError);
            Assert.Null(VELRINIXGlobal.NoticeForm);
            Assert.Equal(-1, VELRINIXGlobal.DisplayNoticeIndex);

            LogIn();
            m_app.AsyncLoadNotice();
            Assert.Equal(strId, Shown().NoticeData.NoticeId);
        }
    }
}
