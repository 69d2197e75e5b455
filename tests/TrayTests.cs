using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using vmount.Properties;

namespace vmount.Tests
{
	[TestFixture]
	public class TrayTests
	{
		// Each test starts as a first run: no saved settings.
		[SetUp]
		public void ForgetSettings()
		{
			// Mono keeps the test domain's user.config in a folder of its own naming.
			string data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			foreach (string dir in Directory.GetDirectories(data, "test-domain-vmount.Tests*", SearchOption.AllDirectories))
				Directory.Delete(dir, true);
			Settings.Default.Reload();
		}

		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Pumps messages until the background refresh has handed its drives to the menu.
		static ContextMenuStrip WaitForMenu(FormMain form)
		{
			ContextMenuStrip menu = Field<ContextMenuStrip>(form, "VMcontextMenuStrip");
			for (int i = 0; i < 200 && menu.Items["cvmwarevmdk"] != null; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(25);
			}
			Assert.IsNull(menu.Items["cvmwarevmdk"], "the drive list was never refreshed");
			return menu;
		}

		[Test]
		public void TrayMenuListsTheFixedItems()
		{
			using (FormMain form = new FormMain())
			{
				ContextMenuStrip menu = WaitForMenu(form);
				string[] texts = new string[menu.Items.Count];
				for (int i = 0; i < texts.Length; i++)
					texts[i] = menu.Items[i].Text;
				CollectionAssert.AreEqual(new string[] { "Recent &Volumes", "&Mount...", "", "View &Log", "&Settings", "", "www.toolvendor.example", "E&xit" }, texts);
				Assert.IsNotNull(Field<NotifyIcon>(form, "VMnotifyIcon").Icon);
				Assert.IsNotNull(menu.Items["newToolStripMenuItem"].Image);
			}
			// The refresh saved the settings; those still at their defaults keep them.
			Settings.Default.Reload();
			Assert.AreEqual("F", Settings.Default.base_drive);
		}

		[Test]
		public void ExitEndsTheProgram()
		{
			FormMain form = new FormMain();
			Timer timer = new Timer();
			timer.Interval = 1000;
			int ticks = 0;
			// The first tick clicks Exit; a second one, reached only if the loop still runs, ends it.
			timer.Tick += delegate
			{
				if (ticks++ == 0)
					Field<ContextMenuStrip>(form, "VMcontextMenuStrip").Items["toolStripMenuItem1"].PerformClick();
				else
					Application.ExitThread();
			};
			timer.Start();
			Application.Run(form);
			timer.Stop();
			Assert.AreEqual(1, ticks);
			Assert.IsTrue(form.IsDisposed);
			Assert.IsFalse(Field<NotifyIcon>(form, "VMnotifyIcon").Visible, "the tray icon stays");
		}

		[Test]
		public void SettingsOkSavesAndCancelSavesNothing()
		{
			using (SettingsForm sf = new SettingsForm())
			{
				sf.Show();
				Assert.AreEqual("F", ((ComboBox)sf.Controls["baseDriveComboBox"]).Text);
				((ComboBox)sf.Controls["baseDriveComboBox"]).SelectedItem = "H";
				sf.Controls["vmwareMountTextBox"].Text = "/opt/vmware-mount.exe";
				((Button)sf.Controls["okButton"]).PerformClick();
				Assert.AreEqual(DialogResult.OK, sf.DialogResult);
			}
			Settings.Default.Reload();
			Assert.AreEqual("H", Settings.Default.base_drive);
			Assert.AreEqual("/opt/vmware-mount.exe", Settings.Default.vmware_mount);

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
			Process first = Process.Start("mono", "\"" + exe + "\"");
			try
			{
				System.Threading.Thread.Sleep(3000);
				Assert.IsFalse(first.HasExited, "the first instance did not stay");
				Process second = Process.Start("mono", "\"" + exe + "\"");
				Assert.IsTrue(second.WaitForExit(10000), "the second instance did not exit");
			}
			finally
			{
				first.Kill();
			}
		}
	}
}
