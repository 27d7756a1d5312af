using System;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace IdentImage
{
    /*
     *      Command frame to the Image Scanner, one per call
     *          byte 0      count of bytes after the first two (2 + argument count)
     *          byte 1      0x52
     *          bytes 2-3   command code, two ASCII letters
     *          bytes 4..   arguments; a 16-bit value goes low byte first
     *
     *      Code  Command              Arguments
     *      ao    DisableCmdAckReturn
     *      ie    EnableImageTx
     *      id    DisableImageTx
     *      fv    GetFwVersion
     *      ce    EnableTxBcCoords
     *      cd    DisableTxBcCoords
     *      gc    GetConfig
     *      gr    GetROI
     *      sr    SetROI               xs xe ys ye (percent)
     *      ss    SaveSettings
     *      ts    TxSnapshotImage
     *      td    TxDecodedImage
     *      sb    StartScan
     *      se    StopScan
     *      ax    DisableAutoExp
     *      il    SetIllumination      level
     *      am    SetAiming            mode
     *      gn    SetGain              gain
     *      et    SetExposureTime      time (16-bit)
     *
     *      e.g. SetROI(10, 90, 20, 80) sends 06 52 73 72 0A 5A 14 50.
     *      Nothing is sent while the port is closed.
     */
    public class SerialCmd
    {
        public SerialPort port = new SerialPort();

        private void Send(char c1, char c2, params byte[] args)
        {
            if (!port.IsOpen) return;

            byte[] frame = new byte[4 + args.Length];
            frame[0] = (byte)(frame.Length - 2);
            frame[1] = 0x52;
            frame[2] = (byte)c1;
            frame[3] = (byte)c2;
            args.CopyTo(frame, 4);
            port.Write(frame, 0, frame.Length);
        }

        public void DisableCmdAckReturn() { Send('a', 'o'); }
        public void EnableImageTx() { Send('i', 'e'); }
        public void DisableImageTx() { Send('i', 'd'); }
        public void GetFwVersion() { Send('f', 'v'); }
        public void EnableTxBcCoords() { Send('c', 'e'); }
        public void DisableTxBcCoords() { Send('c', 'd'); }
        public void GetConfig() { Send('g', 'c'); }
        public void GetROI() { Send('g', 'r'); }
        public void SetROI(byte xs, byte xe, byte ys, byte ye) { Send('s', 'r', xs, xe, ys, ye); }
        public void SaveSettings() { Send('s', 's'); }
        public void TxSnapshotImage() { Send('t', 's'); }
        public void TxDecodedImage() { Send('t', 'd'); }
        public void StartScan() { Send('s', 'b'); }
        public void StopScan() { Send('s', 'e'); }
        public void DisableAutoExp() { Send('a', 'x'); }
        public void SetIllumination(byte level) { Send('i', 'l', level); }
        public void SetAiming(byte mode) { Send('a', 'm', mode); }
        public void SetGain(byte gain) { Send('g', 'n', gain); }
        public void SetExposureTime(short time) { Send('e', 't', (byte)time, (byte)(time >> 8)); }
    }

    /// <summary>
    /// Header sent ahead of each image: "*IMG*", the JPEG body's length at offset 8, then the
    /// four corners of the decoded symbol in image pixels (all 0 when none is sent). 28 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ImgInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] tag;
        public Int32 size;
        /// <summary>x1, y1, x2, y2, x3, y3, x4, y4</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int16[] coords;
    }

    /// <summary>The four bytes of an ROI reply, each a percentage 0-100.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DecodeROI
    {
        public byte XS;
        public byte XE;
        public byte YS;
        public byte YE;
    }
}
