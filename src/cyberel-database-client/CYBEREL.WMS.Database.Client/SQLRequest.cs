/*
 * Bundles the SQL text, its named parameters and the RetQuery flag into one serializable payload
 * for a Request of type SQL; the parameterless constructor exists for XmlSerializer.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;

    [Serializable]
    public class SQLRequest
    {
        public bool RetQuery { get; set; }

        public string Query { get; set; }

        public SQLParameter[] Parameters { get; set; }

        public SQLRequest()
        {
        }

        public SQLRequest(bool retQuery, string query, SQLParameter[] parameters)
        {
            this.RetQuery = retQuery;
            this.Query = query;
            this.Parameters = parameters;
        }
    }
}
