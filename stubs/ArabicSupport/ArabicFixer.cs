// Stand-in for Arabic Support for Unity (ArabicSupport.ArabicFixer): Unity's text components draw characters one by
// one from left to right, so Arabic text is given to them already shaped and in display order. Fix does that work:
// each letter takes its isolated, initial, medial or final presentation form (lam + alef become one ligature), then
// the line is reversed for right-to-left display, keeping runs of left-to-right text (Latin words, numbers) in their
// own order. A line with no Arabic letter is left as it is.

namespace ArabicSupport
{
    using System.Collections.Generic;
    using System.Text;

    public static class ArabicFixer
    {
        const char Lam = '\u0644', Tatweel = '\u0640';

        // Letter -> (first presentation form, number of forms: 4 joins on both sides, 2 only to the letter before it,
        // 1 never). The forms follow one another in the Presentation Forms-B block in the letters' own order, each
        // letter's as isolated, final, initial, medial.
        static readonly Dictionary<char, (int first, int count)> letters = new Dictionary<char, (int, int)>();
        static readonly Dictionary<char, int> lamAlef = new Dictionary<char, int>
        {
            ['\u0622'] = 0xFEF5, ['\u0623'] = 0xFEF7, ['\u0625'] = 0xFEF9, ['\u0627'] = 0xFEFB
        };

        static ArabicFixer()
        {
            int form = 0xFE80;
            void Add(char from, string counts)
            {
                for (int i = 0; i < counts.Length; i++)
                {
                    int count = counts[i] - '0';
                    letters[(char)(from + i)] = (form, count);
                    form += count;
                }
            }
            Add('\u0621', "12222424244444222244444444"); // hamza .. ghain
            Add('\u0641', "4444444224");                 // feh .. yeh
        }

        public static string Fix(string str) => Fix(str, false, false);

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string[] lines = str.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
            return string.Join("\n", lines);
        }

        static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
        {
            bool arabic = false;
            foreach (char c in line) arabic |= IsArabic(c);
            if (!arabic) return line;
            string shaped = Shape(line, showTashkeel);
            if (useHinduNumbers)
            {
                var digits = new StringBuilder(shaped);
                for (int i = 0; i < digits.Length; i++)
                    if (digits[i] >= '0' && digits[i] <= '9') digits[i] = (char)('\u0660' + digits[i] - '0');
                shaped = digits.ToString();
            }
            return ToDisplayOrder(shaped);
        }

        static bool IsTashkeel(char c) => c >= '\u064B' && c <= '\u065F' || c == '\u0670';
        static bool IsArabic(char c) => c >= '\u0600' && c <= '\u06FF' || c >= '\uFB50' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF';
        static int Forms(char c) => c == Tatweel ? 4 : letters.TryGetValue(c, out var l) ? l.count : 0;
        static bool JoinsForward(char c) => Forms(c) == 4;
        static bool JoinsBack(char c) => Forms(c) >= 2;

        static int Neighbour(string s, int i, int step)
        {
            for (i += step; i >= 0 && i < s.Length; i += step)
                if (!IsTashkeel(s[i])) return i;
            return -1;
        }

        // Logical order in, presentation forms out.
        static string Shape(string s, bool showTashkeel)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (IsTashkeel(c))
                {
                    if (showTashkeel) sb.Append(c);
                    continue;
                }
                if (Forms(c) == 0 || c == Tatweel)
                {
                    sb.Append(c);
                    continue;
                }
                int prev = Neighbour(s, i, -1), next = Neighbour(s, i, 1);
                bool joinsPrev = prev >= 0 && JoinsForward(s[prev]) && JoinsBack(c);
                if (c == Lam && next >= 0 && lamAlef.TryGetValue(s[next], out int ligature))
                {
                    sb.Append((char)(ligature + (joinsPrev ? 1 : 0)));
                    for (int k = i + 1; k < next; k++)
                        if (showTashkeel) sb.Append(s[k]);
                    i = next;
                    continue;
                }
                bool joinsNext = next >= 0 && JoinsForward(c) && JoinsBack(s[next]);
                int form = joinsPrev ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0);
                sb.Append((char)(letters[c].first + form));
            }
            return sb.ToString();
        }

        static bool IsLeftToRight(char c) => !IsArabic(c) && char.IsLetter(c) || char.IsDigit(c);

        // Right-to-left line: the runs of left-to-right text keep their order, all else is reversed (brackets mirrored).
        static string ToDisplayOrder(string s)
        {
            var runs = new List<string>();
            var rtl = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (!IsLeftToRight(s[i]))
                {
                    rtl.Insert(0, Mirror(s[i]));
                    continue;
                }
                int end = i;
                for (int k = i + 1; k < s.Length && !(IsArabic(s[k]) && !char.IsDigit(s[k])); k++)
                    if (IsLeftToRight(s[k])) end = k;
                if (rtl.Length > 0) { runs.Add(rtl.ToString()); rtl.Clear(); }
                runs.Add(s.Substring(i, end - i + 1));
                i = end;
            }
            if (rtl.Length > 0) runs.Add(rtl.ToString());
            runs.Reverse();
            return string.Concat(runs);
        }

        static char Mirror(char c) => c switch
        {
            '(' => ')', ')' => '(', '[' => ']', ']' => '[', '{' => '}', '}' => '{', '<' => '>', '>' => '<',
            _ => c
        };
    }
}
