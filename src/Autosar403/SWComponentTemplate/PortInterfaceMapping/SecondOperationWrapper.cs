/*
 * Editor adapter for the second operation of one client-server operation mapping row. The value
 * getter and setter go through the row's SecondOperationRef. Every set or clear is followed by a
 * refresh of the unmapped elements and then of the wrenches on the owning view model.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class SecondOperationWrapper : System.IDisposable
    {
        private readonly ClientServerOperationMappingWrapper owner;

        public SecondOperationWrapper(ClientServerOperationMappingWrapper owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The setter ignores any value that is not a ShortNameAdapter, and any adapter whose
        /// entity is already the referenced one. Otherwise the entity is cast to
        /// IClientServerOperation, which throws for other types.
        /// </summary>
        public object EditValue
        {
            get => owner.Element.SecondOperationRef.AUTOSARReference.TargetToString();

            set
            {
                ShortNameAdapter newValue = value as ShortNameAdapter;
                if ((newValue != null) && (newValue.Entity != owner.Element.SecondOperationRef.Value))
                {
                    owner.Element.SecondOperationRef.Set((IClientServerOperation)newValue.Entity);
                    owner.GetOwner().RefreshUnmappedElements();
                    owner.GetOwner().RefreshWrenches();
                }
            }
        }

        /// <summary>
        /// The choices are the owning view model's second interface filter elements, read on each
        /// access.
        /// </summary>
        public IEnumerable<object> Elements => owner.ThisOwner().SecondInterfaceFilterElements;

        private RelayCommand deleteElementCommand;

        public RelayCommand DeleteElementCommand
        {
            get
            {
                if (deleteElementCommand == null)
                {
                    // Clears the reference and raises SecondElement for the row. Execution is
                    // blocked when the reference's access error is InvalidType.
                    deleteElementCommand = new RelayCommand(a =>
                    {
                        owner.Element.SecondOperationRef.Clear();
                        owner.GetOwner().RefreshUnmappedElements();
                        owner.GetOwner().RefreshWrenches();
                        owner.OnPropertyChanged("SecondElement");
                    },
                        b => owner.Element.SecondOperationRef.AUTOSARReference.AccessError
                             != ORTargetAccessErrorKind.InvalidType);
                }

                return deleteElementCommand;
            }
        }

        /// <summary>
        /// Disposes the command only if it was created, then clears the field so a later access
        /// builds a new one.
        /// </summary>
        public void Dispose()
        {
            deleteElementCommand?.Dispose();

            deleteElementCommand = null;
        }
    }
}
