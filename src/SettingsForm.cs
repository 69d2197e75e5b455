/*
 * Edits two user settings: the constructor lists letters C to Z and loads the saved drive and tool
 * path, and OK writes both back and saves them; Cancel saves nothing.
 */
using System;
using System.Windows.Forms;

namespace vmount
{
	public partial class SettingsForm : Form
	{
		public SettingsForm()
		{
			InitializeComponent();
			for (char drv = 'C'; drv <= 'Z'; drv++)
				baseDriveComboBox.Items.Add(drv.ToString());
			baseDriveComboBox.SelectedItem = vmount.Properties.Settings.Default.base_drive;
			vmwareMountTextBox.Text = vmount.Properties.Settings.Default.vmware_mount;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			vmount.Properties.Settings.Default.base_drive = baseDriveComboBox.Text;
			vmount.Properties.Settings.Default.vmware_mount = vmwareMountTextBox.Text;
			vmount.Properties.Settings.Default.Save();
		}
	}
}
