/*
 * Exercises the tray form, the mount helper, the settings dialog and the program entry point
 * against the command-line tool beside the test assembly, whose mappings live in a file next to
 * it. ForgetSettings runs before each test, so each one starts from default settings and no mapped
 * drives. Tests that read the menu use Pump to process window messages until a background refresh
 * has replaced the menu's placeholder drive item. Private members are reached through reflection,
 * and drive arrival and removal are simulated by passing device-change messages straight to
 * WndProc.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using vmount.Properties;

namespace vmount.Tests
{
	[TestFixture]
	public class TrayTests
	{
		/// <summary>
		/// Tests that mount set vmware_mount to this path, so vmmount calls this tool.
		/// </summary>
		static string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-mount.exe");
		/// <summary>
		/// Disk files are written empty here, because mounting only needs the file to exist.
		/// </summary>
		static string disks = Path.Combine(Path.GetTempPath(), "vmount-tests");

		// Each test starts as a first run: no saved settings, no mapped drives.
		[SetUp]
		public void ForgetSettings()
		{
			// Removing the mappings file leaves the tool with no drives to list; File.Delete does
			// nothing when the file is absent.
			File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-mount.mappings"));
			// Mono keeps the test domain's user.config in a folder of its own naming.
			string data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			// GetDirectories throws if the folder is missing, so the folder is created first.
			Directory.CreateDirectory(data);
			foreach (string dir in Directory.GetDirectories(data, "test-domain-vmount.Tests*", SearchOption.AllDirectories))
				Directory.Delete(dir, true);
			// Reload drops values that an earlier test left in memory, so the defaults come back.
			Settings.Default.Reload();
		}

		static T Field<T>(object form, string name)
		{
			// A wrong field name makes GetField return null, and the call then throws
			// NullReferenceException.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static string Disk(string name)
		{
			Directory.CreateDirectory(disks);
			File.WriteAllText(Path.Combine(disks, name), "");
			return Path.Combine(disks, name);
		}

		// Pumps messages until done, as the tray program's message loop would.
		static void Pump(Func<bool> done, string what)
		{
			// Allows at most 200 rounds of 25 ms, about five seconds, before the final check fails
			// with the given message.
			for (int i = 0; i < 200 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(25);
			}
			Assert.IsTrue(done(), what);
		}

		// Waits until the first background refresh has handed its drives to the menu.
		static ContextMenuStrip WaitForMenu(FormMain form)
		{
			ContextMenuStrip menu = Field<ContextMenuStrip>(form, "VMcontextMenuStrip");
			// The refresh counts as done once the item named driveToolStripMenuItem is gone from
			// the menu.
			Pump(() => menu.Items["driveToolStripMenuItem"] == null, "the drive list was never refreshed");
			return menu;
		}

		// What Windows sends on a drive's arrival or removal.
		static void DeviceChange(FormMain form, int action)
		{
			// Puts the action in WParam and calls the protected WndProc through reflection, so no
			// real device is needed.
			Message m = Message.Create(form.Handle, 0x0219, (IntPtr)action, IntPtr.Zero);
			typeof(FormMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { m });
		}

		static string[] Texts(ToolStripItemCollection items)
		{
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			// Only available items are collected, so hidden items are left out of the comparison
			// while DropDownItems indexes still count them.
			foreach (ToolStripItem item in items)
				if (item.Available)
					texts.Add(item.Text);
			return texts.ToArray();
		}

		[Test]
		public void TrayMenuListsTheFixedItems()
		{
			using (FormMain form = new FormMain())
			{
				ContextMenuStrip menu = WaitForMenu(form);
				// Empty strings stand for separators.
				CollectionAssert.AreEqual(new string[] { "Recent &Volumes", "&Mount...", "", "View &Log", "&Settings", "", "www.toolvendor.example", "E&xit" }, Texts(menu.Items));
				Assert.IsNotNull(Field<NotifyIcon>(form, "VMnotifyIcon").Icon);
				Assert.IsNotNull(menu.Items["mountToolStripMenuItem"].Image);
			}
			// The refresh saved the settings; those still at their defaults keep them.
			Settings.Default.Reload();
			// F is the default base drive; Reload reads back the file that the refresh saved.
			Assert.AreEqual("F", Settings.Default.base_drive);
		}

		[Test]
		public void LoadFindsTheToolOrAsksForIt()
		{
			const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\VMware, Inc.\VMware Server";
			// Points the registry install path at the test assembly's folder, where the tool is,
			// so Show should store the tool's full path.
			Microsoft.Win32.Registry.SetValue(key, "InstallPath", AppDomain.CurrentDomain.BaseDirectory);
			try
			{
				using (FormMain form = new FormMain())
					form.Show();
				Assert.AreEqual(tool, Settings.Default.vmware_mount);
			}
			finally
			{
				// Deletes the whole key tree written above, even when the assertion fails.
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\VMware, Inc.");
			}

			// With no tool, not even in the working folder, the warning balloon shows; it stays while
			// its picker is open, and a second click on it opens no second picker.
			Settings.Default.vmware_mount = "";
			string folder = Environment.CurrentDirectory;
			// A temp working folder keeps the tool out of the working-folder lookup.
			Environment.CurrentDirectory = Path.GetTempPath();
			using (FormMain form = new FormMain())
			{
				form.Show();
				MethodInfo click = typeof(FormMain).GetMethod("VMnotifyIcon_BalloonTipClicked", BindingFlags.NonPublic | BindingFlags.Instance);
				Exception second = null;
				// A form timer still fires while the first click's picker runs its own modal loop;
				// its tick makes the second click and then closes every other form, so that loop
				// ends.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 500;
				timer.Tick += delegate
				{
					timer.Stop();
					// An exception from the second click is kept and asserted after the first
					// click returns.
					try { click.Invoke(form, new object[] { null, EventArgs.Empty }); }
					catch (TargetInvocationException e) { second = e.InnerException; }
					// OpenForms is copied first, because closing forms changes that collection
					// during the loop.
					Form[] open = new Form[Application.OpenForms.Count];
					((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
					foreach (Form picker in open)
						if (picker != form)
							picker.Close();
				};
				timer.Start();
				click.Invoke(form, new object[] { null, EventArgs.Empty });
				// Restored before the assert, so a failure leaves later tests in the original
				// folder.
				Environment.CurrentDirectory = folder;
				Assert.IsNull(second);
			}
		}

		[Test]
		public void MountsAtTheBaseDriveAndDismounts()
		{
			Settings.Default.vmware_mount = tool;
			vmmount vm = new vmmount();
			string a = Disk("a.vmdk"), b = Disk("b c.vmdk");
			// The first mount goes to the default F; after base_drive is set to K, the next goes
			// to K, and the name with a space must still reach the tool as one argument.
			Assert.IsTrue(vm.VmDriveMount(a));
			Settings.Default.base_drive = "K";
			Assert.IsTrue(vm.VmDriveMount(b));
			// The tool refuses a disk file that doesn't exist, so VmDriveMount returns false.
			Assert.IsFalse(vm.VmDriveMount(Path.Combine(disks, "missing.vmdk")));
			Assert.IsTrue(vm.VmDrivesEnum());
			// Each entry is the letter and a backslash padded to nine characters (F:\ plus six
			// spaces), followed by the full disk path.
			CollectionAssert.AreEqual(new string[] { @"F:\      " + a, @"K:\      " + b }, vm.VmDrives);

			Assert.IsTrue(vm.VmDriveDismount(@"F:\      " + a));
			// F is no longer mapped, so this dismount fails.
			Assert.IsFalse(vm.VmDriveDismount("F:"));
			vm.VmDrivesEnum();
			CollectionAssert.AreEqual(new string[] { @"K:\      " + b }, vm.VmDrives);
		}

		[Test]
		public void CommandLineMountsWhileAnotherInstanceRuns()
		{
			Settings.Default.vmware_mount = tool;
			string a = Disk("a.vmdk");
			File.Delete(FormMain.GetLogName());
			// Holding the named mutex makes Main see a running instance; it must still mount the
			// file given as its argument.
			using (new Mutex(true, "vmmountApp"))
				typeof(FormMain).Assembly.GetType("vmount.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { a } });
			vmmount vm = new vmmount();
			vm.VmDrivesEnum();
			CollectionAssert.AreEqual(new string[] { @"F:\      " + a }, vm.VmDrives);
			// Every call of the tool is logged.
			StringAssert.Contains("> " + tool + " F: \"" + a + "\" /y\r\n< mapped ", File.ReadAllText(FormMain.GetLogName()));
		}

		[Test]
		public void TrayMenuFollowsMountsAndRecentVolumes()
		{
			Settings.Default.vmware_mount = tool;
			string a = Disk("a.vmdk");
			// Entries are separated by (char)8, and entry 1 is followed by an upper-case copy of
			// a, giving nine stored entries.
			char sep = (char)8;
			string stored = "";
			for (int i = 1; i <= 8; i++)
				stored += "/r/" + i + ".vmdk" + sep + (i == 1 ? a.ToUpper() + sep : "");
			Settings.Default.RecentVOLS = stored;
			File.Delete(FormMain.GetLogName());
			using (FormMain form = new FormMain())
			{
				// The drive arrives once the first refresh has listed none, before it is handed on.
				for (int i = 0; i < 200 && !File.Exists(FormMain.GetLogName()); i++)
					Thread.Sleep(25);
				// Mounts while the form is open, then sends the arrival action so the form
				// refreshes.
				new vmmount().VmDriveMount(a);
				DeviceChange(form, 0x8000);
				ContextMenuStrip menu = WaitForMenu(form);
				ToolStripMenuItem recent = (ToolStripMenuItem)menu.Items["recentToolStripMenuItem"];
				Pump(() => menu.Items[0].Text == @"F:\      " + a, "the mounted drive is not listed");

				// Newest first, at most 8, the stored copy in other case dropped, the mounted one disabled.
				CollectionAssert.AreEqual(new string[] { a, "/r/1.vmdk", "/r/2.vmdk", "/r/3.vmdk", "/r/4.vmdk", "/r/5.vmdk", "/r/6.vmdk", "/r/7.vmdk" }, Texts(recent.DropDownItems));
				// Index 1 is a, disabled while it is mounted; index 2 is /r/1.vmdk. The upper-case
				// copy is dropped, and /r/8.vmdk falls past the limit of eight.
				Assert.IsFalse(recent.DropDownItems[1].Enabled);
				Assert.IsTrue(recent.DropDownItems[2].Enabled);

				// Clicking the drive item dismounts it, and the removal message makes the refresh
				// leave Recent Volumes first.
				menu.Items[0].PerformClick();
				DeviceChange(form, 0x8004);
				Pump(() => menu.Items[0] == recent, "the dismounted drive is still listed");
				Assert.IsTrue(recent.DropDownItems[1].Enabled);

				// Clicking the re-enabled recent entry mounts a again, at F, which is free again.
				recent.DropDownItems[1].PerformClick();
				DeviceChange(form, 0x8000);
				Pump(() => menu.Items[0].Text == @"F:\      " + a, "the recent volume was not mounted again");
			}
		}

		[Test]
		public void ExitEndsTheProgram()
		{
			FormMain form = new FormMain();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 1000;
			int ticks = 0;
			// The first tick clicks Exit; a second one, reached only if the loop still runs, ends it.
			timer.Tick += delegate
			{
				// ticks ends at 1 only if Exit stopped the message loop before the second tick.
				if (ticks++ == 0)
					Field<ContextMenuStrip>(form, "VMcontextMenuStrip").Items["exitToolStripMenuItem"].PerformClick();
				else
					Application.ExitThread();
			};
			timer.Start();
			Application.Run(form);
			timer.Stop();
			Assert.AreEqual(1, ticks);
			Assert.IsTrue(form.IsDisposed);
			// Exit must also hide the tray icon.
			Assert.IsFalse(Field<NotifyIcon>(form, "VMnotifyIcon").Visible, "the tray icon stays");
		}

		[Test]
		public void SettingsOkSavesAndCancelSavesNothing()
		{
			using (SettingsForm sf = new SettingsForm())
			{
				sf.Show();
				// F is the default that is shown after ForgetSettings.
				Assert.AreEqual("F", ((ComboBox)sf.Controls["baseDriveComboBox"]).Text);
				((ComboBox)sf.Controls["baseDriveComboBox"]).SelectedItem = "H";
				sf.Controls["vmwareMountTextBox"].Text = "/opt/vmware-mount.exe";
				((Button)sf.Controls["okButton"]).PerformClick();
				Assert.AreEqual(DialogResult.OK, sf.DialogResult);
			}
			Settings.Default.Reload();
			Assert.AreEqual("H", Settings.Default.base_drive);
			Assert.AreEqual("/opt/vmware-mount.exe", Settings.Default.vmware_mount);

			// Cancel has no click handler, so nothing changed in this dialog is written or saved.
			using (SettingsForm sf = new SettingsForm())
			{
				sf.Show();
				((ComboBox)sf.Controls["baseDriveComboBox"]).SelectedItem = "K";
				sf.Controls["vmwareMountTextBox"].Text = "";
				((Button)sf.Controls["cancelButton"]).PerformClick();
			}
			Settings.Default.Reload();
			Assert.AreEqual("H", Settings.Default.base_drive);
			Assert.AreEqual("/opt/vmware-mount.exe", Settings.Default.vmware_mount);
		}

		[Test]
		public void SecondStartExitsWhileOneRuns()
		{
			string exe = typeof(FormMain).Assembly.Location;
			// Runs the program as a separate process so its single-instance check works across
			// processes.
			Process first = Process.Start("mono", "\"" + exe + "\"");
			try
			{
				System.Threading.Thread.Sleep(3000);
				Assert.IsFalse(first.HasExited, "the first instance did not stay");
				Process second = Process.Start("mono", "\"" + exe + "\"");
				// The second start must exit on its own within ten seconds.
				Assert.IsTrue(second.WaitForExit(10000), "the second instance did not exit");
			}
			finally
			{
				// Killed in finally, so a failed assertion doesn't leave the first instance
				// running.
				first.Kill();
			}
		}
	}
}
