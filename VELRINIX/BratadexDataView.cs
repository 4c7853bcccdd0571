/*
 * Builds a diagnostic window that lists a fixed set of VELRINIXGlobal members in a tree and shows
 * the selected node's Tag in a property grid. The constructor lays out the controls, creates the
 * nodes, and only then wires the event handlers. Node values are refreshed through
 * UpdateDataClassNodes when the window is activated or F5 is pressed in the tree. Both the create
 * and the update method work from the same list of labels.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;

namespace VELRINIX
{
    /// <summary>
    /// Diagnostic form: a tree of VELRINIXGlobal members on the left, and a property grid on the
    /// right that shows whichever node is selected.
    /// </summary>
    public class BratadexDataView : Form
    {
        /// <summary>
        /// The split container holds the tree in Panel1 and the grid in Panel2.
        /// </summary>
        SplitContainer scV;
        TreeView tvDataClass;
        PropertyGrid pgMember;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and __Dispose's null check
        /// skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The result is marshalled as a one-byte bool. The method always returns true, and the
        /// constructor ignores the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool CreateDataClassNodes()
        {
            // Builds the "data class" > "VELRINIXGlobal" nesting. Each later node stores its
            // object, and the grid later shows the Tag of the selected node.
            var dataclass = Module1.BratadexAddNode(Module1.BratadexAddNode(this.tvDataClass.Nodes, "data class", null).Nodes, "VELRINIXGlobal", null);
            
            Module1.BratadexAddNode(dataclass.Nodes, "AppContext", VELRINIXGlobal.AppContext);
            Module1.BratadexAddNode(dataclass.Nodes, "LoginData", VELRINIXGlobal.LoginData);
            Module1.BratadexAddNode(dataclass.Nodes, "LoginSettings", VELRINIXGlobal.LoginSettings);
            Module1.BratadexAddNode(dataclass.Nodes, "BackupSettings", VELRINIXGlobal.BackupSettings);
            Module1.BratadexAddNode(dataclass.Nodes, "WidgetSettings", VELRINIXGlobal.WidgetSettings);
            Module1.BratadexAddNode(dataclass.Nodes, "NoticeSettings", VELRINIXGlobal.NoticeSettings);
            Module1.BratadexAddNode(dataclass.Nodes, "ConnectSettings", VELRINIXGlobal.ConnectSettings);
            Module1.BratadexAddNode(dataclass.Nodes, "ClientData", VELRINIXGlobal.ClientData);
            Module1.BratadexAddNode(dataclass.Nodes, "BackupHistoryList", VELRINIXGlobal.BackupHistoryList);
            Module1.BratadexAddNode(dataclass.Nodes, "RestoreHistoryList", VELRINIXGlobal.RestoreHistoryList);
            Module1.BratadexAddNode(dataclass.Nodes, "NoticeList", VELRINIXGlobal.NoticeList);
            Module1.BratadexAddNode(dataclass.Nodes, "BackupManagement", VELRINIXGlobal.BackupManagement);
            Module1.BratadexAddNode(dataclass.Nodes, "RestoreManagement", VELRINIXGlobal.RestoreManagement);
            Module1.BratadexAddNode(dataclass.Nodes, "DisplayNoticeIndex", VELRINIXGlobal.DisplayNoticeIndex);
            Module1.BratadexAddNode(dataclass.Nodes, "ExecBackupFolderIndex", VELRINIXGlobal.ExecBackupFolderIndex);
            Module1.BratadexAddNode(dataclass.Nodes, "Location", VELRINIXGlobal.Location);
            Module1.BratadexAddNode(dataclass.Nodes, "WidgetLocation", VELRINIXGlobal.WidgetLocation);

            return true;
        }
        /// <summary>
        /// Always returns true. It is called from the Activated handler and the F5 key handler, so
        /// it runs many times over the form's life.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool UpdateDataClassNodes()
        {
            // Lookups are passed the top-level collection, not the nested "VELRINIXGlobal" node,
            // and each label must match one created in CreateDataClassNodes. Adding an entry there
            // needs a matching call here.
            var tnc = tvDataClass.Nodes;

            Module1.BratadexNodeUpdate(tnc, "AppContext", VELRINIXGlobal.AppContext);
            Module1.BratadexNodeUpdate(tnc, "LoginData", VELRINIXGlobal.LoginData);
            Module1.BratadexNodeUpdate(tnc, "LoginSettings", VELRINIXGlobal.LoginSettings);
            Module1.BratadexNodeUpdate(tnc, "BackupSettings", VELRINIXGlobal.BackupSettings);
            Module1.BratadexNodeUpdate(tnc, "WidgetSettings", VELRINIXGlobal.WidgetSettings);
            Module1.BratadexNodeUpdate(tnc, "NoticeSettings", VELRINIXGlobal.NoticeSettings);
            Module1.BratadexNodeUpdate(tnc, "ConnectSettings", VELRINIXGlobal.ConnectSettings);
            Module1.BratadexNodeUpdate(tnc, "ClientData", VELRINIXGlobal.ClientData);
            Module1.BratadexNodeUpdate(tnc, "BackupHistoryList", VELRINIXGlobal.BackupHistoryList);
            Module1.BratadexNodeUpdate(tnc, "RestoreHistoryList", VELRINIXGlobal.RestoreHistoryList);
            Module1.BratadexNodeUpdate(tnc, "NoticeList", VELRINIXGlobal.NoticeList);
            Module1.BratadexNodeUpdate(tnc, "BackupManagement", VELRINIXGlobal.BackupManagement);
            Module1.BratadexNodeUpdate(tnc, "RestoreManagement", VELRINIXGlobal.RestoreManagement);
            Module1.BratadexNodeUpdate(tnc, "DisplayNoticeIndex", VELRINIXGlobal.DisplayNoticeIndex);
            Module1.BratadexNodeUpdate(tnc, "ExecBackupFolderIndex", VELRINIXGlobal.ExecBackupFolderIndex);
            Module1.BratadexNodeUpdate(tnc, "Location", VELRINIXGlobal.Location);
            Module1.BratadexNodeUpdate(tnc, "WidgetLocation", VELRINIXGlobal.WidgetLocation);

            return true;
        }

        /// <summary>
        /// Activated fires each time the window regains focus, so returning from another window
        /// refreshes the node values.
        /// </summary>
        void Form_Activated(object sender, EventArgs e)
        {
            UpdateDataClassNodes();
            return;
        }

        void tvDataClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Whatever object the selected node's Tag holds goes straight into the grid, and a
            // null Tag leaves the grid empty.
            this.pgMember.SelectedObject = e.Node.Tag;

            return;
        }

        void tvDataClass_KeyDown(object sender, KeyEventArgs e)
        {
            // This handler is attached only to the tree, so F5 refreshes only while the tree has
            // keyboard focus.
            if (e.KeyCode == Keys.F5)
            {
                UpdateDataClassNodes();
            }
            return;
        }

        public BratadexDataView()
        {
            // This flag records that construction finished. If any step throws
            // first, the finally block disposes the half-built form before the exception
            // propagates.
            var initialized = false;
            try
            {
                // This must run first, because tvDataClass is null until InitializeComponent
                // creates it.
                InitializeComponent();

                CreateDataClassNodes();

                // The handlers are attached only after the nodes exist, and only if every earlier
                // step succeeded.
                this.Activated += Form_Activated;
                this.tvDataClass.AfterSelect += tvDataClass_AfterSelect;
                this.tvDataClass.KeyDown += tvDataClass_KeyDown;

                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    // This calls the base Dispose, which bypasses the override, so __Dispose does
                    // not run on this path.
                    base.Dispose(true);
                }
            }
            return;
        }

        /// <summary>
        /// Releases the components container when it exists. It is called only from Dispose(true).
        /// </summary>
        void __Dispose()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// BeginInit and SuspendLayout hold layout until all properties are set, and the matching
        /// EndInit and ResumeLayout calls apply it once. The widths add up: the tree takes 254, the
        /// grid 505, and the remaining 4 of the 763 client width is the splitter bar, so 254 + 4 +
        /// 505 = 763.
        /// </summary>
        private void InitializeComponent()
        {
            this.scV = new System.Windows.Forms.SplitContainer();
            this.tvDataClass = new System.Windows.Forms.TreeView();
            this.pgMember = new System.Windows.Forms.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.scV)).BeginInit();
            this.scV.Panel1.SuspendLayout();
            this.scV.Panel2.SuspendLayout();
            this.scV.SuspendLayout();
            this.SuspendLayout();
            // 
            // scV
            // 
            this.scV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scV.Location = new System.Drawing.Point(0, 0);
            this.scV.Name = "scV";
            // 
            // scV.Panel1
            // 
            this.scV.Panel1.Controls.Add(this.tvDataClass);
            // 
            // scV.Panel2
            // 
            this.scV.Panel2.Controls.Add(this.pgMember);
            this.scV.Size = new System.Drawing.Size(763, 444);
            this.scV.SplitterDistance = 254;
            this.scV.TabIndex = 0;
            // 
            // tvDataClass
            // 
            this.tvDataClass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDataClass.FullRowSelect = true;
            this.tvDataClass.HideSelection = false;
            this.tvDataClass.Location = new System.Drawing.Point(0, 0);
            this.tvDataClass.Name = "tvDataClass";
            this.tvDataClass.Size = new System.Drawing.Size(254, 444);
            this.tvDataClass.TabIndex = 0;
            // 
            // pgMember
            // 
            this.pgMember.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgMember.LineColor = System.Drawing.SystemColors.ControlDark;
            this.pgMember.Location = new System.Drawing.Point(0, 0);
            this.pgMember.Name = "pgMember";
            this.pgMember.Size = new System.Drawing.Size(505, 444);
            this.pgMember.TabIndex = 0;
            // 
            // BratadexDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 444);
            this.Controls.Add(this.scV);
            this.Name = "BratadexDataView";
            this.Text = "BratadexDataView";
            this.scV.Panel1.ResumeLayout(false);
            this.scV.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scV)).EndInit();
            this.scV.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// This attribute lets handlers in this method see corrupted-state exceptions on .NET
        /// Framework. The method itself has only a try/finally.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally block calls base.Dispose(true) even if __Dispose throws. The return
            // inside the try still runs the finally, so the call below is reached only when
            // disposing is false.
            if (disposing)
            {
                try
                {
                    this.__Dispose();

                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // This path releases only the base resources and skips the components container.
            base.Dispose(false);
            return;
        }
    }
}
