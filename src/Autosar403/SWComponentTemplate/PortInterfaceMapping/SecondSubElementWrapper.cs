/*
 * Editor adapter for the second side of a sub-element mapping row. The row's SecondElements
 * collection is shown through its first entry, and new mappings are handed to the owning view
 * model's SetSecondMapping. Unlike the other adapters, this one refreshes the wrenches before the
 * unmapped elements.
 */
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class SecondSubElementWrapper : System.IDisposable
    {
        private readonly SubElementWrapper owner;

        public SecondSubElementWrapper(SubElementWrapper owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The getter yields the composite path of the first second element, or null when there is
        /// none. The setter acts only on a CompositeElementRefAdapter with a non-null Item.
        /// </summary>
        public object EditValue
        {
            get => owner.Element.SecondElements.FirstOrDefault()?.GetCompositePath();

            set
            {
                if (value is SubElementMappingsViewModel.CompositeElementRefAdapter newValue &&
                    newValue.Item != null)
                {
                    owner.GetOwner().SetSecondMapping(owner.Element, newValue.Item);
                    owner.GetOwner().RefreshWrenches();
                    owner.GetOwner().RefreshUnmappedElements();
                }
            }
        }

        public ObservableCollection<SubElementMappingsViewModel.CompositeElementRefAdapter> Elements =>
            owner.GetOwner().SecondInterfaceFilterElements;

        /// <summary>
        /// Always null, so no tooltip is shown for this cell.
        /// </summary>
        public string ToolTip => null;

        private RelayCommand deleteElementCommand;

        public RelayCommand DeleteElementCommand
        {
            get
            {
                if (deleteElementCommand == null)
                {
                    // Only the first entry of SecondElements is deleted. The can-execute check
                    // requires at least one entry, so First() has something to return when the
                    // command runs through its command binding.
                    deleteElementCommand = new RelayCommand(a =>
                    {
                        owner.Element.SecondElements.First().Delete();
                        owner.GetOwner().RefreshWrenches();
                        owner.GetOwner().RefreshUnmappedElements();
                        owner.OnPropertyChanged("SecondElement");
                    },
b => owner.Element.SecondElements.Any());
                }

                return deleteElementCommand;
            }
        }

        /// <summary>
        /// Disposing more than once is harmless, because the field is cleared after the first call.
        /// </summary>
        public void Dispose()
        {
            deleteElementCommand?.Dispose();

            deleteElementCommand = null;
        }
    }
}
