/*
 * Loads the Config once, from an XML file named CYBEREL.WMS.Config next to the executing assembly,
 * in a static constructor that runs on first use of the class. If the file is missing, a default
 * Config is written there; if the file cannot be parsed, defaults are used in memory. Serialize
 * and Deserialize convert between Config and XDocument with XmlSerializer, while ReadAllText and
 * WriteAllText do the file I/O.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    public static class ConfigHelper
    {
        public static Config Configuration { get; private set; }

        static string _configPath;

        static ConfigHelper()
        {
            try
            {
                _configPath = Path
                    .Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase),
                    "CYBEREL.WMS.Config");

                // CodeBase is a URI, so the directory still starts with a file: prefix that must
                // be removed before File.Exists and File.Open can use it.
                _configPath = _configPath.Replace("file:\\", "").Replace("file:", "");

                if (!File.Exists(_configPath))
                {
                    Configuration = new Config();
                    ConfigHelper.Save();
                }
                else
                {
                    try
                    {
                        string text = ReadAllText(_configPath);
                        XDocument doc = XDocument.Parse(text);
                        Configuration = Deserialize(doc);
                    }
                    catch
                    {
                        // A file that cannot be parsed is not overwritten here, so it stays on
                        // disk and fails the same way on the next start.
                        Configuration = new Config();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors outside the inner parse, such as while building the path, only raise a
                // message box, and in that case Configuration stays unset.
                MessageBox.Show(ex.Message);
            }

        }

        private static void Save()
        {
            XDocument doc = Serialize(Configuration);
            WriteAllText(_configPath, doc.ToString(), Encoding.Unicode);
        }

        private static XDocument Serialize(Config cfg)
        {
            XmlSerializer sr = new XmlSerializer(typeof(Config));

            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer))
                {
                    sr.Serialize(xmlWriter, cfg);
                    return XDocument.Parse(writer.ToString());
                }
            }
        }

        private static Config Deserialize(XDocument doc)
        {
            XmlSerializer sr = new XmlSerializer(typeof(Config));

            return (Config)sr.Deserialize(doc.CreateReader());
        }

        private static string ReadAllText(string path)
        {
            StringBuilder sb = new StringBuilder();

            using (StreamReader sr = new StreamReader(path))
            {
                string line;
                // Rebuilding the text line by line ends every line, including the last, with
                // Environment.NewLine; XDocument.Parse accepts this.
                while ((line = sr.ReadLine()) != null)
                {
                    sb.AppendLine(line);
                }
            }

            return sb.ToString();
        }

        private static void WriteAllText(string path, string text, Encoding enc)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(File.Open(path, FileMode.Create), enc))
                {
                    sw.Write(text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
