/*
 * Tests the keyer's helper classes in-process: folder zipping, the SPR port pool updated from a
 * profile, the sine generator and the mixer error texts. Answering and LastLogLine are shared with
 * MainFormTests. The first closes every modal box a call opens, and the second reads the newest
 * line of the Rentavan log under My Documents, so failures that are only shown or logged can still
 * be asserted.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rentavan;
using Rentavan.Keyer;
using Xunit;

namespace Tests
{
    public class HelperTests
    {
        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        // Closes the message boxes that the call opens and returns their texts.
        internal static string[] Answering(Action call)
        {
            var texts = new System.Collections.Generic.List<string>();
            // A WinForms timer ticks on this thread's message loop, so it fires only while the
            // call pumps messages, as a modal box does. Each tick records the caption and control
            // texts of every modal form and closes it, which lets the call return.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    texts.Add(box.Text + ": " + string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
                    box.Close();
                }
            };
            timer.Start();
            // The finally block disposes the timer even if the call throws, so the timer cannot
            // close boxes that later tests open.
            try { call(); } finally { timer.Dispose(); }
            return texts.ToArray();
        }

        [Fact]
        public void ZipRestoresAFolderAndUnZipKeepsFilesThatAreThere()
        {
            string source = NewFolder(), target = NewFolder(), zip = Path.Combine(NewFolder(), "logs.zip");
            File.WriteAllText(Path.Combine(source, "a.log"), "first");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "b.log"), "second");
            // a.log already exists in the target with other text, and UnZip must leave it as it
            // is. sub/b.log is missing there, so it must be created.
            File.WriteAllText(Path.Combine(target, "a.log"), "kept");

            ZipFolder.Zip(source, zip);
            ZipFolder.UnZip(target, zip);

            Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "a.log")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(target, "sub", "b.log")));
        }

        [Fact]
        public void ZipThatCantBeWrittenIsLoggedAndShown()
        {
            string source = NewFolder();
            File.WriteAllText(Path.Combine(source, "a.log"), "first");
            // The zip path lies in a folder that doesn't exist, so writing it fails. Zip is
            // expected to show one box and log an error, not throw.
            string zip = Path.Combine(source, "missing", "logs.zip");

            string[] shown = Answering(() => ZipFolder.Zip(source, zip));

            Assert.Single(shown);
            Assert.StartsWith("Creating ZIP", shown[0]);
            Assert.False(File.Exists(zip));
            Assert.Contains(" ERROR Creating ZIP ", LastLogLine());
        }

        internal static string LastLogLine()
        {
            return File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "RentavanLogs", "Rentavan.log")).Last();
        }

        [Fact]
        public void ComPoolRedirectsTheUsedSlotsAndLogsARefusedPort()
        {
            string table = Path.Combine(NewFolder(), "ftspr.state");
            File.WriteAllText(table, "physical 1\n");
            // ComPool reads the table named by FTSPR_STATE, which is set here for the whole
            // process.
            Environment.SetEnvironmentVariable("FTSPR_STATE", table);
            // Slot 0 asks for COM7, which is free and becomes virtual 7 on 11182. Slot 1 asks for
            // COM1, which is already physical, so it is refused and logged. Slot 2 has mode NONE
            // and adds nothing.
            var profile = new Profile
            {
                ComMode0 = ComPort.ComMode.SPR_COM_MODE_SOFTWARE, ComPort0 = "COM7",
                ComMode1 = ComPort.ComMode.SPR_COM_MODE_SOFTWARE, ComPort1 = "COM1",
                ComMode2 = ComPort.ComMode.SPR_COM_MODE_NONE, ComPort2 = "COM9",
            };

            foreach (ComPort.Com com in Enum.GetValues(typeof(ComPort.Com)))
                ComPool.Update(profile, com);

            Assert.Equal(new[] { "physical 1", "virtual 7 enabled 127.0.0.1 11182 disconnected" }, File.ReadAllLines(table));
            Assert.Contains(" ERROR SPR COM1 (COM1): ", LastLogLine());
        }

        [Fact]
        public void WaveUtilsReadsASineAtItsFrequencyAndAmplitude()
        {
            // At 8000 samples per second a 1000 Hz tone repeats every 8 samples, so each sample
            // steps 45 degrees: 1000·sin(45°) ≈ 707.
            var wave = new WaveUtils(8000, 1) { Frequency = 1000, Amplitude = 1000 };
            short[] buffer = new short[10];

            // Read fills 8 samples starting at offset 1 and returns the count, so buffer[0] and
            // buffer[9] stay 0.
            Assert.Equal(8, wave.Read(buffer, 1, 8));

            Assert.Equal(new short[] { 0, 0, 707, 1000, 707, 0, -707, -1000, -707, 0 }, buffer);
        }

        [Fact]
        public void MixerErrorCodesHaveTheirText()
        {
            // Code 21 still has its own text, while 22 falls back to the unknown-error string.
            Assert.Equal("No error", WinMixer.MMSYSERR2String(WinMixer.MMSYSERR_NOERROR));
            Assert.Equal("Registry value not found", WinMixer.MMSYSERR2String(19));
            Assert.Equal("More data to be returned", WinMixer.MMSYSERR2String(21));
            Assert.Equal("Uknown error", WinMixer.MMSYSERR2String(22));
        }
    }
}
