// Stand-in for the host application's environment (torneTec.SystemDesk.Core.Special): not part of this project.
namespace torneTec.SystemDesk.Core.Special
{
    /// <summary>Where the host's installation keeps its files.</summary>
    public partial interface IEnvironmentManager
    {
        /// <summary>The folder of the basic software module descriptions.</summary>
        string BswModulesPath { get; }
    }
}
