/*
 * A named query parameter. Value is typed object, so XmlSerializer records each value's runtime
 * type, such as int or string, in the XML.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;

    [Serializable]
    public class SQLParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public SQLParameter()
        {
        }

        public SQLParameter(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
