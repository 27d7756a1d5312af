/*
 * Stand-in for the barcode imager, so that the program runs without the device. It is not the
 * imager's firmware: it reads SerialCmd's frames (see the comment at the top of
 * src/SerialCmd.cs) from its end of a pseudo-terminal pair and answers in the formats that
 * Main.ComRxData parses, from the state it keeps. Each reply goes out in one write.
 *
 *      mono Imager.exe PORT TEXT...
 *          PORT    its end of the pty pair
 *          TEXT    what each StartScan "decodes", in turn, round the list
 *
 * It prints each frame it gets as a line: the command code and the argument bytes.
 * While it runs it is plugged in: HKLM (kept under MONO_REGISTRY_PATH) lists it as the USB CDC
 * port COM1, and SIGINT or SIGTERM pull it out again. SaveSettings writes imager.settings in
 * the working folder, which is read back at start.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Mono.Unix;
using Mono.Unix.Native;

namespace IdentImage.Stubs
{
    class Imager
    {
        const string UsbserEnum = @"SYSTEM\CurrentControlSet\Services\usbser\Enum";
        const string Device = @"USB\VID_24EA&PID_0187\0001";
        const string DeviceKey = @"SYSTEM\CurrentControlSet\Enum\" + Device;
        const string SettingsFile = "imager.settings";
        const string Version = "Stand-in 1.00";

        static readonly byte[] Ack = { 0x52, 0xA0, 0xEC, 0xFE, 0x74 };
        static readonly byte[] Nak = { 0x52, 0xA0, 0xE0, 0xFE, 0x08 };

        FileStream port_in, port_out;
        string[] texts;
        int next_text;
        string last_text = "";
        bool acks = true, image_tx, tx_coords, fixed_exposure;
        byte xs = 0, xe = 100, ys = 0, ye = 100, gain, illumination = 2, aiming = 1;
        short exposure;

        static void Main(string[] args)
        {
            var imager = new Imager();
            imager.texts = new string[args.Length - 1];
            Array.Copy(args, 1, imager.texts, 0, imager.texts.Length);
            imager.Load();
            // One stream each way: a FileStream that both reads and writes a pty sends what it
            // read back out ahead of what it writes.
            imager.port_in = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            imager.port_out = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);

            PlugIn();
            var signals = new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            new Thread(() => { UnixSignal.WaitAny(signals); PullOut(); Environment.Exit(0); }) { IsBackground = true }.Start();
            try { imager.Run(); }
            finally { PullOut(); }
        }

        static void PlugIn()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(DeviceKey + @"\Device Parameters"))
                key.SetValue("PortName", "COM1");
            using (var key = Registry.LocalMachine.CreateSubKey(UsbserEnum))
                key.SetValue("0", Device);
        }

        /// <summary>Called on a signal and when the port fails, maybe both at once.</summary>
        static void PullOut()
        {
            lock (typeof(Imager))
            {
                using (var key = Registry.LocalMachine.OpenSubKey(UsbserEnum, true))
                    if (key != null) key.DeleteValue("0", false);
                Registry.LocalMachine.DeleteSubKeyTree(DeviceKey, false);
            }
        }

        void Load()
        {
            if (!File.Exists(SettingsFile)) return;
            string[] v = File.ReadAllText(SettingsFile).Split(' ');
            xs = byte.Parse(v[0]); xe = byte.Parse(v[1]); ys = byte.Parse(v[2]); ye = byte.Parse(v[3]);
            fixed_exposure = v[4] == "1"; exposure = short.Parse(v[5]); gain = byte.Parse(v[6]);
            illumination = byte.Parse(v[7]); aiming = byte.Parse(v[8]);
        }

        void Save()
        {
            File.WriteAllText(SettingsFile, string.Join(" ", xs, xe, ys, ye, fixed_exposure ? 1 : 0, exposure, gain, illumination, aiming));
        }

        void Run()
        {
            while (true)
            {
                int count = port_in.ReadByte();
                if (count < 0) return;
                if (port_in.ReadByte() != 0x52 || count < 2) { Send(Nak); continue; }
                byte[] frame = new byte[count];
                for (int i = 0; i < count; i++) frame[i] = (byte)port_in.ReadByte();

                byte[] args = new byte[count - 2];
                Array.Copy(frame, 2, args, 0, args.Length);
                try { Execute(Encoding.ASCII.GetString(frame, 0, 2), args); }
                catch (IndexOutOfRangeException) { Send(Nak); }
            }
        }

        void Execute(string code, byte[] args)
        {
            Console.WriteLine(args.Length > 0 ? code + " " + string.Join(" ", args) : code);
            switch (code)
            {
                case "fv": Send(Framed(0x0E, 0x0D, Encoding.ASCII.GetBytes(Version))); return;
                case "gc": Send(Config()); return;
                case "gr": Send(Framed(0x72, 0x6F, xs, xe, ys, ye)); return;
                case "sb":
                    if (texts.Length == 0) { Send(Nak); return; }
                    last_text = texts[next_text];
                    next_text = (next_text + 1) % texts.Length;
                    Send(Encoding.UTF8.GetBytes(last_text));
                    return;
                case "ts":
                case "td":
                    Send(image_tx ? Image(code == "td" && tx_coords) : Nak);
                    return;
                case "ao": acks = false; break;
                case "ie": image_tx = true; break;
                case "id": image_tx = false; break;
                case "ce": tx_coords = true; break;
                case "cd": tx_coords = false; break;
                case "sr": xs = args[0]; xe = args[1]; ys = args[2]; ye = args[3]; break;
                case "ss": Save(); break;
                case "se": break;
                case "ax": fixed_exposure = false; break;
                case "il": illumination = args[0]; break;
                case "am": aiming = args[0]; break;
                case "gn": gain = args[0]; fixed_exposure = true; break;
                case "et": exposure = BitConverter.ToInt16(args, 0); fixed_exposure = true; break;
                default: Send(Nak); return;
            }
            if (acks) Send(Ack);
        }

        /// <summary>[n][52][c1][c2][data][16-bit sum of the bytes before it], n = length - 2.</summary>
        static byte[] Framed(byte c1, byte c2, params byte[] data)
        {
            byte[] reply = new byte[data.Length + 6];
            reply[0] = (byte)(reply.Length - 2); reply[1] = 0x52; reply[2] = c1; reply[3] = c2;
            data.CopyTo(reply, 4);
            int sum = 0;
            for (int i = 0; i < reply.Length - 2; i++) sum += reply[i];
            reply[reply.Length - 2] = (byte)sum; reply[reply.Length - 1] = (byte)(sum >> 8);
            return reply;
        }

        /// <summary>"*DCF*", its size at offset 8, then that many bytes past the 28-byte header.</summary>
        byte[] Config()
        {
            byte[] block = new byte[100];
            Encoding.ASCII.GetBytes("*DCF*").CopyTo(block, 0);
            BitConverter.GetBytes(block.Length - 28).CopyTo(block, 8);
            BitConverter.GetBytes(fixed_exposure ? exposure : (short)0).CopyTo(block, 86);
            block[88] = fixed_exposure ? gain : (byte)0;
            block[90] = aiming;
            block[92] = illumination;
            return block;
        }

        /// <summary>ImgInfo header and a JPEG of the last decoded text in a box.</summary>
        byte[] Image(bool with_coords)
        {
            var jpeg = new MemoryStream();
            Rectangle box;
            using (var bitmap = new Bitmap(640, 480))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 20))
            {
                Size text = Size.Ceiling(g.MeasureString(last_text, font, 560));
                box = new Rectangle(320 - text.Width / 2 - 20, 240 - text.Height / 2 - 20, text.Width + 40, text.Height + 40);
                g.Clear(Color.DimGray);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Black, box);
                g.DrawString(last_text, font, Brushes.Black, new RectangleF(box.X + 20, box.Y + 20, text.Width, text.Height));
                bitmap.Save(jpeg, ImageFormat.Jpeg);
            }

            short[] coords = with_coords
                ? new short[] { (short)box.Left, (short)box.Top, (short)box.Right, (short)box.Top, (short)box.Right, (short)box.Bottom, (short)box.Left, (short)box.Bottom }
                : new short[8];
            byte[] reply = new byte[28 + jpeg.Length];
            Encoding.ASCII.GetBytes("*IMG*").CopyTo(reply, 0);
            BitConverter.GetBytes((int)jpeg.Length).CopyTo(reply, 8);
            Buffer.BlockCopy(coords, 0, reply, 12, 16);
            jpeg.ToArray().CopyTo(reply, 28);
            return reply;
        }

        void Send(byte[] reply)
        {
            port_out.Write(reply, 0, reply.Length);
            port_out.Flush();
        }
    }
}
