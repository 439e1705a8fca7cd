/*
 * View model that connects an IInitEvent to InitEventView through the generic RTE event base
 * class. The constructor only assigns the module and context numbers. BeforeClosingDialog only
 * defers to the base, and the runnable refresh hook does nothing, so this type adds no behaviour
 * of its own.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    [EntityType(typeof(IInitEvent))]
    [License(LicenseType.ASC_DD_AUTOSAR)]
    public class InitEventViewModel : BaseRteEventViewModel<IInitEvent, InitEventView>
    {
        public InitEventViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2280;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Left empty, so changes to runnable properties cause no additional refresh for this event
        /// type.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
        }
    }
}
