namespace IdentImage
{
    partial class EmuConnection
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.usb_cdc_radio = new System.Windows.Forms.RadioButton();
            this.uart_radio = new System.Windows.Forms.RadioButton();
            this.port_comboBox = new System.Windows.Forms.ComboBox();
            this.baudrate_label = new System.Windows.Forms.Label();
            this.bps_comboBox = new System.Windows.Forms.ComboBox();
            this.connect_button = new System.Windows.Forms.Button();
            this.uart_panel = new System.Windows.Forms.Panel();
            this.cdc_label = new System.Windows.Forms.Label();
            this.cdc_bcr_panel = new System.Windows.Forms.Panel();
            this.CDC_pictureBox = new System.Windows.Forms.PictureBox();
            this.uart_panel.SuspendLayout();
            this.cdc_bcr_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CDC_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // usb_cdc_radio
            // 
            this.usb_cdc_radio.AutoSize = true;
            this.usb_cdc_radio.Location = new System.Drawing.Point(10, 22);
            this.usb_cdc_radio.Margin = new System.Windows.Forms.Padding(4);
            this.usb_cdc_radio.Name = "usb_cdc_radio";
            this.usb_cdc_radio.Size = new System.Drawing.Size(82, 21);
            this.usb_cdc_radio.TabIndex = 0;
            this.usb_cdc_radio.TabStop = true;
            this.usb_cdc_radio.Text = "USB CDC";
            this.usb_cdc_radio.UseVisualStyleBackColor = true;
            this.usb_cdc_radio.CheckedChanged += new System.EventHandler(this.usb_cdc_selected);
            // 
            // uart_radio
            // 
            this.uart_radio.AutoSize = true;
            this.uart_radio.Location = new System.Drawing.Point(115, 22);
            this.uart_radio.Margin = new System.Windows.Forms.Padding(4);
            this.uart_radio.Name = "uart_radio";
            this.uart_radio.Size = new System.Drawing.Size(82, 21);
            this.uart_radio.TabIndex = 1;
            this.uart_radio.TabStop = true;
            this.uart_radio.Text = "Uart Port";
            this.uart_radio.UseVisualStyleBackColor = true;
            this.uart_radio.CheckedChanged += new System.EventHandler(this.uart_selected);
            // 
            // port_comboBox
            // 
            this.port_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.port_comboBox.FormattingEnabled = true;
            this.port_comboBox.Location = new System.Drawing.Point(10, 58);
            this.port_comboBox.Name = "port_comboBox";
            this.port_comboBox.Size = new System.Drawing.Size(89, 25);
            this.port_comboBox.TabIndex = 2;
            // 
            // baudrate_label
            // 
            this.baudrate_label.AutoSize = true;
            this.baudrate_label.Location = new System.Drawing.Point(112, 61);
            this.baudrate_label.Name = "baudrate_label";
            this.baudrate_label.Size = new System.Drawing.Size(75, 17);
            this.baudrate_label.TabIndex = 5;
            this.baudrate_label.Text = "Baud Rate :";
            // 
            // bps_comboBox
            // 
            this.bps_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bps_comboBox.FormattingEnabled = true;
            this.bps_comboBox.Location = new System.Drawing.Point(193, 58);
            this.bps_comboBox.Name = "bps_comboBox";
            this.bps_comboBox.Size = new System.Drawing.Size(89, 25);
            this.bps_comboBox.TabIndex = 4;
            // 
            // connect_button
            // 
            this.connect_button.Enabled = false;
            this.connect_button.Location = new System.Drawing.Point(59, 216);
            this.connect_button.Name = "connect_button";
            this.connect_button.Size = new System.Drawing.Size(277, 54);
            this.connect_button.TabIndex = 6;
            this.connect_button.Text = "Connect";
            this.connect_button.UseVisualStyleBackColor = true;
            this.connect_button.Click += new System.EventHandler(this.connect_button_Click);
            // 
            // uart_panel
            // 
            this.uart_panel.Controls.Add(this.baudrate_label);
            this.uart_panel.Controls.Add(this.usb_cdc_radio);
            this.uart_panel.Controls.Add(this.uart_radio);
            this.uart_panel.Controls.Add(this.port_comboBox);
            this.uart_panel.Controls.Add(this.bps_comboBox);
            this.uart_panel.Location = new System.Drawing.Point(54, 113);
            this.uart_panel.Name = "uart_panel";
            this.uart_panel.Size = new System.Drawing.Size(287, 93);
            this.uart_panel.TabIndex = 8;
            // 
            // cdc_label
            // 
            this.cdc_label.AutoSize = true;
            this.cdc_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cdc_label.Location = new System.Drawing.Point(105, 23);
            this.cdc_label.Name = "cdc_label";
            this.cdc_label.Size = new System.Drawing.Size(157, 68);
            this.cdc_label.TabIndex = 8;
            this.cdc_label.Text = "Scan barcode\r\n\r\nto active USB CDC Mode\r\n\r\n";
            this.cdc_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cdc_bcr_panel
            // 
            this.cdc_bcr_panel.Controls.Add(this.CDC_pictureBox);
            this.cdc_bcr_panel.Controls.Add(this.cdc_label);
            this.cdc_bcr_panel.Location = new System.Drawing.Point(54, 12);
            this.cdc_bcr_panel.Name = "cdc_bcr_panel";
            this.cdc_bcr_panel.Size = new System.Drawing.Size(287, 95);
            this.cdc_bcr_panel.TabIndex = 9;
            // 
            // CDC_pictureBox
            // 
            this.CDC_pictureBox.Image = global::IdentImage.Properties.Resources.Vcom;
            this.CDC_pictureBox.Location = new System.Drawing.Point(12, 6);
            this.CDC_pictureBox.Name = "CDC_pictureBox";
            this.CDC_pictureBox.Size = new System.Drawing.Size(87, 88);
            this.CDC_pictureBox.TabIndex = 7;
            this.CDC_pictureBox.TabStop = false;
            // 
            // EmuConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(368, 282);
            this.Controls.Add(this.cdc_bcr_panel);
            this.Controls.Add(this.uart_panel);
            this.Controls.Add(this.connect_button);
            this.Font = new System.Drawing.Font("Microsoft JhengHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EmuConnection";
            this.Text = "Connection";
            this.uart_panel.ResumeLayout(false);
            this.uart_panel.PerformLayout();
            this.cdc_bcr_panel.ResumeLayout(false);
            this.cdc_bcr_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CDC_pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
            
        #endregion

        private System.Windows.Forms.RadioButton usb_cdc_radio;
        private System.Windows.Forms.RadioButton uart_radio;
        private System.Windows.Forms.ComboBox port_comboBox;
        private System.Windows.Forms.Label baudrate_label;
        private System.Windows.Forms.ComboBox bps_comboBox;
        private System.Windows.Forms.Button connect_button;
        private System.Windows.Forms.PictureBox CDC_pictureBox;
        private System.Windows.Forms.Panel uart_panel;
        private System.Windows.Forms.Label cdc_label;
        private System.Windows.Forms.Panel cdc_bcr_panel;
    }
}
