using System;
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
            // BigInteger reads the bytes as little-endian two's complement, so a last byte of 0x80
            // or more makes the value negative; the loop then emits only one digit.
            System.Numerics.BigInteger intData = new System.Numerics.BigInteger(data);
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
            return result.ToByteArray();
        }

    }
}
