// Stand-in for the host application's services (torneTec.SystemDesk.Core): not part of this project.
namespace torneTec.SystemDesk.Core
{
    /// <summary>The host's registry of application services.</summary>
    public static partial class ServiceProvider
    {
        /// <summary>The service of type <typeparamref name="T"/>, or null when none is registered (none is, here).</summary>
        public static T TryGetService<T>() where T : class
        {
            return null;
        }
    }
}

namespace torneTec.SystemDesk.Core.WorkingDirectory
{
    /// <summary>Turns file paths into paths relative to the project's working directories and back.</summary>
    public partial interface IWorkingDirectoryManager
    {
        string ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(string path, string projectDirectory, string projectName);

        string ResolveWorkingDirectory(string path, string projectDirectory, string projectName, params string[] furtherValues);
    }
}
