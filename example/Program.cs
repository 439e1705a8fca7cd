/*
 * Reads the interface name from the first argument (IUnit by default) and picks the dialog type
 * for it. Each failing step returns at once, so nothing after it runs: 2 means no dialog was
 * found, 1 means the licence is missing, and 0 means the window was shown and closed. The licence
 * check comes before any host service is registered. The view model is created only after the
 * services it may use are in place.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Special;
using torneTec.SystemDesk.Core.WorkingDirectory;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace SoftwareSystems.Example
{
    /// <summary>
    /// Does the host application's part for one element: Example.exe IUnit makes an IUnit, finds the view model whose
    /// EntityType names it, asks the licence check, registers the host's services, and shows the dialog.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string interfaceName = args.Length > 0 ? args[0] : "IUnit";
            Assembly plugin = typeof(torneTec.SystemDesk.DomainDialogs.SoftwareSystems.GeneralHelper).Assembly;
            // Any attribute counts if it has a public EntityType property whose value is a Type.
            // The simple type name must equal interfaceName and the type must implement
            // IViewModel. If several types match, the first one GetTypes returns is used.
            var match = plugin.GetTypes()
                .SelectMany(type => type.GetCustomAttributes(false).Select(attribute => new { type, entityType = attribute.GetType().GetProperty("EntityType")?.GetValue(attribute) as Type }))
                .FirstOrDefault(candidate => candidate.entityType != null && candidate.entityType.Name == interfaceName && typeof(IViewModel).IsAssignableFrom(candidate.type));
            if (match == null)
            {
                Console.Error.WriteLine($"No dialog for {interfaceName}.");
                return 2;
            }

            // For the default IUnit, Substring(1) gives the short name Unit. An element that is
            // not IReferrable is left unnamed.
            object element = ElementFactory.Create(match.entityType);
            (element as IReferrable)?.ShortName.Set(interfaceName.Substring(1));

            // A view model without LicenseAttribute needs no licence and skips the check.
            LicenseAttribute license = match.type.GetCustomAttribute<LicenseAttribute>();
            if (license != null && !LicenseManager.IsAvailable(license.LicenseType))
            {
                Console.Error.WriteLine($"{match.type.Name}: the licence {license.LicenseType} is not available.");
                return 1;
            }

            // These registrations happen only after both checks pass, so a run that exits with 1
            // or 2 registers nothing.
            ServiceProvider.Register<IWorkingDirectoryManager>(new WorkingDirectoryManager());
            ServiceProvider.Register<IEnvironmentManager>(new EnvironmentManager());
            ServiceProvider.Register<IDialogManager>(new DialogManager());
            // Activator.CreateInstance needs a public parameterless constructor on the matched
            // type.
            var viewModel = (IViewModel)Activator.CreateInstance(match.type);
            viewModel.Entity = element;
            viewModel.BeforeOpeningDialog();
            // Run blocks until the window closes, so BeforeClosingDialog runs only after the user
            // has closed it.
            new Application().Run(new Window { Title = interfaceName, Content = viewModel.CreateView(), Width = 800, Height = 600 });
            viewModel.BeforeClosingDialog();
            return 0;
        }
    }
}
