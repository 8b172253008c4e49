/*
 * Opens the file for reading with FileShare.None and reports it locked if that throws IOException,
 * which also covers a missing file. Other exceptions, such as UnauthorizedAccessException,
 * propagate.
 */
using System.IO;

namespace FennoLio.Core.Extensions
{
    public static class FileInfoExtensions
    {
        public static bool IsFileLocked(this FileInfo file)
        {
            try
            {
                using FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                stream.Close();
            }
            catch (IOException)
            {
                return true;
            }

            return false;
        }
    }
}
