/*
 * Editor adapter for the second data prototype of one data prototype mapping row. It reads and
 * sets that reference through the owning row's element. After each change it asks the row's owning
 * view model to refresh its unmapped elements and wrenches. It also offers a delete command that
 * clears the reference.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.DataPrototypeMappingSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class SecondDataElementWrapper : System.IDisposable
    {
        private readonly DataPrototypeMappingWrapper owner;

        public SecondDataElementWrapper(DataPrototypeMappingWrapper owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The getter shows the reference target as text. The setter accepts only a
        /// ShortNameAdapter whose entity differs from the current one; any other value, including a
        /// string, is ignored, and the entity is cast to ISecondDataPrototypeRef.
        /// </summary>
        public object EditValue
        {
            get => owner.Element.SecondDataPrototypeRef.AUTOSARReference.TargetToString();

            set
            {
                ShortNameAdapter newValue = value as ShortNameAdapter;
                if ((newValue != null) && (newValue.Entity != owner.Element.SecondDataPrototypeRef.Value))
                {
                    owner.Element.SecondDataPrototypeRef.Set((ISecondDataPrototypeRef)newValue.Entity);
                    owner.GetOwner().RefreshUnmappedElements();
                    owner.GetOwner().RefreshWrenches();
                }
            }
        }

        /// <summary>
        /// The candidates come from the second interface filter of the row's owning view model, so
        /// they change with that filter.
        /// </summary>
        public IEnumerable<object> Elements => owner.ThisOwner().SecondInterfaceFilterElements;

        private RelayCommand deleteElementCommand;

        public RelayCommand DeleteElementCommand
        {
            get
            {
                if (deleteElementCommand == null)
                {
                    // After clearing, SecondElement is raised so the row redisplays its second
                    // column. The command is disabled while the reference access error is
                    // InvalidType.
                    deleteElementCommand = new RelayCommand(a =>
                    {
                        owner.Element.SecondDataPrototypeRef.Clear();
                        owner.GetOwner().RefreshUnmappedElements();
                        owner.GetOwner().RefreshWrenches();
                        owner.OnPropertyChanged("SecondElement");
                    },
                        b => owner.Element.SecondDataPrototypeRef.AUTOSARReference.AccessError
                             != ORTargetAccessErrorKind.InvalidType);
                }

                return deleteElementCommand;
            }
        }

        /// <summary>
        /// Only the lazily created command is disposed; a later access creates a new one.
        /// </summary>
        public void Dispose()
        {
            deleteElementCommand?.Dispose();

            deleteElementCommand = null;
        }
    }
}
