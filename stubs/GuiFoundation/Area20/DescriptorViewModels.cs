// Stand-in for the host application's descriptor view models
// (torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels): not part of this project.
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    public partial class ORPropertyDescriptorViewModel<T>
    {
        private ICommand propertiesCommand;

        /// <summary>The properties button of the field: it runs <see cref="ShowProperties"/> while an element is referenced.</summary>
        public ICommand PropertiesCommand => propertiesCommand ?? (propertiesCommand = new RelayCommand(ShowProperties, obj => Value != null));

        /// <summary>Shows the properties of the referenced element: the dialog's own handler if it subscribed one; the host's default dialog is not here.</summary>
        protected virtual void ShowProperties(object obj)
        {
            CustomShowProperties?.Invoke(Value);
        }
    }
}
