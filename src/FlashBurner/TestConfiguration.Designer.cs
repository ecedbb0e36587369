namespace FlashBurner
{
    partial class TestConfiguration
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
            this.FilesTransferGroupBox = new System.Windows.Forms.GroupBox();
            this.PartitionGroupBox = new System.Windows.Forms.GroupBox();
            this.QuickFormatCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FScomboBox = new System.Windows.Forms.ComboBox();
            this.TestFilesGroupBox = new System.Windows.Forms.GroupBox();
            this.AutomaticRadioButton = new System.Windows.Forms.RadioButton();
            this.CustomPathTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.ManualRadioButton = new System.Windows.Forms.RadioButton();
            this.TestDurationGroupBox = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.MinutesTextBox = new System.Windows.Forms.TextBox();
            this.HoursTextBox = new System.Windows.Forms.TextBox();
            this.IterationsTextBox = new System.Windows.Forms.TextBox();
            this.TimeRadioButton = new System.Windows.Forms.RadioButton();
            this.IterationsRadioButton = new System.Windows.Forms.RadioButton();
            this.InfiniteRadioButton = new System.Windows.Forms.RadioButton();
            this.CancelConfigButton = new System.Windows.Forms.Button();
            this.OkConfigButton = new System.Windows.Forms.Button();
            this.FilesTransferGroupBox.SuspendLayout();
            this.PartitionGroupBox.SuspendLayout();
            this.TestFilesGroupBox.SuspendLayout();
            this.TestDurationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesTransferGroupBox
            // 
            this.FilesTransferGroupBox.Controls.Add(this.PartitionGroupBox);
            this.FilesTransferGroupBox.Controls.Add(this.TestFilesGroupBox);
            this.FilesTransferGroupBox.Controls.Add(this.TestDurationGroupBox);
            this.FilesTransferGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.FilesTransferGroupBox.Location = new System.Drawing.Point(9, 12);
            this.FilesTransferGroupBox.Name = "FilesTransferGroupBox";
            this.FilesTransferGroupBox.Size = new System.Drawing.Size(465, 154);
            this.FilesTransferGroupBox.TabIndex = 0;
            this.FilesTransferGroupBox.TabStop = false;
            this.FilesTransferGroupBox.Text = "Files Transfer Integrity Testing";
            // 
            // PartitionGroupBox
            // 
            this.PartitionGroupBox.Controls.Add(this.QuickFormatCheckBox);
            this.PartitionGroupBox.Controls.Add(this.label1);
            this.PartitionGroupBox.Controls.Add(this.FScomboBox);
            this.PartitionGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.PartitionGroupBox.Location = new System.Drawing.Point(5, 22);
            this.PartitionGroupBox.Name = "PartitionGroupBox";
            this.PartitionGroupBox.Size = new System.Drawing.Size(212, 120);
            this.PartitionGroupBox.TabIndex = 0;
            this.PartitionGroupBox.TabStop = false;
            this.PartitionGroupBox.Text = "Partition Format";
            // 
            // QuickFormatCheckBox
            // 
            this.QuickFormatCheckBox.AutoSize = true;
            this.QuickFormatCheckBox.Checked = true;
            this.QuickFormatCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.QuickFormatCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.QuickFormatCheckBox.Location = new System.Drawing.Point(32, 90);
            this.QuickFormatCheckBox.Name = "QuickFormatCheckBox";
            this.QuickFormatCheckBox.Size = new System.Drawing.Size(89, 17);
            this.QuickFormatCheckBox.TabIndex = 2;
            this.QuickFormatCheckBox.Text = "Quick Format";
            this.QuickFormatCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(29, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "File system";
            // 
            // FScomboBox
            // 
            this.FScomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FScomboBox.FormattingEnabled = true;
            this.FScomboBox.Items.AddRange(new object[] {
            "Use Default File System"});
            this.FScomboBox.Location = new System.Drawing.Point(32, 54);
            this.FScomboBox.Name = "FScomboBox";
            this.FScomboBox.Size = new System.Drawing.Size(164, 21);
            this.FScomboBox.TabIndex = 1;
            // 
            // TestFilesGroupBox
            // 
            this.TestFilesGroupBox.Controls.Add(this.AutomaticRadioButton);
            this.TestFilesGroupBox.Controls.Add(this.CustomPathTextBox);
            this.TestFilesGroupBox.Controls.Add(this.label8);
            this.TestFilesGroupBox.Controls.Add(this.comboBox1);
            this.TestFilesGroupBox.Controls.Add(this.ManualRadioButton);
            this.TestFilesGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.TestFilesGroupBox.Location = new System.Drawing.Point(5, 21);
            this.TestFilesGroupBox.Name = "TestFilesGroupBox";
            this.TestFilesGroupBox.Size = new System.Drawing.Size(212, 120);
            this.TestFilesGroupBox.TabIndex = 0;
            this.TestFilesGroupBox.TabStop = false;
            this.TestFilesGroupBox.Text = "Test Files";
            // 
            // AutomaticRadioButton
            // 
            this.AutomaticRadioButton.AutoCheck = false;
            this.AutomaticRadioButton.AutoSize = true;
            this.AutomaticRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AutomaticRadioButton.Location = new System.Drawing.Point(13, 20);
            this.AutomaticRadioButton.Name = "AutomaticRadioButton";
            this.AutomaticRadioButton.Size = new System.Drawing.Size(133, 17);
            this.AutomaticRadioButton.TabIndex = 1;
            this.AutomaticRadioButton.TabStop = true;
            this.AutomaticRadioButton.Text = "Auto generate test files";
            this.AutomaticRadioButton.UseVisualStyleBackColor = true;
            this.AutomaticRadioButton.Click += new System.EventHandler(this.AutomaticRadioButton_Click);
            // 
            // CustomPathTextBox
            // 
            this.CustomPathTextBox.Enabled = false;
            this.CustomPathTextBox.Location = new System.Drawing.Point(32, 91);
            this.CustomPathTextBox.Name = "CustomPathTextBox";
            this.CustomPathTextBox.ReadOnly = true;
            this.CustomPathTextBox.Size = new System.Drawing.Size(164, 20);
            this.CustomPathTextBox.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(32, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Individual files up to";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "500 KB",
            "1 MB",
            "10 MB",
            "100 MB",
            "1 GB",
            "10 GB"});
            this.comboBox1.Location = new System.Drawing.Point(137, 41);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(62, 21);
            this.comboBox1.TabIndex = 2;
            // 
            // ManualRadioButton
            // 
            this.ManualRadioButton.AutoCheck = false;
            this.ManualRadioButton.AutoSize = true;
            this.ManualRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ManualRadioButton.Location = new System.Drawing.Point(13, 67);
            this.ManualRadioButton.Name = "ManualRadioButton";
            this.ManualRadioButton.Size = new System.Drawing.Size(190, 17);
            this.ManualRadioButton.TabIndex = 3;
            this.ManualRadioButton.Text = "Manually select folder with test files";
            this.ManualRadioButton.UseVisualStyleBackColor = true;
            this.ManualRadioButton.Click += new System.EventHandler(this.ManualRadioButton_Click);
            // 
            // TestDurationGroupBox
            // 
            this.TestDurationGroupBox.Controls.Add(this.label7);
            this.TestDurationGroupBox.Controls.Add(this.label6);
            this.TestDurationGroupBox.Controls.Add(this.MinutesTextBox);
            this.TestDurationGroupBox.Controls.Add(this.HoursTextBox);
            this.TestDurationGroupBox.Controls.Add(this.IterationsTextBox);
            this.TestDurationGroupBox.Controls.Add(this.TimeRadioButton);
            this.TestDurationGroupBox.Controls.Add(this.IterationsRadioButton);
            this.TestDurationGroupBox.Controls.Add(this.InfiniteRadioButton);
            this.TestDurationGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.TestDurationGroupBox.Location = new System.Drawing.Point(222, 22);
            this.TestDurationGroupBox.Name = "TestDurationGroupBox";
            this.TestDurationGroupBox.Size = new System.Drawing.Size(233, 120);
            this.TestDurationGroupBox.TabIndex = 0;
            this.TestDurationGroupBox.TabStop = false;
            this.TestDurationGroupBox.Text = "Test Duration";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(198, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "mins";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(146, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "hrs";
            // 
            // MinutesTextBox
            // 
            this.MinutesTextBox.Location = new System.Drawing.Point(166, 86);
            this.MinutesTextBox.MaxLength = 2;
            this.MinutesTextBox.Name = "MinutesTextBox";
            this.MinutesTextBox.Size = new System.Drawing.Size(30, 20);
            this.MinutesTextBox.TabIndex = 10;
            this.MinutesTextBox.Text = "10";
            this.MinutesTextBox.TextChanged += new System.EventHandler(this.MinutesTextBox_TextChanged);
            // 
            // HoursTextBox
            // 
            this.HoursTextBox.Location = new System.Drawing.Point(115, 85);
            this.HoursTextBox.MaxLength = 2;
            this.HoursTextBox.Name = "HoursTextBox";
            this.HoursTextBox.Size = new System.Drawing.Size(30, 20);
            this.HoursTextBox.TabIndex = 9;
            this.HoursTextBox.Text = "0";
            this.HoursTextBox.TextChanged += new System.EventHandler(this.HoursTextBox_TextChanged);
            // 
            // IterationsTextBox
            // 
            this.IterationsTextBox.Location = new System.Drawing.Point(115, 53);
            this.IterationsTextBox.MaxLength = 3;
            this.IterationsTextBox.Name = "IterationsTextBox";
            this.IterationsTextBox.Size = new System.Drawing.Size(82, 20);
            this.IterationsTextBox.TabIndex = 7;
            this.IterationsTextBox.Text = "5";
            this.IterationsTextBox.TextChanged += new System.EventHandler(this.IterationsTextBox_TextChanged);
            // 
            // TimeRadioButton
            // 
            this.TimeRadioButton.AutoCheck = false;
            this.TimeRadioButton.AutoSize = true;
            this.TimeRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TimeRadioButton.Location = new System.Drawing.Point(10, 86);
            this.TimeRadioButton.Name = "TimeRadioButton";
            this.TimeRadioButton.Size = new System.Drawing.Size(79, 17);
            this.TimeRadioButton.TabIndex = 8;
            this.TimeRadioButton.Text = "Limit in time";
            this.TimeRadioButton.UseVisualStyleBackColor = true;
            this.TimeRadioButton.Click += new System.EventHandler(this.TimeRadioButton_Click);
            // 
            // IterationsRadioButton
            // 
            this.IterationsRadioButton.AutoCheck = false;
            this.IterationsRadioButton.AutoSize = true;
            this.IterationsRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IterationsRadioButton.Location = new System.Drawing.Point(10, 54);
            this.IterationsRadioButton.Name = "IterationsRadioButton";
            this.IterationsRadioButton.Size = new System.Drawing.Size(102, 17);
            this.IterationsRadioButton.TabIndex = 6;
            this.IterationsRadioButton.TabStop = true;
            this.IterationsRadioButton.Text = "Limit in iterations";
            this.IterationsRadioButton.UseVisualStyleBackColor = true;
            this.IterationsRadioButton.Click += new System.EventHandler(this.IterationsRadioButton_Click);
            // 
            // InfiniteRadioButton
            // 
            this.InfiniteRadioButton.AutoCheck = false;
            this.InfiniteRadioButton.AutoSize = true;
            this.InfiniteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.InfiniteRadioButton.Location = new System.Drawing.Point(10, 25);
            this.InfiniteRadioButton.Name = "InfiniteRadioButton";
            this.InfiniteRadioButton.Size = new System.Drawing.Size(164, 17);
            this.InfiniteRadioButton.TabIndex = 5;
            this.InfiniteRadioButton.Text = "Infinite (Manual stop required)";
            this.InfiniteRadioButton.UseVisualStyleBackColor = true;
            this.InfiniteRadioButton.Click += new System.EventHandler(this.InfiniteRadioButton_Click);
            // 
            // CancelConfigButton
            // 
            this.CancelConfigButton.Location = new System.Drawing.Point(402, 173);
            this.CancelConfigButton.Name = "CancelConfigButton";
            this.CancelConfigButton.Size = new System.Drawing.Size(75, 23);
            this.CancelConfigButton.TabIndex = 12;
            this.CancelConfigButton.Text = "Cancel";
            this.CancelConfigButton.UseVisualStyleBackColor = true;
            this.CancelConfigButton.Click += new System.EventHandler(this.CancelConfigButton_Click);
            // 
            // OkConfigButton
            // 
            this.OkConfigButton.Location = new System.Drawing.Point(321, 173);
            this.OkConfigButton.Name = "OkConfigButton";
            this.OkConfigButton.Size = new System.Drawing.Size(75, 23);
            this.OkConfigButton.TabIndex = 11;
            this.OkConfigButton.Text = "OK";
            this.OkConfigButton.UseVisualStyleBackColor = true;
            this.OkConfigButton.Click += new System.EventHandler(this.OkConfigButton_Click);
            // 
            // TestConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 203);
            this.ControlBox = false;
            this.Controls.Add(this.OkConfigButton);
            this.Controls.Add(this.CancelConfigButton);
            this.Controls.Add(this.FilesTransferGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TestConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test Configuration";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.TestConfiguration_Shown);
            this.VisibleChanged += new System.EventHandler(this.TestConfiguration_VisibleChanged);
            this.FilesTransferGroupBox.ResumeLayout(false);
            this.PartitionGroupBox.ResumeLayout(false);
            this.PartitionGroupBox.PerformLayout();
            this.TestFilesGroupBox.ResumeLayout(false);
            this.TestFilesGroupBox.PerformLayout();
            this.TestDurationGroupBox.ResumeLayout(false);
            this.TestDurationGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox FilesTransferGroupBox;
        private System.Windows.Forms.GroupBox TestFilesGroupBox;
        private System.Windows.Forms.TextBox CustomPathTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.RadioButton ManualRadioButton;
        private System.Windows.Forms.GroupBox TestDurationGroupBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox MinutesTextBox;
        private System.Windows.Forms.TextBox HoursTextBox;
        private System.Windows.Forms.TextBox IterationsTextBox;
        private System.Windows.Forms.RadioButton TimeRadioButton;
        private System.Windows.Forms.RadioButton IterationsRadioButton;
        private System.Windows.Forms.RadioButton InfiniteRadioButton;
        private System.Windows.Forms.Button CancelConfigButton;
        private System.Windows.Forms.Button OkConfigButton;
        private System.Windows.Forms.RadioButton AutomaticRadioButton;
        private System.Windows.Forms.GroupBox PartitionGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox FScomboBox;
        private System.Windows.Forms.CheckBox QuickFormatCheckBox;
    }
}
