/*
 * Generates an endless 16-bit sine tone for NAudio, keeping the phase between Read calls so
 * successive buffers join without a jump.
 */
using NAudio.Wave;
using System;

namespace Rentavan.Keyer
{
    internal class WaveUtils : WaveProvider16
    {
        double phaseAngle = 0;

        public WaveUtils(int sampleRate, int channels)
            : base(sampleRate, channels)
        {
            Frequency = 1000;
            // 8192 is a quarter of the 16-bit full scale.
            Amplitude = 8192; // Let's not overload!
        }


        public float Frequency { get; set; }
        public float Amplitude { get; set; }

        public override int Read(short[] buffer, int offset, int sampleCount)
        {
            for (int n = 0; n < sampleCount; n++)
            {
                buffer[offset + n] = (short)(Amplitude * Math.Sin(phaseAngle));



                // At 1000 Hz and 44100 samples per second, each step is about 0.1425 radians.
                phaseAngle += (2 * Math.PI * Frequency / WaveFormat.SampleRate);
                if (phaseAngle > 2 * Math.PI) phaseAngle -= 2 * Math.PI;
            }
            // Every requested sample is written, so the stream never ends.
            return sampleCount;
        }

    }
}
