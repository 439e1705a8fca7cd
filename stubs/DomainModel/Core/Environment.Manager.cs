// Stand-in for the host application's environment (torneTec.SystemDesk.Core.Special): not part of this project.
using System;
using System.IO;

namespace torneTec.SystemDesk.Core.Special
{
    /// <summary>The host's installation: its folders lie below the directory the host runs from.</summary>
    public class EnvironmentManager : IEnvironmentManager
    {
        public string BswModulesPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BswModules");
    }
}
