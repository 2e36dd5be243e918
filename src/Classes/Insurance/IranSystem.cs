using System.Collections.Generic;

namespace Salary.Classes.Insurance
{
    /// <summary>
    /// Encodes text in the Iran System code page, the DOS code page of the social-security
    /// (Tamin Ejtemaei) list files. Iran System has no logical letters, only glyphs: each letter is
    /// written in the form it takes beside its neighbours (isolated, final, initial, medial), and
    /// the text is stored in visual order, right to left reversed, with runs of digits and Latin
    /// letters kept left to right. Bytes below 0x80 are ASCII.
    /// </summary>
    public static class IranSystem
    {
        /// <summary>
        /// The glyph of each letter in the order isolated, final, initial, medial. Right-joining
        /// letters (ا, د, ر, و ...) never join the next letter, so their initial and medial forms
        /// are their isolated and final ones.
        /// </summary>
        private static readonly Dictionary<char, byte[]> Letters = new Dictionary<char, byte[]>
        {
            ['ا'] = new byte[] { 0x90, 0x91, 0x90, 0x91 },
            ['آ'] = new byte[] { 0x8D, 0x8D, 0x8D, 0x8D },
            ['ئ'] = new byte[] { 0x8E, 0x8E, 0x8E, 0x8E },
            ['ب'] = new byte[] { 0x92, 0x92, 0x93, 0x93 },
            ['پ'] = new byte[] { 0x94, 0x94, 0x95, 0x95 },
            ['ت'] = new byte[] { 0x96, 0x96, 0x97, 0x97 },
            ['ث'] = new byte[] { 0x98, 0x98, 0x99, 0x99 },
            ['ج'] = new byte[] { 0x9A, 0x9A, 0x9B, 0x9B },
            ['چ'] = new byte[] { 0x9C, 0x9C, 0x9D, 0x9D },
            ['ح'] = new byte[] { 0x9E, 0x9E, 0x9F, 0x9F },
            ['خ'] = new byte[] { 0xA0, 0xA0, 0xA1, 0xA1 },
            ['د'] = new byte[] { 0xA2, 0xA2, 0xA2, 0xA2 },
            ['ذ'] = new byte[] { 0xA3, 0xA3, 0xA3, 0xA3 },
            ['ر'] = new byte[] { 0xA4, 0xA4, 0xA4, 0xA4 },
            ['ز'] = new byte[] { 0xA5, 0xA5, 0xA5, 0xA5 },
            ['ژ'] = new byte[] { 0xA6, 0xA6, 0xA6, 0xA6 },
            ['س'] = new byte[] { 0xA7, 0xA7, 0xA8, 0xA8 },
            ['ش'] = new byte[] { 0xA9, 0xA9, 0xAA, 0xAA },
            ['ص'] = new byte[] { 0xAB, 0xAB, 0xAC, 0xAC },
            ['ض'] = new byte[] { 0xAD, 0xAD, 0xAE, 0xAE },
            ['ط'] = new byte[] { 0xAF, 0xAF, 0xAF, 0xAF },
            ['ظ'] = new byte[] { 0xE0, 0xE0, 0xE0, 0xE0 },
            ['ع'] = new byte[] { 0xE1, 0xE2, 0xE4, 0xE3 },
            ['غ'] = new byte[] { 0xE5, 0xE6, 0xE8, 0xE7 },
            ['ف'] = new byte[] { 0xE9, 0xE9, 0xEA, 0xEA },
            ['ق'] = new byte[] { 0xEB, 0xEB, 0xEC, 0xEC },
            ['ک'] = new byte[] { 0xED, 0xED, 0xEE, 0xEE },
            ['گ'] = new byte[] { 0xEF, 0xEF, 0xF0, 0xF0 },
            ['ل'] = new byte[] { 0xF1, 0xF1, 0xF3, 0xF3 },
            ['م'] = new byte[] { 0xF4, 0xF4, 0xF5, 0xF5 },
            ['ن'] = new byte[] { 0xF6, 0xF6, 0xF7, 0xF7 },
            ['و'] = new byte[] { 0xF8, 0xF8, 0xF8, 0xF8 },
            ['ه'] = new byte[] { 0xF9, 0xF9, 0xFB, 0xFA },
            ['ی'] = new byte[] { 0xFD, 0xFC, 0xFE, 0xFE },
            ['ـ'] = new byte[] { 0x8B, 0x8B, 0x8B, 0x8B },
        };

