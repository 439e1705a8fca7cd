/*
 * Binds the first side of a trigger mapping to a grid editor. It exposes the trigger reference as
 * text, the selectable triggers and a delete command. Any change writes the reference directly,
 * then refreshes the owner's unmapped elements and wrenches, in that order.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class FirstTriggerWrapper : IDisposable
    {
        private TriggerMappingWrapper owner;
        private RelayCommand deleteElementCommand;

        public FirstTriggerWrapper(TriggerMappingWrapper owner)
        {
            this.owner = owner;
        }

        public object EditValue
        {
            get
            {
                // Returns the target text rather than the trigger entity, so unresolved references
                // still display.
                return owner.Element.FirstTriggerRef.AUTOSARReference.TargetToString();
            }

            set
            {
                // Only a ShortNameAdapter holding a different trigger is applied; any other value
                // does nothing.
                if (value is ShortNameAdapter adapter && adapter.Entity != owner.Element.FirstTriggerRef.Value)
                {
                    // The adapter's entity must implement ITrigger; otherwise the cast throws.
                    owner.Element.FirstTriggerRef.Set((ITrigger)adapter.Entity);
                    owner.GetOwner().RefreshUnmappedElements();
                    owner.GetOwner().RefreshWrenches();
                }
            }
        }

        public IEnumerable<object> Elements
        {
            get
            {
                // The candidates come from the owning interface mapping view model via ThisOwner.
                return owner.ThisOwner().FirstInterfaceFilterElements;
            }
        }

        public RelayCommand DeleteElementCommand
        {
            get
            {
                // Created lazily and kept, so every binding gets the same command instance.
                if (deleteElementCommand == null)
                {
                    deleteElementCommand = new RelayCommand(
                        (a) =>
                        {
                            owner.Element.FirstTriggerRef.Clear();
                            owner.GetOwner().RefreshUnmappedElements();
                            owner.GetOwner().RefreshWrenches();
                            // The property change on the owner's FirstElement refreshes the cell
                            // after the reference has been cleared.
                            owner.OnPropertyChanged("FirstElement");
                        },
                        b => owner.Element.FirstTriggerRef.AUTOSARReference.AccessError != torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ORTargetAccessErrorKind.BrokenReference);
                }
                return deleteElementCommand;
            }
        }

        public void Dispose()
        {
            if (deleteElementCommand != null)
            {
                deleteElementCommand.Dispose();
                // Set to null so a later access creates a new command rather than returning the
                // disposed one.
                deleteElementCommand = null;
            }
        }
    }
}
