// Stand-in for the host application's services and working directories (torneTec.SystemDesk.Core): not part of this project.
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Core
{
    /// <summary>The host's services by type; the host registers them.</summary>
    public static partial class ServiceProvider
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            Services[typeof(T)] = service;
        }

        /// <summary>The registered service of type <typeparamref name="T"/>, or null.</summary>
        public static T TryGetService<T>()
            where T : class
        {
            return Services.TryGetValue(typeof(T), out object service) ? service as T : null;
        }
    }
}

namespace torneTec.SystemDesk.Core.WorkingDirectory
{
    /// <summary>Resolves file paths written relative to the project's working directories.</summary>
    public partial interface IWorkingDirectoryManager
    {
        string ResolveWorkingDirectory(string path, string projectDirectory, string projectName,
            string value1 = null, string value2 = null, string value3 = null, string value4 = null, string value5 = null);

        string ReplaceProjectDirWorkingDirectoryValueByProjectDirWorkingDirectory(string path, string projectDirectory, string projectName);
    }
}
