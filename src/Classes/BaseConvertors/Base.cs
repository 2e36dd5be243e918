using System;
using System.Linq;
using System.Text;

namespace Salary.Classes.BaseConvertors
{
    public class Base
    {
        readonly string _alphabet;
        public Base(string alphabet)
        {
            _alphabet = alphabet;
        }

        public string Encode(byte[] data)
        {
            // BigInteger reads the bytes as little-endian two's complement; the zero byte added at
            // the top keeps a last byte of 0x80 or more from making the value negative.
            System.Numerics.BigInteger intData = new System.Numerics.BigInteger(data.Concat(new byte[] { 0 }).ToArray());
            StringBuilder result = new StringBuilder();
            do
            {
                result.Insert(0,_alphabet[(int)(intData%_alphabet.Length)]);
                intData /= _alphabet.Length;
            } while (intData>0);
            return result.ToString();
        }
        public byte[] Decode(string data)
        {
            var result = new System.Numerics.BigInteger();
            for (int i = 0; i < data.Length; i++)
            {
                int val = _alphabet.IndexOf(data[i]);
                // Each character is weighted by alphabet length raised to its distance from the
                // right end.
                result += val * System.Numerics.BigInteger.Pow(_alphabet.Length, data.Length - i - 1);
            }
            // ToByteArray adds a zero sign byte above a top byte of 0x80 or more; it is not part
            // of the encoded data.
            var bytes = result.ToByteArray();
            if (bytes.Length > 1 && bytes[bytes.Length - 1] == 0)
                Array.Resize(ref bytes, bytes.Length - 1);
            return bytes;
        }

    }
}
