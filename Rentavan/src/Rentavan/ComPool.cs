using System;
using FabulaTech.SPR;

namespace Rentavan
{
    static class ComPool
    {
        /// <summary>
        /// Where the profile uses the slot, redirects the SPR virtual port that it names for the slot
        /// to 127.0.0.1 on the slot's TCP port, as ComOn makes them, and enables it.
        /// </summary>
        public static void Update(Profile profile, ComPort.Com com)
        {
            ComPort.ComMode[] modes = { profile.ComMode0, profile.ComMode1, profile.ComMode2 };
            string[] ports = { profile.ComPort0, profile.ComPort1, profile.ComPort2 };

            if (modes[(int)com] == ComPort.ComMode.SPR_COM_MODE_NONE)
                return;

            try
            {
                FTSPRControl control = new FTSPRControl();
                FTSPRPort port = new FTSPRPort();
                port.PortNo = ComPort.ComStringToValue(ports[(int)com]);
                port.Protocol = FTSPRProtocol.sprpStandardClient;
                port.RemoteAddress = "127.0.0.1";
                port.TcpPort = (UInt16)(11182 + (int)com);
                port.AutoReconnect = true;
                port.ReconnectInterval = 1000;
                control.SetVirtualEx(ref port);
                control.Enable(true);
            }
            catch (Exception e)
            {
                MbLogger.SendError("SPR " + com + " (" + ports[(int)com] + "): " + e.Message);
            }
        }
    }
}
