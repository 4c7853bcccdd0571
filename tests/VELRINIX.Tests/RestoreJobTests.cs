using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bratadex.TeltaNix;
using Bratadex.Velrinix.Status;
using Xunit;
using static VELRINIX.Tests.Ui;
using IOPath = System.IO.Path;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The restore job through the program's own screens: the restore tab, the item picker, the
    /// restore point, the destination, then the restore status list and its detail.
    /// </summary>
    public class RestoreJobTests : IDisposable
    {
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;
        private readonly string m_strWork;

        public RestoreJobTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = ShellTests.NewApp();
            Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
            Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
            m_strWork = IOPath.Combine(TestHome.Dir, "rj-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strWork);
        }

        public void Dispose()
        {
            m_app.Dispose();
            m_srv.Dispose();
        }

        /// <summary>One generation of a folder "src" (a.txt, sub/b.txt) under the destination "backup".</summary>
        private void BackupOnce()
        {
            string strToFolderId = string.Empty;
            Assert.Equal(0, Api.CreateToFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                               "backup", '0', ref strToFolderId, ErrorInfo.Create()));
            string strSrc = IOPath.Combine(m_strWork, "src");
            Directory.CreateDirectory(IOPath.Combine(strSrc, "sub"));
            File.WriteAllText(IOPath.Combine(strSrc, "a.txt"), "alpha");
            File.WriteAllText(IOPath.Combine(strSrc, "sub", "b.txt"), "beta");
            string strAutobackupId = string.Empty, strSrcId = string.Empty;
            Assert.Equal(0, Api.AutobackupStart(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                "client1", strSrc, strToFolderId, 2, 9, ref strAutobackupId));
            Assert.Equal(0, Api.AutobackupUpload(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                                 strAutobackupId, strToFolderId, strSrc, m_strWork, true, true, ref strSrcId, ErrorInfo.Create()));
            Assert.Equal(0, Api.AutobackupEnd(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId,
                                              strAutobackupId, '\0', HistoryData.Create()));
        }

        /// <summary>Waits until the picker's worker has added the node of that text.</summary>
        private static TreeNode Node(TreeNodeCollection nodes, string strText)
        {
            TreeNode node = null;
            Assert.True(Ui.PumpUntil(() => null != (node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == strText))));
            return node;
        }

        [Fact]
        public void RestoreThroughTheWizardThenListedDoneWithItsFiles()
        {
            BackupOnce();
            string strDest = IOPath.Combine(m_strWork, "dest");
            Directory.CreateDirectory(strDest);

            using (Ui ui = new Ui())
            {
                // Main menu -> backup settings -> the restore settings tab.
                m_app.OpenForm((int)EFormType.TOP);
                Click(VELRINIXGlobal.TopForm, "btnBackup");
                Click(Shown<VELRINIXBackupSettingsForm>(), "btnRestoreSettings");
                VELRINIXRestoreSettingsForm step1 = Shown<VELRINIXRestoreSettingsForm>();

                // Pick "backup\src" in the tree over the autobackup folder.
                Click(step1, "btnSelectFileOrFolder");
                VELRINIXRestoreSettings4Form picker = Shown<VELRINIXRestoreSettings4Form>();
                TreeView tv = Ctl<TreeView>(picker, "tvFileList");
                TreeNode ndBackup = Node(tv.Nodes, "backup");
                // The picker drops an expand asked for while it is still loading.
                Idle(picker, "bwFileList");
                ndBackup.Expand();
                tv.SelectedNode = Node(ndBackup.Nodes, "src");
                Click(picker, "btnNext");
                Assert.True(Ui.PumpUntil(() => Ctl<TextBox>(step1, "txtRestorePath").Text.EndsWith("/backup/src")));
                Click(step1, "btnNext");

                // The one restore point, then the destination.
                VELRINIXRestoreSettings2Form step2 = Shown<VELRINIXRestoreSettings2Form>();
                Ctl<ComboBox>(step2, "cmbRestorePoint").SelectedIndex = 0;
                Click(step2, "btnNext");
                VELRINIXRestoreSettings3Form step3 = Shown<VELRINIXRestoreSettings3Form>();
                Ctl<TextBox>(step3, "txtRestoreFolder").Text = strDest;
                Ctl<Button>(step3, "btnRestore").Enabled = true;
                Click(step3, "btnRestore");

                // The status list opens on the run; it ends done with the files restored.
                VELRINIXRestoreStateForm list = Shown<VELRINIXRestoreStateForm>();
                // Its timer can tick before the list is first drawn.
                using (VELRINIXRestoreStateForm undrawn = new VELRINIXRestoreStateForm())
                {
                    typeof(VELRINIXRestoreStateForm).GetMethod("tmrCheckRestore_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(undrawn, new object[] { null, EventArgs.Empty });
                }
                HistoryData history = VELRINIXGlobal.RestoreHistoryList.HistoryDataList[0];
                Assert.True(Ui.PumpUntil(() => '1' == history.Status, 60000));
                Assert.Equal("alpha", File.ReadAllText(IOPath.Combine(strDest, "src", "a.txt")));
                Assert.Equal("beta", File.ReadAllText(IOPath.Combine(strDest, "src", "sub", "b.txt")));
                Assert.True(Ui.PumpUntil(() => "完了" == Ctl<Control>(Ctl<Control>(list, "pnlRow0"), "lblStatusName").Text));

                // Its detail lists the files of the run.
                Click(Ctl<Control>(list, "pnlRow0"), "btnDetail0");
                VELRINIXRestoreState2Form detail = Shown<VELRINIXRestoreState2Form>();
                Assert.True(Ui.PumpUntil(() => 0 < detail.Controls.Find("lblFileRelativePath0", true).Length));
                string[] aryRows = Enumerable.Range(0, 4).Select(i => Ctl<Control>(detail, "lblFileRelativePath" + i).Text).OrderBy(s => s, StringComparer.Ordinal).ToArray();
                Assert.Equal(new[] { "src", "src\\a.txt", "src\\sub", "src\\sub\\b.txt" }, aryRows);
                // Only the two questions (start the restore, download what is missing) were shown.
                Assert.Equal(2, ui.Messages.Count);

                // Closing the detail leaves no run or detail screen behind in the restore management.
                Click(detail, "btnBack");
                Assert.True(Ui.PumpUntil(() => 0 == VELRINIXGlobal.RestoreManagement.RestoreState2List.Count));
                // The list, shown again, reloads; that load ends here, not in a later test.
                Idle(list, "bwRestoreHistory");
            }
        }
    }
}
