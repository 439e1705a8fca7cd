/*
 * Code-behind and view model for a dialog that edits an IAsynchronousServerCallResultPoint entity.
 * The generic base pairs the entity type with this view, and the constructor fixes the dialog's
 * module and context numbers. Around the dialog's lifetime, the open and close hooks switch the
 * entity property-changed registration before handing off to the base.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    public partial class AsynchronousServerCallResultPointView : BaseView
    {
        public AsynchronousServerCallResultPointView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// These attributes bind the view model to the entity interface and a license level.
    /// </summary>
    [EntityType(typeof(IAsynchronousServerCallResultPoint))]
    [License(torneTec.SystemDesk.Components.LicenseType.Foundation)]
    public class AsynchronousServerCallResultPointViewModel : NamedEntityPropertyViewModel<IAsynchronousServerCallResultPoint, AsynchronousServerCallResultPointView>
    {


        public AsynchronousServerCallResultPointViewModel()
        {
            // Fixed numbers set once per instance and kept exactly as given.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2160;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }


        public override void BeforeOpeningDialog()
        {
            // Opening passes false and closing passes true, each before the base hook runs.
            AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
