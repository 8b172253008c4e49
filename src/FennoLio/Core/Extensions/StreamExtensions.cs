/*
 * Writes the stream into the temp folder under fileNameWithExtension, replacing any file of that
 * name, then disposes the stream and returns the new path.
 */
using System.IO;

namespace FennoLio.Core.Extensions
{
    public static class StreamExtensions
    {
        public static string GetFilePath(this Stream stream, string fileNameWithExtension)
        {
            // Copy the file
            var tempFile = Path.GetTempFileName();
            var tempPath = Path.Combine(Path.GetDirectoryName(tempFile), fileNameWithExtension);

            using (var fileStream = File.Create(tempPath))
            {
                stream.CopyTo(fileStream);
            }

            stream.Dispose();

            // GetTempFileName served only to locate the temp folder, so its empty file is removed
            // here.
            if (File.Exists(tempFile))
                File.Delete(tempFile);

            return tempPath;
        }
    }
}
