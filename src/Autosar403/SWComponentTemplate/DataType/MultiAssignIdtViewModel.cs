/*
 * Pushes one implementation data type choice onto every row selected in the owning dialog's
 * consistent-ADT-remap grid. SelectType and DeleteType each run the base behaviour first, then
 * walk the grid's current selection from GetList, writing the descriptor's value or null into each
 * row's ImplementationDataTypeRef and raising a change notification so the grid redraws.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    public class MultiAssignIdtViewModel : ORPropertyDescriptorViewModel<IImplementationDataTypeRef>
    {
        public MultiAssignIdtViewModel(IARPropertyDescriptor<IImplementationDataTypeRef> descriptor, IBaseViewModel dialogViewModel, string propertyName)
            : base(descriptor, dialogViewModel, propertyName, null)
        {
        }

        protected override void SelectType(object obj)
        {
            base.SelectType(obj);
            foreach (ConsistentAdtRemapWrapper element in GetList().SelectedElements)
            {
                // Runs after the base call, so each row receives whatever value the descriptor
                // holds once the base selection has finished.
                element.Element.ImplementationDataTypeRef.TrySet(Descriptor.Value, null);
                // An empty property name tells bindings that every property of the wrapper may
                // have changed.
                element.OnPropertyChanged(string.Empty); // Update Gui
            }
        }

        protected override void DeleteType(object obj)
        {
            base.DeleteType(obj);
            foreach (ConsistentAdtRemapWrapper element in GetList().SelectedElements)
            {
                // Clears the reference on each selected row, mirroring SelectType; with nothing
                // selected only the base deletion takes effect.
                element.Element.ImplementationDataTypeRef.TrySet(null, null);
                element.OnPropertyChanged(string.Empty); // Update Gui

            }
        }

        private GridCollectionViewModel<IDataTypeMap, ConsistentAdtRemapWrapper> GetList()
        {
            // The cast throws InvalidCastException if the owning dialog view model does not
            // implement IConsistentAdtRemapViewModel, so this class only works inside such a
            // dialog.
            return (((IConsistentAdtRemapViewModel)DialogViewModel).ConsistentAdtRemapper.DataTypeMaps);
        }
    }

}
