/*
 * Drives a serial image scanner from a Windows form. The constructor restores saved options from
 * the registry, embeds the connection window and sets up the timers. Connecting starts a
 * background thread in ComRxData. That thread drains stale bytes and sends setup commands, then
 * loops: it reads image headers and bodies, which show_image displays, and short replies whose end
 * is marked by a read timeout. The UI controls send settings through cmd_uart, mostly behind
 * debounce timers, and only once config_init has been set by a config reply. The receive thread
 * and the progress timer share imf and image_rx_size.
 */
using System;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Linq.Expressions;
using Microsoft.Win32;
using System.Threading;
using System.Runtime.InteropServices;
using System.Timers;


namespace IdentImage
{
    public partial class Main : Form
    {
        /// <summary>
        /// Form size recorded at load; resizing divides the current size by these to get scale
        /// factors.
        /// </summary>
        private float wnd_x, wnd_y;
        /// <summary>
        /// Stays false until MainWnd_Load has stored every control's Tag, because ResizeSetControls
        /// parses those tags.
        /// </summary>
        private bool wnd_isLoaded = false;
        private bool enable_save_image = false;
        /// <summary>
        /// True while a repeated scan runs. The scan button sets it, and the receive thread reads
        /// it to restart repeat_scan_timer after an image.
        /// </summary>
        private bool active_repeat_scan = false;

        /// <summary>
        /// Folder for saved images, kept equal to the text box whenever a path is loaded or chosen.
        /// </summary>
        private string saving_path = string.Empty;
        /// <summary>
        /// Child window that owns the port the receive thread reads, and raises the connect and
        /// disconnect events.
        /// </summary>
        private EmuConnection connection_wnd = new EmuConnection();

        /// <summary>
        /// While false, the setting handlers update the UI without sending commands. It is also
        /// cleared while a config reply is applied, so the control events that reply triggers are
        /// not sent back to the device.
        /// </summary>
        private bool config_init = false;
        /// <summary>
        /// Header of the image being received. A nonzero size means body mode. The progress timer
        /// reads it from the UI thread.
        /// </summary>
        private ImgInfo imf = new ImgInfo();
        /// <summary>
        /// Number of body bytes read so far. They are written into the buffer from offset 0.
        /// </summary>
        private Int32 image_rx_size = 0;

        /// <summary>
        /// 1 requests a snapshot and 2 a decoded image; OnLoadImage_Timer reads it when it fires.
        /// </summary>
        private byte load_image_type = 0;
        /// <summary>
        /// The ROI and repeat-scan timers have no SynchronizingObject, so their handlers run on
        /// pool threads. The load, progress and camera timers run on the form's thread.
        /// </summary>
        private static System.Timers.Timer ROI_update_timer;
        private static System.Timers.Timer load_image_timer;
        private static System.Timers.Timer progressbar_timer;
        private static System.Timers.Timer repeat_scan_timer;
        /// <summary>
        /// One-shot 125 ms debounce for exposure and gain changes.
        /// </summary>
        private System.Timers.Timer camera_update_timer;

        /// <summary>
        /// Mirror the device's aiming mode and illumination level, so the combo handlers send only
        /// real changes.
        /// </summary>
        private byte aiming_work_mode = 0, illumination_level = 0;
        /// <summary>
        /// Last exposure and gain known to the device. 0 means none is fixed, or that a changed bar
        /// value still waits to be sent by camera_update_timesup.
        /// </summary>
        private short device_exp = 0;
        private byte device_gain = 0;

        /// <summary>
        /// Command sender. Its port is handed to the connection window, and the receive thread
        /// reads that window's port.
        /// </summary>
        private static SerialCmd cmd_uart = new SerialCmd();

