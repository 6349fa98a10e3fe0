// Stand-in for the CYBEREL WMS database server, on SQLite; its printer writes to the console.
namespace CYBEREL.WMS.Database.Server
{
    using System;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Xml.Serialization;
    using CYBEREL.WMS.Database.Client;
    using Mono.Data.Sqlite;

    public static class WmsServer
    {
        public static void Main(string[] args)
        {
            Serve(new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 12222), args[0]);
        }

        public static void Serve(TcpListener listener, string databaseFile)
        {
            listener.Start();

            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    Response resp = new Response();

                    try
                    {
                        Request req = (Request)new XmlSerializer(typeof(Request))
                            .Deserialize(new StringReader(NetworkStreamHelper.ReadNetworkStream(stream)));

                        if (req.Type == Request.RequestType.Print)
                        {
                            Console.WriteLine("Printer {0}: report {1}, record {2}",
                                req.PrintReq.PrinterName, req.PrintReq.ReportName, req.PrintReq.RecordID);
                            continue;
                        }

                        if (req.Type == Request.RequestType.File)
                            resp.FileResp = new FileResponse { FileByteArray = File.ReadAllBytes(req.FileReq.FilePath) };
                        else
                            resp.SQLResp = new SQLResponse { Data = Run(req.SQLReq, databaseFile) };
                    }
                    catch (Exception ex)
                    {
                        resp.Error = ex.Message;
                    }

                    using (StringWriter writer = new StringWriter())
                    {
                        new XmlSerializer(typeof(Response)).Serialize(writer, resp);
                        byte[] data = Encoding.UTF8.GetBytes(writer.ToString() + NetworkStreamHelper.EndMarker);
                        stream.Write(data, 0, data.Length);
                    }
                }
            }
        }

        private static DataSet Run(SQLRequest req, string databaseFile)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + databaseFile))
            using (SqliteCommand cmd = new SqliteCommand(req.Query, conn))
            {
                conn.Open();

                foreach (SQLParameter p in req.Parameters ?? new SQLParameter[0])
                    cmd.Parameters.AddWithValue(p.Name, p.Value);

                DataSet data = new DataSet();

                if (req.RetQuery)
                    new SqliteDataAdapter(cmd).Fill(data);
                else
                    cmd.ExecuteNonQuery();

                return data;
            }
        }
    }
}
