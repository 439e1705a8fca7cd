/*
 * Wraps a mode request type map and exposes its mode group reference and implementation data type
 * reference to the dialog as descriptor view models. Each view model is built on first read from
 * the element's reference, the dialog view model and the property's name, then cached in a field.
 * Dispose releases both view models and clears the fields.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration.ModeRequestTypeMapSubtypes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration;


public class ModeRequestTypeMapWrapper : ElementWrapperBase<IModeRequestTypeMap>
{
    private IORPropertyDescriptorViewModel modeGroupRef;

    private MultiAssignMdgViewModel implementationDataTypeRef;

    [WrapperProperty]
    public IORPropertyDescriptorViewModel ModeGroupRef
    {
        get
        {
            // Null means the view model has not been created yet or was cleared by Dispose.
            if (modeGroupRef == null)
            {
                modeGroupRef = new ORPropertyDescriptorViewModel<IModeDeclarationGroup>(Element.ModeGroupRef, base.DialogViewModel, "ModeGroupRef");
            }
            return modeGroupRef;
        }
    }

    [WrapperProperty]
    public IORPropertyDescriptorViewModel ImplementationDataTypeRef
    {
        get
        {
            if (implementationDataTypeRef == null)
            {
                implementationDataTypeRef = new MultiAssignMdgViewModel(Element.ImplementationDataTypeRef, base.DialogViewModel, "ImplementationDataTypeRef");
            }
            return implementationDataTypeRef;
        }
    }

    public override void Dispose()
    {
        if (modeGroupRef != null)
        {
            modeGroupRef.Dispose();
            modeGroupRef = null;
        }
        // Because the field is set back to null after disposal, a later read of
        // ImplementationDataTypeRef builds a new view model instead of returning the disposed one.
        if (implementationDataTypeRef != null)
        {
            ((AbstractORPropertyDescriptorViewModel<IImplementationDataTypeRef>)implementationDataTypeRef).Dispose();
            implementationDataTypeRef = null;
        }
    }
}
