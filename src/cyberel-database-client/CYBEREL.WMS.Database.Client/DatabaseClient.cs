/*
 * Sends SQL, file and print requests to a server over TCP and unwraps the replies. Every call goes
 * through SendRequest, which opens a new connection to the endpoint taken from
 * ConfigHelper.Configuration and writes the request as UTF-8 text. For SQL and file requests it
 * then reads and parses one response before closing. The public query methods differ only in the
 * flag passed to SQLRequest and in whether the DataSet is returned.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System.IO;
    using System.Net.Sockets;
    using System.Data;
    using System.Net;
    using System.Text;
    using System;

    public static class DatabaseClient
    {
        private static string _ip;
        private static int _port;

        /// <summary>
        /// Reading ConfigHelper here triggers its static constructor; the endpoint is copied once,
        /// so later changes to Configuration are not seen.
        /// </summary>
        static DatabaseClient()
        {
            _ip = ConfigHelper.Configuration.Client_IP;
            _port = ConfigHelper.Configuration.Client_Port;
        }

        private static DataSet ExecuteQuery(bool retQuery, string query, SQLParameter[] parameters)
        {
            Response resp = SendRequest(new Request(new SQLRequest(retQuery, query, parameters)));

            // Yields null when no response came back or when the response carries no SQL part.
            if (resp != null && resp.SQLResp != null)
                return resp.SQLResp.Data;

            return null;
        }

        public static void ExecuteNonQuery(string query)
        {
            ExecuteQuery(false, query, null);
        }

        public static void ExecuteNonQuery(string query, SQLParameter[] parameters)
        {
            ExecuteQuery(false, query, parameters);
        }

        public static DataSet ExecuteQuery(string query)
        {
            return ExecuteQuery(true, query, null);
        }

        public static DataSet ExecuteQuery(string query, SQLParameter[] parameters)
        {
            return ExecuteQuery(true, query, parameters);
        }

        public static byte[] GetFile(string filePath)
        {
            Response resp = SendRequest(new Request(new FileRequest(filePath)));
            if (resp != null && resp.FileResp != null)
                return resp.FileResp.FileByteArray;

            return null;
        }

        public static void PrintReport(string reportName, string printerName, int recordID)
        {
            SendRequest(new Request(new PrintRequest(reportName, printerName, recordID)));
        }

        private static Response SendRequest(Request req)
        {
            TcpClient client = new TcpClient();

            client.Connect(IPAddress.Parse(_ip), _port);
            NetworkStream stream = client.GetStream();

            // send request
            {
                byte[] data = Encoding.UTF8.GetBytes(req.ToRequestString());

                stream.Write(data, 0, data.Length);
                stream.Flush();
            }

            // Only these two types wait for a reply; any other type closes the connection at once
            // and returns null without reading.
            if (req.Type == Request.RequestType.SQL || req.Type == Request.RequestType.File)
            {
                string responseData = NetworkStreamHelper.ReadNetworkStream(stream);
                client.Close();

                Response response = Response.ParseReponseString(responseData);

                // A non-empty Error from the server is rethrown as a plain Exception, so callers
                // see server failures as exceptions rather than as a null result.
                if (!String.IsNullOrEmpty(response.Error))
                    throw new Exception(response.Error);

                if (response != null)
                    return response;
            }
            else
            {
                client.Close();
            }

            return null;
        }
    }
}
