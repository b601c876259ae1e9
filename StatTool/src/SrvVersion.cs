/*
 * Holds one version string taken from a log line.
 */
namespace StatTool
{
    class SrvVersion
    {
        public SrvVersion(string verStr)
        {
            VerStr = verStr;
        }

        public string VerStr { get; set; }
    }
}
