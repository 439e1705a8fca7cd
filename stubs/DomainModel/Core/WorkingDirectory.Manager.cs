// Stand-in for the host application's working directories (torneTec.SystemDesk.Core.WorkingDirectory): not part of this project.
using System;
using System.IO;

namespace torneTec.SystemDesk.Core.WorkingDirectory
{
    /// <summary>
    /// The host's working directories: a path inside the project's directory is kept relative to it, and a relative
    /// path is resolved against it.
    /// </summary>
    public class WorkingDirectoryManager : IWorkingDirectoryManager
    {
        public string ResolveWorkingDirectory(string path, string projectDirectory, string projectName,
            string value1 = null, string value2 = null, string value3 = null, string value4 = null, string value5 = null)
        {
            return string.IsNullOrEmpty(path) || string.IsNullOrEmpty(projectDirectory) || Path.IsPathRooted(path)
                ? path
                : Path.GetFullPath(Path.Combine(projectDirectory, path));
        }

        public string ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(string path, string projectDirectory, string projectName)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(projectDirectory))
            {
                return path;
            }

            string directory = Path.GetFullPath(projectDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(directory, StringComparison.OrdinalIgnoreCase) ? fullPath.Substring(directory.Length) : path;
        }
    }
}
