/*
 * Binds the first side of a sub-element mapping to a grid editor. That side is a collection, and
 * only its first entry is shown, replaced or deleted. Changes go through the owning
 * SubElementMappingsViewModel, which performs the mapping, and then the wrenches are refreshed
 * before the unmapped elements.
 */
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class FirstSubElementWrapper : IDisposable
    {
        private SubElementWrapper owner;
        private RelayCommand deleteElementCommand;

        public FirstSubElementWrapper(SubElementWrapper owner)
        {
            this.owner = owner;
        }

        public object EditValue
        {
            get
            {
                // The composite path of the first entry is shown; the value is null when the
                // collection is empty.
                return owner.Element.FirstElements.FirstOrDefault()?.GetCompositePath();
            }

            set
            {
                // Only adapters that carry an item are applied. Unlike the other side wrappers,
                // reselecting the same item is not filtered out here.
                if (value is SubElementMappingsViewModel.CompositeElementRefAdapter adapter && adapter.Item != null)
                {
                    // SetFirstMapping on the owner performs the model update; this wrapper does
                    // not modify FirstElements itself.
                    owner.GetOwner().SetFirstMapping(owner.Element, adapter.Item);
                    owner.GetOwner().RefreshWrenches();
                    owner.GetOwner().RefreshUnmappedElements();
                }
            }
        }

        public ObservableCollection<SubElementMappingsViewModel.CompositeElementRefAdapter> Elements
        {
            get
            {
                return owner.GetOwner().FirstInterfaceFilterElements;
            }
        }

        public string ToolTip
        {
            get
            {
                // No tooltip is ever provided for this side.
                return null;
            }
        }

        public RelayCommand DeleteElementCommand
        {
            get
            {
                if (deleteElementCommand == null)
                {
                    deleteElementCommand = new RelayCommand(
                        (a) =>
                        {
                            // Removes only the first entry; any further entries stay in place.
                            owner.Element.FirstElements.First().Delete();
                            owner.GetOwner().RefreshUnmappedElements();
                            owner.GetOwner().RefreshWrenches();
                            // Tells the owner's FirstElement binding to re-read EditValue, which
                            // may now be null.
                            owner.OnPropertyChanged("FirstElement");
                        },
                        b => owner.Element.FirstElements.Any());
                }
                return deleteElementCommand;
            }
        }

        public void Dispose()
        {
            if (deleteElementCommand != null)
            {
                deleteElementCommand.Dispose();
                // Nulled so the command can be rebuilt if it is accessed after disposal.
                deleteElementCommand = null;
            }
        }
    }
}
