using System.IO;
using System.Text;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Tells the encoding of a text file from its byte order mark, so generated output keeps the
    /// encoding of the file it is generated from. A file without a mark is taken as UTF-8.
    /// </summary>
    public static class EncodingHelper
    {
        public static Encoding GetEncoding(string fileName)
        {
            using (var reader = new StreamReader(fileName, Encoding.UTF8, true))
            {
                reader.Peek();
                return reader.CurrentEncoding;
            }
        }
    }
}
