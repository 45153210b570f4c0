namespace Ixrano.Sdp.EnterpriseFramework
{
    using System;
    using System.IO;

    public static class FileSystemUtilities
    {
        /// <summary>
        /// Reading the directory's ACL stands in for a write check; only
        /// UnauthorizedAccessException yields false, so a missing path or bad argument still
        /// throws.
        /// </summary>
        public static bool CheckWriteAccessToDirectory(string folderPath)
        {
            try
            {
                Directory.GetAccessControl(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
