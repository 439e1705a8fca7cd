/*
 * Dialog view model for trigger interfaces. The constructor sets the module and context
 * identifiers the base class uses. Triggers lazily wraps the interface's triggers in a grid model
 * whose new rows come from the collection's TryAddNew, and subscribes the grid to the collection's
 * change events. BeforeClosingDialog removes that subscription and disposes the grid before
 * handing over to the base, so the grid stops following the model once the dialog closes.
 */
using System.Windows.Controls;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    [LicenseAttribute(LicenseType.Free)]
    [EntityTypeAttribute(typeof(ITriggerInterface))]
    public class TriggerInterfaceViewModel : AbstractPortInterfaceViewModel<ITriggerInterface, TriggerInterfaceView>
    {
        public TriggerInterfaceViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 360;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        private GridCollectionViewModel<ITrigger, TriggerWrapper> triggers;
        public GridCollectionViewModel<ITrigger, TriggerWrapper> Triggers
        {
            get
            {
                // Created on first read only; if the view never asks for it there is no
                // subscription to undo.
                if (triggers == null)
                {
                    triggers = new GridCollectionViewModel<ITrigger, TriggerWrapper>(Element.Triggers, () =>
                    {
                        ITrigger elem;
                        // A failed TryAddNew yields null instead of a new trigger.
                        return Element.Triggers.TryAddNew(out elem) ? elem : null;
                    }, this);
                    // Lets changes to the triggers made elsewhere show up in the grid while the
                    // dialog is open.
                    Element.Triggers.CollectionChanged += triggers.OnCollectionChanged;
                }
                return triggers;
            }
        }

        public override void BeforeClosingDialog()
        {
            if(triggers != null)
            {
                Element.Triggers.CollectionChanged -= triggers.OnCollectionChanged;
                triggers.Dispose();
                // Cleared so that a later read builds a fresh grid instead of returning the
                // disposed one.
                triggers = null;
            }
            base.BeforeClosingDialog();
        }
    }
}
