// Stand-in for the outside BinaryFile library that the catalog program calls: reads bytes from an
// open stream and turns them into text, with only the members that b4p.cs calls.
using System;
using System.IO;
using System.Text;

namespace BinaryFile
{
    public class BinaryFile : IDisposable
    {
        Stream stream;
        Encoding encoding;

        /// <summary>With ascii true the text is read as ASCII, else as UTF-16.</summary>
        public BinaryFile(Stream stream, bool ascii)
        {
            this.stream = stream;
            encoding = ascii ? Encoding.ASCII : Encoding.Unicode;
        }

        public long Length { get { return stream.Length; } }

        /// <summary>Reads up to count bytes into buffer; returns how many were read.</summary>
        public int ReadBytes(byte[] buffer, int count)
        {
            int read = 0, n;
            while (read < count && (n = stream.Read(buffer, read, count - read)) > 0) read += n;
            return read;
        }

        public string BytesToString(byte[] bytes, int index, int count) { return encoding.GetString(bytes, index, count); }

        public void Dispose() { stream = null; }
    }
}
