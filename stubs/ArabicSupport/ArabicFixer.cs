// Stands in for the ArabicSupport plugin: a small reshaper that turns Arabic and Persian letters
// into their joined presentation forms and orders the text for left-to-right drawing.
using System.Collections.Generic;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Forms per letter from U+0621: 1 stands alone, 2 joins only the letter before it (isolated,
        // final), 4 joins both sides (isolated, final, initial, medial); 0 has none. The forms run on
        // from U+FE80 in this order.
        const string Counts = "122224242444442222444444440000004444444224";
        // The Persian letters: their first form and their count of forms.
        static readonly Dictionary<char, (int first, int count)> Persian = new Dictionary<char, (int, int)>
        {
            { '\u067E', (0xFB56, 4) }, { '\u0686', (0xFB7A, 4) }, { '\u0698', (0xFB8A, 2) },
            { '\u06A9', (0xFB8E, 4) }, { '\u06AF', (0xFB92, 4) }, { '\u06CC', (0xFBFC, 4) },
        };

        static bool Forms(char c, out int first, out int count)
        {
            first = count = 0;
            if (Persian.TryGetValue(c, out var p)) { (first, count) = p; return true; }
            if (c < '\u0621' || c > '\u064A') return false;
            first = 0xFE80;
            for (int i = 0; i < c - 0x0621; i++) first += Counts[i] - '0';
            count = Counts[c - 0x0621] - '0';
            return count > 0;
        }

        static bool IsTashkeel(char c) => c >= '\u064B' && c <= '\u0652';
        static bool IsLeftToRight(char c) => (c < '\u0590' && char.IsLetterOrDigit(c)) || (c >= '\u0660' && c <= '\u0669');

        static int Neighbour(List<char> letters, int i, int step)
        {
            for (i += step; i >= 0 && i < letters.Count; i += step)
                if (!IsTashkeel(letters[i])) return i;
            return -1;
        }

        static int LamAlef(char alef) => alef == '\u0622' ? 0xFEF5 : alef == '\u0623' ? 0xFEF7 : alef == '\u0625' ? 0xFEF9 : alef == '\u0627' ? 0xFEFB : 0;

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            var letters = new List<char>();
            foreach (char c in str)
                if (showTashkeel || !IsTashkeel(c))
                    letters.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x0660) : c);

            var shaped = new List<char>();
            for (int i = 0; i < letters.Count; i++)
            {
                char c = letters[i];
                if (!Forms(c, out int first, out int count)) { shaped.Add(c); continue; }
                int prev = Neighbour(letters, i, -1), next = Neighbour(letters, i, 1);
                bool before = prev >= 0 && Forms(letters[prev], out _, out int prevCount) && prevCount == 4;
                if (c == '\u0644' && next >= 0 && LamAlef(letters[next]) > 0)
                {
                    shaped.Add((char)(LamAlef(letters[next]) + (before ? 1 : 0)));
                    i = next;
                    continue;
                }
                bool after = count == 4 && next >= 0 && Forms(letters[next], out _, out int nextCount) && nextCount > 1;
                shaped.Add((char)(first + (before ? (after ? 3 : 1) : (after ? 2 : 0))));
            }

            // Drawn left to right: the whole line reversed, then each Latin or digit run put back in order.
            shaped.Reverse();
            for (int i = 0; i < shaped.Count; i++)
            {
                if (!IsLeftToRight(shaped[i])) continue;
                int j = i;
                while (j + 1 < shaped.Count && (IsLeftToRight(shaped[j + 1]) || (shaped[j + 1] == ' ' && j + 2 < shaped.Count && IsLeftToRight(shaped[j + 2])))) j++;
                shaped.Reverse(i, j - i + 1);
                i = j;
            }
            return new string(shaped.ToArray());
        }
    }
}
