namespace FlashBurner
{
    partial class FlashBurner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.DevicesListView = new System.Windows.Forms.ListView();
            this.NameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.InterfaceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.PidColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.FirmwareColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SpeedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SerialColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.EraseButton = new System.Windows.Forms.Button();
            this.ResetButton = new System.Windows.Forms.Button();
            this.ReadFlashButton = new System.Windows.Forms.Button();
            this.DiskTestButton = new System.Windows.Forms.Button();
            this.OpenFirmwareButton = new System.Windows.Forms.Button();
            this.SaveImageButton = new System.Windows.Forms.Button();
            this.DescriptorsComboBox = new System.Windows.Forms.ComboBox();
            this.DescriptorsPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.OptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.TUSB9260CheckBox = new System.Windows.Forms.CheckBox();
            this.BOTCheckBox = new System.Windows.Forms.CheckBox();
            this.UASCheckBox = new System.Windows.Forms.CheckBox();
            this.HIDCheckBox = new System.Windows.Forms.CheckBox();
            this.SelfPoweredCheckBox = new System.Windows.Forms.CheckBox();
            this.RemoteWakeUpCheckBox = new System.Windows.Forms.CheckBox();
            this.DieIDCheckBox = new System.Windows.Forms.CheckBox();
            this.FirmwareLabel = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.openFirmwareDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
            this.readFlashDialog = new System.Windows.Forms.SaveFileDialog();
            this.OptionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // DevicesListView
            //
            this.DevicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumnHeader,
            this.InterfaceColumnHeader,
            this.PidColumnHeader,
            this.FirmwareColumnHeader,
            this.SpeedColumnHeader,
            this.SerialColumnHeader});
            this.DevicesListView.FullRowSelect = true;
            this.DevicesListView.HideSelection = false;
            this.DevicesListView.Location = new System.Drawing.Point(12, 12);
            this.DevicesListView.MultiSelect = false;
            this.DevicesListView.Name = "DevicesListView";
            this.DevicesListView.Size = new System.Drawing.Size(616, 200);
            this.DevicesListView.TabIndex = 0;
            this.DevicesListView.UseCompatibleStateImageBehavior = false;
            this.DevicesListView.View = System.Windows.Forms.View.Details;
            //
            // NameColumnHeader
            //
            this.NameColumnHeader.Text = "Name";
            this.NameColumnHeader.Width = 230;
            //
            // InterfaceColumnHeader
            //
            this.InterfaceColumnHeader.Text = "Interface";
            this.InterfaceColumnHeader.Width = 60;
            //
            // PidColumnHeader
            //
            this.PidColumnHeader.Text = "PID";
            this.PidColumnHeader.Width = 50;
            //
            // FirmwareColumnHeader
            //
            this.FirmwareColumnHeader.Text = "Firmware";
            this.FirmwareColumnHeader.Width = 60;
            //
            // SpeedColumnHeader
            //
            this.SpeedColumnHeader.Text = "USB speed";
            this.SpeedColumnHeader.Width = 70;
            //
            // SerialColumnHeader
            //
            this.SerialColumnHeader.Text = "Serial number";
            this.SerialColumnHeader.Width = 130;
            //
            // RefreshButton
            //
            this.RefreshButton.Location = new System.Drawing.Point(12, 218);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(80, 23);
            this.RefreshButton.TabIndex = 1;
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            //
            // EraseButton
            //
            this.EraseButton.Location = new System.Drawing.Point(98, 218);
            this.EraseButton.Name = "EraseButton";
            this.EraseButton.Size = new System.Drawing.Size(80, 23);
            this.EraseButton.TabIndex = 2;
            this.EraseButton.Text = "Erase";
            this.EraseButton.UseVisualStyleBackColor = true;
            this.EraseButton.Click += new System.EventHandler(this.EraseButton_Click);
            //
            // ResetButton
            //
            this.ResetButton.Location = new System.Drawing.Point(184, 218);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(80, 23);
            this.ResetButton.TabIndex = 3;
            this.ResetButton.Text = "Reset";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            //
            // ReadFlashButton
            //
            this.ReadFlashButton.Location = new System.Drawing.Point(270, 218);
            this.ReadFlashButton.Name = "ReadFlashButton";
            this.ReadFlashButton.Size = new System.Drawing.Size(110, 23);
            this.ReadFlashButton.TabIndex = 4;
            this.ReadFlashButton.Text = "Read flash...";
            this.ReadFlashButton.UseVisualStyleBackColor = true;
            this.ReadFlashButton.Click += new System.EventHandler(this.ReadFlashButton_Click);
            //
            // DiskTestButton
            //
            this.DiskTestButton.Location = new System.Drawing.Point(386, 218);
            this.DiskTestButton.Name = "DiskTestButton";
            this.DiskTestButton.Size = new System.Drawing.Size(110, 23);
            this.DiskTestButton.TabIndex = 5;
            this.DiskTestButton.Text = "Disk test...";
            this.DiskTestButton.UseVisualStyleBackColor = true;
            this.DiskTestButton.Click += new System.EventHandler(this.DiskTestButton_Click);
            //
            // OpenFirmwareButton
            //
            this.OpenFirmwareButton.Location = new System.Drawing.Point(12, 580);
            this.OpenFirmwareButton.Name = "OpenFirmwareButton";
            this.OpenFirmwareButton.Size = new System.Drawing.Size(110, 23);
            this.OpenFirmwareButton.TabIndex = 6;
            this.OpenFirmwareButton.Text = "Open firmware...";
            this.OpenFirmwareButton.UseVisualStyleBackColor = true;
            this.OpenFirmwareButton.Click += new System.EventHandler(this.OpenFirmwareButton_Click);
            //
            // SaveImageButton
            //
            this.SaveImageButton.Location = new System.Drawing.Point(128, 580);
            this.SaveImageButton.Name = "SaveImageButton";
            this.SaveImageButton.Size = new System.Drawing.Size(110, 23);
            this.SaveImageButton.TabIndex = 7;
            this.SaveImageButton.Text = "Save image...";
            this.SaveImageButton.UseVisualStyleBackColor = true;
            this.SaveImageButton.Click += new System.EventHandler(this.SaveImageButton_Click);
            //
            // DescriptorsComboBox
            //
            this.DescriptorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DescriptorsComboBox.Items.AddRange(new object[] {
            "Device",
            "BOT",
            "UAS",
            "HID"});
            this.DescriptorsComboBox.Location = new System.Drawing.Point(12, 256);
            this.DescriptorsComboBox.Name = "DescriptorsComboBox";
            this.DescriptorsComboBox.Size = new System.Drawing.Size(400, 21);
            this.DescriptorsComboBox.TabIndex = 8;
            this.DescriptorsComboBox.SelectedIndexChanged += new System.EventHandler(this.DescriptorsComboBox_SelectedIndexChanged);
            //
            // DescriptorsPropertyGrid
            //
            this.DescriptorsPropertyGrid.Location = new System.Drawing.Point(12, 283);
            this.DescriptorsPropertyGrid.Name = "DescriptorsPropertyGrid";
            this.DescriptorsPropertyGrid.Size = new System.Drawing.Size(400, 285);
            this.DescriptorsPropertyGrid.TabIndex = 9;
            //
            // OptionsGroupBox
            //
            this.OptionsGroupBox.Controls.Add(this.TUSB9260CheckBox);
            this.OptionsGroupBox.Controls.Add(this.BOTCheckBox);
            this.OptionsGroupBox.Controls.Add(this.UASCheckBox);
            this.OptionsGroupBox.Controls.Add(this.HIDCheckBox);
            this.OptionsGroupBox.Controls.Add(this.SelfPoweredCheckBox);
            this.OptionsGroupBox.Controls.Add(this.RemoteWakeUpCheckBox);
            this.OptionsGroupBox.Controls.Add(this.DieIDCheckBox);
            this.OptionsGroupBox.Location = new System.Drawing.Point(428, 250);
            this.OptionsGroupBox.Name = "OptionsGroupBox";
            this.OptionsGroupBox.Size = new System.Drawing.Size(200, 200);
            this.OptionsGroupBox.TabIndex = 10;
            this.OptionsGroupBox.TabStop = false;
            this.OptionsGroupBox.Text = "Options";
            //
            // TUSB9260CheckBox
            //
            this.TUSB9260CheckBox.AutoSize = true;
            this.TUSB9260CheckBox.Location = new System.Drawing.Point(12, 22);
            this.TUSB9260CheckBox.Name = "TUSB9260CheckBox";
            this.TUSB9260CheckBox.TabIndex = 0;
            this.TUSB9260CheckBox.Tag = "TUSB9260_Environment";
            this.TUSB9260CheckBox.Text = "TUSB9260 environment";
            this.TUSB9260CheckBox.UseVisualStyleBackColor = true;
            this.TUSB9260CheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // BOTCheckBox
            //
            this.BOTCheckBox.AutoSize = true;
            this.BOTCheckBox.Location = new System.Drawing.Point(12, 46);
            this.BOTCheckBox.Name = "BOTCheckBox";
            this.BOTCheckBox.TabIndex = 1;
            this.BOTCheckBox.Tag = "BOT_Enable";
            this.BOTCheckBox.Text = "BOT interface";
            this.BOTCheckBox.UseVisualStyleBackColor = true;
            this.BOTCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // UASCheckBox
            //
            this.UASCheckBox.AutoSize = true;
            this.UASCheckBox.Location = new System.Drawing.Point(12, 70);
            this.UASCheckBox.Name = "UASCheckBox";
            this.UASCheckBox.TabIndex = 2;
            this.UASCheckBox.Tag = "UAS_Enable";
            this.UASCheckBox.Text = "UAS interface";
            this.UASCheckBox.UseVisualStyleBackColor = true;
            this.UASCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // HIDCheckBox
            //
            this.HIDCheckBox.AutoSize = true;
            this.HIDCheckBox.Location = new System.Drawing.Point(12, 94);
            this.HIDCheckBox.Name = "HIDCheckBox";
            this.HIDCheckBox.TabIndex = 3;
            this.HIDCheckBox.Tag = "HID_Enable";
            this.HIDCheckBox.Text = "HID interface";
            this.HIDCheckBox.UseVisualStyleBackColor = true;
            this.HIDCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // SelfPoweredCheckBox
            //
            this.SelfPoweredCheckBox.AutoSize = true;
            this.SelfPoweredCheckBox.Location = new System.Drawing.Point(12, 118);
            this.SelfPoweredCheckBox.Name = "SelfPoweredCheckBox";
            this.SelfPoweredCheckBox.TabIndex = 4;
            this.SelfPoweredCheckBox.Tag = "DeviceIsSelfPowered";
            this.SelfPoweredCheckBox.Text = "Self-powered";
            this.SelfPoweredCheckBox.UseVisualStyleBackColor = true;
            this.SelfPoweredCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // RemoteWakeUpCheckBox
            //
            this.RemoteWakeUpCheckBox.AutoSize = true;
            this.RemoteWakeUpCheckBox.Location = new System.Drawing.Point(12, 142);
            this.RemoteWakeUpCheckBox.Name = "RemoteWakeUpCheckBox";
            this.RemoteWakeUpCheckBox.TabIndex = 5;
            this.RemoteWakeUpCheckBox.Tag = "RemoteWakeUpCapable";
            this.RemoteWakeUpCheckBox.Text = "Remote wake-up";
            this.RemoteWakeUpCheckBox.UseVisualStyleBackColor = true;
            this.RemoteWakeUpCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // DieIDCheckBox
            //
            this.DieIDCheckBox.AutoSize = true;
            this.DieIDCheckBox.Location = new System.Drawing.Point(12, 166);
            this.DieIDCheckBox.Name = "DieIDCheckBox";
            this.DieIDCheckBox.TabIndex = 6;
            this.DieIDCheckBox.Tag = "USeDieIDinSerNum";
            this.DieIDCheckBox.Text = "Die ID in serial number";
            this.DieIDCheckBox.UseVisualStyleBackColor = true;
            this.DieIDCheckBox.CheckedChanged += new System.EventHandler(this.OptionCheckBox_CheckedChanged);
            //
            // FirmwareLabel
            //
            this.FirmwareLabel.AutoEllipsis = true;
            this.FirmwareLabel.Location = new System.Drawing.Point(244, 585);
            this.FirmwareLabel.Name = "FirmwareLabel";
            this.FirmwareLabel.Size = new System.Drawing.Size(384, 13);
            this.FirmwareLabel.Text = "No firmware loaded";
            //
            // StatusLabel
            //
            this.StatusLabel.AutoEllipsis = true;
            this.StatusLabel.Location = new System.Drawing.Point(12, 616);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(616, 13);
            //
            // openFirmwareDialog
            //
            this.openFirmwareDialog.Filter = "Intel HEX (*.hex)|*.hex|All files (*.*)|*.*";
            this.openFirmwareDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFirmwareDialog_FileOk);
            //
            // saveImageDialog
            //
            this.saveImageDialog.Filter = "Binary (*.bin)|*.bin|Intel HEX, 8 bytes a record (*.hex)|*.hex|Intel HEX, 16 bytes a record (*.hex)|*.hex|Intel HEX, 32 bytes a record (*.hex)|*.hex";
            this.saveImageDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveImageDialog_FileOk);
            //
            // readFlashDialog
            //
            this.readFlashDialog.Filter = "Binary (*.bin)|*.bin|Intel HEX, 8 bytes a record (*.hex)|*.hex|Intel HEX, 16 bytes a record (*.hex)|*.hex|Intel HEX, 32 bytes a record (*.hex)|*.hex";
            this.readFlashDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.readFlashDialog_FileOk);
            //
            // FlashBurner
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 640);
            this.Controls.Add(this.DevicesListView);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.EraseButton);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.ReadFlashButton);
            this.Controls.Add(this.DiskTestButton);
            this.Controls.Add(this.OpenFirmwareButton);
            this.Controls.Add(this.SaveImageButton);
            this.Controls.Add(this.DescriptorsComboBox);
            this.Controls.Add(this.DescriptorsPropertyGrid);
            this.Controls.Add(this.OptionsGroupBox);
            this.Controls.Add(this.FirmwareLabel);
            this.Controls.Add(this.StatusLabel);
            this.Name = "FlashBurner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TUSB926x Flash Burner";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FlashBurner_FormClosed);
            this.Load += new System.EventHandler(this.FlashBurner_Load);
            this.OptionsGroupBox.ResumeLayout(false);
            this.OptionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView DevicesListView;
        private System.Windows.Forms.ColumnHeader NameColumnHeader;
        private System.Windows.Forms.ColumnHeader InterfaceColumnHeader;
        private System.Windows.Forms.ColumnHeader PidColumnHeader;
        private System.Windows.Forms.ColumnHeader FirmwareColumnHeader;
        private System.Windows.Forms.ColumnHeader SpeedColumnHeader;
        private System.Windows.Forms.ColumnHeader SerialColumnHeader;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.Button EraseButton;
        private System.Windows.Forms.Button ResetButton;
        private System.Windows.Forms.Button ReadFlashButton;
        private System.Windows.Forms.Button DiskTestButton;
        private System.Windows.Forms.Button OpenFirmwareButton;
        private System.Windows.Forms.Button SaveImageButton;
        private System.Windows.Forms.ComboBox DescriptorsComboBox;
        private System.Windows.Forms.PropertyGrid DescriptorsPropertyGrid;
        private System.Windows.Forms.GroupBox OptionsGroupBox;
        private System.Windows.Forms.CheckBox TUSB9260CheckBox;
        private System.Windows.Forms.CheckBox BOTCheckBox;
        private System.Windows.Forms.CheckBox UASCheckBox;
        private System.Windows.Forms.CheckBox HIDCheckBox;
        private System.Windows.Forms.CheckBox SelfPoweredCheckBox;
        private System.Windows.Forms.CheckBox RemoteWakeUpCheckBox;
        private System.Windows.Forms.CheckBox DieIDCheckBox;
        private System.Windows.Forms.Label FirmwareLabel;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.OpenFileDialog openFirmwareDialog;
        private System.Windows.Forms.SaveFileDialog saveImageDialog;
        private System.Windows.Forms.SaveFileDialog readFlashDialog;
    }
}
