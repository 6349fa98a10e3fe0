namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;

    public static class NetworkStreamHelper
    {
        public const char EndMarker = '\0';

        public static string ReadNetworkStream(NetworkStream stream)
        {
            MemoryStream data = new MemoryStream();
            byte[] buffer = new byte[8192];
            int read;

            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                int end = Array.IndexOf(buffer, (byte)EndMarker, 0, read);
                data.Write(buffer, 0, end < 0 ? read : end);

                if (end >= 0)
                    break;
            }

            return Encoding.UTF8.GetString(data.ToArray());
        }
    }
}
