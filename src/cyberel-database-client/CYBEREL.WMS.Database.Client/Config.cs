/*
 * Holds the client settings that ConfigHelper saves as XML: the server endpoint used by
 * DatabaseClient, plus location, currency, printing and amount options, each given a default in
 * the constructor.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.Linq;
    using System.Net;

    [Serializable]
    public class Config
    {
        public string Client_IP { get; set; }

        public int Client_Port { get; set; }

        public string LocationStrFormat { get; set; }

        public string LocationDisplayFormat { get; set; }

        public string HomeCurrency { get; set; }

        public char CodeAmountSeparator { get; set; }

        public string PritnerName { get; set; }

        public string ReportName { get; set; }

        public Nullable<int> Store { get; set; }

        public bool AmountLockOn { get; set; }

        public bool AutoFillPickupDestLocation { get; set; }

        public decimal MaxAmountTreshold { get; set; }

        public bool WinCEEmbedded { get; set; }

        /// <summary>
        /// XmlSerializer calls this parameterless constructor before it fills in properties, so any
        /// element missing from the saved file keeps the default assigned here.
        /// </summary>
        public Config()
        {
            this.Client_Port = 12222;
            // Picks the last IPv4 entry in the host's address list; Last throws
            // InvalidOperationException when there is no such entry.
            this.Client_IP = Dns.GetHostEntry(string.Empty)
                    .AddressList.Last(x => x.AddressFamily == System.Net.Sockets.AddressFamily
                    .InterNetwork).ToString();

            this.LocationStrFormat = string.Empty;
            this.LocationDisplayFormat = string.Empty;
            this.HomeCurrency = "CZK";
            this.CodeAmountSeparator = '#';
            this.Store = null;
            this.AmountLockOn = true;
            this.AutoFillPickupDestLocation = true;
            this.MaxAmountTreshold = 1000;
            this.WinCEEmbedded = false;
        }
    }
}
