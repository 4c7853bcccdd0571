namespace VELRINIX
{
    /// <summary>
    /// VELRINIX アプリケーションコンテキスト用
    /// </summary>
    public partial class VELRINIXApp : System.Windows.Forms.ApplicationContext
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.NotifyIcon ntiTaskTray;
        private System.Windows.Forms.ContextMenuStrip cmsTaskTrayMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmConnectSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmWeb;
        private System.Windows.Forms.ToolStripMenuItem tsmVersion;
        private System.Windows.Forms.ToolStripMenuItem tsmWidget;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        private System.Windows.Forms.Timer tmrNotice;
        private System.ComponentModel.BackgroundWorker bwNotice;
        private System.Windows.Forms.Timer tmrBackup;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を
        /// 指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (tmrNotice != null && tmrNotice.Enabled)
                {
                    tmrNotice.Enabled = false;
                }

                if (tmrBackup != null && tmrBackup.Enabled)
                {
                    tmrBackup.Enabled = false;
                }

                if (bwNotice != null && bwNotice.IsBusy)
                {
                    bwNotice.CancelAsync();
                }

                if (VELRINIXGlobal.LoginData != null)
                {
                    VELRINIXGlobal.LoginData.Clear();
                    VELRINIXGlobal.LoginData.Dispose();
                    VELRINIXGlobal.LoginData = null;
                }

                if (VELRINIXGlobal.LoginSettings != null)
                {
                    VELRINIXGlobal.LoginSettings.Clear();
                    VELRINIXGlobal.LoginSettings.Dispose();
                    VELRINIXGlobal.LoginSettings = null;
                }

                if (VELRINIXGlobal.BackupSettings != null)
                {
                    VELRINIXGlobal.BackupSettings.Clear();
                    VELRINIXGlobal.BackupSettings.Dispose();
                    VELRINIXGlobal.BackupSettings = null;
                }

                if (VELRINIXGlobal.WidgetSettings != null)
                {
                    VELRINIXGlobal.WidgetSettings.Clear();
                    VELRINIXGlobal.WidgetSettings.Dispose();
                    VELRINIXGlobal.WidgetSettings = null;
                }

                if (VELRINIXGlobal.NoticeSettings != null)
                {
                    VELRINIXGlobal.NoticeSettings.Clear();
                    VELRINIXGlobal.NoticeSettings.Dispose();
                    VELRINIXGlobal.NoticeSettings = null;
                }

                if (VELRINIXGlobal.ConnectSettings != null)
                {
                    VELRINIXGlobal.ConnectSettings.Clear();
                    VELRINIXGlobal.ConnectSettings.Dispose();
                    VELRINIXGlobal.ConnectSettings = null;
                }

                if (VELRINIXGlobal.ClientData != null)
                {
                    VELRINIXGlobal.ClientData.Clear();
                    VELRINIXGlobal.ClientData.Dispose();
                    VELRINIXGlobal.ClientData = null;
                }

                if (VELRINIXGlobal.BackupHistoryList != null)
                {
                    VELRINIXGlobal.BackupHistoryList.Clear();
                    VELRINIXGlobal.BackupHistoryList.Dispose();
                    VELRINIXGlobal.BackupHistoryList = null;
                }

                if (VELRINIXGlobal.RestoreHistoryList != null)
                {
                    VELRINIXGlobal.RestoreHistoryList.Clear();
                    VELRINIXGlobal.RestoreHistoryList.Dispose();
                    VELRINIXGlobal.RestoreHistoryList = null;
                }

                if (VELRINIXGlobal.BackupManagement != null)
                {
                    VELRINIXGlobal.BackupManagement.Dispose();
                    VELRINIXGlobal.BackupManagement = null;
                }

                if (VELRINIXGlobal.RestoreManagement != null)
                {
                    VELRINIXGlobal.RestoreManagement.Dispose();
                    VELRINIXGlobal.RestoreManagement = null;
                }

                if (VELRINIXGlobal.NoticeList != null)
                {
                    VELRINIXGlobal.NoticeList.Clear();
                    VELRINIXGlobal.NoticeList.Dispose();
                    VELRINIXGlobal.NoticeList = null;
                }

                if (VELRINIXGlobal.LoginForm != null)
                {
                    VELRINIXGlobal.LoginForm.Dispose();
                    VELRINIXGlobal.LoginForm = null;
                }

                if (VELRINIXGlobal.ToFolderInputForm != null)
                {
                    VELRINIXGlobal.ToFolderInputForm.Dispose();
                    VELRINIXGlobal.ToFolderInputForm = null;
                }

                if (VELRINIXGlobal.FromFolderInputForm != null)
                {
                    VELRINIXGlobal.FromFolderInputForm.Dispose();
                    VELRINIXGlobal.FromFolderInputForm = null;
                }

                if (VELRINIXGlobal.BackupTimingInputForm != null)
                {
                    VELRINIXGlobal.BackupTimingInputForm.Dispose();
                    VELRINIXGlobal.BackupTimingInputForm = null;
                }

                if (VELRINIXGlobal.TopForm != null)
                {
                    VELRINIXGlobal.TopForm.Dispose();
                    VELRINIXGlobal.TopForm = null;
                }

                if (VELRINIXGlobal.ConnectionSettingsForm != null)
                {
                    VELRINIXGlobal.ConnectionSettingsForm.Dispose();
                    VELRINIXGlobal.ConnectionSettingsForm = null;
                }

                if (VELRINIXGlobal.WidgetForm != null)
                {
                    VELRINIXGlobal.WidgetForm.Dispose();
                    VELRINIXGlobal.WidgetForm = null;
                }

                if (VELRINIXGlobal.NoticeForm != null)
                {
                    VELRINIXGlobal.NoticeForm.Dispose();
                    VELRINIXGlobal.NoticeForm = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        public void MakeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsTaskTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConnectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWidget = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ntiTaskTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.tmrNotice = new System.Windows.Forms.Timer(this.components);
            this.bwNotice = new System.ComponentModel.BackgroundWorker();
            this.tmrBackup = new System.Windows.Forms.Timer(this.components);
            // 
            // cmsTaskTrayMenu
            // 
            this.cmsTaskTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSettings,
            this.tsmConnectSettings,
            this.tsmWeb,
            this.tsmVersion,
            this.tsmWidget,
            this.tsmExit});
            this.cmsTaskTrayMenu.Name = "cmsTaskTrayMenu";
            this.cmsTaskTrayMenu.Size = new System.Drawing.Size(173, 70);
            this.cmsTaskTrayMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTaskTrayMenu_Opening);
            // 
            // tsmSettings
            // 
            this.tsmSettings.Name = "tsmSettings";
            this.tsmSettings.Size = new System.Drawing.Size(172, 22);
            this.tsmSettings.Text = "アプリを表示する";
            this.tsmSettings.Click += new System.EventHandler(this.tsmSettings_Click);
            // 
            // tsmConnectSettings
            // 
            this.tsmConnectSettings.Name = "tsmConnectSettings";
            this.tsmConnectSettings.Size = new System.Drawing.Size(172, 22);
            this.tsmConnectSettings.Text = "接続設定を表示する";
            this.tsmConnectSettings.Click += new System.EventHandler(this.tsmConnectSettings_Click);
            // 
            // tsmWeb
            // 
            this.tsmWeb.Name = "tsmWeb";
            this.tsmWeb.Size = new System.Drawing.Size(172, 22);
            this.tsmWeb.Text = "Webページを開く";
            this.tsmWeb.Click += new System.EventHandler(this.tsmWeb_Click);
            // 
            // tsmVersion
            // 
            this.tsmVersion.Name = "tsmVersion";
            this.tsmVersion.Size = new System.Drawing.Size(172, 22);
            this.tsmVersion.Text = "バージョン：v" + System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath).FileVersion;
            this.tsmVersion.Click += new System.EventHandler(this.tsmVersion_Click);
            // 
            // tsmWidget
            // 
            this.tsmWidget.Name = "tsmWidget";
            this.tsmWidget.Size = new System.Drawing.Size(172, 22);
            this.tsmWidget.Text = "簡単アップローダーを表示する";
            this.tsmWidget.Click += new System.EventHandler(this.tsmWidget_Click);
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            this.tsmExit.Size = new System.Drawing.Size(172, 22);
            this.tsmExit.Text = "終了する";
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // ntiTaskTray
            // 
            this.ntiTaskTray.ContextMenuStrip = this.cmsTaskTrayMenu;
            this.ntiTaskTray.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("app.ico"));
            this.ntiTaskTray.Visible = true;
            this.ntiTaskTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ntiTaskTray_mouseDoubleClick);
            // 
            // tmrNotice
            // 
            this.tmrNotice.Enabled = false;
            this.tmrNotice.Tick += new System.EventHandler(this.tmrNotice_Tick);
            // 
            // bwNotice
            // 
            this.bwNotice.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwNotice_DoWork);
            this.bwNotice.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwNotice_RunWorkerCompleted);
            this.bwNotice.WorkerReportsProgress = true;
            this.bwNotice.WorkerSupportsCancellation = true;
            // 
            // tmrBackup
            // 
            this.tmrBackup.Enabled = false;
            this.tmrBackup.Tick += new System.EventHandler(this.tmrBackup_Tick);
            this.cmsTaskTrayMenu.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// アプリケーション実行
        /// </summary>
        public void Execute()
        {
            VELRINIXGlobal.Dat = Bratadex.Velrinix.Utils.Dat.Create();
            var encLS = Bratadex.TeltaNix.Path.GetCandidateEncoding(typeof(Bratadex.TeltaNix.LoginSettings));
            var encCS = Bratadex.TeltaNix.Path.GetCandidateEncoding(typeof(Bratadex.TeltaNix.ConnectSettings));

            var error = VELRINIXGlobal.MakeLoginData();
            if (0 != error)
            {
                VELRINIXCommon.DisplayError(error);
                return;
            }

            error = VELRINIXGlobal.MakeLoginSettings(encLS);
            if (0 != error)
            {
                VELRINIXCommon.DisplayError(error);
                return;
            }

            if (Bratadex.TeltaNix.Enum.DatEncoding.SJIS == encLS)
            {
                VELRINIXGlobal.Dat.AddLoadedFromSjis(Bratadex.TeltaNix.Enum.DatFiles.LoginSettings);
            }

            error = VELRINIXGlobal.MakeConnectSettings(encCS);
            if (0 != error)
            {
                VELRINIXCommon.DisplayError(error);
                return;
            }

            if (Bratadex.TeltaNix.Enum.DatEncoding.SJIS == encCS)
            {
                VELRINIXGlobal.Dat.AddLoadedFromSjis(Bratadex.TeltaNix.Enum.DatFiles.ConnectSettings);
            }

            error = VELRINIXGlobal.MakeClientData();
            if (0 != error)
            {
                VELRINIXCommon.DisplayError(error);
                return;
            }

            MakeComponent();

            OpenForm((int)EFormType.LOGIN);
            Bratadex.Utils.BaseLogUtil.execRotation();
        }

        /// <summary>
        /// 指定フォームを開く
        /// </summary>
        public void OpenForm(int nFormType)
        {
            m_bOpeningForm = true;
            CloseLoginForm();
            CloseToFolderInputForm();
            CloseFromFolderInputForm();
            CloseBackupTimingInputForm();
            CloseTopForm();
            CloseConnectionSettingsForm();
            CloseWidgetForm();
            m_bOpeningForm = false;

            switch (nFormType)
            {
            case (int)EFormType.LOGIN:
                OpenLoginForm();
                break;
            case (int)EFormType.TO_FOLDER_INPUT:
                OpenToFolderInputForm();
                break;
            case (int)EFormType.TOP:
                OpenTopForm();
                break;
            case (int)EFormType.CONNECT_SETTINGS:
                OpenConnectionSettingsForm();
                break;
            case (int)EFormType.WIDGET:
                OpenWidgetForm();
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// ログイン画面を開く処理
        /// </summary>
        public void OpenLoginForm()
        {
            if (null == VELRINIXGlobal.LoginForm)
            {
                VELRINIXGlobal.LoginForm = new VELRINIXLoginForm();
                VELRINIXGlobal.LoginForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(LoginForm_FormClosed);
                VELRINIXGlobal.LoginForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.LoginForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.LoginForm.ActivateSelf();
            }
        }

        /// <summary>
        /// アップロード設定画面を開く
        /// </summary>
        public void OpenToFolderInputForm()
        {
            if (null == VELRINIXGlobal.ToFolderInputForm)
            {
                VELRINIXGlobal.ToFolderInputForm = new VELRINIXToFolderInputForm();
                VELRINIXGlobal.ToFolderInputForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(ToFolderInputForm_FormClosed);
                VELRINIXGlobal.ToFolderInputForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.ToFolderInputForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.ToFolderInputForm.ActivateSelf();
            }
        }

        /// <summary>
        /// バックアップフォルダ設定画面を開く
        /// </summary>
        public void OpenFromFolderInputForm()
        {
            if (null == VELRINIXGlobal.FromFolderInputForm)
            {
                VELRINIXGlobal.FromFolderInputForm = new VELRINIXFromFolderInputForm();
                VELRINIXGlobal.FromFolderInputForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FromFolderInputForm_FormClosed);
                VELRINIXGlobal.FromFolderInputForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.FromFolderInputForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.FromFolderInputForm.ActivateSelf();
            }
        }

        /// <summary>
        /// バックアップタイミング設定画面を開く
        /// </summary>
        public void OpenBackupTimingInputForm()
        {
            if (null == VELRINIXGlobal.BackupTimingInputForm)
            {
                VELRINIXGlobal.BackupTimingInputForm = new VELRINIXBackupTimingInputForm();
                VELRINIXGlobal.BackupTimingInputForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(BackupTimingInputForm_FormClosed);
                VELRINIXGlobal.BackupTimingInputForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.BackupTimingInputForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.BackupTimingInputForm.ActivateSelf();
            }
        }

        /// <summary>
        /// AzukeruShare画面を開く処理
        /// </summary>
        public void OpenTopForm()
        {
            if (null == VELRINIXGlobal.TopForm)
            {
                VELRINIXGlobal.TopForm = new VELRINIXTopForm();
                VELRINIXGlobal.TopForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(TopForm_FormClosed);
                VELRINIXGlobal.TopForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.TopForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.TopForm.ActivateSelf();
            }
        }

        /// <summary>
        /// 接続環境設定画面を開く
        /// </summary>
        public void OpenConnectionSettingsForm()
        {
            if (null == VELRINIXGlobal.ConnectionSettingsForm)
            {
                VELRINIXGlobal.ConnectionSettingsForm = new VELRINIXConnectionSettingsForm();
                VELRINIXGlobal.ConnectionSettingsForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(ConnectionSettingsForm_FormClosed);
                VELRINIXGlobal.ConnectionSettingsForm.Location2 = VELRINIXGlobal.Location;
                VELRINIXGlobal.ConnectionSettingsForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.ConnectionSettingsForm.ActivateSelf();
            }
        }

        /// <summary>
        /// Widget画面を開く
        /// </summary>
        public void OpenWidgetForm()
        {
            if (null == VELRINIXGlobal.WidgetForm)
            {
                VELRINIXGlobal.WidgetForm = new VELRINIXWidgetForm();
                VELRINIXGlobal.WidgetForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(WidgetForm_FormClosed);
                VELRINIXGlobal.WidgetForm.Location2 = VELRINIXGlobal.WidgetLocation;
                VELRINIXGlobal.WidgetForm.NotifyIcon = ntiTaskTray;
                VELRINIXGlobal.WidgetForm.ShowSelf();
            }
            else
            {
                VELRINIXGlobal.WidgetForm.ActivateSelf();
            }
        }

        /// <summary>
        /// お知らせ画面を開く
        /// </summary>
        public void OpenNoticeForm(int nDisplayNoticeIndex)
        {
            CloseNoticeForm();

            VELRINIXGlobal.NoticeForm = new VELRINIXNoticeForm();
            VELRINIXGlobal.NoticeForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(NoticeForm_FormClosed);
            VELRINIXGlobal.NoticeForm.NoticeData = VELRINIXGlobal.NoticeList.NoticeDataList[nDisplayNoticeIndex];
            VELRINIXGlobal.NoticeForm.ShowSelf();
        }

        /// <summary>
        /// ログイン画面を閉じる
        /// </summary>
        public void CloseLoginForm()
        {
            if (VELRINIXGlobal.LoginForm != null)
            {
                VELRINIXGlobal.LoginForm.CloseSelf();
                if (VELRINIXGlobal.LoginForm != null)
                {
                    VELRINIXGlobal.LoginForm.Dispose();
                    VELRINIXGlobal.LoginForm = null;
                }
            }
        }

        /// <summary>
        /// アップロード設定画面を閉じる
        /// </summary>
        public void CloseToFolderInputForm()
        {
            if (VELRINIXGlobal.ToFolderInputForm != null)
            {
                VELRINIXGlobal.ToFolderInputForm.CloseSelf();
                if (VELRINIXGlobal.ToFolderInputForm != null)
                {
                    VELRINIXGlobal.ToFolderInputForm.Dispose();
                    VELRINIXGlobal.ToFolderInputForm = null;
                }
            }
        }

        /// <summary>
        /// トップ画面を閉じる
        /// </summary>
        public void CloseTopForm()
        {
            if (VELRINIXGlobal.TopForm != null)
            {
                VELRINIXGlobal.TopForm.CloseSelf();
                if (VELRINIXGlobal.TopForm != null)
                {
                    VELRINIXGlobal.TopForm.Dispose();
                    VELRINIXGlobal.TopForm = null;
                }
            }
        }

        /// <summary>
        /// 接続環境設定画面を閉じる
        /// </summary>
        public void CloseConnectionSettingsForm()
        {
            if (VELRINIXGlobal.ConnectionSettingsForm != null)
            {
                VELRINIXGlobal.ConnectionSettingsForm.CloseSelf();
                if (VELRINIXGlobal.ConnectionSettingsForm != null)
                {
                    VELRINIXGlobal.ConnectionSettingsForm.Dispose();
                    VELRINIXGlobal.ConnectionSettingsForm = null;
                }
            }
        }

        /// <summary>
        /// Widget画面を閉じる
        /// </summary>
        public void CloseWidgetForm()
        {
            if (VELRINIXGlobal.WidgetForm != null)
            {
                VELRINIXGlobal.WidgetForm.CloseSelf();
                if (VELRINIXGlobal.WidgetForm != null)
                {
                    VELRINIXGlobal.WidgetForm.Dispose();
                    VELRINIXGlobal.WidgetForm = null;
                }
            }
        }

        /// <summary>
        /// お知らせ画面を閉じる
        /// </summary>
        public void CloseNoticeForm()
        {
            if (VELRINIXGlobal.NoticeForm != null)
            {
                VELRINIXGlobal.DisplayNoticeIndex = -1;
                VELRINIXGlobal.NoticeForm.CloseSelf();
                if (VELRINIXGlobal.NoticeForm != null)
                {
                    VELRINIXGlobal.NoticeForm.Dispose();
                    VELRINIXGlobal.NoticeForm = null;
                }
            }
        }

        /// <summary>
        /// アプリケーションを終了する処理
        /// </summary>
        public void ExitApplication()
        {
            if (tmrNotice != null && tmrNotice.Enabled)
            {
                tmrNotice.Enabled = false;
            }

            if (tmrBackup != null && tmrBackup.Enabled)
            {
                tmrBackup.Enabled = false;
            }

            if (bwNotice != null && bwNotice.IsBusy)
            {
                bwNotice.CancelAsync();
            }

            ntiTaskTray.Visible = false;
            System.Windows.Forms.Application.ExitThread();
        }

        /// <summary>
        /// バックグラウンドタスクを停止する
        /// </summary>
        public void StopBackgroundTask()
        {
            VELRINIXGlobal.ExitDoing = true;

            if (VELRINIXGlobal.AppContext.BackupTimer != null && VELRINIXGlobal.AppContext.BackupTimer.Enabled)
            {
                VELRINIXGlobal.AppContext.BackupTimer.Enabled = false;
            }

            if (VELRINIXGlobal.BackupManagement != null)
            {
                VELRINIXGlobal.BackupManagement.CancelBackupAll();
            }
            if (VELRINIXGlobal.RestoreManagement != null)
            {
                VELRINIXGlobal.RestoreManagement.CancelRestoreAll();
            }

            if (VELRINIXGlobal.BackupManagement != null)
            {
                int EventoLockCount = 0;
                // ロック中の場合、ロックが外れるまでまつ
                while (VELRINIXGlobal.BackupManagement.CheckBackupExec())
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();

                    EventoLockCount += 1;
                    if (EventoLockCount >= 100) break;
                }
            }

            if (VELRINIXGlobal.RestoreManagement != null)
            {
                int EventoLockCount = 0;
                // ロック中の場合、ロックが外れるまでまつ
                while (VELRINIXGlobal.RestoreManagement.CheckRestoreExec())
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();

                    EventoLockCount += 1;
                    if (EventoLockCount >= 100) break;
                }
            }
        }

        /// <summary>
        /// ログイン状態のチェック
        /// </summary>
        public bool CheckLogin()
        {
            bool bLogined = false;

            if (null == VELRINIXGlobal.LoginData)
            {
                bLogined = false;
            }
            else if (string.IsNullOrEmpty(VELRINIXGlobal.LoginData.SessionId))
            {
                bLogined = false;
            }
            else
            {
                int apiResult = Api.CheckLogin(VELRINIXGlobal.ConnectSettings, VELRINIXGlobal.ClientData, VELRINIXGlobal.LoginData.SessionId, ref bLogined);
                Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::CheckLogin", 1550, string.Format("CheckLogin() return {0}, logined {1}", apiResult, bLogined));
                if (0 != apiResult)
                {
                    bLogined = false;
                }
            }

            return bLogined;
        }

        /// <summary>
        /// 設定初期化完了状態のチェック
        /// </summary>
        public bool CheckInitializeCompleted()
        {
            if (null != VELRINIXGlobal.BackupSettings)
            {
                if (VELRINIXGlobal.BackupSettings.CheckInitializeCompleted())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Widget表示のチェック
        /// </summary>
        public bool CheckDispWidget()
        {
            if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.Visible)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Widget表示切り替え
        /// </summary>
        public void ToggleDispWidget(bool bWidgetVisible)
        {
            VELRINIXGlobal.WidgetSettings.WidgetVisible = bWidgetVisible;

            var result = Bratadex.Velrinix.Utils.Dat.SaveWidgetSettings(
                Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                VELRINIXGlobal.LoginData.AccountId,
                VELRINIXGlobal.WidgetSettings);

            if (0 != result)
            {
                VELRINIXCommon.DisplayError(result);
            }
        }

        /// <summary>
        /// お知らせ非同期取得処理
        /// </summary>
        public void AsyncLoadNotice()
        {
            if (SessionKeeper.HasSessionId())
            {
                var error = SessionKeeper.Recover();
                if (0 != error)
                {
                    if ((int)EResult.NotLogin == error)
                    {
                        SessionKeeper.InitializeUserState();
                    }
                    else
                    {
                        VELRINIXCommon.DisplayError(error);
                    }
                    return;
                }
            }
            if (SessionKeeper.HasSessionId() && false == bwNotice.IsBusy)
            {
                bwNotice.RunWorkerAsync();
            }
        }

        /// <summary>
        /// お知らせ画面検索
        /// </summary>
        public void SearchDispNoticeForm()
        {
            if (0 <= VELRINIXGlobal.DisplayNoticeIndex)
            {
                bool bCheckRead = false;
                if (VELRINIXGlobal.DisplayNoticeIndex < VELRINIXGlobal.NoticeList.NoticeDataList.Count)
                {
                    do
                    {
                        Bratadex.Velrinix.Data.NoticeData notice = VELRINIXGlobal.NoticeList.NoticeDataList[VELRINIXGlobal.DisplayNoticeIndex];
                        if ('1' == notice.NoticeType && 0 >= notice.Threshold && false == VELRINIXGlobal.NoticeSettings.NoticeEnable)
                        {
                            ++VELRINIXGlobal.DisplayNoticeIndex;
                            continue;
                        }

                        bCheckRead = VELRINIXGlobal.NoticeList.CheckRead(notice.NoticeId);
                        if (false == bCheckRead)
                        {
                            break;
                        }

                        ++VELRINIXGlobal.DisplayNoticeIndex;
                    }
                    while (VELRINIXGlobal.DisplayNoticeIndex < VELRINIXGlobal.NoticeList.NoticeDataList.Count);

                    if (VELRINIXGlobal.NoticeList.NoticeDataList.Count <= VELRINIXGlobal.DisplayNoticeIndex)
                    {
                        VELRINIXGlobal.DisplayNoticeIndex = -1;
                    }
                }

                if (0 <= VELRINIXGlobal.DisplayNoticeIndex && VELRINIXGlobal.DisplayNoticeIndex < VELRINIXGlobal.NoticeList.NoticeDataList.Count
                    && null != VELRINIXGlobal.NoticeList.NoticeDataList[VELRINIXGlobal.DisplayNoticeIndex])
                {
                    OpenNoticeForm(VELRINIXGlobal.DisplayNoticeIndex);
                }
            }
        }

        /// <summary>
        /// バックアップフォルダ設定リストデータ検索
        /// </summary>
        public void SearchBackupFolderData()
        {
            if (false == tmrBackup.Enabled)
            {
                VELRINIXGlobal.ExecBackupFolderIndex = -1;
            }

            if (0 > VELRINIXGlobal.ExecBackupFolderIndex)
            {
                return;
            }

            string clientAutobackupId = null;
            string startAt = null;
            int error = 0;
            bool bExecuting = false;

            clientAutobackupId = string.Empty;
            bExecuting = false; 

            if (VELRINIXGlobal.ExecBackupFolderIndex < VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count)
            {
                startAt = string.Empty;
                Bratadex.Velrinix.Utils.Common.GetNowDate(ref startAt);

                Bratadex.TeltaNix.BackupFolderData folderData = VELRINIXGlobal.BackupSettings.BackupFolderDataList[VELRINIXGlobal.ExecBackupFolderIndex];
                if (false == string.IsNullOrEmpty(folderData.ClientAutobackupId))
                {
                    bExecuting = '0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(folderData.ClientAutobackupId);
                }

                if (false == folderData.MakeClientAutobackupId(ref clientAutobackupId))
                {
                    error = (int)EResult.GeneralInternalError;
                    VELRINIXCommon.DisplayError(error);
                    return;
                }

                if (false == bExecuting)
                {
                    folderData.ClientAutobackupId = clientAutobackupId;

                    error = Bratadex.Velrinix.Utils.Dat.SaveBackupSettings(
                        Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                        VELRINIXGlobal.LoginData.AccountId,
                        VELRINIXGlobal.BackupSettings);

                    if (0 != error)
                    {
                        VELRINIXCommon.DisplayError(error);
                        return;
                    }
                }

                Bratadex.TeltaNix.HistoryData historyData = Bratadex.TeltaNix.HistoryData.Create();
                if (null == historyData)
                {
                    error = (int)EResult.GeneralResourceError;
                    Bratadex.Utils.BaseLog.WriteErrorLog(
                        "VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::SearchBackupFolderData",
                        1739, Bratadex.Utils.BaseError.GetErrorMessage((int)EResult.GeneralResourceError));
                    VELRINIXCommon.DisplayError(error);
                    return;
                }

                historyData.StartAt = startAt;
                historyData.FromFolder = folderData.FolderPath;
                historyData.FromFileId = folderData.AddDate;
                historyData.FromFolderFlag = '\u0001';
                historyData.ToFileId = VELRINIXGlobal.BackupSettings.ToFolderId;
                historyData.FileCount = 0;
                historyData.FileSize = 0;

                if (bExecuting)
                {
                    historyData.Status = '3';
                }
                else
                {
                    historyData.Status = '0';
                }

                historyData.ExecMode = '1';
                historyData.ClientAutobackupId = clientAutobackupId;

                VELRINIXGlobal.BackupHistoryList.HistoryDataList.Insert(0, historyData);

                error = Bratadex.Velrinix.Utils.Dat.SaveBackupHistoryList(
                    Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                    VELRINIXGlobal.LoginData.AccountId,
                    VELRINIXGlobal.BackupHistoryList);

                if (0 != error)
                {
                    VELRINIXCommon.DisplayError(error);
                    return;
                }

                if (bExecuting)
                {
                    raise_BackupCompleted(this, new VELRINIXBackupState2Form.BackupCompleteEventArgs());
                }
                else
                {
                    var historyNewData = VELRINIXGlobal.BackupHistoryList.HistoryDataList[0];
                    VELRINIXGlobal.BackupManagement.ExecBackup(ref historyNewData, '1', VELRINIXApp_BackupCompleted);
                }
            }
            else
            {
                VELRINIXGlobal.ExecBackupFolderIndex = -1;

                error = Bratadex.Velrinix.Utils.Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);
                if (0 != error)
                {
                    VELRINIXCommon.DisplayError(error);
                }
            }
        }

        /// <summary>
        /// ログイン後の画面遷移をおこなう処理
        /// </summary>
        public int AfterLogin()
        {
            bool bDispWidget = true;
            int nInitialFormType = 0;

            if (0 != (int)VELRINIXGlobal.Dat.MigrationFailed
                && Bratadex.TeltaNix.Enum.DatFiles.NoMoveToOldSettingsForm != VELRINIXGlobal.Dat.MigrationFailed)
            {
                var failedFileName = Bratadex.Velrinix.Utils.Dat.GetDatFileName(VELRINIXGlobal.Dat.MigrationFailed, 3);
                var message = Bratadex.Utils.BaseError.GetErrorMessage(
                    (int)EResult.MigratingDataFromDat) + string.Format("\r\n\r\n{0}", failedFileName);
                VELRINIXCommon.DisplayWarning(message);
                if (VELRINIXGlobal.Dat.MigrationFailed.HasFlag(Bratadex.TeltaNix.Enum.DatFiles.BackupSettings))
                {
                    nInitialFormType = (int)EFormType.TO_FOLDER_INPUT;
                }
            }
            VELRINIXGlobal.Dat.Clear();

            bool doAdjustMessage = false;

            if (false == CheckInitializeCompleted())
            {
                OpenForm((int)EFormType.TO_FOLDER_INPUT);
            }
            else if (0 != nInitialFormType)
            {
                OpenForm(nInitialFormType);
            }
            else
            {
                var error = AdjustAutobackupHistory(ref doAdjustMessage);
                if (0 != error)
                {
                    return error;
                }

                if (doAdjustMessage)
                {
                    var message = Bratadex.Utils.BaseError.GetErrorMessage((int)EResult.AutoBackupAdjusted);
                    Bratadex.Utils.BaseLog.WriteErrorLog(
                        "VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::AfterLogin", 1836, message);
                    VELRINIXCommon.DisplayError((int)EResult.AutoBackupAdjusted);
                }

                if (null != VELRINIXGlobal.WidgetSettings
                    && bDispWidget == VELRINIXGlobal.WidgetSettings.WidgetVisible)
                {
                    OpenForm((int)EFormType.WIDGET);
                }
            }

            AsyncLoadNotice();
            tmrNotice.Interval = 60 * 60 * 1000;
            tmrNotice.Enabled = true;

            tmrBackup.Interval = 60 * 1000;
            tmrBackup.Enabled = true;

            return 0;
        }

        /// <summary>
        /// ログアウト後の状態にもどす処理
        /// </summary>
        public void AfterLogout()
        {
            CloseNoticeForm();

            if (tmrNotice != null && tmrNotice.Enabled)
            {
                tmrNotice.Enabled = false;
            }

            if (tmrBackup != null && tmrBackup.Enabled)
            {
                tmrBackup.Enabled = false;
            }

            if (bwNotice != null && bwNotice.IsBusy)
            {
                bwNotice.CancelAsync();
            }

            if (null != VELRINIXGlobal.LoginSettings)
            {
                VELRINIXGlobal.LoginSettings.UserName = string.Empty;
                VELRINIXGlobal.LoginSettings.Password = string.Empty;
                Bratadex.Velrinix.Utils.Dat.SaveLoginSettings(
                    Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                    VELRINIXGlobal.LoginSettings);
            }

            if (VELRINIXGlobal.BackupManagement != null)
            {
                VELRINIXGlobal.BackupManagement.Dispose();
                VELRINIXGlobal.BackupManagement = null;
            }
            if (VELRINIXGlobal.RestoreManagement != null)
            {
                VELRINIXGlobal.RestoreManagement.Dispose();
                VELRINIXGlobal.RestoreManagement = null;
            }

            ChangeIconNormal();
        }

        /// <summary>
        /// 自動バックアップ履歴調整
        /// </summary>
        public int AdjustAutobackupHistory(ref bool bDispMessage)
        {
            Bratadex.TeltaNix.AutobackupNextSchedule nextBackupSchedule = null;
            Bratadex.TeltaNix.HistoryData historyData = null;
            string clientAutobackupId = null;
            var nowTime = System.DateTime.Now;
            int error;

            bDispMessage = false;

            // 履歴表のステタスを自動調整
            for (var i = 0; i < VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count; ++i)
            {
                var data = VELRINIXGlobal.BackupHistoryList.HistoryDataList[i];
                if ('0' != data.Status)
                {
                    continue;
                }
                if ('0' != VELRINIXGlobal.BackupManagement.CheckExecBackup(data.ClientAutobackupId))
                {
                    continue;
                }
                if ('1' == data.Status)
                {
                    data.Status = '1';
                }
                else
                {
                    data.Status = '2';
                    data.ErrorStatus = '9';
                }
                bDispMessage = true;
            }

            // 履歴表を調整
            nextBackupSchedule = Bratadex.TeltaNix.AutobackupNextSchedule.Create(VELRINIXGlobal.LoginData.AccountId, null);
            if (null == nextBackupSchedule)
            {
                error = (int)EResult.GeneralResourceError;
                Bratadex.Utils.BaseLog.WriteErrorLog(
                    "VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::AdjustAutobackupHistory",
                    1939, Bratadex.Utils.BaseError.GetErrorMessage(
                        (int)EResult.GeneralResourceError));
                return error;
            }

            error = Bratadex.Velrinix.Utils.Dat.LoadAutobackupNextSchedule(
                Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                VELRINIXGlobal.LoginData.AccountId,
                nextBackupSchedule);
            if (0 != error)
            {
                nextBackupSchedule.Dispose();
                return error;
            }

            if (nowTime >= (System.DateTime)nextBackupSchedule.GetScheduleTime() && nextBackupSchedule.AutoBackupFlag)
            {
                System.DateTime backupTime = default(System.DateTime);
                if (false == VELRINIXGlobal.BackupSettings.PrevTiming(nowTime, ref backupTime))
                {
                    nextBackupSchedule.Dispose();
                    return (int)EResult.Invalid;
                }

                for (var i = 0; i < nextBackupSchedule.BackupFolderDataList.Count; ++i)
                {
                    var execFlag = false;
                    for (var j = 0; j < VELRINIXGlobal.BackupHistoryList.HistoryDataList.Count; ++j)
                    {
                        var data = VELRINIXGlobal.BackupHistoryList.HistoryDataList[j];

                        System.ValueType historyExecTime = Bratadex.Api.Time.GetDateTime(data.StartAt);
                        if (null == historyExecTime)
                        {
                            continue;
                        }
                        if (backupTime > (System.DateTime)historyExecTime)
                        {
                            continue;
                        }
                        if ('1' != data.ExecMode)
                        {
                            continue;
                        }
                        if (nextBackupSchedule.BackupFolderDataList[i].FolderPath
                            != data.FromFolder)
                        {
                            continue;
                        }
                        execFlag = true;
                        break;
                    }
                    if (execFlag)
                    {
                        continue;
                    }

                    clientAutobackupId = string.Empty;
                    if (false == nextBackupSchedule.BackupFolderDataList[i]
                        .MakeClientAutobackupId(ref clientAutobackupId))
                    {
                        nextBackupSchedule.Dispose();
                        return (int)EResult.GeneralInternalError;
                    }

                    historyData = Bratadex.TeltaNix.HistoryData.Create();
                    if (null == historyData)
                    {
                        error = (int)EResult.GeneralResourceError;
                        Bratadex.Utils.BaseLog.WriteErrorLog(
                            "VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::AdjustAutobackupHistory",
                            1989, Bratadex.Utils.BaseError.GetErrorMessage(
                                (int)EResult.GeneralResourceError));
                        nextBackupSchedule.Dispose();
                        return error;
                    }
                    historyData.StartAt = backupTime.ToString("yyyyMMddHHmmss");
                    historyData.FromFolder = nextBackupSchedule.BackupFolderDataList[i].FolderPath;
                    historyData.FromFileId = null;
                    historyData.FromFolderFlag = '\u0001';
                    historyData.FileCount = 0;
                    historyData.FileSize = 0;
                    historyData.Status = '3';
                    historyData.ExecMode = '1';
                    historyData.ClientAutobackupId = clientAutobackupId;

                    VELRINIXGlobal.BackupHistoryList.HistoryDataList.Insert(0, historyData);
                    bDispMessage = true;
                }
            }
            nextBackupSchedule.Dispose();
            nextBackupSchedule = null;

            if (bDispMessage)
            {
                error = Bratadex.Velrinix.Utils.Dat.SaveBackupHistoryList(
                    Bratadex.TeltaNix.Enum.DatEncoding.UTF8,
                    VELRINIXGlobal.LoginData.AccountId,
                    VELRINIXGlobal.BackupHistoryList);
                if (0 != error)
                {
                    return error;
                }
            }

            error = Bratadex.Velrinix.Utils.Dat.MakeAutobackupNextSchedule(VELRINIXGlobal.BackupSettings);
            return error;
        }

        /// <summary>
        /// 通常アイコン変更処理
        /// </summary>
        public void ChangeIconNormal()
        {
            ntiTaskTray.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("app.ico"));
        }

        /// <summary>
        /// アップ中アイコン変更処理
        /// </summary>
        public void ChangeIconUpload()
        {
            ntiTaskTray.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("upload.ico"));
        }

        /// <summary>
        /// バックアップ完了時のイベント
        /// </summary>
        public event System.EventHandler<VELRINIXBackupState2Form.BackupCompleteEventArgs> BackupCompleted;
        /// <summary>
        /// バックアップ完了通知
        /// </summary>
        protected void raise_BackupCompleted(object sender, VELRINIXBackupState2Form.BackupCompleteEventArgs e)
        {
            var local = BackupCompleted;
            if (null != local)
            {
                local(sender, e);
            }
        }

        /// <summary>
        /// バックアップ完了
        /// <param name="sender">イベント駆動オブジェクト</param>
        /// <param name="e">イベント受け取りデータ</param>
        /// </summary>
        private void VELRINIXApp_BackupCompleted(object sender, VELRINIXBackupState2Form.BackupCompleteEventArgs e)
        {
            if (e.IsWillForceExitBackup)
            {
                VELRINIXGlobal.ExecBackupFolderIndex = VELRINIXGlobal.BackupSettings.BackupFolderDataList.Count;
            }
            VELRINIXGlobal.ExecBackupFolderIndex += 1;

            SearchBackupFolderData();
        }

        /// <summary>
        /// タスクトレイメニュー認知時のイベント
        /// <param name="sender">イベント駆動オブジェクト</param>
        /// <param name="e">イベント受け取りデータ</param>
        /// </summary>
        private void cmsTaskTrayMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (CheckDispWidget())
            {
                (cmsTaskTrayMenu.Items[4] as System.Windows.Forms.ToolStripMenuItem).Text = "簡単アップローダーを隠す";
            }
            else
            {
                (cmsTaskTrayMenu.Items[4] as System.Windows.Forms.ToolStripMenuItem).Text = "簡単アップローダーを表示する";
            }
        }

        /// <summary>
        /// タスクトレイダブルクリック時のイベント
        /// <param name="sender">イベント駆動オブジェクト</param>
        /// <param name="e">イベント受け取りデータ</param>
        /// </summary>
        private void ntiTaskTray_mouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (SessionKeeper.HasSessionId())
            {
                var error = SessionKeeper.Recover();
                if (0 != error)
                {
                    if ((int)EResult.NotLogin == error)
                    {
                        SessionKeeper.InitializeUserState();
                    }
                    else
                    {
                        VELRINIXCommon.DisplayError(error);
                    }
                    return;
                }
            }
            if (false == SessionKeeper.HasSessionId())
            {
                OpenForm((int)EFormType.LOGIN);
            }
            else if (false == CheckInitializeCompleted())
            {
                OpenForm((int)EFormType.TO_FOLDER_INPUT);
            }
            else
            {
                OpenForm((int)EFormType.TOP);
            }
        }

        /// <summary>
        /// 設定ボタンクリック時のイベント
        /// </summary>
        private void tsmSettings_Click(object sender, System.EventArgs e)
        {
            if (SessionKeeper.HasSessionId())
            {
                var error = SessionKeeper.Recover();
                if (0 != error)
                {
                    if ((int)EResult.NotLogin == error)
                    {
                        SessionKeeper.InitializeUserState();
                    }
                    else
                    {
                        VELRINIXCommon.DisplayError(error);
                    }
                    return;
                }
            }
            if (false == SessionKeeper.HasSessionId())
            {
                OpenForm((int)EFormType.LOGIN);
            }
            else if (false == CheckInitializeCompleted())
            {
                OpenForm((int)EFormType.TO_FOLDER_INPUT);
            }
            else
            {
                if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.IsUploading())
                {
                    bool bCancelConf = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");
                    if (false == bCancelConf)
                    {
                        return;
                    }

                    VELRINIXGlobal.WidgetForm.CancelUploading();
                    do
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    while (VELRINIXGlobal.WidgetForm != null
                        && VELRINIXGlobal.WidgetForm.IsUploading());
                }

                OpenForm((int)EFormType.TOP);
            }
        }

        /// <summary>
        /// 接続設定ボタンクリック時のイベント
        /// </summary>
        private void tsmConnectSettings_Click(object sender, System.EventArgs e)
        {
            if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.IsUploading())
            {
                bool bCancelConf = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");
                if (false == bCancelConf)
                {
                    return;
                }

                VELRINIXGlobal.WidgetForm.CancelUploading();
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                while (VELRINIXGlobal.WidgetForm != null
                    && VELRINIXGlobal.WidgetForm.IsUploading());
            }

            OpenForm((int)EFormType.CONNECT_SETTINGS);
        }

        /// <summary>
        /// Webページリンクボタンクリック時のイベント
        /// </summary>
        private void tsmWeb_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://portal.example/login/download/");
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // ブラウザを起動できない環境（記録のみ。未処理のままだとアプリが終了する）
                Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::tsmWeb_Click", 1404, ex.Message);
            }
        }

        /// <summary>
        /// バージョン情報ボタンクリック時のイベント
        /// </summary>
        private void tsmVersion_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Widget表示ボタンクリック時のイベント
        /// </summary>
        private void tsmWidget_Click(object sender, System.EventArgs e)
        {
            if (SessionKeeper.HasSessionId())
            {
                var error = SessionKeeper.Recover();
                if (0 != error)
                {
                    if ((int)EResult.NotLogin == error)
                    {
                        SessionKeeper.InitializeUserState();
                    }
                    else
                    {
                        VELRINIXCommon.DisplayError(error);
                    }
                    return;
                }
            }
            if (false == SessionKeeper.HasSessionId())
            {
                OpenForm((int)EFormType.LOGIN);
                return;
            }
            if (false == CheckInitializeCompleted())
            {
                OpenForm((int)EFormType.TO_FOLDER_INPUT);
                return;
            }

            if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.IsUploading())
            {
                bool bCancelConf = VELRINIXCommon.DisplayConfirm("バックアップを終了しますか？");
                if (false == bCancelConf)
                {
                    return;
                }

                VELRINIXGlobal.WidgetForm.CancelUploading();
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                while (VELRINIXGlobal.WidgetForm != null
                    && VELRINIXGlobal.WidgetForm.IsUploading());
            }

            if (CheckDispWidget())
            {
                ToggleDispWidget(false);
                CloseWidgetForm();
            }
            else
            {
                ToggleDispWidget(true);
                OpenForm((int)EFormType.WIDGET);
            }
        }

        /// <summary>
        /// 終了ボタンクリック時のイベント
        /// </summary>
        private void tsmExit_Click(object sender, System.EventArgs e)
        {
            int errorCode = 0;

            if (null != VELRINIXGlobal.BackupManagement && VELRINIXGlobal.BackupManagement.CheckBackupExec())
            {
                errorCode = (int)EResult.AlertOnBackup;
            }
            else if (null != VELRINIXGlobal.RestoreManagement && VELRINIXGlobal.RestoreManagement.CheckRestoreExec())
            {
                errorCode = (int)EResult.AlertOnRestore;
            }
            else if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.IsUploading())
            {
                errorCode = (int)EResult.AlertOnUpload;
            }

            if (0 != errorCode)
            {
                if (false == VELRINIXCommon.DisplayWarningConfirm(Bratadex.Utils.BaseError.GetErrorMessage(errorCode)
                                            , System.Windows.Forms.MessageBoxDefaultButton.Button2))
                {
                    return;
                }
            }

            if (null != VELRINIXGlobal.WidgetForm && VELRINIXGlobal.WidgetForm.IsUploading())
            {
                VELRINIXGlobal.WidgetForm.CancelUploading();
                do
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                while (VELRINIXGlobal.WidgetForm != null
                    && VELRINIXGlobal.WidgetForm.IsUploading());
            }

            VELRINIXGlobal.AppContext.StopBackgroundTask();
            ExitApplication();
        }

        /// <summary>
        /// お知らせ非同期処理時の初期処理
        /// </summary>
        private void bwNotice_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var worker = sender as System.ComponentModel.BackgroundWorker;

            if (0 <= VELRINIXGlobal.DisplayNoticeIndex)
            {
                e.Cancel = true;
                return;
            }

            if (worker.CancellationPending || VELRINIXGlobal.ExitDoing)
            {
                e.Cancel = true;
                return;
            }

            int error = SessionKeeper.Recover();
            if (0 == error)
            {
                VELRINIXGlobal.NoticeList.NoticeDataList.Clear();

                string sessionId = string.Empty;
                if (null != VELRINIXGlobal.LoginData)
                {
                    sessionId = VELRINIXGlobal.LoginData.SessionId;
                }

                error = Api.GetNoticeList(
                    VELRINIXGlobal.ConnectSettings
                    , VELRINIXGlobal.ClientData
                    , sessionId
                    , true
                    , VELRINIXGlobal.NoticeList);
            }

            if (0 != error)
            {
                throw new System.Exception(System.Convert.ToString(error));
            }

            VELRINIXGlobal.DisplayNoticeIndex = 0;
        }

        /// <summary>
        /// お知らせ非同期処理終了時の処理
        /// </summary>
        private void bwNotice_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            int error = 0;

            if (null != e.Error)
            {
                string message = e.Error.Message;
                if (!int.TryParse(message, out error))
                {
                    Bratadex.Utils.BaseLog.WriteErrorLog("VELRINIXApp.cpp", "VELRINIX::VELRINIXApp::bwNotice_RunWorkerCompleted", 522, message);
                    error = (int)EResult.Invalid;
                }
                else if ((int)EResult.NotLogin == error)
                {
                    SessionKeeper.InitializeUserState();
                    return;
                }

                VELRINIXCommon.DisplayError(error);
            }
            else if (e.Cancelled == false)
            {
                if (false == SessionKeeper.Initialized)
                {
                    if (VELRINIXGlobal.NoticeList.NoticeDataList.Count > 0)
                    {
                        SearchDispNoticeForm();
                    }
                    else
                    {
                        VELRINIXGlobal.DisplayNoticeIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// バックアップタイマ時のイベント
        /// </summary>
        private void tmrBackup_Tick(object sender, System.EventArgs e)
        {
            bool b = true;
            var nowTime = System.DateTime.Now;

            if (0 > VELRINIXGlobal.ExecBackupFolderIndex
                && b == VELRINIXGlobal.BackupSettings.AutoBackupFlag
                && VELRINIXGlobal.BackupSettings.EnableDate(nowTime)
                && nowTime.Hour == VELRINIXGlobal.BackupSettings.BackupTimingHour
                && nowTime.Minute == VELRINIXGlobal.BackupSettings.BackupTimingMin)
            {
                VELRINIXGlobal.ExecBackupFolderIndex = 0;
                SearchBackupFolderData();
            }
        }

        /// <summary>
        /// お知らせタイマ時のイベント
        /// </summary>
        private void tmrNotice_Tick(object sender, System.EventArgs e)
        {
            AsyncLoadNotice();
        }

        /// <summary>
        /// お知らせ画面が閉じられた時のイベント
        /// <param name="sender">イベント駆動オブジェクト</param>
        /// <param name="e">イベント受け取りデータ</param>
        /// </summary>
        private void NoticeForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (VELRINIXGlobal.NoticeForm != null)
            {
                VELRINIXGlobal.NoticeForm.Dispose();
                VELRINIXGlobal.NoticeForm = null;
            }

            Bratadex.Velrinix.Data.NoticeData noticeData = (0 <= VELRINIXGlobal.DisplayNoticeIndex && VELRINIXGlobal.DisplayNoticeIndex < VELRINIXGlobal.NoticeList.NoticeDataList.Count)
                ? VELRINIXGlobal.NoticeList.NoticeDataList[VELRINIXGlobal.DisplayNoticeIndex] : null;
            if (null != noticeData)
            {
                if (noticeData.NoticeRead && false == string.IsNullOrEmpty(noticeData.NoticeId))
                {
                    int error = VELRINIXGlobal.ReadNotice(noticeData.NoticeId);
                    if (0 != error)
                    {
                        VELRINIXCommon.DisplayError(error);
                        return;
                    }
                }
                ++VELRINIXGlobal.DisplayNoticeIndex;
                if (VELRINIXGlobal.NoticeList.NoticeDataList.Count > VELRINIXGlobal.DisplayNoticeIndex)
                {
                    SearchDispNoticeForm();
                }
                else
                {
                    VELRINIXGlobal.DisplayNoticeIndex = -1;
                }
            }
            else
            {
                VELRINIXGlobal.DisplayNoticeIndex = -1;
            }
        }

        /// <summary>
        /// バックアップタイマの取得
        /// </summary>
        public System.Windows.Forms.Timer BackupTimer
        {
            get
            {
                return tmrBackup;
            }
        }

        /// <summary>
        /// お知らせタイマの取得
        /// </summary>
        public System.Windows.Forms.Timer NoticeTimer
        {
            get
            {
                return tmrNotice;
            }
        }
        /// <summary>
        /// お知らせ非同期処理コンポーネントの取得
        /// </summary>
        public System.ComponentModel.BackgroundWorker NoticeWorker
        {
            get
            {
                return bwNotice;
            }
        }
        /// <summary>
        /// タスクトレイアイコンの取得
        /// </summary>
        public System.Windows.Forms.NotifyIcon TaskTrayIcon
        {
            get
            {
                return ntiTaskTray;
            }
        }
    }
}
