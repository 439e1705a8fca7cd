/*
 * Provides the view and view model for editing the Type and TypeDefinition strings of an
 * IPerInstanceMemory element. Each setter hands the new value to the element's TrySet and passes
 * the result to UpdateErrorState for that property, then raises change notification. The
 * constructor fixes the dialog's module and context numbers and its minimum height.
 * AddEntityPropertyChangedEvent is called with false before opening and with true before closing,
 * each time ahead of the base step.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.ComponentModel;
using System.Windows.Controls;


namespace  torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.PerInstanceMemory
{
    /// <summary>
    /// Interaction logic for PerInstanceMemoryView.xaml
    /// </summary>
    public partial class PerInstanceMemoryView : BaseView
    {
        public PerInstanceMemoryView()
        {
            InitializeComponent();
        }
    }
    
   
    [EntityType(typeof(IPerInstanceMemory)), License(LicenseType.SystemDeskSoftwareMode)]
    public class PerInstanceMemoryViewModel : NamedEntityPropertyViewModel<IPerInstanceMemory, PerInstanceMemoryView>
    {
        public string Type
        {
            get
            {
                return Element.Type.Value;
            }
            set
            {
                // A rejected value is recorded as an error on Type rather than thrown. The
                // notification is raised either way, so bound controls re-read the getter and show
                // the element's current value.
                UpdateErrorState(Element.Type.TrySet(value), () => Type);
                OnPropertyChanged("Type");
            }
        }

        public string TypeDefinition
        {
            get
            {
                return Element.TypeDefinition.Value;
            }
            set
            {
                // Same pattern as Type: the TrySet result drives the error state and the
                // notification fires regardless.
                UpdateErrorState(Element.TypeDefinition.TrySet(value), () => TypeDefinition);
                OnPropertyChanged("TypeDefinition");
            }
        }

        public PerInstanceMemoryViewModel()
        {
            // Fixed values for this dialog type, set at construction before either open or close
            // hook runs.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 780;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 470;
        }

        public override void BeforeOpeningDialog()
        {
            // Runs before the base opening step.
            AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            // Mirrors the opening hook with true and runs before the base closing step.
            AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
