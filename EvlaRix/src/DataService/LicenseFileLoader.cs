/*
 * Reads a licence file as UTF-8 text, trimming whitespace at both ends.
 */
using System.IO;
using System.Text;

namespace EvlaRix.DataService
{
    internal static class LicenseFileLoader
    {
        public static string LoadLicenseFile(string filePath)
        {
            return File.ReadAllText(filePath, Encoding.UTF8).Trim();
        }
    }
}
