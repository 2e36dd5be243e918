namespace Salary.Classes.BaseConvertors
{
     public class Base32 : Base
     {

        /// <summary>
        /// Thirty-two symbols, so each output character carries five bits of the value.
        /// </summary>
        const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
        public Base32() :
            base(Base32Alphabet)
        {
        }
    }
}

namespace Salary.Classes.BaseConvertors
{
    public class Base58 : Base
    {

        const string Base32Alphabet = "123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz";
        public Base58() :
            base(Base32Alphabet)
        {
        }
    }
}
