namespace FlashBurner
{
    partial class Test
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager ( typeof ( Test ) );
			this.treeView1 = new System.Windows.Forms.TreeView ();
			this.imageList1 = new System.Windows.Forms.ImageList ( this.components );
			this.DiskInfoGroupBox = new System.Windows.Forms.GroupBox ();
			this.BytesLabel = new System.Windows.Forms.Label ();
			this.SectorsLabel = new System.Windows.Forms.Label ();
			this.TracksLabel = new System.Windows.Forms.Label ();
			this.CylindersLabel = new System.Windows.Forms.Label ();
			this.DiskSizeLabel = new System.Windows.Forms.Label ();
			this.label5 = new System.Windows.Forms.Label ();
			this.label4 = new System.Windows.Forms.Label ();
			this.label3 = new System.Windows.Forms.Label ();
			this.label2 = new System.Windows.Forms.Label ();
			this.label1 = new System.Windows.Forms.Label ();
			this.VolumeInfoGroupBox = new System.Windows.Forms.GroupBox ();
			this.FreeSpaceLabel = new System.Windows.Forms.Label ();
			this.UsedSpaceLabel = new System.Windows.Forms.Label ();
			this.FormatLabel = new System.Windows.Forms.Label ();
			this.VolumeSize = new System.Windows.Forms.Label ();
			this.DriveTypeLabel = new System.Windows.Forms.Label ();
			this.label11 = new System.Windows.Forms.Label ();
			this.label14 = new System.Windows.Forms.Label ();
			this.label12 = new System.Windows.Forms.Label ();
			this.label15 = new System.Windows.Forms.Label ();
			this.label13 = new System.Windows.Forms.Label ();
			this.StartButton = new System.Windows.Forms.Button ();
			this.groupBox1 = new System.Windows.Forms.GroupBox ();
			this.UsbVersionLabel = new System.Windows.Forms.Label ();
			this.USBlogoPictureBox = new System.Windows.Forms.PictureBox ();
			this.groupBox2 = new System.Windows.Forms.GroupBox ();
			this.groupBox5 = new System.Windows.Forms.GroupBox ();
			this.PartitionCheckBox = new System.Windows.Forms.CheckBox ();
			this.PartitionConfigButton = new System.Windows.Forms.Button ();
			this.FileTransferConfigButton = new System.Windows.Forms.Button ();
			this.DataIntegrityTestCheckBox = new System.Windows.Forms.CheckBox ();
			this.checkBox1 = new System.Windows.Forms.CheckBox ();
			this.groupBox3 = new System.Windows.Forms.GroupBox ();
			this.LogFileTextBox = new System.Windows.Forms.TextBox ();
			this.LogCheckBox = new System.Windows.Forms.CheckBox ();
			this.textBox1 = new System.Windows.Forms.RichTextBox ();
			this.groupBox4 = new System.Windows.Forms.GroupBox ();
			this.StatusLabel = new System.Windows.Forms.Label ();
			this.pictureBox1 = new System.Windows.Forms.PictureBox ();
			this.label16 = new System.Windows.Forms.Label ();
			this.ElapsedTimeLabel = new System.Windows.Forms.Label ();
			this.ErrorsLabel = new System.Windows.Forms.Label ();
			this.label10 = new System.Windows.Forms.Label ();
			this.IterationLabel = new System.Windows.Forms.Label ();
			this.label9 = new System.Windows.Forms.Label ();
			this.timer1 = new System.Windows.Forms.Timer ( this.components );
			this.imageList2 = new System.Windows.Forms.ImageList ( this.components );
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog ();
			this.toolTip1 = new System.Windows.Forms.ToolTip ( this.components );
			this.imageList3 = new System.Windows.Forms.ImageList ( this.components );
			this.DiskInfoGroupBox.SuspendLayout ();
			this.VolumeInfoGroupBox.SuspendLayout ();
			this.groupBox1.SuspendLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.USBlogoPictureBox ) ).BeginInit ();
			this.groupBox2.SuspendLayout ();
			this.groupBox5.SuspendLayout ();
			this.groupBox3.SuspendLayout ();
			this.groupBox4.SuspendLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit ();
			this.SuspendLayout ();
			//
			// treeView1
			//
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point ( 19, 23 );
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size ( 258, 178 );
			this.treeView1.TabIndex = 1;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler ( this.treeView1_AfterSelect );
			//
			// imageList1
			//
			this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject ( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName ( 0, "Disk.ico" );
			this.imageList1.Images.SetKeyName ( 1, "rect3278.png" );
			this.imageList1.Images.SetKeyName ( 2, "g3288.png" );
			//
			// DiskInfoGroupBox
			//
			this.DiskInfoGroupBox.Controls.Add ( this.BytesLabel );
			this.DiskInfoGroupBox.Controls.Add ( this.SectorsLabel );
			this.DiskInfoGroupBox.Controls.Add ( this.TracksLabel );
			this.DiskInfoGroupBox.Controls.Add ( this.CylindersLabel );
			this.DiskInfoGroupBox.Controls.Add ( this.DiskSizeLabel );
			this.DiskInfoGroupBox.Controls.Add ( this.label5 );
			this.DiskInfoGroupBox.Controls.Add ( this.label4 );
			this.DiskInfoGroupBox.Controls.Add ( this.label3 );
			this.DiskInfoGroupBox.Controls.Add ( this.label2 );
			this.DiskInfoGroupBox.Controls.Add ( this.label1 );
			this.DiskInfoGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.DiskInfoGroupBox.Location = new System.Drawing.Point ( 293, 62 );
			this.DiskInfoGroupBox.Name = "DiskInfoGroupBox";
			this.DiskInfoGroupBox.Size = new System.Drawing.Size ( 296, 140 );
			this.DiskInfoGroupBox.TabIndex = 3;
			this.DiskInfoGroupBox.TabStop = false;
			this.DiskInfoGroupBox.Text = "Disk Info";
			//
			// BytesLabel
			//
			this.BytesLabel.AutoSize = true;
			this.BytesLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BytesLabel.Location = new System.Drawing.Point ( 132, 113 );
			this.BytesLabel.Name = "BytesLabel";
			this.BytesLabel.Size = new System.Drawing.Size ( 80, 13 );
			this.BytesLabel.TabIndex = 9;
			this.BytesLabel.Text = "BytesPerSector";
			//
			// SectorsLabel
			//
			this.SectorsLabel.AutoSize = true;
			this.SectorsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SectorsLabel.Location = new System.Drawing.Point ( 132, 90 );
			this.SectorsLabel.Name = "SectorsLabel";
			this.SectorsLabel.Size = new System.Drawing.Size ( 43, 13 );
			this.SectorsLabel.TabIndex = 8;
			this.SectorsLabel.Text = "Sectors";
			//
			// TracksLabel
			//
			this.TracksLabel.AutoSize = true;
			this.TracksLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TracksLabel.Location = new System.Drawing.Point ( 132, 66 );
			this.TracksLabel.Name = "TracksLabel";
			this.TracksLabel.Size = new System.Drawing.Size ( 40, 13 );
			this.TracksLabel.TabIndex = 7;
			this.TracksLabel.Text = "Tracks";
			//
			// CylindersLabel
			//
			this.CylindersLabel.AutoSize = true;
			this.CylindersLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.CylindersLabel.Location = new System.Drawing.Point ( 132, 43 );
			this.CylindersLabel.Name = "CylindersLabel";
			this.CylindersLabel.Size = new System.Drawing.Size ( 49, 13 );
			this.CylindersLabel.TabIndex = 6;
			this.CylindersLabel.Text = "Cylinders";
			//
			// DiskSizeLabel
			//
			this.DiskSizeLabel.AutoSize = true;
			this.DiskSizeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DiskSizeLabel.Location = new System.Drawing.Point ( 132, 21 );
			this.DiskSizeLabel.Name = "DiskSizeLabel";
			this.DiskSizeLabel.Size = new System.Drawing.Size ( 48, 13 );
			this.DiskSizeLabel.TabIndex = 5;
			this.DiskSizeLabel.Text = "DiskSize";
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point ( 15, 113 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size ( 89, 13 );
			this.label5.TabIndex = 4;
			this.label5.Text = "Bytes per sector :";
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label4.Location = new System.Drawing.Point ( 15, 90 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size ( 94, 13 );
			this.label4.TabIndex = 3;
			this.label4.Text = "Sectors per track :";
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Location = new System.Drawing.Point ( 14, 66 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size ( 106, 13 );
			this.label3.TabIndex = 2;
			this.label3.Text = " Tracks per cylinder :";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point ( 15, 43 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size ( 109, 13 );
			this.label2.TabIndex = 1;
			this.label2.Text = "Number of cylinders : ";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point ( 15, 21 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size ( 36, 13 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Size : ";
			//
			// VolumeInfoGroupBox
			//
			this.VolumeInfoGroupBox.Controls.Add ( this.FreeSpaceLabel );
			this.VolumeInfoGroupBox.Controls.Add ( this.UsedSpaceLabel );
			this.VolumeInfoGroupBox.Controls.Add ( this.FormatLabel );
			this.VolumeInfoGroupBox.Controls.Add ( this.VolumeSize );
			this.VolumeInfoGroupBox.Controls.Add ( this.DriveTypeLabel );
			this.VolumeInfoGroupBox.Controls.Add ( this.label11 );
			this.VolumeInfoGroupBox.Controls.Add ( this.label14 );
			this.VolumeInfoGroupBox.Controls.Add ( this.label12 );
			this.VolumeInfoGroupBox.Controls.Add ( this.label15 );
			this.VolumeInfoGroupBox.Controls.Add ( this.label13 );
			this.VolumeInfoGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.VolumeInfoGroupBox.Location = new System.Drawing.Point ( 293, 61 );
			this.VolumeInfoGroupBox.Name = "VolumeInfoGroupBox";
			this.VolumeInfoGroupBox.Size = new System.Drawing.Size ( 296, 140 );
			this.VolumeInfoGroupBox.TabIndex = 10;
			this.VolumeInfoGroupBox.TabStop = false;
			this.VolumeInfoGroupBox.Text = "Volume Info";
			//
			// FreeSpaceLabel
			//
			this.FreeSpaceLabel.AutoSize = true;
			this.FreeSpaceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FreeSpaceLabel.Location = new System.Drawing.Point ( 133, 113 );
			this.FreeSpaceLabel.Name = "FreeSpaceLabel";
			this.FreeSpaceLabel.Size = new System.Drawing.Size ( 62, 13 );
			this.FreeSpaceLabel.TabIndex = 9;
			this.FreeSpaceLabel.Text = "Free Space";
			//
			// UsedSpaceLabel
			//
			this.UsedSpaceLabel.AutoSize = true;
			this.UsedSpaceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.UsedSpaceLabel.Location = new System.Drawing.Point ( 133, 90 );
			this.UsedSpaceLabel.Name = "UsedSpaceLabel";
			this.UsedSpaceLabel.Size = new System.Drawing.Size ( 66, 13 );
			this.UsedSpaceLabel.TabIndex = 8;
			this.UsedSpaceLabel.Text = "Used Space";
			//
			// FormatLabel
			//
			this.FormatLabel.AutoSize = true;
			this.FormatLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormatLabel.Location = new System.Drawing.Point ( 132, 43 );
			this.FormatLabel.Name = "FormatLabel";
			this.FormatLabel.Size = new System.Drawing.Size ( 39, 13 );
			this.FormatLabel.TabIndex = 6;
			this.FormatLabel.Text = "Format";
			//
			// VolumeSize
			//
			this.VolumeSize.AutoSize = true;
			this.VolumeSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.VolumeSize.Location = new System.Drawing.Point ( 133, 66 );
			this.VolumeSize.Name = "VolumeSize";
			this.VolumeSize.Size = new System.Drawing.Size ( 48, 13 );
			this.VolumeSize.TabIndex = 5;
			this.VolumeSize.Text = "DiskSize";
			//
			// DriveTypeLabel
			//
			this.DriveTypeLabel.AutoSize = true;
			this.DriveTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DriveTypeLabel.Location = new System.Drawing.Point ( 132, 21 );
			this.DriveTypeLabel.Name = "DriveTypeLabel";
			this.DriveTypeLabel.Size = new System.Drawing.Size ( 31, 13 );
			this.DriveTypeLabel.TabIndex = 7;
			this.DriveTypeLabel.Text = "Type";
			//
			// label11
			//
			this.label11.AutoSize = true;
			this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label11.Location = new System.Drawing.Point ( 16, 113 );
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size ( 66, 13 );
			this.label11.TabIndex = 4;
			this.label11.Text = "Free space :";
			//
			// label14
			//
			this.label14.AutoSize = true;
			this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label14.Location = new System.Drawing.Point ( 15, 43 );
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size ( 67, 13 );
			this.label14.TabIndex = 1;
			this.label14.Text = "File system : ";
			//
			// label12
			//
			this.label12.AutoSize = true;
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point ( 15, 90 );
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size ( 70, 13 );
			this.label12.TabIndex = 3;
			this.label12.Text = "Used space :";
			//
			// label15
			//
			this.label15.AutoSize = true;
			this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label15.Location = new System.Drawing.Point ( 16, 66 );
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size ( 57, 13 );
			this.label15.TabIndex = 0;
			this.label15.Text = "Capacity : ";
			//
			// label13
			//
			this.label13.AutoSize = true;
			this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label13.Location = new System.Drawing.Point ( 15, 21 );
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size ( 37, 13 );
			this.label13.TabIndex = 2;
			this.label13.Text = "Type :";
			//
			// StartButton
			//
			this.StartButton.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.StartButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.StartButton.Location = new System.Drawing.Point ( 433, 30 );
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size ( 156, 60 );
			this.StartButton.TabIndex = 7;
			this.StartButton.Text = "Start";
			this.toolTip1.SetToolTip ( this.StartButton, "Start / Stop (Ctrl + Shift + S)" );
			this.StartButton.UseVisualStyleBackColor = true;
			this.StartButton.Click += new System.EventHandler ( this.button1_Click );
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add ( this.UsbVersionLabel );
			this.groupBox1.Controls.Add ( this.USBlogoPictureBox );
			this.groupBox1.Controls.Add ( this.DiskInfoGroupBox );
			this.groupBox1.Controls.Add ( this.VolumeInfoGroupBox );
			this.groupBox1.Controls.Add ( this.treeView1 );
			this.groupBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.groupBox1.Location = new System.Drawing.Point ( 12, 12 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size ( 602, 218 );
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "1.- Select a volume to test";
			//
			// UsbVersionLabel
			//
			this.UsbVersionLabel.AutoSize = true;
			this.UsbVersionLabel.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.UsbVersionLabel.Location = new System.Drawing.Point ( 368, 25 );
			this.UsbVersionLabel.Name = "UsbVersionLabel";
			this.UsbVersionLabel.Size = new System.Drawing.Size ( 100, 29 );
			this.UsbVersionLabel.TabIndex = 12;
			this.UsbVersionLabel.Text = "USB 3.0";
			//
			// USBlogoPictureBox
			//
			this.USBlogoPictureBox.Image = ( (System.Drawing.Image)( resources.GetObject ( "USBlogoPictureBox.Image" ) ) );
			this.USBlogoPictureBox.Location = new System.Drawing.Point ( 488, 19 );
			this.USBlogoPictureBox.Name = "USBlogoPictureBox";
			this.USBlogoPictureBox.Size = new System.Drawing.Size ( 100, 40 );
			this.USBlogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.USBlogoPictureBox.TabIndex = 11;
			this.USBlogoPictureBox.TabStop = false;
			this.USBlogoPictureBox.Visible = false;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add ( this.groupBox5 );
			this.groupBox2.Controls.Add ( this.checkBox1 );
			this.groupBox2.Controls.Add ( this.StartButton );
			this.groupBox2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.groupBox2.Location = new System.Drawing.Point ( 12, 236 );
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size ( 602, 117 );
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "2.- Configure and execute your tests";
			//
			// groupBox5
			//
			this.groupBox5.Controls.Add ( this.PartitionCheckBox );
			this.groupBox5.Controls.Add ( this.PartitionConfigButton );
			this.groupBox5.Controls.Add ( this.FileTransferConfigButton );
			this.groupBox5.Controls.Add ( this.DataIntegrityTestCheckBox );
			this.groupBox5.Location = new System.Drawing.Point ( 15, 17 );
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size ( 270, 88 );
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			//
			// PartitionCheckBox
			//
			this.PartitionCheckBox.AutoSize = true;
			this.PartitionCheckBox.Checked = true;
			this.PartitionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.PartitionCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PartitionCheckBox.Location = new System.Drawing.Point ( 19, 24 );
			this.PartitionCheckBox.Name = "PartitionCheckBox";
			this.PartitionCheckBox.Size = new System.Drawing.Size ( 164, 17 );
			this.PartitionCheckBox.TabIndex = 2;
			this.PartitionCheckBox.Text = "Partition Creation && Formating";
			this.PartitionCheckBox.UseVisualStyleBackColor = true;
			this.PartitionCheckBox.CheckedChanged += new System.EventHandler ( this.PartitionCheckBox_CheckedChanged );
			//
			// PartitionConfigButton
			//
			this.PartitionConfigButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PartitionConfigButton.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.PartitionConfigButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PartitionConfigButton.Location = new System.Drawing.Point ( 194, 22 );
			this.PartitionConfigButton.Name = "PartitionConfigButton";
			this.PartitionConfigButton.Size = new System.Drawing.Size ( 54, 21 );
			this.PartitionConfigButton.TabIndex = 3;
			this.PartitionConfigButton.Text = "Config...";
			this.PartitionConfigButton.UseVisualStyleBackColor = true;
			this.PartitionConfigButton.Click += new System.EventHandler ( this.PartitionConfigButton_Click );
			//
			// FileTransferConfigButton
			//
			this.FileTransferConfigButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.FileTransferConfigButton.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.FileTransferConfigButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FileTransferConfigButton.Location = new System.Drawing.Point ( 194, 54 );
			this.FileTransferConfigButton.Name = "FileTransferConfigButton";
			this.FileTransferConfigButton.Size = new System.Drawing.Size ( 54, 21 );
			this.FileTransferConfigButton.TabIndex = 5;
			this.FileTransferConfigButton.Text = "Config...";
			this.FileTransferConfigButton.UseVisualStyleBackColor = true;
			this.FileTransferConfigButton.Click += new System.EventHandler ( this.FileTransferConfigButton_Click );
			//
			// DataIntegrityTestCheckBox
			//
			this.DataIntegrityTestCheckBox.AutoSize = true;
			this.DataIntegrityTestCheckBox.Checked = true;
			this.DataIntegrityTestCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.DataIntegrityTestCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DataIntegrityTestCheckBox.Location = new System.Drawing.Point ( 19, 56 );
			this.DataIntegrityTestCheckBox.Name = "DataIntegrityTestCheckBox";
			this.DataIntegrityTestCheckBox.Size = new System.Drawing.Size ( 169, 17 );
			this.DataIntegrityTestCheckBox.TabIndex = 4;
			this.DataIntegrityTestCheckBox.Text = "Data Transfer Integrity Testing";
			this.DataIntegrityTestCheckBox.UseVisualStyleBackColor = true;
			this.DataIntegrityTestCheckBox.CheckedChanged += new System.EventHandler ( this.DataIntegrityTestCheckBox_CheckedChanged );
			//
			// checkBox1
			//
			this.checkBox1.AutoSize = true;
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBox1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.checkBox1.Location = new System.Drawing.Point ( 301, 39 );
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size ( 106, 17 );
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "Stop on first error";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler ( this.checkBox1_CheckedChanged );
			//
			// groupBox3
			//
			this.groupBox3.Controls.Add ( this.LogFileTextBox );
			this.groupBox3.Controls.Add ( this.LogCheckBox );
			this.groupBox3.Controls.Add ( this.textBox1 );
			this.groupBox3.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.groupBox3.Location = new System.Drawing.Point ( 12, 359 );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size ( 451, 223 );
			this.groupBox3.TabIndex = 14;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Test Log";
			//
			// LogFileTextBox
			//
			this.LogFileTextBox.Location = new System.Drawing.Point ( 125, 191 );
			this.LogFileTextBox.Name = "LogFileTextBox";
			this.LogFileTextBox.ReadOnly = true;
			this.LogFileTextBox.Size = new System.Drawing.Size ( 311, 20 );
			this.LogFileTextBox.TabIndex = 0;
			//
			// LogCheckBox
			//
			this.LogCheckBox.AutoCheck = false;
			this.LogCheckBox.AutoSize = true;
			this.LogCheckBox.Checked = true;
			this.LogCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.LogCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LogCheckBox.Location = new System.Drawing.Point ( 15, 194 );
			this.LogCheckBox.Name = "LogCheckBox";
			this.LogCheckBox.Size = new System.Drawing.Size ( 113, 17 );
			this.LogCheckBox.TabIndex = 8;
			this.LogCheckBox.Text = "Save log into a file";
			this.LogCheckBox.UseVisualStyleBackColor = true;
			this.LogCheckBox.Click += new System.EventHandler ( this.LogCheckBox_Click );
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point ( 15, 21 );
			this.textBox1.MaxLength = 0;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size ( 421, 164 );
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler ( this.textBox1_TextChanged );
			//
			// groupBox4
			//
			this.groupBox4.Controls.Add ( this.StatusLabel );
			this.groupBox4.Controls.Add ( this.pictureBox1 );
			this.groupBox4.Controls.Add ( this.label16 );
			this.groupBox4.Controls.Add ( this.ElapsedTimeLabel );
			this.groupBox4.Controls.Add ( this.ErrorsLabel );
			this.groupBox4.Controls.Add ( this.label10 );
			this.groupBox4.Controls.Add ( this.IterationLabel );
			this.groupBox4.Controls.Add ( this.label9 );
			this.groupBox4.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.groupBox4.Location = new System.Drawing.Point ( 469, 359 );
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size ( 145, 223 );
			this.groupBox4.TabIndex = 15;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Test Result";
			//
			// StatusLabel
			//
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Font = new System.Drawing.Font ( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.StatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.StatusLabel.Location = new System.Drawing.Point ( 41, 190 );
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size ( 70, 20 );
			this.StatusLabel.TabIndex = 9;
			this.StatusLabel.Text = "Stopped";
			//
			// pictureBox1
			//
			this.pictureBox1.Image = ( (System.Drawing.Image)( resources.GetObject ( "pictureBox1.Image" ) ) );
			this.pictureBox1.InitialImage = ( (System.Drawing.Image)( resources.GetObject ( "pictureBox1.InitialImage" ) ) );
			this.pictureBox1.Location = new System.Drawing.Point ( 31, 104 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size ( 91, 74 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			//
			// label16
			//
			this.label16.AutoSize = true;
			this.label16.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label16.Location = new System.Drawing.Point ( 13, 27 );
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size ( 49, 13 );
			this.label16.TabIndex = 6;
			this.label16.Text = "E. Time :";
			//
			// ElapsedTimeLabel
			//
			this.ElapsedTimeLabel.AutoSize = true;
			this.ElapsedTimeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ElapsedTimeLabel.Location = new System.Drawing.Point ( 71, 27 );
			this.ElapsedTimeLabel.Name = "ElapsedTimeLabel";
			this.ElapsedTimeLabel.Size = new System.Drawing.Size ( 61, 13 );
			this.ElapsedTimeLabel.TabIndex = 5;
			this.ElapsedTimeLabel.Text = "00 : 00 : 00";
			//
			// ErrorsLabel
			//
			this.ErrorsLabel.AutoSize = true;
			this.ErrorsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ErrorsLabel.Location = new System.Drawing.Point ( 71, 64 );
			this.ErrorsLabel.Name = "ErrorsLabel";
			this.ErrorsLabel.Size = new System.Drawing.Size ( 13, 13 );
			this.ErrorsLabel.TabIndex = 3;
			this.ErrorsLabel.Text = "0";
			//
			// label10
			//
			this.label10.AutoSize = true;
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point ( 13, 64 );
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size ( 43, 13 );
			this.label10.TabIndex = 2;
			this.label10.Text = "Errors : ";
			//
			// IterationLabel
			//
			this.IterationLabel.AutoSize = true;
			this.IterationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.IterationLabel.Location = new System.Drawing.Point ( 71, 46 );
			this.IterationLabel.Name = "IterationLabel";
			this.IterationLabel.Size = new System.Drawing.Size ( 13, 13 );
			this.IterationLabel.TabIndex = 1;
			this.IterationLabel.Text = "0";
			//
			// label9
			//
			this.label9.AutoSize = true;
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point ( 13, 46 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size ( 54, 13 );
			this.label9.TabIndex = 0;
			this.label9.Text = "Iteration : ";
			//
			// imageList2
			//
			this.imageList2.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject ( "imageList2.ImageStream" ) ) );
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName ( 0, "button_off.png" );
			this.imageList2.Images.SetKeyName ( 1, "button_yellow.png" );
			this.imageList2.Images.SetKeyName ( 2, "button_green.png" );
			this.imageList2.Images.SetKeyName ( 3, "button_red.png" );
			//
			// openFileDialog1
			//
			this.openFileDialog1.CheckFileExists = false;
			this.openFileDialog1.FileName = "TUSB926x_TestLog.txt";
			this.openFileDialog1.Filter = "Text File (*.txt) | *.txt";
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler ( this.openFileDialog1_FileOk );
			//
			// imageList3
			//
			this.imageList3.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject ( "imageList3.ImageStream" ) ) );
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList3.Images.SetKeyName ( 0, "original_usb.gif" );
			this.imageList3.Images.SetKeyName ( 1, "hispeed_usb.gif" );
			this.imageList3.Images.SetKeyName ( 2, "superspeed_usb.gif" );
			//
			// Test
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size ( 627, 594 );
			this.Controls.Add ( this.groupBox4 );
			this.Controls.Add ( this.groupBox3 );
			this.Controls.Add ( this.groupBox2 );
			this.Controls.Add ( this.groupBox1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject ( "$this.Icon" ) ) );
			this.KeyPreview = true;
			this.Name = "Test";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TUSB926x scratchpad test";
			this.Load += new System.EventHandler ( this.Test_Load );
			this.KeyUp += new System.Windows.Forms.KeyEventHandler ( this.Test_KeyUp );
			this.DiskInfoGroupBox.ResumeLayout ( false );
			this.DiskInfoGroupBox.PerformLayout ();
			this.VolumeInfoGroupBox.ResumeLayout ( false );
			this.VolumeInfoGroupBox.PerformLayout ();
			this.groupBox1.ResumeLayout ( false );
			this.groupBox1.PerformLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.USBlogoPictureBox ) ).EndInit ();
			this.groupBox2.ResumeLayout ( false );
			this.groupBox2.PerformLayout ();
			this.groupBox5.ResumeLayout ( false );
			this.groupBox5.PerformLayout ();
			this.groupBox3.ResumeLayout ( false );
			this.groupBox3.PerformLayout ();
			this.groupBox4.ResumeLayout ( false );
			this.groupBox4.PerformLayout ();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit ();
			this.ResumeLayout ( false );
        }

        #endregion
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox DiskInfoGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label SectorsLabel;
        private System.Windows.Forms.Label TracksLabel;
        private System.Windows.Forms.Label CylindersLabel;
        private System.Windows.Forms.Label DiskSizeLabel;
        private System.Windows.Forms.Label BytesLabel;
        private System.Windows.Forms.GroupBox VolumeInfoGroupBox;
        private System.Windows.Forms.Label FreeSpaceLabel;
        private System.Windows.Forms.Label UsedSpaceLabel;
        private System.Windows.Forms.Label DriveTypeLabel;
        private System.Windows.Forms.Label FormatLabel;
        private System.Windows.Forms.Label VolumeSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label IterationLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label ErrorsLabel;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label ElapsedTimeLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.RichTextBox textBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox LogCheckBox;
        private System.Windows.Forms.TextBox LogFileTextBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button FileTransferConfigButton;
        private System.Windows.Forms.CheckBox PartitionCheckBox;
        private System.Windows.Forms.CheckBox DataIntegrityTestCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button PartitionConfigButton;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.PictureBox USBlogoPictureBox;
        private System.Windows.Forms.Label UsbVersionLabel;
        private System.Windows.Forms.ImageList imageList3;
    }
}
