using System.Collections.Generic;

namespace Salary.Classes
{
    /// <summary>
    /// Persian words for numbers, and the Persian month names.
    /// </summary>
    public static class PNumberTString
    {
        public static readonly string[] months =
        {
            "فروردین", "اردیبهشت", "خرداد", "تیر", "مرداد", "شهریور",
            "مهر", "آبان", "آذر", "دی", "بهمن", "اسفند"
        };

        private static readonly string[] ones = { "", "یک", "دو", "سه", "چهار", "پنج", "شش", "هفت", "هشت", "نه" };
        private static readonly string[] teens = { "ده", "یازده", "دوازده", "سیزده", "چهارده", "پانزده", "شانزده", "هفده", "هجده", "نوزده" };
        private static readonly string[] tens = { "", "", "بیست", "سی", "چهل", "پنجاه", "شصت", "هفتاد", "هشتاد", "نود" };
        private static readonly string[] hundreds = { "", "یکصد", "دویست", "سیصد", "چهارصد", "پانصد", "ششصد", "هفتصد", "هشتصد", "نهصد" };
        private static readonly string[] scales = { "", " هزار", " میلیون", " میلیارد", " تریلیون", " کوادریلیون", " کوینتیلیون" };

        /// <summary>
        /// For example 1250 gives "یک هزار و دویست و پنجاه".
        /// </summary>
        public static string num2str(long number)
        {
            if (number == 0)
                return "صفر";
            if (number < 0)
                return "منفی " + num2str(-number);

            var groups = new List<string>();
            for (int scale = 0; number > 0; scale++, number /= 1000)
            {
                var group = (int)(number % 1000);
                if (group != 0)
                    groups.Insert(0, ThreeDigits(group) + scales[scale]);
            }
            return string.Join(" و ", groups);
        }

        private static string ThreeDigits(int n)
        {
            var parts = new List<string>();
            if (n >= 100)
                parts.Add(hundreds[n / 100]);
            n %= 100;
            if (n >= 20)
            {
                parts.Add(tens[n / 10]);
                if (n % 10 != 0)
                    parts.Add(ones[n % 10]);
            }
            else if (n >= 10)
                parts.Add(teens[n - 10]);
            else if (n > 0)
                parts.Add(ones[n]);
            return string.Join(" و ", parts);
        }
    }
}