        /// <summary>Letters that join only the letter before them.</summary>
        private const string RightJoining = "اآدذرزژو";

        /// <summary>Arabic letters written with their Persian counterparts.</summary>
        private static readonly Dictionary<char, char> Variants = new Dictionary<char, char>
        {
            ['ك'] = 'ک', ['ي'] = 'ی', ['ى'] = 'ی', ['ة'] = 'ه', ['أ'] = 'ا', ['إ'] = 'ا', ['ؤ'] = 'و',
        };

        private const byte LamAlef = 0xF2;
        private const char ZeroWidthNonJoiner = '\u200C';

        public static byte[] GetBytes(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new byte[0];
            }

            var chars = new char[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                chars[i] = Variants.TryGetValue(text[i], out char persian) ? persian : text[i];
            }

            // The glyphs in logical order, each marked when it reads left to right.
            var glyphs = new List<(byte Code, bool LeftToRight)>();
            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                if (Letters.TryGetValue(c, out byte[] forms))
                {
                    // Lam followed by alef is one glyph, whatever comes before it.
                    if (c == 'ل' && i + 1 < chars.Length && chars[i + 1] == 'ا')
                    {
                        glyphs.Add((LamAlef, false));
                        i++;
                        continue;
                    }
                    bool joinsPrevious = i > 0 && JoinsNext(chars[i - 1]);
                    bool joinsNext = JoinsNext(c) && i + 1 < chars.Length && Letters.ContainsKey(chars[i + 1]);
                    int form = joinsPrevious ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0);
                    glyphs.Add((forms[form], false));
                }
                else if (c >= '۰' && c <= '۹')
                {
                    glyphs.Add(((byte)(0x80 + c - '۰'), true));
                }
                else if (c >= '٠' && c <= '٩')
                {
                    glyphs.Add(((byte)(0x80 + c - '٠'), true));
                }
                else if (c == '،')
                {
                    glyphs.Add((0x8A, false));
                }
                else if (c == '؟')
                {
                    glyphs.Add((0x8C, false));
                }
                else if (c == 'ء')
                {
                    glyphs.Add((0x8F, false));
                }
                else if (c == ZeroWidthNonJoiner)
                {
                    // Only keeps the letters on either side apart; it has no glyph.
                }
                else if (c < 0x80)
                {
                    glyphs.Add(((byte)c, char.IsLetterOrDigit(c)));
                }
                else
                {
                    glyphs.Add(((byte)'?', false));
                }
            }

            // Visual order: the whole text reversed, but each left-to-right run (a number, a Latin
            // word) keeps its own order. A separator between two left-to-right glyphs, as in
            // 1400/05 or 12.5, belongs to their run.
            for (int i = 1; i < glyphs.Count - 1; i++)
            {
                if (!glyphs[i].LeftToRight && "/.-:,".IndexOf((char)glyphs[i].Code) >= 0
                    && glyphs[i - 1].LeftToRight && glyphs[i + 1].LeftToRight)
                {
                    glyphs[i] = (glyphs[i].Code, true);
                }
            }

            var result = new List<byte>(glyphs.Count);
            int end = glyphs.Count;
            while (end > 0)
            {
                int start = end - 1;
                if (glyphs[start].LeftToRight)
                {
                    while (start > 0 && glyphs[start - 1].LeftToRight)
                    {
                        start--;
                    }
                    for (int k = start; k < end; k++)
                    {
                        result.Add(glyphs[k].Code);
                    }
                }
                else
                {
                    result.Add(glyphs[start].Code);
                }
                end = start;
            }

            return result.ToArray();
        }

        /// <summary>Whether the letter joins the letter after it.</summary>
        private static bool JoinsNext(char c)
        {
            return Letters.ContainsKey(c) && RightJoining.IndexOf(c) < 0;
        }
    }
}
