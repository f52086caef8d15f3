/*
 * Record turns one 16-byte block into scaled measurement values, with a helper to spot blank
 * blocks and one to map a frequency code to a frequency.
 */
using System;

namespace Zenvivel
{
    public class Record
    {
        public const int BlockLength = 16;

        public double DU { get; private set; }

        public double DUErr { get; private set; }

        public double Dpp { get; private set; }

        public double DppErr { get; private set; }

        public int NSession { get; private set; }

        public byte FrequencyCode { get; private set; }

        public short ComANumber { get; private set; }

        public short ComMeasNumber { get; private set; }

        public byte Rmn { get; private set; }

        public int RecordNumber { get; set; }

        public Record(byte[] data)
        {
            if (data == null) throw new ArgumentNullException();
            if (data.Length != BlockLength) throw new ArgumentException();

            // Little-endian signed 32-bit value scaled by 1e-5; all-0xFF bytes give -1, so DU
            // becomes -1e-5, the value IsEmpty tests for.
            DU = (data[0] | data[1] << 8 | data[2] << 16 | data[3] << 24) / 1e5;
            DUErr = data[4] * 0.1;
            Dpp = (short)(data[5] | data[6] << 8) * 0.1;
            DppErr = data[7] * 0.1;
            NSession = data[8];
            FrequencyCode = data[10];
            // These two counters are big-endian, unlike DU and Dpp.
            ComANumber = (short)(data[11] << 8 | data[12]);
            ComMeasNumber = (short)(data[13] << 8 | data[14]);
            Rmn = data[15];
        }

        public static bool IsEmpty(Record record)
        {
            return record.DU == -1e-5;
        }

        public static double GetFrequency(byte code)
        {
            // Code 13 gives 10000, code 12 gives 5000; each step down halves it.
            return 10000 / Math.Pow(2, 13 - code);
        }
    }
}
