/*
 * Writes log lines under one static lock, so the Gateway's threads and the UI can log at the same
 * moment without their lines mixing; SendError marks a line with ERROR, and SendBuffer adds bytes
 * as hex pairs.
 */
using System;
using System.IO;

namespace Rentavan
{
    /// <summary>
    /// Appends timestamped lines to Rentavan.log in the RentavanLogs folder of the user's
    /// documents, beside ComOn's report.
    /// </summary>
    static class MbLogger
    {
        private static object _lock = new object();

        public static void Send(string text)
        {
            Send(text, false);
        }

        public static void Send(string text, bool error)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RentavanLogs");
            lock (_lock)
            {
                // The folder is created again on every call, so logging goes on even if the folder
                // is deleted while the app runs; CreateDirectory does nothing when it already
                // exists.
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "Rentavan.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + (error ? " ERROR " : " ") + text + Environment.NewLine);
            }
        }

        public static void SendError(string text)
        {
            Send(text, true);
        }

        public static void SendBuffer(string text, byte[] buffer, uint length)
        {
            // Only the first length bytes are formatted: {0x1A, 0x02, 0xFF} with length 2 gives
            // "1A 02". A length past the end of the buffer throws.
            Send(text + BitConverter.ToString(buffer, 0, (int)length).Replace('-', ' '));
        }
    }
}
