/*
 * Carries the path of the file to fetch; the parameterless constructor lets XmlSerializer create
 * it.
 */
namespace CYBEREL.WMS.Database.Client
{
    using System;

    [Serializable]
    public class FileRequest
    {
        public string FilePath { get; set; }

        public FileRequest()
        {
        }

        public FileRequest(string filePath)
        {
            this.FilePath = filePath;
        }
    }
}
