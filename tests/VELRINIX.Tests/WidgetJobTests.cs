/*
 * Drives the widget's upload job end to end against a local server: each test logs in as a shared
 * account, resets its widget settings and works in its own scratch folder under the test home.
 * Static helpers call the API directly to seed uploads and to read back folder contents and file
 * details, while the UI steps drive the forms through their named controls and wait for their
 * background workers. The constructor runs test home, server, app, login, settings reset and
 * account data load in that order. Dispose resets the settings again before disposing the app and
 * server.
 */
using System;
using System.ComponentModel;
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
    /// The widget job: files and folders dropped on the widget go through the upload dialog (its
    /// folder and tag pickers) and are uploaded into the chosen folder with the chosen tag.
    /// </summary>
    public class WidgetJobTests : IDisposable
    {
        /// <summary>
        /// Local server that the API calls reach; its Hold lets a test stall the tag fetch.
        /// </summary>
        private readonly LocalServer m_srv;
        private readonly VELRINIXApp m_app;
        /// <summary>
        /// Scratch folder for this test; the "N" Guid format gives 32 hex digits without dashes, so
        /// each test gets a new folder name.
        /// </summary>
        private readonly string m_strWork;

        public WidgetJobTests()
        {
            TestHome.Init();
            m_srv = new LocalServer();
            m_app = ShellTests.NewApp();
            // Login must succeed first, because LoginData.AccountId keys the settings file saved
            // next.
            Assert.Equal(0, Api.Login(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, "user1", "pass1", VELRINIXGlobal.LoginData));
            // The account is shared with the other test classes: its widget settings start (and are left) as new.
            NewWidgetSettings();
            // Loading after the reset puts the new settings into the globals, which is why the
            // first test can expect upload setting '1'.
            Assert.Equal(0, VELRINIXGlobal.LoadAccountData());
            m_strWork = IOPath.Combine(TestHome.Dir, "wj-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strWork);
        }

        public void Dispose()
        {
            // Runs while the login data is still set, so a ToFolderId saved by a test does not
            // carry over.
            NewWidgetSettings();
            m_app.Dispose();
            m_srv.Dispose();
        }

        private static void NewWidgetSettings()
        {
            Assert.Equal(0, Dat.SaveWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, WidgetSettings.Create()));
        }


        /// <summary>
        /// Builds one TagData per name, in order; no names gives an empty list.
        /// </summary>
        private static TagDataList Tags(params string[] aryName)
        {
            TagDataList lst = TagDataList.Create();
            foreach (string strName in aryName)
            {
                TagData tag = TagData.Create();
                tag.TagName = strName;
                lst.Add(tag);
            }
            return lst;
        }

        /// <summary>Uploads a local file or folder into the parent the way the widget's worker does; returns its id.</summary>
        private static string Upload(string strParentId, string strPath, TagDataList lstTag)
        {
            // Stays empty unless Api.Upload fills it through the ref argument.
            string strId = string.Empty;
            bool bNameError = false;
            Assert.Equal(0, Api.Upload(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strParentId,
                                       strPath, lstTag, ref strId, ref bNameError, ErrorInfo.Create(), new BackgroundWorker()));
            return strId;
        }

        private static FileDataList Children(string strFolderId)
        {
            FileDataList lst = FileDataList.Create();
            // Fills the list with the children of the folder; any nonzero result fails the test.
            Assert.Equal(0, Api.GetFileList(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strFolderId,
                                            null, null, -1, 0, "all", null, null, new[] { '1', '2', '9' }, lst));
            return lst;
        }

        private static FileData Detail(string strFileId)
        {
            FileData data = FileData.Create();
            Assert.Equal(0, Api.GetFileDetail(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, strFileId, data));
            return data;
        }

        [Fact]
        public void DropGoesThroughTheDialogIntoThePickedFolderWithThePickedTag()
        {
            // Earlier the user uploaded a folder "保存先" to My Folder with the tag "旅行".
            FileData datMyFolder = FileData.Create();
            // My Folder's id is the parent for the seeded uploads.
            Assert.Equal(0, Api.GetMyFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, datMyFolder));
            Directory.CreateDirectory(IOPath.Combine(m_strWork, "保存先"));
            // Uploading with this tag makes it a used tag, which the tag picker later shows in its
            // first check box.
            string strDestId = Upload(datMyFolder.FileId, IOPath.Combine(m_strWork, "保存先"), Tags("旅行"));

            // Dropped: a folder with a Japanese-named file, and a file over 2 MB.
            string strFolder = IOPath.Combine(m_strWork, "写真");
            Directory.CreateDirectory(strFolder);
            File.WriteAllText(IOPath.Combine(strFolder, "日本語の名前.txt"), "こんにちは");
            // 2 * 1024 * 1024 + 12345 = 2,109,497 bytes, just over 2 MB; seed 7 makes the content
            // the same on every run.
            byte[] aryBig = new byte[2 * 1024 * 1024 + 12345];
            new Random(7).NextBytes(aryBig);
            string strBig = IOPath.Combine(m_strWork, "big.bin");
            File.WriteAllBytes(strBig, aryBig);

            using (Ui ui = new Ui())
            {
                // The widget as the App opens it; "ask" is the default upload setting.
                Assert.Equal('1', VELRINIXGlobal.WidgetSettings.UploadSetting);
                m_app.OpenForm((int)EFormType.WIDGET);
                VELRINIXWidgetForm widget = VELRINIXGlobal.WidgetForm;
                // The form opens asynchronously, so messages are pumped until it shows.
                Assert.True(Ui.PumpUntil(() => widget.Visible));

                // The drop, through the handler of the form's DragDrop event.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { strFolder, strBig });
                // OnDragDrop is protected on Control, so it is reached by reflection; the event
                // carries key state 0, point (10, 10), allowed effects All and effect Copy.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(widget, new object[] { new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.Copy) });
                VELRINIXUploadInputForm dialog = Shown<VELRINIXUploadInputForm>();
                // The widget hides while the upload dialog is up.
                Assert.False(widget.Visible);
                TextBox txtPath = Ctl<TextBox>(dialog, "txtToFolderPath");
                // The destination path is filled in after the dialog shows, so the test waits for
                // it.
                Assert.True(Ui.PumpUntil(() => "/My Folder" == txtPath.Text));

                // Destination: My Folder/保存先 in the folder picker.
                Click(dialog, "btnSelectFolder");
                VELRINIXUploadInput3Form picker = Shown<VELRINIXUploadInput3Form>();
                TreeView tv = Ctl<TreeView>(picker, "tvFileList");
                // The tree is loaded by the picker's worker, so its nodes are read only once it is
                // idle; expanding starts another load, hence the second wait.
                Idle(picker, "bwFileList");
                TreeNode ndMy = tv.Nodes.Cast<TreeNode>().Single(n => "My Folder" == n.Text);
                ndMy.Expand();
                Idle(picker, "bwFileList");
                tv.SelectedNode = ndMy.Nodes.Cast<TreeNode>().Single(n => "保存先" == n.Text);
                Click(picker, "btnNext");
                // Choosing Next hands the selected node back to the dialog as its path.
                Assert.True(Ui.PumpUntil(() => "/My Folder/保存先" == txtPath.Text));

                // Tag: the one used before, ticked in the tag picker.
                Click(dialog, "btnSelectTag");
                VELRINIXUploadInput2Form tagPicker = Shown<VELRINIXUploadInput2Form>();
                Idle(tagPicker, "bwTag");
                // chkSelect0 is the first check box; its text must be the tag seeded above.
                CheckBox chk = Ctl<CheckBox>(tagPicker, "chkSelect0");
                Assert.Equal("旅行", chk.Text);
                chk.Checked = true;
                Click(tagPicker, "btnAddTag");
                Assert.Equal("旅行", Ctl<TextBox>(dialog, "txtTag").Text);

                Click(dialog, "btnUpload");
                // Up to 60 seconds for both uploads, including the big file; the widget showing
                // again and no longer uploading marks the end of the job.
                Assert.True(Ui.PumpUntil(() => widget.Visible && !widget.IsUploading(), 60000));
                // Any message box raised during the flow would be captured here and fail the test.
                Assert.Empty(ui.Messages);
            }

            // The picked folder holds the folder with its file and the big file, all tagged.
            FileDataList lstDest = Children(strDestId);
            FileData datFolder = lstDest.Single(f => "写真" == f.FileName);
            FileData datBig = lstDest.Single(f => "big.bin" == f.FileName);
            // The stored size must equal all 2,109,497 bytes written.
            Assert.Equal(aryBig.Length, Detail(datBig.FileId).FileSize);
            FileData datJp = Children(datFolder.FileId).Single(f => "日本語の名前.txt" == f.FileName);
            foreach (FileData f in new[] { datFolder, datBig, datJp })
            {
                // The folder, its file and the big file each carry exactly the one picked tag.
                Assert.Equal(new[] { "旅行" }, Detail(f.FileId).TagDataList.Select(t => t.TagName).ToArray());
            }
            WidgetSettings datSaved = WidgetSettings.Create();
            Assert.Equal(0, Dat.LoadWidgetSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, datSaved));
            // The upload records the picked folder in the saved settings while leaving the upload
            // setting at '1'.
            Assert.Equal(strDestId, datSaved.ToFolderId);
            Assert.Equal('1', datSaved.UploadSetting);
        }

        [Fact]
        public void TagPickerShowsTheTwentyCheckBoxesItHasWhenMoreTagsWereUsed()
        {
            FileData datMyFolder = FileData.Create();
            Assert.Equal(0, Api.GetMyFolder(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginSessionId, datMyFolder));
            Directory.CreateDirectory(IOPath.Combine(m_strWork, "tagged"));
            // One upload uses 21 tags, tag1 to tag21, one more than the picker has check boxes.
            Upload(datMyFolder.FileId, IOPath.Combine(m_strWork, "tagged"), Tags(Enumerable.Range(1, 21).Select(i => "tag" + i).ToArray()));

            using (Ui ui = new Ui())
            using (VELRINIXUploadInputForm dialog = new VELRINIXUploadInputForm())
            {
                dialog.Show();
                Click(dialog, "btnSelectTag");
                VELRINIXUploadInput2Form tagPicker = Shown<VELRINIXUploadInput2Form>();
                Idle(tagPicker, "bwTag");
                // Twenty controls, chkSelect0 to chkSelect19, however many tags were used.
                Assert.Equal(20, Ctl<Panel>(tagPicker, "pnlTagList").Controls.Count);
                CheckBox chkLast = Ctl<CheckBox>(tagPicker, "chkSelect19");
                chkLast.Checked = true;
                Click(tagPicker, "btnAddTag");
                // The dialog receives the ticked box's text, whichever tag the last box shows.
                Assert.Equal(chkLast.Text, Ctl<TextBox>(dialog, "txtTag").Text);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void PickersOpenAgainAfterAFailedSaveOrAClickDuringTheTagFetch()
        {
            string strSettings = string.Empty;
            // Fills strSettings with the path of this account's widget settings file.
            Assert.True(Bratadex.TeltaNix.Path.GetFilePath(VELRINIXGlobal.LoginData.AccountId, string.Empty, typeof(WidgetSettings), DatEncoding.UTF8, ref strSettings));
            using (Ui ui = new Ui())
            using (VELRINIXUploadInputForm dialog = new VELRINIXUploadInputForm())
            {
                dialog.Show();
                Idle(dialog);

                // The picked destination can't be saved (a folder stands where the settings file goes): the error shows, and the picker opens again.
                File.Delete(strSettings);
                Directory.CreateDirectory(strSettings);
                Click(dialog, "btnSelectFolder");
                VELRINIXUploadInput3Form picker = Shown<VELRINIXUploadInput3Form>();
                Idle(picker, "bwFileList");
                TreeView tv = Ctl<TreeView>(picker, "tvFileList");
                tv.SelectedNode = tv.Nodes.Cast<TreeNode>().Single(n => "My Folder" == n.Text);
                Click(picker, "btnNext");
                // After the failed save the picker is disposed and the dialog shows again.
                Assert.True(Ui.PumpUntil(() => picker.IsDisposed && dialog.Visible));
                Assert.NotEmpty(ui.Messages);
                // Directory.Delete without recursion needs the folder empty, which it is; after
                // this a save can succeed again.
                Directory.Delete(strSettings);
                Click(dialog, "btnSelectFolder");
                // A disposed picker is not reused: a new instance opens.
                Assert.NotSame(picker, Shown<VELRINIXUploadInput3Form>());
                Click(Shown<VELRINIXUploadInput3Form>(), "btnPrev");
                Assert.True(Ui.PumpUntil(() => dialog.Visible));
                // Cleared so the later empty-messages check covers only the tag steps.
                ui.Messages.Clear();

                // While the server holds the tag fetch: "add" adds nothing, and a second picker closed then is released once its fetch ends, with no error.
                object objHold = m_srv.Hold();
                Click(dialog, "btnSelectTag");
                Click(Shown<VELRINIXUploadInput2Form>(), "btnAddTag");
                // No tags have arrived yet, so nothing is added.
                Assert.Equal(string.Empty, Ctl<TextBox>(dialog, "txtTag").Text);
                Click(dialog, "btnSelectTag");
                VELRINIXUploadInput2Form tagPicker = Shown<VELRINIXUploadInput2Form>();
                Click(tagPicker, "btnCancel");
                System.Threading.Monitor.Exit(objHold);
                // After the release the cancelled picker's fetch can finish; this waits for its
                // worker.
                Idle(tagPicker, "bwTag");
                // The condition is never true, so this only pumps messages for 500 ms; its result
                // is not checked.
                Ui.PumpUntil(() => false, 500);
                // Reads the private tag list by reflection; null shows the closed picker kept no
                // fetched tags.
                Assert.Null(typeof(VELRINIXUploadInput2Form).GetField("m_lstRecentUsedTagData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tagPicker));
                Assert.True(dialog.Visible);
                Assert.Empty(ui.Messages);
            }
        }
    }
}
