/*
 * Envelope sent to the server: each payload constructor sets Type and exactly one matching
 * payload, and Type tells the receiver which payload to read. ToRequestString serializes the whole
 * object as XML and appends the end marker that NetworkStreamHelper.ReadNetworkStream stops at.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    public class Request
    {
        public enum RequestType
        {
            SQL,
            File,
            Print
        }

        public RequestType Type { get; set; }

        public SQLRequest SQLReq { get; set; }

        public FileRequest FileReq { get; set; }

        public PrintRequest PrintReq { get; set; }

        /// <summary>
        /// Used by XmlSerializer. Built directly, it leaves Type at its default, SQL, with no
        /// payload set.
        /// </summary>
        public Request()
        {
        }

        public Request(SQLRequest req)
        {
            this.Type = RequestType.SQL;
            this.SQLReq = req;
        }

        public Request(FileRequest req)
        {
            this.Type = RequestType.File;
            this.FileReq = req;
        }

        public Request(PrintRequest req)
        {
            this.Type = RequestType.Print;
            this.PrintReq = req;
        }

        public string ToRequestString()
        {
            XmlSerializer sr = new XmlSerializer(typeof(Request));

            using (StringWriter writer = new StringWriter())
            {
                sr.Serialize(writer, this);
                // The XML itself contains no NUL character, so the appended marker unambiguously
                // ends the message.
                return writer.ToString() + NetworkStreamHelper.EndMarker;
            }
        }
    }
}
