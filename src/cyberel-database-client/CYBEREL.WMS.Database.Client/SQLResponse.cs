/*
 * Carries query results as a DataSet, which serializes itself as XML.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.Data;

    [Serializable]
    public class SQLResponse
    {
        public DataSet Data { get; set; }
    }
}
