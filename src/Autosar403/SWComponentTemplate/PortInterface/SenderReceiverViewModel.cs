/*
 * Dialog view model for sender-receiver interfaces, registered for that entity type both on its
 * own and in an ECU configuration context. The constructor sets the module and context identifiers
 * used by the base class. DataElements lazily wraps the interface's data elements in a grid model,
 * adds new entries through the collection's TryAddNew and subscribes the grid to the collection's
 * change events. BeforeClosingDialog undoes that subscription and disposes the grid before calling
 * the base, so a closed dialog no longer receives model changes.
 */
using System.Windows.Controls;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    [LicenseAttribute(LicenseType.Free)]
    [EntityTypeAttribute(typeof(ISenderReceiverInterface))]
    [EntityTypeInContextAttribute(typeof(ISenderReceiverInterface), typeof(IEcuConfiguration))]
    public class SenderReceiverViewModel : AbstractPortInterfaceViewModel<ISenderReceiverInterface, SenderReceiverView>
    {
        public SenderReceiverViewModel()
        {
            // GeneralContextId is the only identifier here that differs from the trigger interface
            // dialog's values.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 540;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        private GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper> dataElements;
        public GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper> DataElements
        {
            get
            {
                // Built on first read, so if the view never binds to it nothing is subscribed and
                // closing has nothing to release.
                if (dataElements == null)
                {
                    dataElements = new GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper>(Element.DataElements, () =>
                    {
                        IVariableDataPrototype elem;
                        // Returns null when TryAddNew cannot create an element, rather than
                        // passing a default instance to the grid.
                        return Element.DataElements.TryAddNew(out elem) ? elem : null;
                    }, this);
                    // Keeps the grid in step with changes made to the data elements outside this
                    // dialog.
                    Element.DataElements.CollectionChanged += dataElements.OnCollectionChanged;
                }
                return dataElements;
            }
        }

        public override void BeforeClosingDialog()
        {
            if(dataElements != null)
            {
                Element.DataElements.CollectionChanged -= dataElements.OnCollectionChanged;
                dataElements.Dispose();
                // Resetting to null lets a later read rebuild the grid and subscribe again instead
                // of returning a disposed object.
                dataElements = null;
            }
            base.BeforeClosingDialog();
        }

    }
}