        public Main()
        {
            // Controls must exist before the code below sets their values.
            InitializeComponent();

            string value_str = Assembly.GetEntryAssembly().GetName().Version.ToString();
            this.Text = GetAssemblyTitle() + " V" + value_str.Remove(5);

            // CreateSubKey opens the key, or creates it on first run; missing values default to 0.
            RegistryKey mk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage");
            int val_save_image = (int)mk.GetValue("Enable", 0);
            int val_txcoords = (int)mk.GetValue("TxCoords", 0);
            int val_repeat = (int)mk.GetValue("Repeat", 0);
            object val_saving_path = mk.GetValue("Path");

            exp_value_label.Text = ""; gain_value_label.Text = "";
            // Setting Checked to true fires the CheckedChanged handlers, which write the same
            // value back to the registry.
            save_image_checkBox.Checked = val_save_image > 0 ? true : false;
            txcoords_checkBox.Checked = val_txcoords > 0 ? true : false;
            repeat_scan_checkBox.Checked = val_repeat > 0 ? true : false;
            // saving_path is only set when a path was stored.
            if (val_saving_path == null) image_saving_path.Text = string.Empty;
            else { image_saving_path.Text = val_saving_path.ToString(); saving_path = image_saving_path.Text; }
            mk.Close();

            // TopLevel must be false for a form to be added as a child control of the panel.
            connection_wnd.port = cmd_uart.port;
            connection_wnd.connect_to_scanner += connect_to_scanner;
            connection_wnd.disconnect_to_scanner += disconnect_to_scanner;
            connection_wnd.TopLevel = false;
            connection_panel.Controls.Add(connection_wnd);
            connection_wnd.Show();

            ROI_update_timer = new System.Timers.Timer(250);
            ROI_update_timer.Elapsed += OnROI_Timer;
            ROI_update_timer.Enabled = false;
            load_image_timer = new System.Timers.Timer();
            load_image_timer.Elapsed += OnLoadImage_Timer;
            // SynchronizingObject makes Elapsed run on the form's thread, so the handler can touch
            // controls directly.
            load_image_timer.SynchronizingObject = this;
            load_image_timer.Enabled = false;
            repeat_scan_timer = new System.Timers.Timer();
            repeat_scan_timer.Elapsed += scan_Timer;
            repeat_scan_timer.Enabled = false;
            // AutoReset true makes it fire every interval until stopped, driving each
            // stop-and-restart scan cycle.
            repeat_scan_timer.AutoReset = true;
            progressbar_timer = new System.Timers.Timer();
            progressbar_timer.Elapsed += OnProgressBar_Timer;
            progressbar_timer.SynchronizingObject = this;
            progressbar_timer.Enabled = false;
            camera_update_timer = new System.Timers.Timer(125);
            camera_update_timer.Elapsed += camera_update_timesup;
            camera_update_timer.SynchronizingObject = this;
            // One-shot: it fires once per burst of bar changes.
            camera_update_timer.AutoReset = false;
            camera_update_timer.Enabled = false;
            // Item order matters: the selected index is the level sent to the device and read back
            // from the config reply.
            illumination_comboBox.Items.Add(" Off");
            illumination_comboBox.Items.Add(" Low");
            illumination_comboBox.Items.Add(" Medium");
            illumination_comboBox.Items.Add(" Maximum");
            // The index equals the field, so the handler fired here sends nothing.
            illumination_comboBox.SelectedIndex = illumination_level;
            aiming_comboBox.Items.Add(" Off");
            aiming_comboBox.Items.Add(" Scan On");
            aiming_comboBox.Items.Add(" Always On");
            aiming_comboBox.SelectedIndex = aiming_work_mode;

            CenterToScreen();
        }

        private void MainWnd_Closing(object sender, FormClosingEventArgs e)
        {
            // disconnect_to_scanner sends its command while the port is still open. Closing the
            // port then ends the receive loop, which tests IsOpen; close errors are ignored.
            if (connection_wnd.port.IsOpen)
            {
                disconnect_to_scanner();
                try
                {
                    connection_wnd.port.Close();
                }
                catch (System.Exception) { }
            }

            GC.Collect();
        }

        public static string GetAssemblyTitle()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var title = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)
                                .OfType<AssemblyTitleAttribute>()
                                .FirstOrDefault();

