using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace SoftwareSystems.Tests.Area17
{
    /// <summary>The host's part for the tests: registers the host's services as the example does, once.</summary>
    internal static class Host
    {
        static Host()
        {
            ServiceProvider.Register<IWorkingDirectoryManager>(new WorkingDirectoryManager());
            ServiceProvider.Register<IEnvironmentManager>(new EnvironmentManager());
            ServiceProvider.Register<IDialogManager>(new DialogManager());
        }

        /// <summary>Makes sure the host's services are registered.</summary>
        public static void Start()
        {
        }
    }
}
