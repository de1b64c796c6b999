/*
 * Makes sure up to three virtual serial ports of the FabulaTech SPR library exist and are enabled,
 * logging each step. Main first checks, and enables if needed, the existing virtual ports, up to
 * maxEmulated of them. For each remaining slot, FindFirstFreePhysical picks the lowest COM number
 * not used by any physical or virtual port. CreatePort then sets up a TCP client port to localhost
 * on COMBASE plus the slot index. Errors for one slot are logged and the loop moves on, but a
 * failed first enumeration ends the program.
 */
using System;
using FabulaTech.SPR;

namespace ComOn
{
    class Program
    {
        private const UInt16 MB_PORT_BASE = 11178;	//!< The base port on the computer for the first port in the emulator

        /// <summary>
        /// TCP port for slot 0; slot i uses COMBASE + i, so slot 2 connects to 11184.
        /// </summary>
        const UInt16 COMBASE = 11182;

        static void Main(string[] args)
        {
            // Caps both loops, so ports beyond the third are neither checked nor created.
            UInt32 maxEmulated = 3;		// De facto max number of rentavans with Pipe communication in case of using COM2Com

            Logger.Init();
            Logger.Log("Searching installed ports");

            UInt32 numberOfPorts;
            // Both catch blocks return, so code after this try only runs when spr was built and
            // enumeration succeeded.
            FTSPRControl spr = null;
            try
            {
                spr = new FTSPRControl();
                numberOfPorts = spr.EnumVirtual();
                Logger.Log(numberOfPorts + " ports found");
            }
            catch (FTSPRException e)
            {
                Logger.Error(e.Message);
                Logger.UnInit();
                return;
            }
            catch (BadImageFormatException e)
            {
                Logger.Error(e.Message);
                Logger.UnInit();
                return;
            }

            uint iPort;
            // Stops at the smaller of numberOfPorts and maxEmulated, and iPort is declared outside
            // the loop so the creation loop resumes there. With one existing port, iPort ends at 1
            // and slots 1 and 2 are created on TCP 11183 and 11184.
            for (iPort = 0; iPort < numberOfPorts && iPort < maxEmulated; ++iPort)
            {

                try
                {
                    FTSPRPortInfo portInfo = new FTSPRPortInfo();
                    // Maps the enumeration index to the port number that GetVirtualInfo expects.
                    UInt32 portnumber = spr.GetVirtual(iPort);
                    spr.GetVirtualInfo(portnumber, ref portInfo);
                    if (portInfo.Enabled)
                    {
                        Logger.Log("COM" + iPort + " was enabled. OK");
                    }
                    else
                    {
                        Logger.Log("COM" + iPort + " was not enabled. Enabling the port");
                        spr.Enable(true);
                    }
                }
                catch (FTSPRException e)
                {
                    Logger.Error(e.Message);
                }
                catch (BadImageFormatException e)
                {
                    Logger.Error(e.Message);
                }
            }

            // Create the remaining ports
            // The virtual port index have been found above
            for (; iPort < maxEmulated; iPort++)
            {
                try
                {
                    // Find lowest unused phys port number
                    UInt32 lowestPhysPort = FindFirstFreePhysical(spr);

                    // Zero means that no number from 1 to 255 is free or that enumeration threw.
                    if (lowestPhysPort == 0)
                    {
                        Logger.Error("Out of free physical port sockes while creating new virtual port");
                        // If out of free physical port sockets then break
                        break;
                    }

                    // COMBASE plus at most 2 fits in UInt16, so the cast cannot wrap.
                    CreatePort(lowestPhysPort, (UInt16)(COMBASE + iPort));
                }
                catch (FTSPRException e)
                {
                    Logger.Error(e.Message);
                }
                catch (BadImageFormatException e)
                {
                    Logger.Error(e.Message);
                }
            }

            Logger.UnInit();
        }

        ////////////////////
        // FabulaTech stuff
        static UInt32 FindFirstFreePhysical(FTSPRControl control)
        {
            try
            {
                UInt32 numberofphysical = control.EnumPhysical();
                // Tries candidates in ascending order and returns the first one found in neither
                // list; with physical ports 1 and 2 and virtual port 3, it returns 4.
                for (UInt32 phys = 1; phys < 256; phys++)
                {
                    bool physfound = false;
                    for (UInt32 i = 0; !physfound && i < numberofphysical; i++)
                    {
                        physfound = (control.GetPhysical(i) == phys);
                    }

                    if (!physfound)
                    {
                        // The virtual list is re-read only for candidates that are not physical
                        // ports.
                        UInt32 numberofvirtual = control.EnumVirtual();
                        bool virtfound = false;
                        for (UInt32 i = 0; !virtfound && i < numberofvirtual; i++)
                        {
                            if (control.GetVirtual(i) == phys) virtfound = true;
                        }
                        if (!virtfound)
                        {
                            return phys;
                        }
                    }
                }
            }
            catch (FTSPRException e)
            {
                // Only library exceptions are caught here; any others propagate to the catch
                // blocks in Main.
                Logger.Error("EnumPhysical " + e.ErrorMessage);
            }
            return 0;
        }

        static void CreatePort(UInt32 physPort, UInt16 tcpPort)
        {
            UInt32 physNoRet = 0;
            // Uses its own control instance, separate from the one in Main.
            FTSPRControl control = new FTSPRControl();
            FTSPRPort port = new FTSPRPort();
            try
            {
                port.PortNo = physPort;
                // Reads the number back only for the log message below.
                physNoRet = port.PortNo;
                // Client mode: the port connects out to localhost on tcpPort, reconnecting and
                // sending keep-alives at the given intervals.
                port.Protocol = FTSPRProtocol.sprpStandardClient;
                port.RemoteAddress = "127.0.0.1";
                port.TcpPort = tcpPort;
                port.BitrateEmulation = false;
                port.CacheData = false;
                port.AutoReconnect = true;
                port.ReconnectInterval = 1000;
                port.UseKeepAlive = true;
                port.KeepAliveInterval = 3000;
                port.DropConnectionOnPortClose = true;
                port.AcceptIncommingConnection = true;
                port.UseOpenString = false;
                port.OpenString = "";
                port.UseCloseString = false;
                port.CloseString = "";
                port.Cts = false;
                port.Dcd = false;
                port.Dsr = false;
                port.Ring = false;
                port.FixedBaudRate = false;
                port.BaudRate = 19200;
                port.FixedLineControl = false;
                port.DataBits = FTSPRDataBits.sprdEightBits;
                port.Parity = FTSPRParity.sprpNone;
                port.StopBits = FTSPRStopBits.sprs1Bit;
                port.FixedFlowControl = false;
                port.FlowControl = FTSPRFlowControl.sprfcDtrDsr;
                // Logged before SetVirtualEx runs, so if creation fails this line is followed by
                // an error line.
                Logger.Log("Created new virtual COM" + physNoRet);
                control.SetVirtualEx(ref port);
                control.Enable(true);
            }
            catch (FTSPRException e)
            {
                // The failure is logged with the requested number, and Main continues with the
                // next slot.
                Logger.Error("Could not create COM" + Convert.ToString(port.PortNo) + ": " + e.ErrorMessage);
            }
        }
    }
}
