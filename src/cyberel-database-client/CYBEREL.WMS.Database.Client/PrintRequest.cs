/*
 * Names a report, a printer and a record ID for a Request of type Print; the parameterless
 * constructor serves XmlSerializer.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;

    [Serializable]
    public class PrintRequest
    {
        public string ReportName { get; set; }

        public string PrinterName { get; set; }

        public int RecordID { get; set; }

        public PrintRequest()
        {
        }

        public PrintRequest(string reportName, string printerName, int recordID)
        {
            this.ReportName = reportName;
            this.PrinterName = printerName;
            this.RecordID = recordID;
        }
    }
}
