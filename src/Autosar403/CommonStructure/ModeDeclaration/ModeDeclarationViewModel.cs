/*
 * View model for a mode declaration dialog that exposes the declaration's optional numeric value
 * and whether it may be edited. Editing is enabled when the owning group's category is
 * EXPLICIT_ORDER or a value is already set, so a stored value stays editable under other
 * categories. The property-change hook is called with register false on opening and register true
 * on closing.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration;

[EntityType(typeof(IModeDeclaration)),]

[License(LicenseType.Standard), ]
public class ModeDeclarationViewModel : NamedEntityPropertyViewModel<IModeDeclaration, ModeDeclarationView>
{
    public uint? Value
    {
        get
        {
            return Element.Value.Value;
        }
        set
        {
            // The change notification follows whatever TrySet did, so the binding re-reads
            // Element.Value and shows the stored value, which may differ from the typed one.
            Element.Value.TrySet(value);
            OnPropertyChanged("Value");
        }
    }

    public bool ValueIsEnabled
    {
        get
        {
            // For example, an owner with category EXPLICIT_ORDER gives true, and any other
            // category gives true only if Value holds a number.
            if (((IIdentifiable)((IBaseElement)Element).Owner).Category.Value != "EXPLICIT_ORDER")
            {
                return Element.Value.Value.HasValue;
            }
            return true;
        }
    }
    
    public ModeDeclarationViewModel()
    {
        MainModuleNumber = 101;
        SubModuleNumber = 710;
        GeneralContextId = 260;
        SpecialDataContextId = 102;
        AdvancedContextId = 100;
    }

    public override void BeforeOpeningDialog()
    {
        AddEntityPropertyChangedEvent(register: false);
        base.BeforeOpeningDialog();
    }

    public override void BeforeClosingDialog()
    {
        AddEntityPropertyChangedEvent(register: true);
        base.BeforeClosingDialog();
    }
}
