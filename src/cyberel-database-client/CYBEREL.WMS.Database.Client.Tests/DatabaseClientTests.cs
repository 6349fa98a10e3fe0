/*
 * Integration tests that drive DatabaseClient over a real loopback socket. The static constructor
 * runs once per test process: it reserves a free port, writes a config file that points the client
 * at it, and starts the server on a background thread with a new temporary database. Every test
 * then shares that one server and database. The tests check the config values, a parameterised
 * insert and select with non-ASCII text, a byte-exact file fetch, print output, and that errors
 * come back as exceptions without stopping the server.
 */
namespace CYBEREL.WMS.Database.Client.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using CYBEREL.WMS.Database.Server;
    using Xunit;

    public class DatabaseClientTests
    {
        private static readonly int Port;

        static DatabaseClientTests()
        {
            // Port 0 lets the operating system pick a free port. Starting the listener here,
            // before the server thread runs, keeps the port reserved and queues early client
            // connections instead of refusing them.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;

            // CodeBase is a URI, so LocalPath turns it into a file path. The config file is
            // written next to the assembly that holds Config, where the first test expects
            // ConfigHelper to find it.
            string dir = Path.GetDirectoryName(new Uri(typeof(Config).Assembly.CodeBase).LocalPath);
            File.WriteAllText(Path.Combine(dir, "CYBEREL.WMS.Config"),
                "<Config><Client_IP>127.0.0.1</Client_IP><Client_Port>" + Port + "</Client_Port></Config>");

            // As a background thread, the endless serve loop does not keep the test process alive.
            // The temporary file is empty, which SQLite opens as an empty database.
            new Thread(() => WmsServer.Serve(listener, Path.GetTempFileName())) { IsBackground = true }.Start();
        }

        [Fact]
        public void SettingsAreReadFromTheFile()
        {
            Assert.Equal("127.0.0.1", ConfigHelper.Configuration.Client_IP);
            Assert.Equal(Port, ConfigHelper.Configuration.Client_Port);
        }

        [Fact]
        public void RowsStoredWithParametersAreReadBackByAQuery()
        {
            // Without IF NOT EXISTS, this works only because the database is created fresh once
            // per test process and no other test creates Item.
            DatabaseClient.ExecuteNonQuery("CREATE TABLE Item (Code INTEGER, Name TEXT)");
            // The parameters are given in the opposite order to their placeholders, so the test
            // depends on binding by name rather than by position.
            DatabaseClient.ExecuteNonQuery("INSERT INTO Item VALUES (@code, @name)",
                new[] { new SQLParameter("@name", "Žluťoučký kůň 倉庫"), new SQLParameter("@code", 7) });

            Assert.Equal("Žluťoučký kůň 倉庫", DatabaseClient.ExecuteQuery("SELECT Name FROM Item WHERE Code = @code",
                new[] { new SQLParameter("@code", 7) }).Tables[0].Rows[0]["Name"]);
        }

        [Fact]
        public void FileBytesAreFetchedExactly()
        {
            // The 20000 bytes cycle through 0 to 255 and include zero bytes. They also exceed the
            // 8192-byte read buffer, so the reply must arrive over several reads, and the zeros
            // must not be taken for the end marker.
            byte[] bytes = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);

            Assert.Equal(bytes, DatabaseClient.GetFile(path));
        }

        [Fact]
        public void ReportIsPrintedOnTheNamedPrinter()
        {
            StringWriter output = new StringWriter();
            // Console.SetOut is process-wide, so the server thread's Console.WriteLine lands in
            // this writer.
            Console.SetOut(output);

            DatabaseClient.PrintReport("PickList", "Zebra-1", 42);

            // The line is printed on the server thread, so the test polls up to 50 times 100 ms,
            // five seconds in all, before asserting.
            for (int i = 0; i < 50 && output.ToString().Length == 0; i++)
                Thread.Sleep(100);

            Assert.Contains("Printer Zebra-1: report PickList, record 42", output.ToString());
        }

        [Fact]
        public void ServerErrorsAreThrownAndTheServerGoesOn()
        {
            // The test expects the client to raise the server's Error text as a plain Exception.
            Exception sqlError = Assert.Throws<Exception>(() => DatabaseClient.ExecuteQuery("SELEC 1"));
            Assert.Contains("syntax error", sqlError.Message);

            Exception fileError = Assert.Throws<Exception>(() => DatabaseClient.GetFile("/missing/report.rpt"));
            Assert.Contains("/missing/report.rpt", fileError.Message);

            // SQLite returns integer columns as Int64, hence 1L. Succeeding after two failures
            // shows the server kept accepting connections.
            Assert.Equal(1L, DatabaseClient.ExecuteQuery("SELECT 1 AS One").Tables[0].Rows[0]["One"]);
        }
    }
}
