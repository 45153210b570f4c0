namespace Ixrano.Sdp.EnterpriseFramework
{
    using System;
    using System.IO;

    public static class FileSystemUtilities
    {
        /// <summary>
        /// Creates a file in the directory, deleted again when it is closed, to check for write
        /// access; only UnauthorizedAccessException yields false, so a missing path or bad
        /// argument still throws.
        /// </summary>
        public static bool CheckWriteAccessToDirectory(string folderPath)
        {
            try
            {
                using (File.Create(Path.Combine(folderPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
