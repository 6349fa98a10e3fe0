/*
 * Holds the fetched bytes, which XmlSerializer writes as base64 text.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;

    [Serializable]
    public class FileResponse
    {
        public byte[] FileByteArray { get; set; }
    }
}
