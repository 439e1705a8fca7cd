using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using Xunit;

// The dialogs' code and the host's services are used from one UI thread, as in the host: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SoftwareSystems.Tests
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
