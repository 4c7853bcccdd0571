using System;
using System.Windows.Forms;
using System.Drawing;

using VELRINIX;
using Bratadex.Velrinix.Data;

namespace VELRINIX
{
    public partial class VELRINIXUploadInput3Form : VELRINIXExForm
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRINIXUploadInput3Form));
            this.tvFileList = new System.Windows.Forms.TreeView();
            this.label1 = new VELRINIX.VELRINIXLabel();
            this.bwFileList = new System.ComponentModel.BackgroundWorker();
            this.ilIconList = new System.Windows.Forms.ImageList(this.components);
            this.btnNext = new VELRINIX.VELRINIXImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnPrev = new VELRINIX.VELRINIXImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tvFileList
            // 
            this.tvFileList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvFileList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tvFileList.FullRowSelect = true;
            this.tvFileList.ImageList = this.ilIconList;
            this.tvFileList.Location = new System.Drawing.Point(94, 90);
            this.tvFileList.Name = "tvFileList";
            this.tvFileList.ShowLines = false;
            this.tvFileList.Size = new System.Drawing.Size(490, 220);
            this.tvFileList.TabIndex = 9;
            this.tvFileList.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeCollapse);
            this.tvFileList.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFileList_BeforeExpand);
            this.tvFileList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFileList_AfterSelect);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(94, 70);
            this.label1.Name = "label1";
            this.label1.ReadOnly = true;
            this.label1.Size = new System.Drawing.Size(314, 14);
            this.label1.TabIndex = 8;
            this.label1.TabStop = false;
            this.label1.Text = "保存先のフォルダを選択してください。";
            // 
            // bwFileList
            // 
            this.bwFileList.WorkerReportsProgress = true;
            this.bwFileList.WorkerSupportsCancellation = true;
            this.bwFileList.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwFileList_DoWork);
            this.bwFileList.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwFileList_ProgressChanged);
            this.bwFileList.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwFileList_RunWorkerCompleted);
            // 
            // ilIconList
            // 
            this.ilIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIconList.ImageStream")));
            this.ilIconList.TransparentColor = System.Drawing.Color.Transparent;
            this.ilIconList.Images.SetKeyName(0, "imgIconFolder.png");
            this.ilIconList.Images.SetKeyName(1, "imgIconFile.png");
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNext.BackColor = System.Drawing.Color.Transparent;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.Enabled = false;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageHover = null;
            this.btnNext.ImageNormal = null;
            this.btnNext.Location = new System.Drawing.Point(476, 339);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(138, 43);
            this.btnNext.TabIndex = 58;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(64, 50);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(550, 283);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 59;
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
            this.btnPrev.Location = new System.Drawing.Point(64, 339);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(138, 43);
            this.btnPrev.TabIndex = 60;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // VELRINIXUploadInput3Form
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(678, 420);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tvFileList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VELRINIXUploadInput3Form";
            this.ShowIcon = true;
            this.Text = "フレッツ・あずけ～る 簡単アップローダー";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VELRINIXUploadInput3Form_FormClosed);
            this.Load += new System.EventHandler(this.VELRINIXUploadInput3Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TreeView tvFileList;
        private VELRINIXLabel label1;
        private System.ComponentModel.BackgroundWorker bwFileList;
        private ImageList ilIconList;
        private VELRINIXImageButton btnNext;
        private PictureBox pictureBox1;
        private VELRINIXImageButton btnPrev;
    }
}
