// Stand-in for OpenNETCF.Diagnostics.FileVersionInfo off the device: hands on to System.Diagnostics.
namespace OpenNETCF.Diagnostics
{
    /// <summary>
    /// Reads the named file's four version number parts through System.Diagnostics.
    /// </summary>
    public class FileVersionInfo
    {
        readonly System.Diagnostics.FileVersionInfo info;

        FileVersionInfo(System.Diagnostics.FileVersionInfo info)
        {
            this.info = info;
        }

        public static FileVersionInfo GetVersionInfo(string fileName)
        {
            return new FileVersionInfo(System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName));
        }

        public int FileMajorPart => info.FileMajorPart;
        public int FileMinorPart => info.FileMinorPart;
        public int FileBuildPart => info.FileBuildPart;
        public int FilePrivatePart => info.FilePrivatePart;
    }
}
