// Stand-in for the outside StringsEx library that the catalog program calls: string helpers and a
// string builder, with only the members that b4p.cs calls. Indexes start at 0 and searches are
// ordinal, so NUL characters count.
using System;

namespace StringsEx
{
    public class StringsEx : IDisposable
    {
        /// <summary>Searches backwards from startIndex (clamped to the last character); -1 when not found.</summary>
        public int LastIndexOf(string text, string search, int startIndex)
        {
            if (text.Length == 0) return -1;
            return text.LastIndexOf(search, Math.Min(startIndex, text.Length - 1), StringComparison.Ordinal);
        }

        public string Mid(string text, int start, int length) { return text.Substring(start, Math.Min(length, text.Length - start)); }
        public string Left(string text, int length) { return text.Substring(0, Math.Min(length, text.Length)); }
        public string Trim(string text) { return text.Trim(); }
        public string TrimLeftChars(string text, char[] chars) { return text.TrimStart(chars); }
        public void Dispose() { }
    }

    public class StringBuilder
    {
        System.Text.StringBuilder sb;

        public StringBuilder(int capacity) { sb = new System.Text.StringBuilder(capacity); }
        public void Append(string text) { sb.Append(text); }
        public void Remove(int start, int length) { sb.Remove(start, length); }
        public int Length { get { return sb.Length; } }
        public override string ToString() { return sb.ToString(); }
    }
}
