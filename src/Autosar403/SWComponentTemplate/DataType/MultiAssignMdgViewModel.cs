/*
 * Applies the same multi-assign pattern to mode request type maps: after the base select or delete
 * runs, each selected row of the DataTypeMappingSetViewModel's ModeRequestTypeMaps grid has its
 * ImplementationDataTypeRef set to the descriptor's value or cleared, and its wrapper raises a
 * change notification.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration.ModeRequestTypeMapSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    public class MultiAssignMdgViewModel : ORPropertyDescriptorViewModel<IImplementationDataTypeRef>
    {
        public MultiAssignMdgViewModel(IARPropertyDescriptor<IImplementationDataTypeRef> descriptor, IBaseViewModel dialogViewModel, string propertyName) 
            : base(descriptor, dialogViewModel, propertyName, null)
        {
        }

        protected override void SelectType(object obj)
        {
            base.SelectType(obj);
            // The dialog view model is cast to the concrete DataTypeMappingSetViewModel, so any
            // other owner throws InvalidCastException here.
            foreach (ModeRequestTypeMapWrapper element in ((DataTypeMappingSetViewModel)DialogViewModel).ModeRequestTypeMaps.SelectedElements)
            {
                // Reads Descriptor.Value after base.SelectType, so every selected row gets the
                // value the descriptor holds at that point.
                element.Element.ImplementationDataTypeRef.TrySet(Descriptor.Value, null);
                element.OnPropertyChanged(string.Empty); // Update Gui
            }
        }

        protected override void DeleteType(object obj)
        {
            base.DeleteType(obj);
            foreach (ModeRequestTypeMapWrapper element in ((DataTypeMappingSetViewModel)DialogViewModel).ModeRequestTypeMaps.SelectedElements)
            {
                // Passing null removes the mapping's reference; an empty selection leaves only the
                // base deletion.
                element.Element.ImplementationDataTypeRef.TrySet(null, null);
                element.OnPropertyChanged(string.Empty); // Update Gui

            }
        }
    }
}