            // Falls back to the assembly name when no title attribute is present.
            return title != null ? title.Title : assembly.GetName().Name;
        }

        /// <summary>
        /// Stores each control's original geometry and font size as
        /// "width:height:left:top:fontsize", recursing into containers. Scaling always starts from
        /// these originals, so rounding does not build up over many resizes.
        /// </summary>
        private void SetTag(Control cons)
        {
            foreach (Control con in cons.Controls)
            {
                con.Tag = con.Width.ToString() + ":" + con.Height.ToString() + ":" + con.Left.ToString() + ":" + con.Top.ToString() + ":" + con.Font.Size.ToString();
                if (con.Controls.Count > 0)
                    SetTag(con);
            }
        }

        /// <summary>
        /// Widths and lefts scale by newx; heights, tops and font sizes scale by newy. With newx
        /// 1.5, a control 482 wide at left 12 becomes 723 wide at left 18.
        /// </summary>
        private void ResizeSetControls(float newx, float newy, Control cons)
        {
            if (wnd_isLoaded)
            {
                foreach (Control con in cons.Controls)
                {
                    string[] mytag = con.Tag.ToString().Split(new char[] { ':' });
                    float a = System.Convert.ToSingle(mytag[0]) * newx;
                    con.Width = (int)a;
                    a = System.Convert.ToSingle(mytag[1]) * newy;
                    con.Height = (int)(a);
                    a = System.Convert.ToSingle(mytag[2]) * newx;
                    con.Left = (int)a;
                    a = System.Convert.ToSingle(mytag[3]) * newy;
                    con.Top = (int)(a);
                    Single currentSize = System.Convert.ToSingle(mytag[4]) * newy;
                    con.Font = new Font(con.Font.Name, currentSize, con.Font.Style, con.Font.Unit);

                    if (con.Controls.Count > 0)
                        ResizeSetControls(newx, newy, con);
                }

                // Column shares of 7, 13, 10 and 70 percent, less 15 px on the last. A width of
                // 482 gives 33, 62, 48 and 322.
                RxListView.Columns[0].Width = RxListView.Width * 7 / 100;
                RxListView.Columns[1].Width = RxListView.Width * 13 / 100;
                RxListView.Columns[2].Width = RxListView.Width * 10 / 100;
                RxListView.Columns[3].Width = RxListView.Width * 70 / 100 - 15;

                // Lines drawn on the picture box are lost on repaint, so the ROI frame is drawn
                // again at the new size.
                draw_ROI_zone();
            }
        }
        private void MainWnd_Load(object sender, EventArgs e)
        {
            // Runs after all controls exist. Until then, Resize does nothing.
            wnd_x = this.Width;
            wnd_y = this.Height;
            wnd_isLoaded = true;
            SetTag(this);
        }

        private void MainWnd_Resize(object sender, EventArgs e)
        {
            if (wnd_isLoaded && (wnd_x > 0) && (wnd_y > 0))
            {
                // Ratio to the loaded size, e.g. 944 to 1416 px wide gives 1.5.
                float newx = (this.Width) / wnd_x;
                float newy = (this.Height) / wnd_y;
                ResizeSetControls(newx, newy, this);
            }
        }

        private object BytesToStruct(byte[] buff, Type convert_struct)
        {
            // Copies the first SizeOf bytes of buff into unmanaged memory and marshals them into
            // the struct. buff must hold at least that many bytes. The finally block frees the
            // memory even if copying or marshalling throws.
            int length = Marshal.SizeOf(convert_struct);
            IntPtr pStr = Marshal.AllocHGlobal(length);
            try
            {
                Marshal.Copy(buff, 0, pStr, length);
                return Marshal.PtrToStructure(pStr, convert_struct);
            }
            finally
            {
                Marshal.FreeHGlobal(pStr);
            }
        }
        /// <summary>
        /// Runs on the form's thread through Invoke. It decodes the first imf.size bytes as an
        /// image, optionally saves it, shows it, and draws the ROI frame and any reported symbol
        /// corners. It returns -1 on any exception and 1 otherwise; the receive thread discards the
        /// result.
        /// </summary>
        private int show_image(byte[] DataBuff)
        {
            // Re-enables the button that was disabled when the image header arrived.
            snapshot_button.Enabled = true;

            using (var ms = new MemoryStream(DataBuff, 0, imf.size))
            {
                try
                {
                    // A copy, since a Bitmap needs its stream for as long as it lives, and this
                    // stream is closed below and its buffer refilled by the next messages.
                    Bitmap bitmap1;
                    using (var loaded = new Bitmap(ms)) bitmap1 = new Bitmap(loaded);
                    if (save_image_checkBox.Checked == true && saving_path.Length > 0 && Directory.Exists(saving_path))
                    {
                        // Suffix such as "_14_05_09", with invariant formatting.
                        string time = DateTime.Now.ToString("_HH_mm_ss", DateTimeFormatInfo.InvariantInfo);
                        // Corner coordinates mark a good read. Good reads go to one fixed name, so
                        // each replaces the last. No-reads get a time stamp, so two within one
                        // second share a name.
                        if (imf.coords[0] > 0 && imf.coords[1] > 0)
                            bitmap1.Save(Path.Combine(saving_path, "good_read.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                        else
                            bitmap1.Save(Path.Combine(saving_path, "no_read" + time + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                    }

                    // The old image is disposed only after the box holds the new one, so the box
                    // never shows a disposed image.
                    Image shown = image_view_wnd.Image;
                    image_view_wnd.Image = bitmap1;
                    if (shown != null) shown.Dispose();
                    // Stretching fills the box, which is what the scale factors below assume.
                    image_view_wnd.SizeMode = PictureBoxSizeMode.StretchImage;
                    draw_ROI_zone();

                    if (imf.coords[0] > 0 && imf.coords[1] > 0)
                    {
                        Graphics g = image_view_wnd.CreateGraphics();
                        int bitmap_width = bitmap1.Width, bitmap_height = bitmap1.Height;
                        // Maps image pixels to box pixels. A 640x480 image in a 482x339 box gives
                        // 0.753 and 0.706, so corner (320,240) lands at (241,169).
                        float xscale = (float)image_view_wnd.Width / bitmap_width;
                        float yscale = (float)image_view_wnd.Height / bitmap_height;

                        short p1_x, p1_y, p2_x, p2_y, p3_x, p3_y, p4_x, p4_y;
                        p1_x = (short)(imf.coords[0] * xscale);
                        p1_y = (short)(imf.coords[1] * yscale);
                        p2_x = (short)(imf.coords[2] * xscale);
                        p2_y = (short)(imf.coords[3] * yscale);
                        p3_x = (short)(imf.coords[4] * xscale);
                        p3_y = (short)(imf.coords[5] * yscale);
                        p4_x = (short)(imf.coords[6] * xscale);
                        p4_y = (short)(imf.coords[7] * yscale);
                        Pen greenPen = new Pen(Color.Lime, 2);
                        // Joins p1-p2-p3-p4 and back to p1, outlining the quadrilateral. Like the
                        // ROI frame, it disappears on the next repaint.
                        g.DrawLine(greenPen, p1_x, p1_y, p2_x, p2_y);
                        g.DrawLine(greenPen, p2_x, p2_y, p3_x, p3_y);
                        g.DrawLine(greenPen, p4_x, p4_y, p3_x, p3_y);
                        g.DrawLine(greenPen, p1_x, p1_y, p4_x, p4_y);
                        greenPen.Dispose(); g.Dispose();
                    }
                }
                catch (System.Exception) { return -1; }
            }
            return 1;
        }

        /*
         *      Response Data from Image Scanner      
         *          1. Image Data with Header_Info
         *          2. Image Data             
         *          3. DecodedROI
         *          4. Config
         *          5. FW_Version
         *          6. Data Output
         * 
         */
        public void ComRxData(Object data)
        {
            // rx counts bytes of the current message. Later, during an image body, it marks
            // progress seen at the last timeout.
            int rx = 0;
            // One 1 MiB buffer holds headers, replies and image bodies alike.
            const Int32 BufferSize = 1048576;
            byte[] DataBuff = new byte[BufferSize];

            // Bytes that must open a valid image header.
            byte[] prefix_simg = { 0x2A, 0x49, 0x4D, 0x47, 0x2A };
            byte[] prefix_compare = new byte[prefix_simg.Length];

            // Five-byte ack and nak replies, recognised and dropped.
            byte[] reply_ack_prefix = { 0x52, 0xA0, 0xEC, 0xFE, 0x74 };
            byte[] reply_nak_prefix = { 0x52, 0xA0, 0xE0, 0xFE, 0x08 };

            byte[] compare_reply = new byte[reply_ack_prefix.Length];
            byte[] decodedROI_bytes = new byte[4];

            rx = 0;
            // Drains whatever the port already holds. Bytes keep the loop going. A timeout after
            // some bytes resets the count and waits again. A timeout with nothing read, end of
            // stream or another error ends the drain.
            while (connection_wnd.port.IsOpen)
            {
                try
                {
                    if (connection_wnd.port.ReadByte() >= 0)
                    {
                        // Wraps the count so it cannot overflow; it only records that bytes
                        // arrived.
                        if (++rx >= BufferSize) rx = 0;
                        continue;
                    }
                }
                catch (System.TimeoutException)
                {
                    if (rx > 0) { rx = 0; continue; }
                    else break;
                }
                catch (System.Exception) { }

                rx = 0; break;
            }

            if (cmd_uart.port.IsOpen)
            {
                // Setup commands go out only after the drain, so their replies are not discarded.
                // The GetFwVersion reply starts a chain of requests: firmware, then config, then
                // ROI.
                cmd_uart.DisableCmdAckReturn();
                cmd_uart.EnableImageTx();
                cmd_uart.GetFwVersion();

                if (txcoords_checkBox.Checked) cmd_uart.EnableTxBcCoords();
                else cmd_uart.DisableTxBcCoords();

                // Panels belong to the form's thread, so they are enabled through Invoke.
                Invoke((Action)(() => { scan_panel.Enabled = true; control_panel.Enabled = true; }));
            }

            imf.size = image_rx_size = 0;
            Array.Clear(DataBuff, 0, BufferSize);

            // Main loop with two modes, chosen by imf.size. At 0, bytes build up one at a time. At
            // nonzero, the image body is read in blocks. A read timeout, meaning silence on the
            // line, marks the end of a reply message.
            while (connection_wnd.port.IsOpen)
            {
                try
                {
                    if (imf.size == 0)
                    {
                        int rx_data = connection_wnd.port.ReadByte();
                        // The end of the stream means the port is gone, as when the imager is
                        // pulled out, and is handled as a read error.
                        if (rx_data < 0) throw new EndOfStreamException();
                        // More than BufferSize bytes without a pause, e.g. a 1048577th byte,
                        // discards the buffer and restarts the count.
                        if (++rx > BufferSize) { rx = 0; Array.Clear(DataBuff, 0, DataBuff.Length); continue; }
                        DataBuff[rx - 1] = (byte)rx_data;

                        // The header test runs only when the count equals the header size exactly,
                        // so a header is recognised only at the start of a message.
                        if (rx == Marshal.SizeOf(typeof(ImgInfo)))
                        {
                            imf = (ImgInfo)BytesToStruct(DataBuff, typeof(ImgInfo));
                            Array.Clear(prefix_compare, 0, prefix_compare.Length);
                            Array.Copy(DataBuff, 0, prefix_compare, 0, prefix_compare.Length);

                            // A wrong prefix zeroes size, so accumulation continues and the bytes
                            // may still form a reply.
                            if (prefix_simg.SequenceEqual(prefix_compare) == true)
                            {
                                // Resetting rx lets the body overwrite the header from offset 0.
                                rx = image_rx_size = 0;
                                Invoke((Action)(() => snapshot_button.Enabled = false));
                                // Repeat scanning pauses while an image transfers. It restarts
                                // once the body is in, or at a timeout during the transfer.
                                if (repeat_scan_timer.Enabled)
                                {
                                    repeat_scan_timer.Stop();
                                    repeat_scan_timer.Enabled = false;
                                }
                            }
                            else imf.size = 0;
                        }
                    }
                    else if (image_rx_size < imf.size)
                    {
                        // Reads at most the bytes still missing, appending at the current body
                        // length.
                        int read = connection_wnd.port.Read(DataBuff, image_rx_size, imf.size - image_rx_size);
                        // A 0 return means the stream ended.
                        if (read == 0) throw new EndOfStreamException();
                        image_rx_size += read;
                        if (image_rx_size == imf.size)
                        {
                            // Invoke blocks until the image is shown, so the next message cannot
                            // overwrite DataBuff while it is being decoded.
                            Invoke((Action)(() => show_image(DataBuff)));
                            rx = 0; imf.size = image_rx_size = 0;
                            if (active_repeat_scan && !repeat_scan_timer.Enabled) repeat_scan_timer.Start();
                        }
                    }
                    else connection_wnd.port.ReadByte();
                }
                catch (System.TimeoutException)
                {
                    // If body bytes arrived since the last timeout, rx records the count and
                    // waiting resumes. A transfer is given up only after a full timeout with no
                    // progress. E.g. 10000 received with rx 0 sets rx to 10000; a second timeout
                    // still at 10000 falls through.
                    if (imf.size > 0)
                    {
                        if (image_rx_size < imf.size && rx < image_rx_size) { rx = image_rx_size; continue; }

                        // A stalled transfer would otherwise leave repeat scanning paused for
                        // good.
                        if (active_repeat_scan && !repeat_scan_timer.Enabled)
                        {
                            repeat_scan_timer.Enabled = true;
                            repeat_scan_timer.Start();
                        }

                        // A body that stopped short is dropped, and the reset below starts the
                        // next header or reply.
                        if (image_rx_size == imf.size && prefix_simg.SequenceEqual(prefix_compare) == true)
                            Invoke((Action)(() => show_image(DataBuff)));
                    }
                    else
                    {
                        // Nothing buffered: keep waiting, skipping the reset below.
                        if (rx == 0) continue;

                        // Replies change the form's controls, so they are handled on its thread.
                        Invoke((Action)(() =>
                        {
                            bool handled = false;
                            // A message of exactly five bytes that matches ack or nak is consumed
                            // without output.
                            if (rx == compare_reply.Length)
                            {
                                Array.Copy(DataBuff, 0, compare_reply, 0, rx);
                                if (reply_ack_prefix.SequenceEqual(compare_reply) == true || reply_nak_prefix.SequenceEqual(compare_reply) == true)
                                    handled = true;
                            }

                            if (!handled && rx >= 7)
                            {
                                // Framed reply: the first byte counts the bytes after the first
                                // two, the second is a fixed marker, and bytes 2 and 3 give the
                                // kind. An ROI reply with first byte 8 is 10 bytes long, with the
                                // ROI in bytes 4 to 7.
                                if (DataBuff[1] == 0x52 && DataBuff[0] == (rx - 2))
                                {
                                    handled = true;
                                    if (DataBuff[0] == 8 && DataBuff[2] == 0x72 && DataBuff[3] == 0x6F)
                                    {
                                        Array.Copy(DataBuff, 4, decodedROI_bytes, 0, decodedROI_bytes.Length);
                                        DecodeROI droi = (DecodeROI)BytesToStruct(decodedROI_bytes, typeof(DecodeROI));
                                        // Only percentages within 0 to 100 are applied. Each
                                        // assignment fires ROI_ValueChanged, which redraws the
                                        // frame and restarts the ROI send timer.
                                        if (!(droi.XS < 0 || droi.XE > 100 || droi.YS < 0 || droi.YE > 100))
                                        {
                                            ROI_xs_numeric.Value = droi.XS; ROI_xe_numeric.Value = droi.XE;
                                            ROI_ys_numeric.Value = droi.YS; ROI_ye_numeric.Value = droi.YE;
                                        }
                                    }
                                    else if (DataBuff[0] >= 10 && DataBuff[2] == 0x0E && DataBuff[3] == 0x0D)
                                    {
                                        // Shows first-byte minus 4 characters from offset 4. With
                                        // a first byte of 12, that is the 8 bytes at offsets 4 to
                                        // 11.
                                        fw_version_label.Text = "FW Version : " + Encoding.ASCII.GetString(DataBuff, 4, DataBuff[0]-4);
                                        cmd_uart.GetConfig();
                                    }
                                }
                                else if (Encoding.ASCII.GetString(DataBuff, 0, 5).Contains("*DCF*") == true)
                                {
                                    handled = true;
                                    Int32 size = BitConverter.ToInt32(DataBuff, 8);
                                    if (rx > size)
                                    {
                                        if ((rx - size) == 28)
                                        {
                                            // Cleared while controls are updated, so the handlers
                                            // they fire send nothing back.
                                            config_init = false;
                                            device_exp = BitConverter.ToInt16(DataBuff, 86);
                                            device_gain = DataBuff[88];
                                            illumination_level = DataBuff[92];
                                            aiming_work_mode = DataBuff[90];

                                            // Out-of-range values leave the combo as it was. The
                                            // field is already updated, so the handler this fires
                                            // sends nothing.
                                            if (illumination_level < illumination_comboBox.Items.Count)
                                                illumination_comboBox.SelectedIndex = illumination_level;
                                            if (aiming_work_mode < aiming_comboBox.Items.Count)
                                                aiming_comboBox.SelectedIndex = aiming_work_mode;

                                            // A nonzero exposure means a fixed exposure and gain,
                                            // shown by the checked box.
                                            autoExp_checkBox.Checked = device_exp > 0 ? true : false;

                                            exp_value_bar.Enabled = autoExp_checkBox.Checked;
                                            gain_value_bar.Enabled = autoExp_checkBox.Checked;
                                            // A zero device value puts the bar at its minimum.
                                            // Values must fall in the designer ranges, 8 to 2009
                                            // and 8 to 264, which ScrollBar.Value enforces by
                                            // throwing. Invoke passes such an exception to the
                                            // receive thread's catch, which disconnects.
                                            exp_value_bar.Value = device_exp > 0 ? device_exp : exp_value_bar.Minimum;
                                            gain_value_bar.Value = device_gain > 0 ? device_gain : gain_value_bar.Minimum;
                                            config_init = true;
                                        }
                                    }
                                    cmd_uart.GetROI();
                                }
                            }

                            // Any other message up to 2048 bytes counts as scan output: it is
                            // logged, and the decoded image is requested 150 ms later. Longer
                            // unhandled messages are dropped.
                            if (!handled && rx <= 2048) /*Response output data*/
                            {
                                load_image(2);
                                // Zeroes everything past this message before the whole buffer is
                                // decoded as text.
                                Array.Clear(DataBuff, rx, BufferSize - rx);
                                var dataStr = Encoding.UTF8.GetString(DataBuff);
                                string time = DateTime.Now.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                                // Entries are numbered with three digits, e.g. "005" for the
                                // fifth, and inserted at the top so the newest shows first.
                                int myItems = RxListView.Items.Count + 1;
                                ListViewItem Item = new ListViewItem(new string[] { myItems.ToString("D3"), time, rx.ToString(), dataStr });
                                RxListView.Items.Insert(0, Item);
                            }
                        }));
                    }

                    // After any handled timeout, the used bytes are cleared and both modes reset;
                    // a partial image body is abandoned here.
                    Array.Clear(DataBuff, 0, rx);
                    rx = 0; imf.size = image_rx_size = 0;
                }
                catch (System.Exception)
                {
                    // Any other error, including end of stream, closes the port and resets the UI
                    // on the form's thread, then ends the thread.
                    if (connection_wnd.port.IsOpen)
                    {
                        Invoke((Action)(() => { connection_wnd.ClosePort(); disconnect_to_scanner(); }));
                    }
                    break;
                }
            }

            GC.Collect();
            control_panel.Enabled = false;
        }

        private void connect_to_scanner()
        {
            image_view_wnd.SizeMode = PictureBoxSizeMode.CenterImage;
            image_view_wnd.Image = Properties.Resources.logo;

            // A background thread does not keep the process alive after the form closes.
            Thread t_rx = new Thread(new ParameterizedThreadStart(ComRxData));
            t_rx.IsBackground = true;
            t_rx.Start(this);
            fw_version_label.Text = "";
        }

        /// <summary>
        /// Stops every timer that could send commands or touch the UI, and returns the form to its
        /// unconnected state.
        /// </summary>
        private void disconnect_to_scanner()
        {
            cmd_uart.DisableImageTx();

            if (progressbar_timer.Enabled)
            {
                progressbar_timer.Stop();
                progressbar_timer.Enabled = false;
            }
            load_img_progressBar.Value = 0;

            if (ROI_update_timer.Enabled)
            {
                ROI_update_timer.Stop();
                ROI_update_timer.Enabled = false;
            }

            if (repeat_scan_timer.Enabled)
            {
                repeat_scan_timer.Stop();
                repeat_scan_timer.Enabled = false;
            }
            scan_button.Text = "Scan";

            scan_panel.Enabled = false; control_panel.Enabled = false;
            rx_panel.Enabled = false;
            image_view_wnd.SizeMode = PictureBoxSizeMode.CenterImage;
            image_view_wnd.Image = Properties.Resources.logo;
            fw_version_label.Text = "";
        }

        private void save_button_Click(object sender, EventArgs e)
        {
            // A topmost owner keeps the question above other windows.
            var f = new Form { TopMost = true };
            if (MessageBox.Show(f, "  Save All Settings for next startup ?", "",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The form stays disabled for 500 ms after the save command, blocking its thread
                // during that time.
                this.Enabled = false;
                cmd_uart.SaveSettings();
                Thread.Sleep(500);
                this.Enabled = true;
            }
            f.Dispose();
        }

        private void txcoords_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the choice, then tells the device whether to send barcode corner
            // coordinates with images.
            RegistryKey mk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage");
            mk.SetValue("TxCoords", txcoords_checkBox.Checked == true ? 1 : 0);
            mk.Close();

            if (txcoords_checkBox.Checked == true) cmd_uart.EnableTxBcCoords();
            else cmd_uart.DisableTxBcCoords();
        }

        private void browse_button_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = @"Please select or create the folder to save the image ";
            if (dialog.ShowDialog() == DialogResult.OK && dialog.SelectedPath.Length > 0)
            {
                image_saving_path.Text = dialog.SelectedPath;
            }

            // The stored path is rewritten whenever the box holds text, even after a cancelled
            // dialog.
            if (image_saving_path.Text.Length > 0)
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage");
                rk.SetValue("Path", image_saving_path.Text);

                saving_path = image_saving_path.Text;
                rk.Close();
            }
        }

        private void save_image_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage");
            rk.SetValue("Enable", save_image_checkBox.Checked == true ? 1 : 0);
            rk.Close();

            enable_save_image = save_image_checkBox.Checked;
        }

        private void draw_ROI_zone()
        {
            // Refresh repaints at once, clearing earlier frames, before the new frame is drawn on
            // top.
            image_view_wnd.Refresh();
            Graphics g = image_view_wnd.CreateGraphics();
            // Percent to pixels. In a 482x339 box, an X range of 10 to 90 gives left 48 and right
            // 433.
            int left = image_view_wnd.Width * Convert.ToByte(ROI_xs_numeric.Value) / 100;
            int top = image_view_wnd.Height * Convert.ToByte(ROI_ys_numeric.Value) / 100;
            // Edges at 0 or at the full size move inward, keeping the 3 px pen inside the box.
            if (left == 0) left += 2;
            if (top == 0) top += 2;
            int right = image_view_wnd.Width * Convert.ToByte(ROI_xe_numeric.Value) / 100;
            int bottom = image_view_wnd.Height * Convert.ToByte(ROI_ye_numeric.Value) / 100;
            if (right == image_view_wnd.Width) right -= 3;
            if (bottom == image_view_wnd.Height) bottom -= 3;
            Pen yellowpen = new Pen(Color.LemonChiffon, 3);
            g.DrawLine(yellowpen, left, top, right, top);
            g.DrawLine(yellowpen, left, bottom, right, bottom);
            g.DrawLine(yellowpen, left, top, left, bottom);
            g.DrawLine(yellowpen, right, top, right, bottom);
            yellowpen.Dispose(); g.Dispose();
        }

        public void OnROI_Timer(Object source, ElapsedEventArgs e)
        {
            // Stopping makes each scheduled send fire once. It runs on a pool thread and sends
            // only after config has been received.
            ROI_update_timer.Stop();
            ROI_update_timer.Enabled = false;
            byte xs, xe, ys, ye;
            xs = Convert.ToByte(ROI_xs_numeric.Value);
            xe = Convert.ToByte(ROI_xe_numeric.Value);
            ys = Convert.ToByte(ROI_ys_numeric.Value);
            ye = Convert.ToByte(ROI_ye_numeric.Value);
            if (config_init) cmd_uart.SetROI(xs, xe, ys, ye);
        }

        private void ROI_ValueChanged(object sender, EventArgs e)
        {
            // The start must be below the end on both axes.
            if (ROI_xs_numeric.Value >= ROI_xe_numeric.Value || ROI_ys_numeric.Value >= ROI_ye_numeric.Value)
            {
                var f = new Form { TopMost = true };
                MessageBox.Show(f, "The starting position should be smaller than ending position", "", 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                f.Dispose();

                // A start at or past the end moves to 5 below it, or to the minimum. E.g. xe 100
                // with xs 100 gives 95, and xe 3 gives 0. That assignment fires this handler again
                // with valid values, which then redraws and schedules the send.
                if (ROI_xs_numeric.Value >= ROI_xe_numeric.Value)
                {
                    if (ROI_xe_numeric.Value - 5 < ROI_xs_numeric.Minimum) ROI_xs_numeric.Value = ROI_xs_numeric.Minimum;
                    else ROI_xs_numeric.Value = ROI_xe_numeric.Value - 5;
                }
                if (ROI_ys_numeric.Value >= ROI_ye_numeric.Value)
                {
                    if (ROI_ye_numeric.Value - 5 < ROI_ys_numeric.Minimum) ROI_ys_numeric.Value = ROI_ys_numeric.Minimum;
                    else ROI_ys_numeric.Value = ROI_ye_numeric.Value - 5;
                }
                return;
            }
            draw_ROI_zone();
            // Each change restarts the 250 ms wait, so a burst of changes sends only the final
            // ROI.
            if (ROI_update_timer.Enabled) { ROI_update_timer.Stop(); }
            ROI_update_timer.Interval = 250;
            ROI_update_timer.Enabled = true;
            ROI_update_timer.Start();
        }

        public void OnProgressBar_Timer(Object source, ElapsedEventArgs e)
        {
            // No transfer in progress: progress ends and the panels are re-enabled, except that
            // repeat scanning with decoded images keeps the control panel off.
            if (imf.size == 0)
            {
                if (active_repeat_scan && (load_image_type == 2)) control_panel.Enabled = false;
                else scan_panel.Enabled = control_panel.Enabled = true;

                progressbar_timer.Enabled = false;
                progressbar_timer.Stop();
            }
            else if (progressbar_timer.Interval == 300) progressbar_timer.Interval = 100;

            // The receive thread changes both, so each is read once: the size cannot turn 0
            // between the check and the division.
            int size = imf.size, received = image_rx_size;
            // Percent of the body received, e.g. 30000 of 120000 gives 25.
            if (size > 0 && received <= size)
                load_img_progressBar.Value = received * 100 / size;
            else load_img_progressBar.Value = 0;

        }

        public void OnLoadImage_Timer(Object source, ElapsedEventArgs e)
        {
            load_image_timer.Stop();
            load_image_timer.Enabled = false;

            // Sends the request chosen by the last load_image call.
            if (load_image_type == 1) cmd_uart.TxSnapshotImage();
            else if (load_image_type == 2) cmd_uart.TxDecodedImage();

            control_panel.Enabled = false;

            if (progressbar_timer.Enabled) { progressbar_timer.Stop(); }
            else progressbar_timer.Enabled = true;

            // The first progress check waits 300 ms, giving the header time to arrive; a tick that
            // finds size 0 ends the progress display.
            progressbar_timer.Interval = 300;
            progressbar_timer.Start();
        }

        private void load_image(byte dwtype)
        {
            load_image_type = dwtype;
            // Restarting a pending delay merges calls within 150 ms into one request of the latest
            // type.
            if (load_image_timer.Enabled) { load_image_timer.Stop(); }
            else load_image_timer.Enabled = true;

            load_image_timer.Interval = 150;
            load_image_timer.Start();
        }

        private void snapshot_button_Click(object sender, EventArgs e)
        {
            // Ignored while a request is already pending.
            if (!load_image_timer.Enabled)
            {
                scan_panel.Enabled = false;
                load_image(1);
            }
        }

        public void scan_Timer(Object source, ElapsedEventArgs e)
        {
            // Each tick stops the running scan and, while Repeat is checked, starts the next;
            // otherwise the timer stops itself.
            cmd_uart.StopScan();

            if (!repeat_scan_checkBox.Checked) { repeat_scan_timer.Stop(); repeat_scan_timer.Enabled = false; }
            else cmd_uart.StartScan();
        }

        private void scan_button_Click(object sender, EventArgs e)
        {
            // The button toggles. Stop applies while repeating or while it reads "Stop".
            if (active_repeat_scan || scan_button.Text == "Stop")
            {
                cmd_uart.StopScan(); scan_button.Text = "Scan";
                active_repeat_scan = false;  snapshot_button.Enabled = true;
                control_panel.Enabled = true;
                if (repeat_scan_timer.Enabled) { repeat_scan_timer.Enabled = false; repeat_scan_timer.Stop(); }
                return;
            }

            if (scan_button.Text == "Scan")
            {
                // With Repeat checked, the button becomes "Stop" and the 1 s cycle begins. Without
                // it, a single scan is started and the label stays "Scan".
                if (repeat_scan_checkBox.Checked == true)
                {
                    scan_button.Text = "Stop";
                    active_repeat_scan = true; snapshot_button.Enabled = false;
                    control_panel.Enabled = false;
                    if (repeat_scan_timer.Enabled) { repeat_scan_timer.Enabled = false; repeat_scan_timer.Stop(); }
                    repeat_scan_timer.Enabled = true; repeat_scan_timer.Interval = 1000;
                    repeat_scan_timer.Start();
                }
                cmd_uart.StartScan();
            }
        }

        private void repeat_scan_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            RegistryKey mk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\IdentImage");
            mk.SetValue("Repeat", repeat_scan_checkBox.Checked == true ? 1 : 0);
            mk.Close();

            // Unchecking Repeat during a repeated scan stops it through the button's stop branch.
            if (active_repeat_scan == true && repeat_scan_checkBox.Checked == false)
                scan_button.PerformClick();
        }

        private void autoExp_checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (autoExp_checkBox.Checked)
            {
                // Defaults of 600 and 64 apply when the device has no fixed values. Changing a bar
                // fires camera_ValueChanged, which queues the send.
                if (device_exp == 0) exp_value_bar.Value = 600;
                if (device_gain == 0) gain_value_bar.Value = 64;
            }
            else
            {
                // Zeroing marks both as not fixed. Setting the bars to their minimum fires
                // camera_ValueChanged, which only clears the label while the box is unchecked.
                device_exp = device_gain = 0; 
                exp_value_bar.Value = exp_value_bar.Minimum; 
                gain_value_bar.Value = gain_value_bar.Minimum;
                exp_value_label.Text = ""; gain_value_label.Text = "";
                if (config_init) cmd_uart.DisableAutoExp();
            }

            exp_value_bar.Enabled = autoExp_checkBox.Checked;
            gain_value_bar.Enabled = autoExp_checkBox.Checked;
        }


        private void illumination_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sends only real changes; the field is updated even before config arrives.
            if(illumination_level != illumination_comboBox.SelectedIndex)
            {
                illumination_level = (byte)illumination_comboBox.SelectedIndex;
                if (config_init) cmd_uart.SetIllumination(illumination_level);
            }
        }

        private void aiming_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(aiming_work_mode != aiming_comboBox.SelectedIndex)
            {
                aiming_work_mode = (byte)aiming_comboBox.SelectedIndex;
                if (config_init) cmd_uart.SetAiming(aiming_work_mode);
            }
        }

        /// <summary>
        /// Shared by both bars. With config received, a bar that no longer matches its device value
        /// is marked pending by zeroing that value, and the 125 ms one-shot timer restarts, so
        /// dragging sends only the final values.
        /// </summary>
        private void camera_ValueChanged(object sender, EventArgs e)
        {
            scan_panel.Enabled = false; camera_update_timer.Stop();
            if (autoExp_checkBox.Checked)
            {
                exp_value_label.Text = "Exposure : " + exp_value_bar.Value.ToString();
                gain_value_label.Text = "Gain : " + gain_value_bar.Value.ToString();
                if (config_init)
                {
                    if (device_exp != (short)exp_value_bar.Value) device_exp = 0;
                    if (device_gain != (byte)gain_value_bar.Value) device_gain = 0;
                    camera_update_timer.Start();
                }
            }
            else exp_value_label.Text = "";
            scan_panel.Enabled = true;
        }

        private void camera_update_timesup(object source, ElapsedEventArgs e)
        {
            // On the form's thread, it sends each pending value (marked by 0) and records it as
            // the device's new value.
            camera_update_timer.Stop();

            if (autoExp_checkBox.Checked)
            {
                if (device_gain == 0) { cmd_uart.SetGain((byte)gain_value_bar.Value); device_gain = (byte)gain_value_bar.Value; }
                if (device_exp == 0) { cmd_uart.SetExposureTime((short)exp_value_bar.Value); device_exp = (short)exp_value_bar.Value; }
            }
            scan_panel.Enabled = true;
        }
    }
}
