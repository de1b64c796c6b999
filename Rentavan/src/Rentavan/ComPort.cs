using System;
using FabulaTech.SPR;

namespace Rentavan
{
    class ComPort
    {
        /// <summary>
        /// The three COM slots; the Gateway serves slot n on TCP 11182 + n.
        /// </summary>
        public enum Com
        {
            COM0,
            COM1,
            COM2,
        }

        public enum ComMode
        {
            SPR_COM_MODE_NONE,
            SPR_COM_MODE_SOFTWARE,
        }

        /// <summary>
        /// "COM5" gives 5.
        /// </summary>
        public static uint ComStringToValue(string com)
        {
            return UInt32.Parse(com.Substring(3));
        }

        /// <summary>
        /// The SPR virtual port's connection state; a port that SPR doesn't hold counts as disconnected.
        /// </summary>
        public static FTSPRConnectionState GetState(uint port)
        {
            try
            {
                return new FTSPRControl().GetConnectionState(port);
            }
            catch (FTSPRException)
            {
                return FTSPRConnectionState.ftspr_disconnected;
            }
        }
    }
}
