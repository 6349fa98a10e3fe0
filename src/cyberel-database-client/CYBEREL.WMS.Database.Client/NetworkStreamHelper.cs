/*
 * Reads one message from a socket up to a NUL end marker and decodes it as UTF-8.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;

    public static class NetworkStreamHelper
    {
        /// <summary>
        /// UTF-8 encodes no character other than U+0000 as a zero byte, so a multibyte character
        /// can never be mistaken for this marker.
        /// </summary>
        public const char EndMarker = '\0';

        public static string ReadNetworkStream(NetworkStream stream)
        {
            MemoryStream data = new MemoryStream();
            byte[] buffer = new byte[8192];
            int read, end = -1;

            // Reading stops at the marker or when the peer closes the stream. In the second case,
            // everything received so far is returned.
            while (end < 0 && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                // Only the bytes read this time are searched. For a 10000-byte message plus marker
                // read as 8192 and then 1809 bytes, the second read finds the marker at index 1808
                // and keeps 1808 bytes; any bytes after the marker in that buffer are discarded.
                end = Array.IndexOf(buffer, (byte)EndMarker, 0, read);
                data.Write(buffer, 0, end < 0 ? read : end);
            }

            // Decoding only after all reads keeps a multibyte character that is split across two
            // reads intact.
            return Encoding.UTF8.GetString(data.ToArray());
        }
    }
}
