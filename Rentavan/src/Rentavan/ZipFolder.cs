/*
 * Packs a directory into a zip archive and unpacks an archive into a directory with DotNetZip;
 * errors raised inside the try blocks are logged through MbLogger and shown with InfoBox rather
 * than passed on.
 */
using System;

using Ionic.Zip;

namespace Rentavan {
    public static class ZipFolder {
        public static void Zip(string folder, string zipfile) {
            using (var zip = new ZipFile()) {
                try {
                    // Uses an alternate encoding only for entry names that the default cannot
                    // represent.
                    zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    zip.AddDirectory(folder);
                    // Records local time, user name and the executing assembly's version.
                    zip.Comment = "This zip was created at " + System.DateTime.Now.ToString("G") + "\nby " + Environment.UserName
                        + " using VelriNex " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    zip.Save(zipfile);
                } catch (System.Exception e) {
                    MbLogger.SendError("Creating ZIP " + e.Message);
                    InfoBox.Show("Creating ZIP", e);
                }
            }
        }

        public static void UnZip(string folder, string zipfile) {
            // The constructor sits outside the try, so a missing or unreadable archive throws to
            // the caller.
            using (var zip = new ZipFile(zipfile)) {
                try {
                    // Files already present are kept and their entries skipped.
                    zip.ExtractAll(folder, ExtractExistingFileAction.DoNotOverwrite);
                } catch (System.Exception e) {
                    MbLogger.SendError("Reading ZIP " + e.Message);
                    InfoBox.Show("Reading ZIP", e);
                }
            }
        }
    }
}
