/*
 * Lets the user pick one folder to back up, checks it, and stores it in the shared backup
 * settings. On load, while setup is unfinished, the first stored folder is shown and the stored
 * list is emptied. The folder button then runs its checks in a fixed order: drive root, last name
 * segment, UNC path, path resolution, a Program Files warning, a user profile warning, and overlap
 * with stored folders. The first check that fails shows its code and returns before txtFromFolder
 * changes. Next adds the folder and saves, and builds the schedule once setup is complete. Next
 * and Prev both close through CloseSelf, branching on CheckInitializeCompleted.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Bratadex;
using Bratadex.Utils;
using Bratadex.Api;
using Bratadex.Velrinix;
using Bratadex.TeltaNix;
using Bratadex.TeltaNix.Enum;
using Bratadex.Velrinix.Utils;
using String = System.String;

namespace VELRINIX
{
    /// <summary>
    /// バックアップ対象指定画面
    /// </summary>
    public class VELRINIXFromFolderInputForm : VELRINIXExForm
    {
        //------------------------------------------------------------
		// フィールド
        //------------------------------------------------------------
        private VELRINIXLabel label1;
        /// <summary>
        /// Read-only and out of the tab order, so only code sets its Text. btnNext_Click stores
        /// that Text as the folder path.
        /// </summary>
        private TextBox txtFromFolder;
        private VELRINIXImageButton btnSelectFolder;
        /// <summary>
        /// Disabled in the designer until txtFromFolder holds a path, either pre-filled on load or
        /// chosen through the dialog.
        /// </summary>
        private VELRINIXImageButton btnNext;
        private System.Windows.Forms.PictureBox pictureBox1;
        private VELRINIXImageButton btnPrev;
        /// <summary>
        /// The forbidden characters listed here match the ones btnSelectFolder_Click tests for.
        /// </summary>
        private System.Windows.Forms.Label label7;

        //------------------------------------------------------------
        // implementation members
        //------------------------------------------------------------
        private System.ComponentModel.Container components = null;

        //------------------------------------------------------------
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        //------------------------------------------------------------
        public VELRINIXFromFolderInputForm() : base()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // Must follow InitializeComponent. That method creates the buttons and sets
            // ImageNormal and ImageHover to null, which these assignments then replace.
            btnNext.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonNext.png");
            btnNext.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonNextOver.png");
            btnPrev.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonBack.png");
            btnPrev.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonBackOver.png");
            btnSelectFolder.ImageNormal = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolder.png");
            btnSelectFolder.ImageHover = Bratadex.Drawing.Image.LoadBmp("imgButtonSelectFolderOver.png");
        }

        //------------------------------------------------------------
        // InitializeComponent および Dispose メソッドの付近には、
        // 自動再分配が繰り返されます。
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXFromFolderInputForm));
            this.label1 = new VELRINIXLabel();
            this.txtFromFolder = new System.Windows.Forms.TextBox();
            this.btnSelectFolder = new VELRINIXImageButton();
            this.btnNext = new VELRINIXImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnPrev = new VELRINIXImageButton();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(94, 120);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new System.Drawing.Size(441, 14);
            this.label1.TabIndex = 0;
            this.label1.TabStop = false;
            this.label1.Text = "自動バックアップするフォルダを選択してください。";
            // 
            // txtFromFolder
            // 
            this.txtFromFolder.BackColor = System.Drawing.Color.White;
            this.txtFromFolder.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.txtFromFolder.ForeColor = System.Drawing.Color.Black;
            this.txtFromFolder.Location = new System.Drawing.Point(94, 269);
            this.txtFromFolder.Name = "txtFromFolder";
            this.txtFromFolder.ReadOnly = true;
            this.txtFromFolder.Size = new System.Drawing.Size(490, 19);
            this.txtFromFolder.TabIndex = 2;
            this.txtFromFolder.TabStop = false;
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.AutoSize = true;
            this.btnSelectFolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSelectFolder.BackColor = System.Drawing.Color.White;
            this.btnSelectFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSelectFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSelectFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSelectFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectFolder.Image")));
            this.btnSelectFolder.ImageHover = null;
            this.btnSelectFolder.ImageNormal = null;
            this.btnSelectFolder.Location = new System.Drawing.Point(94, 140);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(144, 43);
            this.btnSelectFolder.TabIndex = 1;
            this.btnSelectFolder.UseVisualStyleBackColor = false;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNext.BackColor = System.Drawing.Color.Transparent;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.Enabled = false;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageHover = null;
            this.btnNext.ImageNormal = null;
            this.btnNext.Location = new System.Drawing.Point(476, 328);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(138, 43);
            this.btnNext.TabIndex = 2;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 100);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(550, 222);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 77;
            this.pictureBox1.TabStop = false;
            // 
            // btnPrev
            // 
            this.btnPrev.AutoSize = true;
            this.btnPrev.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.ImageHover = null;
            this.btnPrev.ImageNormal = null;
            this.btnPrev.Location = new System.Drawing.Point(64, 328);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(138, 43);
            this.btnPrev.TabIndex = 78;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label7.Location = new System.Drawing.Point(91, 196);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(307, 48);
            this.label7.TabIndex = 79;
            this.label7.Text = "バックアップするフォルダの名称に以下の禁止文字を含む場合や、\r\nフォルダ名の先頭に「.」を含む場合は、バックアップされません。\r\n\r\n禁止文字　\\ / : , ; * ? \" < > | ";
            // 
            // VELRINIXFromFolderInputForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnSelectFolder);
            this.Controls.Add(this.txtFromFolder);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXFromFolderInputForm";
            this.ShowIcon = true;
            this.Load += new System.EventHandler(this.VELRINIXFromFolderInputForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        // 自動再分配が繰り返される場所はここまでです
        //------------------------------------------------------------

        /// <summary>
        /// リソースのクリーンアップを行います。
        /// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose( bool disposing )
        {
            // True when called through Dispose(): the managed components are released first, then
            // the base form.
            if( disposing )
            {
                try
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    // In finally so the base form is disposed even if components.Dispose throws.
                    base.Dispose( disposing );
                }
            }
            else
            {
                // With disposing false, only the base class runs its own cleanup.
                base.Dispose( disposing );
            }
        }

        /// <summary>
        /// フォームのロード完了時処理。
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクトの参照を保持している変数です。</param>
        /// <param name="e">発生したイベントのデータを保持している変数です。</param>
        private void VELRINIXFromFolderInputForm_Load(object sender, System.EventArgs e)
        {
            // Pre-fills only while setup is unfinished and a folder is already stored. The list is
            // then emptied for two reasons: btnNext_Click always adds, so the folder is not stored
            // twice, and the overlap check in btnSelectFolder_Click does not reject the same
            // folder against itself.
            if ((null != VELRINIXGlobal.BackupSettings) && !(VELRINIXGlobal.BackupSettings.CheckInitializeCompleted()) && (0 < VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count))
            {
                // Only the first entry is shown, even if the list holds several. The Clear below
                // removes them all.
                BackupFolderData backupFolderData = VELRINIXGlobal.BackupSettings.BackupFolderDataList[0];
                txtFromFolder.Text = backupFolderData.FolderPath;
                // The stored path is shown as it is, without the checks btnSelectFolder_Click
                // applies to a new selection.
                btnNext.Enabled = true;

                // とりあえず初期化
                VELRINIXGlobal.BackupSettings.BackupFolderDataList.Clear();
            }
        }

        /// <summary>
        /// 対象フォルダ選択ボタンクリック時処理。
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクトの参照を保持している変数です。</param>
        /// <param name="e">発生したイベントのデータを保持している変数です。</param>
        private void btnSelectFolder_Click(object sender, System.EventArgs e)
        {
            // The dialog starts at the desktop and offers no button to create a folder, so only
            // existing folders can be picked.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "フォルダを指定してください。";
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog.ShowNewFolderButton = false;
            // On Cancel, all checks are skipped and control goes straight to the Next-button
            // update at the end.
            if (DialogResult.OK == folderBrowserDialog.ShowDialog(this))
            {
                // The selection is compared against every logical drive, so the root of any drive
                // is refused.
                string[] logicalDrives = Environment.GetLogicalDrives();
                for (int i = 0; logicalDrives.Length > i; i++)
                {
                    try
                    {
                        // A drive root comes back as e.g. "C:\", the same form as the
                        // GetLogicalDrives entries. An exact match therefore means a root was
                        // picked.
                        if (logicalDrives[i] == folderBrowserDialog.SelectedPath)
                        {
                            // ルートフォルダが選択されています
                            VELRINIXCommon.DisplayError(8014);
                            return;
                        }
                    }
                    catch (PathTooLongException)
                    {
                        // Logs and shows error 1701, then returns, leaving the current selection
                        // untouched.
                        BaseLog.WriteErrorLog("VELRINIXFromFolderInputForm.cpp", "VELRINIX::VELRINIXFromFolderInputForm::btnSelectFolder_Click", 67, BaseError.GetErrorMessage(1701));
                        VELRINIXCommon.DisplayError(1701);
                        return;
                    }
                }

                string sFolderName = string.Empty;
                // Finds the last separator to cut out the final segment, e.g. "C:\work\.cache"
                // gives ".cache".
                int lastIndexPos = folderBrowserDialog.SelectedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if (lastIndexPos >= 0)
                {
                    sFolderName = folderBrowserDialog.SelectedPath.Substring(lastIndexPos + 1);
                }
                else
                {
                    // With no separator in the path, the whole path is treated as the folder name.
                    sFolderName = folderBrowserDialog.SelectedPath.Substring(0);
                }
                // Only the last path segment is checked. It must not start with "." and must hold
                // none of the characters listed in label7, so ".git" is rejected and "a.b" passes.
                if (((0 != sFolderName.IndexOf(".")) && (0 > sFolderName.IndexOf("\\"))
                     && (0 > sFolderName.IndexOf("/")) && (0 > sFolderName.IndexOf(":"))
                     && (0 > sFolderName.IndexOf(",")) && (0 > sFolderName.IndexOf(";"))
                     && (0 > sFolderName.IndexOf("*")) && (0 > sFolderName.IndexOf("?"))
                     && (0 > sFolderName.IndexOf("\"")) && (0 > sFolderName.IndexOf("<"))
                     && (0 > sFolderName.IndexOf(">")) && (0 > sFolderName.IndexOf("|"))))
                {
                    // 何もしない
                }
                else
                {
                    // Error 8027 covers both a leading "." and any forbidden character.
                    VELRINIXCommon.DisplayError(8027);
                    return;
                }

                // UNC パスかチェックする
                string filePath = folderBrowserDialog.SelectedPath;
                // A leading backslash marks a UNC path such as "\\server\share".
                if (filePath.StartsWith("\\"))
                {
                    // The rejected path is written to the log together with the error text for
                    // 3111.
                    BaseLog2.WriteErrorLog("VELRINIXFromFolderInputForm.cpp", "VELRINIX::VELRINIXFromFolderInputForm::btnSelectFolder_Click",
                                           110, BaseError.GetErrorMessage(3111),
                                           null, "filePath", filePath);
                    VELRINIXCommon.DisplayError(3111);
                    return;
                }

                // 指定されたフォルダの実際の存在を調べる
                String longFilePath = string.Empty;
                // Set by GetLongPath through ref and read only when that call fails. It picks
                // error 1701 for a local path and 9999 otherwise.
                bool isLocalPath = false;
                // When the path cannot be resolved, isLocalPath decides which error is logged and
                // shown.
                if (!Bratadex.Api.Path.GetLongPath(filePath, ref longFilePath, ref isLocalPath))
                {
                    if (isLocalPath)
                    {
                        // ローカルのパス
                        BaseLog2.WriteErrorLog("VELRINIXFromFolderInputForm.cpp", "VELRINIX::VELRINIXFromFolderInputForm::btnSelectFolder_Click",
                                               122, BaseError.GetErrorMessage(1701),
                                               null, "filePath", filePath);
                        // Same code 1701 as the catch above, here for a local path that could not
                        // be resolved.
                        VELRINIXCommon.DisplayError(1701);
                        return;
                    }
                    else
                    {
                        // UNC パス
                        BaseLog2.WriteErrorLog("VELRINIXFromFolderInputForm.cpp", "VELRINIX::VELRINIXFromFolderInputForm::btnSelectFolder_Click",
                                               126, BaseError.GetErrorMessage(9999),
                                               null, "filePath", filePath);
                        // For a non-local path that could not be resolved, the generic code 9999
                        // is logged and shown.
                        VELRINIXCommon.DisplayError(9999);
                        return;
                    }
                }

                // バックアップフォルダ上級フォルダ、ユーザープロファイルの上級フォルダは避ける
                string phProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // Read separately so a selection under either Program Files folder can be caught
                // below.
                string phProgramFilesx86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                
                // This flag and the next one detect the 32-bit-process-on-64-bit-OS case handled
                // just below.
                bool is64BitOs = Environment.Is64BitOperatingSystem;
                bool is64BitProcess = Environment.Is64BitProcess;

                // 64bit OS and 32bit Process で起動していると誤って検知するので
                // 正しい Program Files を取得しなおす
                if (is64BitOs && !is64BitProcess && (phProgramFiles == phProgramFilesx86))
                {
                    // A 32-bit process on a 64-bit OS gets the x86 folder for ProgramFiles too, so
                    // both values are equal. Cutting " (x86)" restores the 64-bit one, e.g.
                    // "C:\Program Files (x86)" becomes "C:\Program Files". Without the suffix the
                    // value is kept.
                    int pos = phProgramFiles.LastIndexOf(" (x86)");
                    // Only a path that contains " (x86)" is trimmed.
                    if (pos >= 0)
                        phProgramFiles = phProgramFiles.Substring(0, pos);
                }
                else if (phProgramFilesx86 == "")
                {
                    // Without this fallback, the empty x86 value would make IndexOf return 0, and
                    // the second test below would match every selection.
                    phProgramFilesx86 = phProgramFiles;
                }

                // This is only a warning; the user may confirm and keep the folder. A system
                // without a Program Files folder gives "", which must not match every path.
                if ((0 < phProgramFiles.Length) && ((folderBrowserDialog.SelectedPath.IndexOf(phProgramFiles) >= 0) || (folderBrowserDialog.SelectedPath.IndexOf(phProgramFilesx86) >= 0)))
                {
                    // If the user declines warning 8015, the method returns and the selection is
                    // dropped. If they confirm, the later checks still run.
                    if (!VELRINIXCommon.DisplayWarningConfirm(BaseError.GetErrorMessage(8015)))
                    {
                        // Like every return in this branch, this also skips the Next-button update
                        // at the end, so btnNext keeps its previous state.
                        return;
                    }
                }

                // 指定されたフォルダがユーザープロファイルの上級フォルダかチェックする
                string selectPath = folderBrowserDialog.SelectedPath + System.IO.Path.DirectorySeparatorChar;
                // Both paths end in the separator ("\" on Windows) so that matching respects whole segments: "C:\Users\ab\"
                // does not contain "C:\Users\a\".
                string uprofPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + System.IO.Path.DirectorySeparatorChar;

                // Finds the folder holding the profiles by cutting "\<UserName>\" from the profile
                // path, e.g. "C:\Users\<UserName>\" gives "C:\Users". A selection under it but
                // outside the own profile gets warning 8016; that covers the profiles folder
                // itself or another user's folder. If the profile folder name differs from
                // UserName, pos2 is -1 and no warning is shown.
                int pos2 = uprofPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar + System.Environment.UserName + System.IO.Path.DirectorySeparatorChar);
                // A negative value means the profile path does not end in the user name, and the
                // profile check is skipped.
                if (pos2 >= 0)
                {
                    // Worked example: with profile "C:\Users\a\" and user name "a", pos2 points at
                    // "\a\", so orgUserPath is "C:\Users".
                    string orgUserPath = uprofPath.Substring(0, pos2);
                    if (selectPath.IndexOf(orgUserPath) >= 0)
                    {
                        // Continuing the example: selecting "C:\Users\b\docs" gives
                        // "C:\Users\b\docs\", which holds "C:\Users" but not "C:\Users\a\", so
                        // 8016 is shown. Selecting "C:\Users\a" gives "C:\Users\a\", which matches
                        // the profile, and no warning appears.
                        if (selectPath.IndexOf(uprofPath) < 0)
                        {
                            // As with 8015, declining drops the selection, and confirming
                            // continues to the overlap check.
                            if (!VELRINIXCommon.DisplayWarningConfirm(BaseError.GetErrorMessage(8016)))
                            {
                                return;
                            }
                        }
                    }
                }
                
                // 既存のバックアップフォルダ名と被っていないか検査する
                if (null != VELRINIXGlobal.BackupSettings)
                {
                    // During first setup, the Load handler has already emptied this list, so
                    // usually nothing is compared. After setup, every stored folder is checked.
                    for (int i = 0; (VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count > i); i++)
                    {
                        // The trailing separator keeps "C:\data2\" from counting as inside "C:\data\".
                        // An equal path gives 8021, and a selection below an existing folder gives
                        // 8020.
                        String chkFolderPath = VELRINIXGlobal.BackupSettings.BackupFolderDataList[i].FolderPath + System.IO.Path.DirectorySeparatorChar;

                        // Ordinal, case-sensitive string equality on the two separator-terminated
                        // paths.
                        if (selectPath.Equals(chkFolderPath))
                        {
                            // フォルダが被っている
                            VELRINIXCommon.DisplayError(8021);
                            // Returns with txtFromFolder unchanged, so any folder shown earlier
                            // stays in place.
                            return;
                        }
                        else if (selectPath.IndexOf(chkFolderPath) >= 0)
                        {
                            // 包含関係
                            VELRINIXCommon.DisplayError(8020);
                            // Only a selection below a stored folder is tested here. A stored
                            // folder below the selection does not reach this branch.
                            return;
                        }
                    }
                }

                // 対象フォルダの表示を更新
                txtFromFolder.Text = folderBrowserDialog.SelectedPath;
            }

            // 対象フォルダ未選択の場合はネクストボタンを押せない
            if (0 < txtFromFolder.Text.Length)
            {
                // Also runs after Cancel, so a folder chosen earlier keeps Next enabled.
                btnNext.Enabled = true;
            }
            else
            {
                // Reached only when nothing has been chosen yet, either by dialog or by pre-fill.
                btnNext.Enabled = false;
            }
        }

        /// <summary>
        /// ネクストボタンクリック時処理。
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクトの参照を保持している変数です。</param>
        /// <param name="e">発生したイベントのデータを保持している変数です。</param>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            // Holds either 1002 for a failed create or the result codes of the save and schedule
            // calls. Zero means success.
            int nRet;

            // 現在の日時を取得
            String sDate = string.Empty;
            // Fills sDate through ref. The value becomes the AddDate of the new entry.
            Common.GetNowDate(ref sDate);

            // Create can return null. In that case nothing is added or saved, but the screen still
            // closes below.
            BackupFolderData backupFolderData = BackupFolderData.Create();
            if (null == backupFolderData)
            {
                nRet = 1002;
                BaseLog.WriteErrorLog("VELRINIXFromFolderInputForm.cpp", "VELRINIX::VELRINIXFromFolderInputForm::btnNext_Click",
                                      219, BaseError.GetErrorMessage(1002));
                // Shows 1002, the same code that was logged just above.
                VELRINIXCommon.DisplayError(nRet);
            }
            else if (null != VELRINIXGlobal.BackupSettings)
            {
                // 指定フォルダ名を格納
                backupFolderData.FolderPath = txtFromFolder.Text;
                // The path comes straight from the text box, which only the dialog or the Load
                // handler fill.
                backupFolderData.AddDate = sDate;
                // Added before saving so that the settings written by SaveBackupSettings include
                // the new folder.
                VELRINIXGlobal.BackupSettings.BackupFolderDataList.Add(backupFolderData);

                // その場でバックアップ設定を保存してスケジュール登録
                nRet = Dat.SaveBackupSettings(DatEncoding.UTF8, VELRINIXGlobal.LoginData.AccountId, VELRINIXGlobal.BackupSettings);
                
                // Scheduling is attempted only after a successful save.
                if (0 == nRet)
                {
                    // The schedule is made only once setup is complete. During first setup only
                    // the settings are saved.
                    if ( (null != VELRINIXGlobal.BackupSettings) && VELRINIXGlobal.BackupSettings.CheckInitializeCompleted() )
                    {
                        // Uses the settings just saved, which now include the new folder.
                        nRet = Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);

                        // スケジュール登録失敗のエラー表示
                        if (0 != nRet)
                        {
                            // A scheduling error is shown, but the saved settings stay as written.
                            VELRINIXCommon.DisplayError(nRet);
                        }
                    }
                }
                else
                {
                    // A failed save leaves the new entry in the in-memory list, even though
                    // nothing was written.
                    VELRINIXCommon.DisplayError(nRet);
                }
            }

            // 前画面へ戻りつつ設定途中であれば前画面から先の設定画面へ進む
            if ( ( null!= VELRINIXGlobal.BackupSettings ) && VELRINIXGlobal.BackupSettings.CheckInitializeCompleted() )
            {
                // Reached also after a failed create, save or schedule. Errors are only displayed
                // and never stop the screen from closing.
                CloseSelf( false );
            }
            else
            {
                // During first setup, passes FormId.BackupTimingInput so the flow moves on to the
                // timing screen.
                CloseSelf( true, FormId.BackupTimingInput );
            }
        }

        /// <summary>
        /// 戻るボタンクリック時処理。
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクトの参照を保持している変数です。</param>
        /// <param name="e">発生したイベントのデータを保持している変数です。</param>
        private void btnPrev_Click(object sender, System.EventArgs e)
        {
            // The same completion test as in btnNext_Click decides where the flow goes.
            if ( null!= VELRINIXGlobal.BackupSettings && VELRINIXGlobal.BackupSettings.CheckInitializeCompleted() )
            {
                // After setup is complete, Prev closes with false, the same call Next makes.
                CloseSelf( false );
            }
            else
            {
                // During first setup, passes FormId.ToFolderInput instead of the timing screen
                // that Next uses.
                CloseSelf( true, FormId.ToFolderInput );
            }
        }
    }
}
