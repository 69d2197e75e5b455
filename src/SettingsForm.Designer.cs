namespace vmount
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label baseDriveLabel;
        private System.Windows.Forms.ComboBox baseDriveComboBox;
        private System.Windows.Forms.Label vmwareMountLabel;
        private System.Windows.Forms.TextBox vmwareMountTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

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
            this.baseDriveLabel = new System.Windows.Forms.Label();
            this.baseDriveComboBox = new System.Windows.Forms.ComboBox();
            this.vmwareMountLabel = new System.Windows.Forms.Label();
            this.vmwareMountTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // baseDriveLabel
            // 
            this.baseDriveLabel.AutoSize = true;
            this.baseDriveLabel.Location = new System.Drawing.Point(12, 15);
            this.baseDriveLabel.Name = "baseDriveLabel";
            this.baseDriveLabel.Size = new System.Drawing.Size(99, 13);
            this.baseDriveLabel.Text = "First drive to map:";
            // 
            // baseDriveComboBox
            // 
            this.baseDriveComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baseDriveComboBox.Location = new System.Drawing.Point(150, 12);
            this.baseDriveComboBox.Name = "baseDriveComboBox";
            this.baseDriveComboBox.Size = new System.Drawing.Size(60, 21);
            // 
            // vmwareMountLabel
            // 
            this.vmwareMountLabel.AutoSize = true;
            this.vmwareMountLabel.Location = new System.Drawing.Point(12, 45);
            this.vmwareMountLabel.Name = "vmwareMountLabel";
            this.vmwareMountLabel.Size = new System.Drawing.Size(132, 13);
            this.vmwareMountLabel.Text = "vmware-mount.exe path:";
            // 
            // vmwareMountTextBox
            // 
            this.vmwareMountTextBox.Location = new System.Drawing.Point(150, 42);
            this.vmwareMountTextBox.Name = "vmwareMountTextBox";
            this.vmwareMountTextBox.Size = new System.Drawing.Size(270, 20);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(264, 75);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(345, 75);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.Text = "Cancel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(432, 110);
            this.Controls.Add(this.baseDriveLabel);
            this.Controls.Add(this.baseDriveComboBox);
            this.Controls.Add(this.vmwareMountLabel);
            this.Controls.Add(this.vmwareMountTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "vmount Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
