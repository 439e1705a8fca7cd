// Stand-in for the host application's descriptor view models: not part of this project.
using System;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    public partial class ORPropertyDescriptorViewModel<T>
    {
        private ICommand propertiesCommand;

        /// <summary>When set, the field's properties button calls it (with the referenced element) instead of opening the default dialog.</summary>
        public event Action<object> CustomShowProperties;

        /// <summary>The properties button of the field: it runs <see cref="ShowProperties"/> while an element is referenced.</summary>
        public ICommand PropertiesCommand => propertiesCommand ?? (propertiesCommand = new RelayCommand(ShowProperties, obj => descriptor.Value != null));

        /// <summary>Shows the properties of the referenced element: the dialog's own handler if it subscribed one; the host's default dialog is not here.</summary>
        protected virtual void ShowProperties(object obj)
        {
            CustomShowProperties?.Invoke(descriptor.Value);
        }
    }
}
