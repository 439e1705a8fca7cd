/*
 * Binds the first side of a data prototype mapping to a grid editor. It exposes the current target
 * text, the candidate list and a delete command. Every edit writes straight into the model and
 * then asks the owning view model to refresh the unmapped list and the wrenches, in that order.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class FirstDataElementWrapper : IDisposable
    {
        private DataPrototypeMappingWrapper owner;
        private RelayCommand deleteElementCommand;

        public FirstDataElementWrapper(DataPrototypeMappingWrapper owner)
        {
            this.owner = owner;
        }

        public object EditValue
        {
            get
            {
                // The editor receives the reference's target as text, not the entity, so it
                // displays a string even for unresolved targets.
                return owner.Element.FirstDataPrototypeRef.AUTOSARReference.TargetToString();
            }

            set
            {
                // Only ShortNameAdapter values are applied. Choosing the entity that is already
                // set changes nothing and skips both refreshes.
                if (value is ShortNameAdapter adapter && adapter.Entity != owner.Element.FirstDataPrototypeRef.Value)
                {
                    owner.Element.FirstDataPrototypeRef.Set((IFirstDataPrototypeRef)adapter.Entity);
                    owner.GetOwner().RefreshUnmappedElements();
                    owner.GetOwner().RefreshWrenches();
                }
            }
        }

        public IEnumerable<object> Elements
        {
            get
            {
                // The candidates come from the owning interface mapping view model, reached
                // through the cast in ThisOwner.
                return owner.ThisOwner().FirstInterfaceFilterElements;
            }
        }

        public RelayCommand DeleteElementCommand
        {
            get
            {
                // The command is created lazily on first access and reused afterwards.
                if (deleteElementCommand == null)
                {
                    deleteElementCommand = new RelayCommand(
                        (a) =>
                        {
                            owner.Element.FirstDataPrototypeRef.Clear();
                            owner.GetOwner().RefreshUnmappedElements();
                            owner.GetOwner().RefreshWrenches();
                            // Raising the change for FirstElement makes the bound cell read
                            // EditValue again after the reference has been cleared.
                            owner.OnPropertyChanged("FirstElement");
                        },
                        b => owner.Element.FirstDataPrototypeRef.AUTOSARReference.AccessError != torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ORTargetAccessErrorKind.BrokenReference);
                }
                return deleteElementCommand;
            }
        }

        public void Dispose()
        {
            if (deleteElementCommand != null)
            {
                deleteElementCommand.Dispose();
                // Resetting the field to null lets a later getter call build a fresh command.
                deleteElementCommand = null;
            }
        }
    }
}
