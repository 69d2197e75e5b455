/*
 * Runs as a hidden tray application whose context menu lists the drives held in the shared vm
 * object, a recent-volumes submenu, and commands to mount, view the log, change settings and exit.
 * Every refresh goes through RefreshVmDrives, which starts the background worker. DoWork locks vm
 * and re-enumerates, and the completion handler rebuilds the menu on the UI thread. prevdrives
 * carries the drive count across runs so the completion handler can save recent volumes and show a
 * mounted or dismounted balloon. Load locates the mount utility; if it fails, bVMvalid lets a
 * balloon click open a path picker.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace vmount
{
	/// <summary>
	/// Values of WParam that WndProc accepts from the device-change message; only these two trigger
	/// a refresh.
	/// </summary>
	internal enum DbtActions
	{
		DBT_DEVICEARRIVAL = 0x00008000,
		DBT_DEVICEREMOVECOMPLETE = 0x00008004
	}

	internal enum vmCMD
	{
		VM_REFRESH=0,
		VM_DISMOUNT=1,
		VM_MOUNT=2
	};

	public partial class FormMain : Form
	{
		/// <summary>
		/// Used both as the number of busy checks and as the sleep in milliseconds.
		/// </summary>
		const int MaxWait = 100;
		static string LogName = "vmount.log";
		static vmmount vm = new vmmount();
		/// <summary>
		/// -1 until the first refresh completes; afterwards it holds the drive count from before
		/// the latest enumeration, which is compared with the new count to pick a balloon.
		/// </summary>
		private int prevdrives = -1;
		/// <summary>
		/// Set false by FormMain_Load when the utility cannot be found; only then does a balloon
		/// click open the path picker.
		/// </summary>
		private bool bVMvalid = true;

		public FormMain() 
		{
			InitializeComponent();
			// Starts the first enumeration before Load runs; the menu is filled when the worker
			// completes.
			RefreshVmDrives();
		}
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Mono ignores Close() on a disabled form, and its exit hangs on a tray icon still shown.
			Enabled = true;
			VMnotifyIcon.Visible = false;
			Close(); // exit application
		}

		private void FormMain_VisibleChanged(object sender, EventArgs e)
		{
			// Forces the form hidden whenever it would become visible, so only the tray icon and
			// its menu appear.
			Visible = false;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0219) // WM_DEVICECHANGE
			{
				int id = (int)m.WParam;
				if(id==(int)DbtActions.DBT_DEVICEARRIVAL || id==(int)DbtActions.DBT_DEVICEREMOVECOMPLETE)
				{
					// The mount and dismount click handlers do not refresh on their own, so this
					// is what updates the menu after them.
					RefreshVmDrives();
				}
			}
			base.WndProc(ref m);
		}

		private void RefreshVmDrives()
		{
            // MaxWait is both the number of checks and the sleep in milliseconds, so this waits up
            // to 100 × 100 ms = 10 s, handling messages so that the worker can hand on its result.
            // If the worker is still busy after that, this refresh is skipped.
            for (int i = 0; i < MaxWait; i++)
            {
                if (VMbackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(MaxWait);
                }
            }
            if (VMbackgroundWorker.IsBusy)
                return;

			// Reached only when the worker is idle, since RunWorkerAsync throws on a busy worker.
			VMbackgroundWorker.RunWorkerAsync();
		}

		private void VMbackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The lock serialises use of the static vm across enumerations.
			lock(vm)
			{
				// Records the count before enumerating, but only after the first run; on the first
				// run prevdrives stays -1 so the completion handler can tell startup apart.
				if(prevdrives!=-1)
					prevdrives=vm.VmDrives.Count;
				vm.VmDrivesEnum();
			}
		}

		private void VMbackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			int i = 0;
			// clear removable drives
			i=VMcontextMenuStrip.Items.Count-1;
			// Iterates backwards so RemoveAt does not shift items still to be checked; the
			// designer's placeholder drive item carries the same tag and is removed too.
			for( ;i>=0;i--)
			{
				if((string)VMcontextMenuStrip.Items[i].Tag=="REMOVABLE")
					VMcontextMenuStrip.Items.RemoveAt(i);
			}

            // add all virtual drives
            i = vm.VmDrives.Count - 1;
            ToolStripMenuItem drive;
            // Walking from the last drive while inserting at index 0 leaves the drives at the top
            // in list order: for drives A, B it inserts B, then A above it.
            while (i >= 0)
            {
                drive = new ToolStripMenuItem((string)vm.VmDrives[i]);
                drive.Tag = "REMOVABLE";
                drive.ToolTipText = "delete the mapping to the virtual drive volume";
                drive.Click += new System.EventHandler(this.driveToolStripMenuItem_Click);

                drive.Image = vmount.Properties.Resources.Delete;
                drive.ImageTransparentColor = System.Drawing.Color.White;
                VMcontextMenuStrip.Items.Insert(0, drive);
                i--;
            }

			// we now get 'recently used' volumes
			char[] delimiters = {(char)0x08};
			char delimiter = delimiters[0];

			ToolStripDropDownItem rv = (ToolStripDropDownItem)VMcontextMenuStrip.Items["recentToolStripMenuItem"];
            i = rv.DropDownItems.Count - 1;
            // Removes the untagged items added by earlier runs; the hidden none item keeps its tag
            // and stays as the template for icon and tooltip.
            while (i >= 0)
            {
                if (rv.DropDownItems[i].Tag == null)
                    rv.DropDownItems.Remove(rv.DropDownItems[i]);
                i--;
            }

			// Each stored entry is followed by the 0x08 delimiter, so RemoveEmptyEntries drops the
			// empty piece after the last one.
			string[] recent = vmount.Properties.Settings.Default.RecentVOLS.Split(delimiters,StringSplitOptions.RemoveEmptyEntries);
			string settings = "";

			ArrayList ar = new ArrayList();
			// Current drives go first only when the count grew, which is always true on the first
			// run because -1 is below any count. They are taken from the end of the list and
			// capped at 8.
			if(prevdrives<vm.VmDrives.Count)
			{
				i=vm.VmDrives.Count-1; // reverse order, we need most recent drives
				while(i>=0)
				{
					if(ar.Count>=8) break;

					try 
					{
						// Keeps the text from position 9 on; a shorter entry throws and is
						// skipped.
						ar.Add(((string)vm.VmDrives[i]).Substring(9));
					}
					catch (Exception) {}
					i--;
				}
			}
			// Older recent entries fill the slots left, up to 8 in all, skipping any already
			// present regardless of case.
			foreach(string s1 in recent)
			{
				bool bFound = false;
				if(ar.Count>=8)	break;

				foreach(string s2 in ar)
				{
					if(s2.ToLower()==s1.ToLower())
					{
						bFound = true;
						break;
					}
				}
				if(!bFound)
					ar.Add(s1);
			}

			foreach(string s in ar)
				settings += s + delimiter;

			// The merged list is saved on every refresh, so the setting never holds more than 8
			// entries.
			vmount.Properties.Settings.Default.RecentVOLS=settings;
			vmount.Properties.Settings.Default.Save();

			ToolStripMenuItem none=(ToolStripMenuItem)rv.DropDownItems["noneToolStripMenuItem"];
			none.Image=VMcontextMenuStrip.Items["mountToolStripMenuItem"].Image;
			for(i=0;i<ar.Count;i++)
			{
				string d=(string)ar[i];
				ToolStripMenuItem m = new ToolStripMenuItem(d);
				m.ToolTipText = none.ToolTipText;
				m.Image = none.Image;
				m.Click+=new EventHandler(this.noneToolStripMenuItem_Click);
				// Disables a recent entry that matches, ignoring case, a listed drive from
				// position 9 on.
				foreach(string vmd in vm.VmDrives)
				{
					if(d.ToLower()==vmd.ToLower().Substring(9))
					{
						m.Enabled=false; // already mount
						break;
					}
				}
				rv.DropDownItems.Add(m);
			}

			// inform user about change in connected status
			if(prevdrives==-1)
				prevdrives=vm.VmDrives.Count;
			// On the first run prevdrives was just set to the current count, so neither balloon
			// shows.
			if(prevdrives>vm.VmDrives.Count)
            {
                VMnotifyIcon.ShowBalloonTip(1000, "vmount", "Drive is dismounted", ToolTipIcon.Info);
				return;
            }
            if (prevdrives < vm.VmDrives.Count)
            {
                VMnotifyIcon.ShowBalloonTip(1000, "vmount", "Drive is mounted", ToolTipIcon.Info);
            }
		}

		private void driveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// ToolStripItem.ToString returns the item's Text, which is the drive entry shown in
			// the menu.
			vm.VmDriveDismount(sender.ToString());
		}

		private void mountToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (VMopenFileDialog.ShowDialog() == DialogResult.OK)
	        {
				vm.VmDriveMount(VMopenFileDialog.FileName);
	        }
		}

		private string GetValue(string Key,string Val)
		{
			try
			{
				// Registry.GetValue returns null for a missing key, and the resulting exception is
				// caught, so absence yields "".
				return Microsoft.Win32.Registry.GetValue(Key,Val,"").ToString();
			}
			catch(SystemException)
			{
				return "";
			}
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			// delete log file when we start
			try
			{
				// Cleared at each start so View Log shows only entries written since then.
				if(File.Exists(GetLogName()))
					File.Delete(GetLogName());
			}
			catch(SystemException)
			{
			}

			string path = vmount.Properties.Settings.Default.vmware_mount;
			// Looks in the saved setting first, then in two registry install locations, each
			// suffixed with the executable name. A path found in the registry is saved so later
			// starts pass the first check.
			if(!File.Exists(path))
			{
				path = GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\VMware, Inc.\\VMware Server","InstallPath") + "vmware-mount.exe";
				if(!File.Exists(path)) 
				{
					path = GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" +
                                        "{601D774D-0D04-4CB1-9E3B-5394FAAFA1FB}", "InstallLocation") + "vmware-mount.exe";
					if(!File.Exists(path)) 
                    {
                        // Marks the tool as missing so that clicking the warning balloon opens the
                        // picker.
                        bVMvalid=false;
                        VMnotifyIcon.ShowBalloonTip(1000, "cannot find vmware-mount.exe", "Click here to specify full path to the vmware-mount.exe", ToolTipIcon.Warning);
						return;
					}
				}
				vmount.Properties.Settings.Default.vmware_mount=path;
				vmount.Properties.Settings.Default.Save();
			}
		}

		private void VMnotifyIcon_BalloonTipClicked(object sender, EventArgs e)
		{
            if (bVMvalid) return;

			// Cleared before the picker opens, even if it is cancelled, so later balloon clicks,
			// also those while the picker is open, do nothing.
			bVMvalid=true;
			if (VMToolopenFileDialog.ShowDialog() == DialogResult.OK)
	        {
				vmount.Properties.Settings.Default.vmware_mount=VMToolopenFileDialog.FileName;
				vmount.Properties.Settings.Default.Save();
				// Re-enumerates with the newly chosen tool.
				RefreshVmDrives();
	        }
		}

		private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SettingsForm sf = new SettingsForm();
			if(sf.ShowDialog()==DialogResult.OK)
				RefreshVmDrives();
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			proc.StartInfo.FileName = "Explorer";
			// Quotes the Tag value so Explorer gets it as a single argument.
			proc.StartInfo.Arguments = "\"" + aboutToolStripMenuItem.Tag.ToString() + "\"";
			proc.StartInfo.UseShellExecute = false;
			proc.Start();
		}

		private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process proc = new System.Diagnostics.Process();
			proc.StartInfo.FileName = "notepad";
			proc.StartInfo.Arguments = GetLogName();
			proc.StartInfo.UseShellExecute = false;
			proc.Start();
		}
		
		public static string GetLogName()
		{
			// "\..\" after the executable path cancels its file name:
			// C:\app\vmount.exe\..\vmount.log resolves to the log beside the executable.
			return Environment.GetCommandLineArgs()[0] + "\\..\\" + LogName;
		}

		/// <summary>
		/// Checked each time the menu opens, so View Log is enabled only while the log file exists.
		/// </summary>
		private void VMcontextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//
			// disable menu items appropriately
			//
			this.viewLogToolStripMenuItem.Enabled=File.Exists(FormMain.GetLogName());	
		}

		private void noneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Shared by all recent entries, whose Text is the volume to mount.
			vm.VmDriveMount(sender.ToString());
		}
	}
}
