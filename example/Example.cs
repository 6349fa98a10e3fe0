/*
 * Shows the client calls end to end: it recreates an Item table, inserts two rows through named
 * parameters, reads back the rows whose Code sorts before "C" and prints them, then prints the
 * byte count of the file named by the first argument and sends one print request.
 */
namespace CYBEREL.WMS.Database.Example
{
    using System;
    using System.Data;
    using CYBEREL.WMS.Database.Client;

    public static class Example
    {
        public static void Main(string[] args)
        {
            DatabaseClient.ExecuteNonQuery("DROP TABLE IF EXISTS Item; CREATE TABLE Item (Code TEXT, Name TEXT)");

            foreach (string code in new[] { "A1", "B2" })
                DatabaseClient.ExecuteNonQuery("INSERT INTO Item VALUES (@code, @name)",
                    new[] { new SQLParameter("@code", code), new SQLParameter("@name", "Položka " + code) });

            // Codes compare as TEXT here, so "A1" and "B2" both sort before "C" and both inserted
            // rows come back.
            DataSet data = DatabaseClient.ExecuteQuery("SELECT * FROM Item WHERE Code < @code",
                new[] { new SQLParameter("@code", "C") });

            foreach (DataRow row in data.Tables[0].Rows)
                Console.WriteLine("{0} {1}", row["Code"], row["Name"]);

            // args[0] is required; run with no arguments, the indexing throws
            // IndexOutOfRangeException before the print request is sent.
            Console.WriteLine("{0}: {1} bytes", args[0], DatabaseClient.GetFile(args[0]).Length);
            DatabaseClient.PrintReport("ItemLabel", "Printer1", 1);
        }
    }
}
