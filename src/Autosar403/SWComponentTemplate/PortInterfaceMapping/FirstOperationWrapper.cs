/*
 * Binds the first side of a client-server operation mapping to a grid editor. It exposes the
 * target text, the candidates and a delete command. Selecting a different operation or clearing
 * the current one updates the model directly, then refreshes the owner's unmapped elements and
 * wrenches, in that order.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class FirstOperationWrapper : IDisposable
    {
        private ClientServerOperationMappingWrapper owner;
        private RelayCommand deleteElementCommand;

        public FirstOperationWrapper(ClientServerOperationMappingWrapper owner)
        {
            this.owner = owner;
        }

        public object EditValue
        {
            get
            {
                // Returns the target as text, so the cell shows something even when the operation
                // does not resolve.
                return owner.Element.FirstOperationRef.AUTOSARReference.TargetToString();
            }

            set
            {
                // A value that is not a ShortNameAdapter, or that selects the operation already
                // set, is ignored.
                if (value is ShortNameAdapter adapter && adapter.Entity != owner.Element.FirstOperationRef.Value)
                {
                    // The entity must implement IClientServerOperation; otherwise the cast throws.
                    owner.Element.FirstOperationRef.Set((IClientServerOperation)adapter.Entity);
                    owner.GetOwner().RefreshUnmappedElements();
                    owner.GetOwner().RefreshWrenches();
                }
            }
        }

        public IEnumerable<object> Elements
        {
            get
            {
                // The candidate list is owned by the interface mapping view model.
                return owner.ThisOwner().FirstInterfaceFilterElements;
            }
        }

        public RelayCommand DeleteElementCommand
        {
            get
            {
                // Built once on first use, then reused until Dispose.
                if (deleteElementCommand == null)
                {
                    deleteElementCommand = new RelayCommand(
                        (a) =>
                        {
                            owner.Element.FirstOperationRef.Clear();
                            owner.GetOwner().RefreshUnmappedElements();
                            owner.GetOwner().RefreshWrenches();
                            // Notifies the owner's FirstElement binding so the cleared value shows
                            // in the grid.
                            owner.OnPropertyChanged("FirstElement");
                        },
                        b => owner.Element.FirstOperationRef.AUTOSARReference.AccessError != torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ORTargetAccessErrorKind.BrokenReference);
                }
                return deleteElementCommand;
            }
        }

        public void Dispose()
        {
            if (deleteElementCommand != null)
            {
                deleteElementCommand.Dispose();
                // Cleared after disposing so a later access creates a new command.
                deleteElementCommand = null;
            }
        }
    }
}
