namespace IdentImage
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.RxListView = new System.Windows.Forms.ListView();
            this.Number = new System.Windows.Forms.ColumnHeader();
            this.Time = new System.Windows.Forms.ColumnHeader();
            this.Bytes = new System.Windows.Forms.ColumnHeader();
            this.Data = new System.Windows.Forms.ColumnHeader();
            this.control_panel = new System.Windows.Forms.Panel();
            this.aiming_comboBox = new System.Windows.Forms.ComboBox();
            this.aiming_label = new System.Windows.Forms.Label();
            this.illumination_comboBox = new System.Windows.Forms.ComboBox();
            this.illumination_label = new System.Windows.Forms.Label();
            this.txcoords_checkBox = new System.Windows.Forms.CheckBox();
            this.gain_value_label = new System.Windows.Forms.Label();
            this.exp_value_label = new System.Windows.Forms.Label();
            this.gain_value_bar = new System.Windows.Forms.HScrollBar();
            this.exp_value_bar = new System.Windows.Forms.HScrollBar();
            this.autoExp_checkBox = new System.Windows.Forms.CheckBox();
            this.save_button = new System.Windows.Forms.Button();
            this.browse_button = new System.Windows.Forms.Button();
            this.symbol_label2 = new System.Windows.Forms.Label();
            this.image_saving_path = new System.Windows.Forms.TextBox();
            this.save_image_checkBox = new System.Windows.Forms.CheckBox();
            this.symbol_label1 = new System.Windows.Forms.Label();
            this.y_label = new System.Windows.Forms.Label();
            this.x_label = new System.Windows.Forms.Label();
            this.ROI_ye_numeric = new System.Windows.Forms.NumericUpDown();
            this.ROI_ys_numeric = new System.Windows.Forms.NumericUpDown();
            this.ROI_xe_numeric = new System.Windows.Forms.NumericUpDown();
            this.ROI_xs_numeric = new System.Windows.Forms.NumericUpDown();
            this.roi_label = new System.Windows.Forms.Label();
            this.scan_button = new System.Windows.Forms.Button();
            this.snapshot_button = new System.Windows.Forms.Button();
            this.connection_panel = new System.Windows.Forms.Panel();
            this.rx_panel = new System.Windows.Forms.Panel();
            this.load_img_progressBar = new System.Windows.Forms.ProgressBar();
            this.image_view_wnd = new System.Windows.Forms.PictureBox();
            this.repeat_scan_checkBox = new System.Windows.Forms.CheckBox();
            this.scan_panel = new System.Windows.Forms.Panel();
            this.fw_version_label = new System.Windows.Forms.Label();
            this.control_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_ye_numeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_ys_numeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_xe_numeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_xs_numeric)).BeginInit();
            this.rx_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.image_view_wnd)).BeginInit();
            this.scan_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RxListView
            // 
            this.RxListView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.RxListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Number,
            this.Time,
            this.Bytes,
            this.Data});
            this.RxListView.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.RxListView.FullRowSelect = true;
            this.RxListView.GridLines = true;
            this.RxListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.RxListView.HideSelection = false;
            this.RxListView.Location = new System.Drawing.Point(12, 395);
            this.RxListView.Name = "RxListView";
            this.RxListView.Size = new System.Drawing.Size(482, 412);
            this.RxListView.TabIndex = 2;
            this.RxListView.UseCompatibleStateImageBehavior = false;
            this.RxListView.View = System.Windows.Forms.View.Details;
            // 
            // Number
            // 
            this.Number.Text = "No.";
            this.Number.Width = 46;
            // 
            // Time
            // 
            this.Time.Text = "Time";
            this.Time.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Time.Width = 57;
            // 
            // Bytes
            // 
            this.Bytes.Text = "Bytes";
            this.Bytes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Bytes.Width = 59;
            // 
            // Data
            // 
            this.Data.Text = "Data";
            this.Data.Width = 303;
            // 
            // control_panel
            // 
            this.control_panel.Controls.Add(this.aiming_comboBox);
            this.control_panel.Controls.Add(this.aiming_label);
            this.control_panel.Controls.Add(this.illumination_comboBox);
            this.control_panel.Controls.Add(this.illumination_label);
            this.control_panel.Controls.Add(this.txcoords_checkBox);
            this.control_panel.Controls.Add(this.gain_value_label);
            this.control_panel.Controls.Add(this.exp_value_label);
            this.control_panel.Controls.Add(this.gain_value_bar);
            this.control_panel.Controls.Add(this.exp_value_bar);
            this.control_panel.Controls.Add(this.autoExp_checkBox);
            this.control_panel.Controls.Add(this.save_button);
            this.control_panel.Controls.Add(this.browse_button);
            this.control_panel.Controls.Add(this.symbol_label2);
            this.control_panel.Controls.Add(this.image_saving_path);
            this.control_panel.Controls.Add(this.save_image_checkBox);
            this.control_panel.Controls.Add(this.symbol_label1);
            this.control_panel.Controls.Add(this.y_label);
            this.control_panel.Controls.Add(this.x_label);
            this.control_panel.Controls.Add(this.ROI_ye_numeric);
            this.control_panel.Controls.Add(this.ROI_ys_numeric);
            this.control_panel.Controls.Add(this.ROI_xe_numeric);
            this.control_panel.Controls.Add(this.ROI_xs_numeric);
            this.control_panel.Controls.Add(this.roi_label);
            this.control_panel.Enabled = false;
            this.control_panel.Location = new System.Drawing.Point(504, 342);
            this.control_panel.Name = "control_panel";
            this.control_panel.Size = new System.Drawing.Size(402, 359);
            this.control_panel.TabIndex = 19;
            // 
            // aiming_comboBox
            // 
            this.aiming_comboBox.FormattingEnabled = true;
            this.aiming_comboBox.Location = new System.Drawing.Point(289, 217);
            this.aiming_comboBox.Name = "aiming_comboBox";
            this.aiming_comboBox.Size = new System.Drawing.Size(105, 25);
            this.aiming_comboBox.TabIndex = 46;
            this.aiming_comboBox.SelectedIndexChanged += new System.EventHandler(this.aiming_comboBox_SelectedIndexChanged);
            // 
            // aiming_label
            // 
            this.aiming_label.AutoSize = true;
            this.aiming_label.ForeColor = System.Drawing.Color.DarkCyan;
            this.aiming_label.Location = new System.Drawing.Point(226, 220);
            this.aiming_label.Name = "aiming_label";
            this.aiming_label.Size = new System.Drawing.Size(57, 17);
            this.aiming_label.TabIndex = 45;
            this.aiming_label.Text = "Aiming :";
            // 
            // illumination_comboBox
            // 
            this.illumination_comboBox.FormattingEnabled = true;
            this.illumination_comboBox.Location = new System.Drawing.Point(104, 217);
            this.illumination_comboBox.Name = "illumination_comboBox";
            this.illumination_comboBox.Size = new System.Drawing.Size(95, 25);
            this.illumination_comboBox.TabIndex = 39;
            this.illumination_comboBox.SelectedIndexChanged += new System.EventHandler(this.illumination_comboBox_SelectedIndexChanged);
            // 
            // illumination_label
            // 
            this.illumination_label.AutoSize = true;
            this.illumination_label.ForeColor = System.Drawing.Color.DarkCyan;
            this.illumination_label.Location = new System.Drawing.Point(12, 220);
            this.illumination_label.Name = "illumination_label";
            this.illumination_label.Size = new System.Drawing.Size(86, 17);
            this.illumination_label.TabIndex = 40;
            this.illumination_label.Text = "Illumination :";
            // 
            // txcoords_checkBox
            // 
            this.txcoords_checkBox.AutoSize = true;
            this.txcoords_checkBox.ForeColor = System.Drawing.Color.DarkCyan;
            this.txcoords_checkBox.Location = new System.Drawing.Point(12, 53);
            this.txcoords_checkBox.Name = "txcoords_checkBox";
            this.txcoords_checkBox.Size = new System.Drawing.Size(162, 21);
            this.txcoords_checkBox.TabIndex = 32;
            this.txcoords_checkBox.Text = "Tx Coords Information";
            this.txcoords_checkBox.UseVisualStyleBackColor = true;
            this.txcoords_checkBox.CheckedChanged += new System.EventHandler(this.txcoords_checkBox_CheckedChanged);
            // 
            // gain_value_label
            // 
            this.gain_value_label.AutoSize = true;
            this.gain_value_label.ForeColor = System.Drawing.Color.DarkCyan;
            this.gain_value_label.Location = new System.Drawing.Point(280, 179);
            this.gain_value_label.Name = "gain_value_label";
            this.gain_value_label.Size = new System.Drawing.Size(45, 17);
            this.gain_value_label.TabIndex = 43;
            this.gain_value_label.Text = "Gain : ";
            // 
            // exp_value_label
            // 
            this.exp_value_label.AutoSize = true;
            this.exp_value_label.ForeColor = System.Drawing.Color.DarkCyan;
            this.exp_value_label.Location = new System.Drawing.Point(280, 125);
            this.exp_value_label.Name = "exp_value_label";
            this.exp_value_label.Size = new System.Drawing.Size(69, 17);
            this.exp_value_label.TabIndex = 42;
            this.exp_value_label.Text = "Exposure :";
            // 
            // gain_value_bar
            // 
            this.gain_value_bar.Enabled = false;
            this.gain_value_bar.Location = new System.Drawing.Point(14, 172);
            this.gain_value_bar.Maximum = 264;
            this.gain_value_bar.Minimum = 8;
            this.gain_value_bar.Name = "gain_value_bar";
            this.gain_value_bar.Size = new System.Drawing.Size(254, 26);
            this.gain_value_bar.TabIndex = 44;
            this.gain_value_bar.Value = 8;
            this.gain_value_bar.ValueChanged += new System.EventHandler(this.camera_ValueChanged);
            // 
            // exp_value_bar
            // 
            this.exp_value_bar.Enabled = false;
            this.exp_value_bar.Location = new System.Drawing.Point(15, 120);
            this.exp_value_bar.Maximum = 2009;
            this.exp_value_bar.Minimum = 8;
            this.exp_value_bar.Name = "exp_value_bar";
            this.exp_value_bar.Size = new System.Drawing.Size(254, 26);
            this.exp_value_bar.TabIndex = 41;
            this.exp_value_bar.Value = 8;
            this.exp_value_bar.ValueChanged += new System.EventHandler(this.camera_ValueChanged);
            // 
            // autoExp_checkBox
            // 
            this.autoExp_checkBox.AutoSize = true;
            this.autoExp_checkBox.ForeColor = System.Drawing.Color.DarkCyan;
            this.autoExp_checkBox.Location = new System.Drawing.Point(12, 87);
            this.autoExp_checkBox.Name = "autoExp_checkBox";
            this.autoExp_checkBox.Size = new System.Drawing.Size(155, 21);
            this.autoExp_checkBox.TabIndex = 37;
            this.autoExp_checkBox.Text = "Fixed Exposure / Gain";
            this.autoExp_checkBox.UseVisualStyleBackColor = true;
            this.autoExp_checkBox.CheckStateChanged += new System.EventHandler(this.autoExp_checkBox_CheckStateChanged);
            // 
            // save_button
            // 
            this.save_button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.save_button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.save_button.FlatAppearance.BorderSize = 0;
            this.save_button.Font = new System.Drawing.Font("Microsoft JhengHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.save_button.ForeColor = System.Drawing.Color.Blue;
            this.save_button.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.save_button.Location = new System.Drawing.Point(217, 294);
            this.save_button.Name = "save_button";
            this.save_button.Size = new System.Drawing.Size(170, 60);
            this.save_button.TabIndex = 22;
            this.save_button.Text = "Save Settings";
            this.save_button.UseVisualStyleBackColor = false;
            this.save_button.Click += new System.EventHandler(this.save_button_Click);
            // 
            // browse_button
            // 
            this.browse_button.Location = new System.Drawing.Point(310, 12);
            this.browse_button.Name = "browse_button";
            this.browse_button.Size = new System.Drawing.Size(77, 30);
            this.browse_button.TabIndex = 26;
            this.browse_button.Text = "Browse";
            this.browse_button.UseVisualStyleBackColor = true;
            this.browse_button.Click += new System.EventHandler(this.browse_button_Click);
            // 
            // symbol_label2
            // 
            this.symbol_label2.AutoSize = true;
            this.symbol_label2.Location = new System.Drawing.Point(109, 340);
            this.symbol_label2.Name = "symbol_label2";
            this.symbol_label2.Size = new System.Drawing.Size(18, 17);
            this.symbol_label2.TabIndex = 36;
            this.symbol_label2.Text = "~";
            // 
            // image_saving_path
            // 
            this.image_saving_path.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.image_saving_path.Enabled = false;
            this.image_saving_path.Location = new System.Drawing.Point(114, 15);
            this.image_saving_path.Name = "image_saving_path";
            this.image_saving_path.Size = new System.Drawing.Size(190, 25);
            this.image_saving_path.TabIndex = 25;
            // 
            // save_image_checkBox
            // 
            this.save_image_checkBox.AutoSize = true;
            this.save_image_checkBox.ForeColor = System.Drawing.Color.DarkCyan;
            this.save_image_checkBox.Location = new System.Drawing.Point(13, 18);
            this.save_image_checkBox.Name = "save_image_checkBox";
            this.save_image_checkBox.Size = new System.Drawing.Size(96, 21);
            this.save_image_checkBox.TabIndex = 24;
            this.save_image_checkBox.Text = "Save Image";
            this.save_image_checkBox.UseVisualStyleBackColor = true;
            this.save_image_checkBox.CheckedChanged += new System.EventHandler(this.save_image_checkBox_CheckedChanged);
            // 
            // symbol_label1
            // 
            this.symbol_label1.AutoSize = true;
            this.symbol_label1.Location = new System.Drawing.Point(109, 298);
            this.symbol_label1.Name = "symbol_label1";
            this.symbol_label1.Size = new System.Drawing.Size(18, 17);
            this.symbol_label1.TabIndex = 35;
            this.symbol_label1.Text = "~";
            // 
            // y_label
            // 
            this.y_label.AutoSize = true;
            this.y_label.Location = new System.Drawing.Point(19, 333);
            this.y_label.Name = "y_label";
            this.y_label.Size = new System.Drawing.Size(22, 17);
            this.y_label.TabIndex = 34;
            this.y_label.Text = "Y :";
            // 
            // x_label
            // 
            this.x_label.AutoSize = true;
            this.x_label.Location = new System.Drawing.Point(19, 298);
            this.x_label.Name = "x_label";
            this.x_label.Size = new System.Drawing.Size(22, 17);
            this.x_label.TabIndex = 33;
            this.x_label.Text = "X :";
            // 
            // ROI_ye_numeric
            // 
            this.ROI_ye_numeric.Location = new System.Drawing.Point(134, 329);
            this.ROI_ye_numeric.Name = "ROI_ye_numeric";
            this.ROI_ye_numeric.Size = new System.Drawing.Size(51, 25);
            this.ROI_ye_numeric.TabIndex = 31;
            this.ROI_ye_numeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ROI_ye_numeric.ValueChanged += new System.EventHandler(this.ROI_ValueChanged);
            // 
            // ROI_ys_numeric
            // 
            this.ROI_ys_numeric.Location = new System.Drawing.Point(52, 329);
            this.ROI_ys_numeric.Name = "ROI_ys_numeric";
            this.ROI_ys_numeric.Size = new System.Drawing.Size(51, 25);
            this.ROI_ys_numeric.TabIndex = 30;
            this.ROI_ys_numeric.ValueChanged += new System.EventHandler(this.ROI_ValueChanged);
            // 
            // ROI_xe_numeric
            // 
            this.ROI_xe_numeric.Location = new System.Drawing.Point(134, 294);
            this.ROI_xe_numeric.Name = "ROI_xe_numeric";
            this.ROI_xe_numeric.Size = new System.Drawing.Size(51, 25);
            this.ROI_xe_numeric.TabIndex = 29;
            this.ROI_xe_numeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ROI_xe_numeric.ValueChanged += new System.EventHandler(this.ROI_ValueChanged);
            // 
            // ROI_xs_numeric
            // 
            this.ROI_xs_numeric.Location = new System.Drawing.Point(52, 294);
            this.ROI_xs_numeric.Name = "ROI_xs_numeric";
            this.ROI_xs_numeric.Size = new System.Drawing.Size(51, 25);
            this.ROI_xs_numeric.TabIndex = 28;
            this.ROI_xs_numeric.ValueChanged += new System.EventHandler(this.ROI_ValueChanged);
            // 
            // roi_label
            // 
            this.roi_label.AutoSize = true;
            this.roi_label.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.roi_label.ForeColor = System.Drawing.Color.DarkCyan;
            this.roi_label.Location = new System.Drawing.Point(9, 259);
            this.roi_label.Name = "roi_label";
            this.roi_label.Size = new System.Drawing.Size(149, 17);
            this.roi_label.TabIndex = 27;
            this.roi_label.Text = "ROI (Region of Interest)";
            // 
            // scan_button
            // 
            this.scan_button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.scan_button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.scan_button.FlatAppearance.BorderSize = 0;
            this.scan_button.Font = new System.Drawing.Font("Microsoft JhengHei", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.scan_button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.scan_button.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.scan_button.Location = new System.Drawing.Point(12, 32);
            this.scan_button.Name = "scan_button";
            this.scan_button.Size = new System.Drawing.Size(170, 60);
            this.scan_button.TabIndex = 37;
            this.scan_button.Text = "Scan";
            this.scan_button.UseVisualStyleBackColor = false;
            this.scan_button.Click += new System.EventHandler(this.scan_button_Click);
            // 
            // snapshot_button
            // 
            this.snapshot_button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.snapshot_button.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.snapshot_button.FlatAppearance.BorderSize = 0;
            this.snapshot_button.Font = new System.Drawing.Font("Microsoft JhengHei", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.snapshot_button.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.snapshot_button.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.snapshot_button.Location = new System.Drawing.Point(217, 32);
            this.snapshot_button.Name = "snapshot_button";
            this.snapshot_button.Size = new System.Drawing.Size(170, 60);
            this.snapshot_button.TabIndex = 23;
            this.snapshot_button.Text = "Snapshot";
            this.snapshot_button.UseVisualStyleBackColor = false;
            this.snapshot_button.Click += new System.EventHandler(this.snapshot_button_Click);
            // 
            // connection_panel
            // 
            this.connection_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.connection_panel.Location = new System.Drawing.Point(506, 14);
            this.connection_panel.Name = "connection_panel";
            this.connection_panel.Size = new System.Drawing.Size(402, 292);
            this.connection_panel.TabIndex = 20;
            // 
            // rx_panel
            // 
            this.rx_panel.Controls.Add(this.load_img_progressBar);
            this.rx_panel.Controls.Add(this.image_view_wnd);
            this.rx_panel.Enabled = false;
            this.rx_panel.Location = new System.Drawing.Point(8, 12);
            this.rx_panel.Name = "rx_panel";
            this.rx_panel.Size = new System.Drawing.Size(490, 383);
            this.rx_panel.TabIndex = 21;
            // 
            // load_img_progressBar
            // 
            this.load_img_progressBar.Location = new System.Drawing.Point(4, 344);
            this.load_img_progressBar.Name = "load_img_progressBar";
            this.load_img_progressBar.Size = new System.Drawing.Size(482, 36);
            this.load_img_progressBar.TabIndex = 4;
            // 
            // image_view_wnd
            // 
            this.image_view_wnd.BackColor = System.Drawing.Color.Black;
            this.image_view_wnd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.image_view_wnd.Image = global::IdentImage.Properties.Resources.logo;
            this.image_view_wnd.Location = new System.Drawing.Point(4, 2);
            this.image_view_wnd.Name = "image_view_wnd";
            this.image_view_wnd.Size = new System.Drawing.Size(482, 339);
            this.image_view_wnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.image_view_wnd.TabIndex = 3;
            this.image_view_wnd.TabStop = false;
            // 
            // repeat_scan_checkBox
            // 
            this.repeat_scan_checkBox.AutoSize = true;
            this.repeat_scan_checkBox.ForeColor = System.Drawing.Color.DarkCyan;
            this.repeat_scan_checkBox.Location = new System.Drawing.Point(13, 5);
            this.repeat_scan_checkBox.Name = "repeat_scan_checkBox";
            this.repeat_scan_checkBox.Size = new System.Drawing.Size(100, 21);
            this.repeat_scan_checkBox.TabIndex = 38;
            this.repeat_scan_checkBox.Text = "Repeat Scan";
            this.repeat_scan_checkBox.UseVisualStyleBackColor = true;
            this.repeat_scan_checkBox.CheckedChanged += new System.EventHandler(this.repeat_scan_checkBox_CheckedChanged);
            // 
            // scan_panel
            // 
            this.scan_panel.Controls.Add(this.snapshot_button);
            this.scan_panel.Controls.Add(this.repeat_scan_checkBox);
            this.scan_panel.Controls.Add(this.scan_button);
            this.scan_panel.Enabled = false;
            this.scan_panel.Location = new System.Drawing.Point(504, 707);
            this.scan_panel.Name = "scan_panel";
            this.scan_panel.Size = new System.Drawing.Size(400, 100);
            this.scan_panel.TabIndex = 22;
            // 
            // fw_version_label
            // 
            this.fw_version_label.AutoSize = true;
            this.fw_version_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.fw_version_label.Location = new System.Drawing.Point(513, 318);
            this.fw_version_label.Name = "fw_version_label";
            this.fw_version_label.Size = new System.Drawing.Size(239, 17);
            this.fw_version_label.TabIndex = 43;
            this.fw_version_label.Text = "                                                                             ";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 813);
            this.Controls.Add(this.fw_version_label);
            this.Controls.Add(this.scan_panel);
            this.Controls.Add(this.RxListView);
            this.Controls.Add(this.rx_panel);
            this.Controls.Add(this.connection_panel);
            this.Controls.Add(this.control_panel);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Main";
            this.Text = "IdentStudio-Image tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWnd_Closing);
            this.Load += new System.EventHandler(this.MainWnd_Load);
            this.Resize += new System.EventHandler(this.MainWnd_Resize);
            this.control_panel.ResumeLayout(false);
            this.control_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_ye_numeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_ys_numeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_xe_numeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ROI_xs_numeric)).EndInit();
            this.rx_panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.image_view_wnd)).EndInit();
            this.scan_panel.ResumeLayout(false);
            this.scan_panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListView RxListView;
        private System.Windows.Forms.ColumnHeader Number;
        private System.Windows.Forms.ColumnHeader Time;
        private System.Windows.Forms.ColumnHeader Data;
        private System.Windows.Forms.ColumnHeader Bytes;
        private System.Windows.Forms.Panel control_panel;
        private System.Windows.Forms.Panel connection_panel;
        private System.Windows.Forms.Panel rx_panel;
        private System.Windows.Forms.Button save_button;
        private System.Windows.Forms.PictureBox image_view_wnd;
        private System.Windows.Forms.Button snapshot_button;
        private System.Windows.Forms.CheckBox save_image_checkBox;
        private System.Windows.Forms.TextBox image_saving_path;
        private System.Windows.Forms.Button browse_button;
        private System.Windows.Forms.CheckBox txcoords_checkBox;
        private System.Windows.Forms.NumericUpDown ROI_ye_numeric;
        private System.Windows.Forms.NumericUpDown ROI_ys_numeric;
        private System.Windows.Forms.NumericUpDown ROI_xe_numeric;
        private System.Windows.Forms.NumericUpDown ROI_xs_numeric;
        private System.Windows.Forms.Label roi_label;
        private System.Windows.Forms.Label symbol_label2;
        private System.Windows.Forms.Label symbol_label1;
        private System.Windows.Forms.Label y_label;
        private System.Windows.Forms.Label x_label;
        private System.Windows.Forms.ProgressBar load_img_progressBar;
        private System.Windows.Forms.Button scan_button;
        private System.Windows.Forms.CheckBox repeat_scan_checkBox;
        private System.Windows.Forms.Panel scan_panel;
        private System.Windows.Forms.CheckBox autoExp_checkBox;
        private System.Windows.Forms.Label illumination_label;
        private System.Windows.Forms.ComboBox illumination_comboBox;
        private System.Windows.Forms.HScrollBar exp_value_bar;
        private System.Windows.Forms.Label exp_value_label;
        private System.Windows.Forms.Label gain_value_label;
        private System.Windows.Forms.HScrollBar gain_value_bar;
        private System.Windows.Forms.Label aiming_label;
        private System.Windows.Forms.ComboBox aiming_comboBox;
        private System.Windows.Forms.Label fw_version_label;
    }
}
