using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// View model for editing <see cref="IDataReceivedEvent"/> properties.
    /// </summary>
    [EntityType(typeof(IDataReceivedEvent))]
    [License(LicenseType.Professional)]
    public class DataReceivedEventViewModel : BaseRteEventDataElementViewModel<IDataReceivedEvent, DataReceivedEventView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataReceivedEventViewModel"/> class.
        /// </summary>
        public DataReceivedEventViewModel()
        {
            // Module and context ids identify this dialog to the host application. Change them
            // only together with the matching entries there.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 1060;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        /// <summary>
        /// Gets the name of the variable data instance reference.
        /// </summary>
        /// <value>The name of the variable data instance reference.</value>
        public string DataIref
        {
            // Returns an empty string when either the instance reference or its target data
            // element is unset. This keeps the binding from throwing on an incomplete reference.
            get { return Element.DataIref.Value == null || Element.DataIref.Value.TargetDataElementRef.Value == null ? string.Empty : Element.DataIref.Value.TargetDataElementRef.Value.ShortName.Value; }
        }

        /// <summary>
        /// Tries the get data's instance reference property descriptor.
        /// </summary>
        /// <param name="dataIref">The instance reference.</param>
        /// <returns></returns>
        protected override bool TryGetDataIrefPropertyDescriptor(out ICreateablePropertyDescriptor<DomainModel.AUTOSAR.SWComponentTemplate.Components.IRVariableInAtomicSwcInstanceRef> dataIref)
        {
            // Data received events always have a data instance reference descriptor, so this
            // always succeeds.
            dataIref = Element.DataIref;
            return true;
        }

        /// <summary>
        /// Called when the focus of the data elements list view has been changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnFocusedDataElementChanged(object sender, EventArgs e)
        {
            OnFocusedDataElementChanged();
        }

        /// <summary>
        /// Is called by the associated custom dialog before the dialog is opened.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            // The base runs first, so the runnable handlers are in place before the data element
            // tree is built.
            base.BeforeOpeningDialog();
            dataElements = new List<DataElementStruct>();
            selectedDataElementViewModel = new FilteredTreeViewModel();
            // The handler subscribed here is removed in BeforeClosingDialog before the tree model
            // is dropped.
            selectedDataElementViewModel.OnFocusedElementChanged += OnFocusedDataElementChanged;
            selectedDataElementViewModel.ShowFilter = false;
            selectedDataElementViewModel.IsExpanded = true;
            // Exactly one data element can be chosen, which matches the single DataIref the event
            // holds.
            selectedDataElementViewModel.SelectionMode = SelectionMode.AllowOneElement;
            InitSelectedDataElements();
        }

        /// <summary>
        /// Is called by the associated custom dialog before the dialog is closed.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            selectedDataElementViewModel.OnFocusedElementChanged -= OnFocusedDataElementChanged;
            selectedDataElementViewModel = null;
            dataElements = null;
            base.BeforeClosingDialog();
        }
    }
}
