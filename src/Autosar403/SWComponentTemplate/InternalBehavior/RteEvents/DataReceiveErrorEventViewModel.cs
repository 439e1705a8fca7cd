/*
 * Dialog view model for an AUTOSAR data receive error event, built on a shared base for RTE events
 * that reference a data element. It shows the short name of the referenced data element and hands
 * the element's DataIref descriptor to the base class. For as long as the dialog is open, it also
 * keeps a single-selection tree of candidate data elements. BeforeOpeningDialog creates the tree
 * model and its list, subscribes to focus changes and fills the tree. BeforeClosingDialog
 * unsubscribes and drops both, so the two calls belong together in that order.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// Registers this view model for IDataReceiveErrorEvent elements and tags it with the Explicit
    /// license type.
    /// </summary>
    [EntityType(typeof(IDataReceiveErrorEvent))]
    [License(torneTec.SystemDesk.Components.LicenseType.Explicit)]
    public class DataReceiveErrorEventViewModel : BaseRteEventDataElementViewModel<IDataReceiveErrorEvent, DataReceiveErrorEventView>
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public DataReceiveErrorEventViewModel()
        {
            // Module numbers and context ids for this dialog; they match the data send completed
            // dialog except GeneralContextId, which is 1070 here and 1080 there.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 1070;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the shortname of the dataref data element info
        /// </summary>
        public string DataIref
        {
            get
            {
                // Either the instance ref or its target data element may be unset, so both are
                // checked before the short name is read; an unset one yields an empty string
                // instead of a null reference exception.
                if (this.Element.DataIref.Value == null || this.Element.DataIref.Value.TargetDataElementRef.Value == null)
                {
                    return string.Empty;
                }

                return this.Element.DataIref.Value.TargetDataElementRef.Value.ShortName.Value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the data iref
        /// </summary>
        /// <param name="dataIref">The data iref</param>
        /// <returns>true if success</returns>
        protected override bool TryGetDataIrefPropertyDescriptor(out ICreateablePropertyDescriptor<IRVariableInAtomicSwcInstanceRef> dataIref)
        {
            // Always succeeds, giving the base class this element's own DataIref descriptor to
            // work on.
            dataIref = this.Element.DataIref;
            return true;
        }

        /// <summary>
        /// The focus changed eventHandler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event Args</param>
        private void OnFocusedDataElementChanged(object sender, System.EventArgs e)
        {
            // Adapts the tree's event signature to the parameterless OnFocusedDataElementChanged
            // overload.
            this.OnFocusedDataElementChanged();
        }

        /// <summary>
        /// Initializes the selected data element
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();

            // Base setup has already run; a fresh list and tree model are created on every
            // opening.
            this.dataElements = new List<DataElementStruct>();
            this.selectedDataElementViewModel = new FilteredTreeViewModel();
            this.selectedDataElementViewModel.OnFocusedElementChanged += this.OnFocusedDataElementChanged;
            this.selectedDataElementViewModel.ShowFilter = false;
            this.selectedDataElementViewModel.IsExpanded = true;
            this.selectedDataElementViewModel.SelectionMode = SelectionMode.Single;

            // Filling runs last because it needs the tree model configured above.
            this.InitSelectedDataElements();
        }

        /// <summary>
        /// Releases all event handlers of this dialog
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Unsubscribing before the tree model is dropped keeps it from calling back into a
            // closed dialog; base teardown runs last.
            this.selectedDataElementViewModel.OnFocusedElementChanged -= this.OnFocusedDataElementChanged;

            this.selectedDataElementViewModel = null;
            this.dataElements = null;
            base.BeforeClosingDialog();
        }

        #endregion Methods
    }
}
