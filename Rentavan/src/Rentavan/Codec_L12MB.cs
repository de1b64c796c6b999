/*
 * Converts 16-bit audio between byte buffers for a LumiSoft audio codec slot. Encode swaps the two
 * bytes of every 16-bit sample. Decode reads an ExtraHeaderMB at the given offset to find and size
 * the sample data, then copies that data out unchanged. The property overrides report fixed codec
 * values.
 */
using System;
using LumiSoft.Net.Media.Codec.Audio;

namespace Rentavan
{
    class Codec_L12MB : AudioCodec
    {
        /// <summary>
        /// Returns a new array the same length as count. If offset and count do not describe whole
        /// byte pairs inside buffer, an argument exception is thrown before any output is built.
        /// </summary>
        public override byte[] Encode(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (offset < 0 || offset > buffer.Length)
            {
                throw new ArgumentException("Argument 'offset' is out of range.");
            }

            if (count < 1 || count + offset > buffer.Length)
            {
                throw new ArgumentException("Argument 'count' is out of range.");
            }

            // With an odd count the loop below would run one byte past the requested range and
            // past the end of the output array, so whole pairs are required up front.
            if (count % 2 != 0)
            {
                throw new ArgumentException("Invalid 'count' value, it doesn't contain 16-bit boundaries.");
            }

            int idx = 0;
            byte[] encoded = new byte[count];
            
            while (idx < encoded.Length)
            {
                // Reads the pair as a little-endian value and writes it high byte first. For
                // example, input 0x34, 0x12 gives sample 0x1234 and output 0x12, 0x34.
                int sample = buffer[offset] | (buffer[offset + 1] << 8);
                encoded[idx++] = Convert.ToByte(sample >> 8);
                encoded[idx++] = Convert.ToByte(sample & 0xFF);
                offset += 2;
            }

            return encoded;
        }

        /// <summary>
        /// The output length comes from the header's sample count, not from count, which is only
        /// range-checked. The header is read starting at offset.
        /// </summary>
        public override byte[] Decode(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (offset < 0 || offset > buffer.Length)
            {
                throw new ArgumentException("Argument 'offse't is out of range.");
            }

            if (count < 1 || count + offset > buffer.Length)
            {
                throw new ArgumentException("Argument 'count' is out of range.");
            }

            ExtraHeaderMB extra = new ExtraHeaderMB(buffer, offset);

            // Computed as long so that a large header offset cannot overflow int before the bound
            // check below.
            long dataOffset = (long)offset + extra.Offset;

            if (extra.Offset < 0 || dataOffset > buffer.Length)
            {
                throw new ArgumentException("Invalid extra header offset.");
            }

            // Each sample takes two bytes. For example, offset 0 with header Offset 4 and Count 3
            // gives dataOffset 4 and a 6-byte result copied from buffer[4] through buffer[9].
            long pcmLength = (long)extra.Count * 2;

            if (extra.Count < 0 || pcmLength > buffer.Length - dataOffset)
            {
                throw new ArgumentException("Invalid extra header sample count.");
            }

            offset = (int)dataOffset;
            int idx = 0;
            byte[] pcm = new byte[pcmLength];
            
            // Copies bytes in pairs without reordering them. The checks above ensure pcm fills
            // before buffer runs out.
            for (int i = offset; i + 1 < buffer.Length && idx + 1 < pcm.Length; i += 2)
            {
                pcm[idx++] = buffer[i];
                pcm[idx++] = buffer[i + 1];
            }

            return pcm;
        }

        /// <summary>
        /// Name, SampleRate, BitsPerSample and PayloadType return constants for the codec
        /// framework; Encode and Decode do not read any of them.
        /// </summary>
        public override string Name
        {
            get
            {
                return "L12MB";
            }
        }

        public override int SampleRate
        {
            get
            {
                return 8000;
            }
        }

        public override int BitsPerSample
        {
            get
            {
                return 12;
            }
        }

        public override int PayloadType
        {
            get
            {
                return 101;
            }
        }
    }
}
