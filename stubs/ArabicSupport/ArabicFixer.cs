// Stands in for the ArabicSupport plugin (UnityArabicSupport.ArabicFixer): gives Arabic letters their
// joined forms (Unicode Arabic Presentation Forms-B) and lays each line out right to left for a
// left-to-right text renderer, Latin and digit runs keeping their own order.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ArabicSupport
{
	// The namespace is only named by `using`; a namespace needs a type to exist.
	internal class Placeholder
	{
	}
}

namespace UnityArabicSupport
{
	public class ArabicFixer
	{
		// Forms of U+0621..U+064A, in the order Presentation Forms-B lists them from U+FE80:
		// 1 isolated only, 2 isolated/final (joins the letter before only), 4 isolated/final/initial/medial.
		const string Forms = "12222424244444222244444444" + "000000" + "4444444224";
		const string Pairs = "()[]{}<>\u00AB\u00BB";
		static bool hindu;

		public static void UseHinduNumbers()
		{
			hindu = true;
		}

		public static void UseDefaultNumbers()
		{
			hindu = false;
		}

		public static string Fix(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
				lines[i] = FixLine(lines[i]);
			return string.Join("\n", lines);
		}

		// How many forms a letter has; tatweel joins both sides and keeps its one form.
		static int Count(char c)
		{
			if (c == '\u0640')
				return 4;
			return c >= '\u0621' && c <= '\u064A' ? Forms[c - 0x621] - '0' : 0;
		}

		static bool IsMark(char c)
		{
			return CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark;
		}

		static string FixLine(string s)
		{
			// Shaping: marks between letters do not break joining.
			char[] o = s.ToCharArray();
			for (int i = 0; i < s.Length; i++) {
				int n = Count(s[i]);
				if (n == 0 || s[i] == '\u0640')
					continue;
				int p = i - 1, q = i + 1;
				while (p >= 0 && IsMark(s[p])) p--;
				while (q < s.Length && IsMark(s[q])) q++;
				int f = n > 1 && p >= 0 && Count(s[p]) == 4 ? 1 : 0;
				int a = q < s.Length ? "\u0622\u0623\u0625\u0627".IndexOf(s[q]) : -1;
				if (s[i] == '\u0644' && a >= 0) {
					// Lam-alef ligature (U+FEF5..FEFC): isolated or final, never joins the next letter.
					o[i] = (char)(0xFEF5 + 2 * a + f);
					o[q] = '\0';
					i = q;
					continue;
				}
				if (n == 4 && q < s.Length && Count(s[q]) > 1)
					f += 2;
				int b = 0xFE80;
				for (int k = 0; k < s[i] - 0x621; k++)
					b += Forms[k] - '0';
				o[i] = (char)(b + f);
			}

			// Units (a character and its marks) and their kinds: 0 neutral, 1 right-to-left, 2 left-to-right, 3 digit.
			List<string> u = new List<string>();
			List<int> t = new List<int>();
			foreach (char c0 in o) {
				char c = c0;
				if (c == '\0')
					continue;
				if (IsMark(c) && u.Count > 0) {
					u[u.Count - 1] += c;
					continue;
				}
				int d = c >= '0' && c <= '9' ? c - '0' : c >= '\u0660' && c <= '\u0669' ? c - 0x660 : -1;
				if (d >= 0)
					c = (char)((hindu ? 0x660 : '0') + d);
				u.Add(c.ToString());
				t.Add(d >= 0 ? 3 : (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC') ? 1 : char.IsLetter(c) ? 2 : 0);
			}
			if (!t.Contains(1))
				return string.Concat(u);

			// Bidi rules W4, W5 (separators and %-like signs with digits count as digits), W7 (digits after
			// Latin count as Latin), N1 (a neutral between two left-to-right sides is left-to-right).
			int m = u.Count;
			for (int k = 1; k < m - 1; k++)
				if (t[k] == 0 && t[k - 1] == 3 && t[k + 1] == 3 && ",.:/+-".Contains(u[k])) t[k] = 3;
			for (int k = 1; k < m; k++)
				if (t[k] == 0 && t[k - 1] == 3 && "%$#\u00B0".Contains(u[k])) t[k] = 3;
			for (int k = m - 2; k >= 0; k--)
				if (t[k] == 0 && t[k + 1] == 3 && "%$#\u00B0".Contains(u[k])) t[k] = 3;
			int[] side = new int[m];
			int last = 1;
			for (int k = 0; k < m; k++) {
				if (t[k] == 1 || t[k] == 2)
					last = t[k];
				side[k] = t[k] == 3 ? last : t[k];
			}
			bool[] ltr = new bool[m];
			for (int k = 0; k < m; k++) {
				int p = k, q = k;
				while (p >= 0 && t[p] == 0) p--;
				while (q < m && t[q] == 0) q++;
				ltr[k] = t[k] == 0 ? p >= 0 && q < m && side[p] == 2 && side[q] == 2 : t[k] != 1;
			}

			// Visual order: the line reversed, left-to-right runs kept as they are, brackets mirrored.
			StringBuilder sb = new StringBuilder();
			for (int k = m - 1; k >= 0; k--) {
				if (!ltr[k]) {
					int x = Pairs.IndexOf(u[k][0]);
					sb.Append(x < 0 ? u[k] : Pairs[x ^ 1] + u[k].Substring(1));
					continue;
				}
				int b = k;
				while (b > 0 && ltr[b - 1]) b--;
				for (int j = b; j <= k; j++)
					sb.Append(u[j]);
				k = b;
			}
			return sb.ToString();
		}
	}
}
