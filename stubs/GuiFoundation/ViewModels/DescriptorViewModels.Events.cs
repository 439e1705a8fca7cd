// Stand-in for the host application's descriptor view models
// (torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels): not part of this project.
using System;
using System.ComponentModel;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    public partial class ORPropertyDescriptorViewModel<T>
    {
        private Action selectedElementChanged;

        /// <summary>Raised by the host when a property of the referenced element changes.</summary>
        public event Action ElementPropertiesChanged;

        /// <summary>Raised when the field's delete leaves the reference without the element it held.</summary>
        public event Action ElementDeleted;

        /// <summary>Raised when another element is referenced.</summary>
        public event Action SelectedElementChanged
        {
            add
            {
                if (selectedElementChanged == null)
                {
                    PropertyChanged += RaiseSelectedElementChanged;
                }

                selectedElementChanged += value;
            }
            remove
            {
                selectedElementChanged -= value;
                if (selectedElementChanged == null)
                {
                    PropertyChanged -= RaiseSelectedElementChanged;
                }
            }
        }

        /// <summary>Makes the text the field shows for the referenced element, in place of its name.</summary>
        public Func<string> CustomResolvableDisplayName { get; set; }

        /// <summary>Called in place of the host's selection dialog when the user picks an element.</summary>
        public Action<object> CustomSelectType { get; set; }

        private void RaiseSelectedElementChanged(object sender, PropertyChangedEventArgs e)
        {
            selectedElementChanged?.Invoke();
        }

        internal void RaiseElementDeleted()
        {
            ElementDeleted?.Invoke();
        }
    }
}
