// Stand-in for FabulaTech's Serial Port Redirector (SPR), a driver that makes virtual COM ports
// and redirects each to a TCP address. It can't be had here: this keeps the port table in a text
// file instead (FTSPR_STATE, else ftspr.state in the home folder), one port a line:
//   physical 1
//   virtual 3 enabled 127.0.0.1 11182 disconnected
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FabulaTech.SPR
{
    public enum FTSPRConnectionState { ftspr_disconnected, ftspr_connected, ftspr_reconnecting, ftspr_broken }
    public enum FTSPRProtocol { sprpStandardClient }
    public enum FTSPRDataBits { sprdEightBits }
    public enum FTSPRParity { sprpNone }
    public enum FTSPRStopBits { sprs1Bit }
    public enum FTSPRFlowControl { sprfcDtrDsr }

    public class FTSPRException : Exception
    {
        public FTSPRException(string message) : base(message) { }

        public string ErrorMessage { get { return Message; } }
    }

    public struct FTSPRPortInfo
    {
        public bool Enabled;
    }

    public class FTSPRPort
    {
        public UInt32 PortNo { get; set; }
        public FTSPRProtocol Protocol { get; set; }
        public string RemoteAddress { get; set; }
        public UInt16 TcpPort { get; set; }
        public bool BitrateEmulation { get; set; }
        public bool CacheData { get; set; }
        public bool AutoReconnect { get; set; }
        public UInt32 ReconnectInterval { get; set; }
        public bool UseKeepAlive { get; set; }
        public UInt32 KeepAliveInterval { get; set; }
        public bool DropConnectionOnPortClose { get; set; }
        public bool AcceptIncommingConnection { get; set; }
        public bool UseOpenString { get; set; }
        public string OpenString { get; set; }
        public bool UseCloseString { get; set; }
        public string CloseString { get; set; }
        public bool Cts { get; set; }
        public bool Dcd { get; set; }
        public bool Dsr { get; set; }
        public bool Ring { get; set; }
        public bool FixedBaudRate { get; set; }
        public UInt32 BaudRate { get; set; }
        public bool FixedLineControl { get; set; }
        public FTSPRDataBits DataBits { get; set; }
        public FTSPRParity Parity { get; set; }
        public FTSPRStopBits StopBits { get; set; }
        public bool FixedFlowControl { get; set; }
        public FTSPRFlowControl FlowControl { get; set; }
    }

    public class FTSPRControl
    {
        private class Virtual
        {
            public UInt32 PortNo;
            public bool Enabled;
            public string RemoteAddress;
            public UInt16 TcpPort;
            public FTSPRConnectionState State;
        }

        private List<UInt32> _physical;
        private List<Virtual> _virtual;

        private static string TablePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("FTSPR_STATE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "ftspr.state");
            }
        }

        // Every call reads the table again, so changes made by another control are seen.
        private void Read()
        {
            _physical = new List<UInt32>();
            _virtual = new List<Virtual>();
            if (!File.Exists(TablePath))
                return;
            foreach (string line in File.ReadAllLines(TablePath))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                try
                {
                    if (f[0] == "physical" && f.Length == 2)
                    {
                        _physical.Add(UInt32.Parse(f[1]));
                        continue;
                    }
                    if (f[0] == "virtual" && f.Length == 6 && (f[2] == "enabled" || f[2] == "disabled"))
                    {
                        _virtual.Add(new Virtual
                        {
                            PortNo = UInt32.Parse(f[1]),
                            Enabled = f[2] == "enabled",
                            RemoteAddress = f[3],
                            TcpPort = UInt16.Parse(f[4]),
                            State = (FTSPRConnectionState)Enum.Parse(typeof(FTSPRConnectionState), "ftspr_" + f[5]),
                        });
                        continue;
                    }
                }
                catch (FormatException) { }
                catch (OverflowException) { }
                catch (ArgumentException) { }
                throw new FTSPRException("Unreadable port table line: " + line);
            }
        }

        private void Write()
        {
            File.WriteAllLines(TablePath, _physical.Select(p => "physical " + p).Concat(_virtual.Select(v =>
                "virtual " + v.PortNo + (v.Enabled ? " enabled " : " disabled ") + v.RemoteAddress + " " + v.TcpPort
                + " " + v.State.ToString().Substring("ftspr_".Length))));
        }

        private Virtual Find(UInt32 portNo)
        {
            Read();
            Virtual port = _virtual.Find(v => v.PortNo == portNo);
            if (port == null)
                throw new FTSPRException("No virtual port COM" + portNo);
            return port;
        }

        private static UInt32 At(int count, UInt32 index)
        {
            if (index >= count)
                throw new FTSPRException("No port at index " + index);
            return index;
        }

        public UInt32 EnumVirtual()
        {
            Read();
            return (UInt32)_virtual.Count;
        }

        public UInt32 GetVirtual(UInt32 index)
        {
            Read();
            return _virtual[(int)At(_virtual.Count, index)].PortNo;
        }

        public void GetVirtualInfo(UInt32 portNo, ref FTSPRPortInfo info)
        {
            info.Enabled = Find(portNo).Enabled;
        }

        public FTSPRConnectionState GetConnectionState(UInt32 portNo)
        {
            return Find(portNo).State;
        }

        public UInt32 EnumPhysical()
        {
            Read();
            return (UInt32)_physical.Count;
        }

        public UInt32 GetPhysical(UInt32 index)
        {
            Read();
            return _physical[(int)At(_physical.Count, index)];
        }

        public void Enable(bool enable)
        {
            Read();
            foreach (Virtual v in _virtual)
                v.Enabled = enable;
            Write();
        }

        // Adds the port, or replaces the one with the same number; it stays disabled until Enable(true).
        public void SetVirtualEx(ref FTSPRPort port)
        {
            Read();
            if (port.PortNo == 0 || _physical.Contains(port.PortNo))
                throw new FTSPRException("COM" + port.PortNo + " can't be a virtual port");
            Virtual created = new Virtual { PortNo = port.PortNo, RemoteAddress = port.RemoteAddress, TcpPort = port.TcpPort };
            UInt32 portNo = port.PortNo;
            int i = _virtual.FindIndex(v => v.PortNo == portNo);
            if (i < 0)
                _virtual.Add(created);
            else
                _virtual[i] = created;
            Write();
        }
    }
}
