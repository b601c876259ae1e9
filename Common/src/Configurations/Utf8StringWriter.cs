using System.IO;
using System.Text;

namespace Common.Configurations
{
    /// <summary>
    /// A string writer that reports UTF-8, so that XML written through it declares that encoding.
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        /// <summary>
        /// Gets the UTF-8 encoding.
        /// </summary>
        public override Encoding Encoding => Encoding.UTF8;
    }
}
