namespace vmount
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.NotifyIcon VMnotifyIcon;
        private System.Windows.Forms.ContextMenuStrip VMcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem driveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker VMbackgroundWorker;
        private System.Windows.Forms.OpenFileDialog VMopenFileDialog;
        private System.Windows.Forms.OpenFileDialog VMToolopenFileDialog;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem recentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.VMnotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.VMcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.driveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VMbackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.VMopenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.VMToolopenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.recentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VMcontextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // VMnotifyIcon
            // 
            this.VMnotifyIcon.BalloonTipText = "text";
            this.VMnotifyIcon.BalloonTipTitle = "title";
            this.VMnotifyIcon.ContextMenuStrip = this.VMcontextMenuStrip;
            this.VMnotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("VMnotifyIcon.Icon")));
            this.VMnotifyIcon.Text = "Map virtual drive";
            this.VMnotifyIcon.Visible = true;
            this.VMnotifyIcon.BalloonTipClicked += new System.EventHandler(this.VMnotifyIcon_BalloonTipClicked);
            // 
            // VMcontextMenuStrip
            // 
            this.VMcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.driveToolStripMenuItem,
            this.recentToolStripMenuItem,
            this.mountToolStripMenuItem,
            this.toolStripSeparator1,
            this.viewLogToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.VMcontextMenuStrip.Name = "VMcontextMenuStrip";
            this.VMcontextMenuStrip.Size = new System.Drawing.Size(182, 206);
            this.VMcontextMenuStrip.Text = "Menu";
            this.VMcontextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.VMcontextMenuStrip_Opening);
            // 
            // driveToolStripMenuItem
            // 
            this.driveToolStripMenuItem.Image = global::vmount.Properties.Resources.Delete;
            this.driveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.driveToolStripMenuItem.Name = "driveToolStripMenuItem";
            this.driveToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.driveToolStripMenuItem.Tag = "REMOVABLE";
            this.driveToolStripMenuItem.Text = "C:\\vmware\\1.vmdk";
            // 
            // mountToolStripMenuItem
            // 
            this.mountToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("mountToolStripMenuItem.Image")));
            this.mountToolStripMenuItem.Name = "mountToolStripMenuItem";
            this.mountToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.mountToolStripMenuItem.Text = "&Mount...";
            this.mountToolStripMenuItem.ToolTipText = "mount a virtual disk";
            this.mountToolStripMenuItem.Click += new System.EventHandler(this.mountToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.Image = global::vmount.Properties.Resources.Log;
            this.viewLogToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.viewLogToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            this.viewLogToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.viewLogToolStripMenuItem.Text = "View &Log";
            this.viewLogToolStripMenuItem.ToolTipText = "View log of vmware-mount commands";
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.settingsToolStripMenuItem.Text = "&Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::vmount.Properties.Resources.Update;
            this.aboutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.aboutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.aboutToolStripMenuItem.Tag = "http://www.toolvendor.example/vm?ver=1.1.0.0";
            this.aboutToolStripMenuItem.Text = "www.toolvendor.example";
            this.aboutToolStripMenuItem.ToolTipText = "Online help and latest version information";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // VMbackgroundWorker
            // 
            this.VMbackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.VMbackgroundWorker_DoWork);
            this.VMbackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.VMbackgroundWorker_RunWorkerCompleted);
            // 
            // VMopenFileDialog
            // 
            this.VMopenFileDialog.DefaultExt = "vmdk";
            this.VMopenFileDialog.Filter = "Virtual Disk|*.vmdk";
            this.VMopenFileDialog.Title = "Mount virtual disk";
            // 
            // VMToolopenFileDialog
            // 
            this.VMToolopenFileDialog.FileName = "vmware-mount.exe";
            this.VMToolopenFileDialog.Filter = "vmware-mount|vmware-mount.exe";
            this.VMToolopenFileDialog.Title = "Specify full path to the vmware-mount.exe utility";
            // 
            // recentToolStripMenuItem
            // 
            this.recentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem});
            this.recentToolStripMenuItem.Name = "recentToolStripMenuItem";
            this.recentToolStripMenuItem.Size = new System.Drawing.Size(181, 24);
            this.recentToolStripMenuItem.Text = "Recent &Volumes";
            this.recentToolStripMenuItem.ToolTipText = "8 most recently mounted volumes";
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.noneToolStripMenuItem.Tag = "REMOVABLE";
            this.noneToolStripMenuItem.Text = "none";
            this.noneToolStripMenuItem.ToolTipText = "Mount the virtual disk";
            this.noneToolStripMenuItem.Visible = false;
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 141);
            this.ControlBox = false;
            this.Enabled = false;
            this.Name = "FormMain";
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.FormMain_VisibleChanged);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.VMcontextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
