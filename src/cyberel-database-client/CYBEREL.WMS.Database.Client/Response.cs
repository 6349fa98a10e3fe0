/*
 * Reply envelope in which a payload or Error is filled in. ParseReponseString expects the XML text
 * as ReadNetworkStream returns it, with the end marker already removed, because a trailing NUL
 * would make the XML invalid.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    public class Response
    {
        public SQLResponse SQLResp { get; set; }

        public FileResponse FileResp { get; set; }

        public string Error { get; set; }

        public static Response ParseReponseString(string responseString)
        {
            XmlSerializer sr = new XmlSerializer(typeof(Response));

            return (Response)sr.Deserialize(new StringReader(responseString));
        }
    }
}
