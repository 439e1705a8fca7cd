using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// View model for the dialog that edits one client/server interface mapping, listing its
    /// operation mappings as grid rows and guessing the interfaces to filter each column by.
    /// </summary>
    [EntityType(typeof(IClientServerInterfaceMapping))]
    [License(LicenseType.SoftwareSystems)]
    public class ClientServerInterfaceMappingViewModel : BasicMappingViewModel<IClientServerInterfaceMapping, ClientServerInterfaceMappingView>
    {
        /// <summary>
        /// Created lazily by Mappings and torn down in BeforeClosingDialog; null means no handlers
        /// are attached to the element's collection.
        /// </summary>
        GridCollectionViewModel<IClientServerOperationMapping, ClientServerOperationMappingWrapper> mappings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientServerInterfaceMappingViewModel" /> class.
        /// </summary>
        public ClientServerInterfaceMappingViewModel()
            : base()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;

            GeneralContextId = 234;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;

            DialogHeight = 570;
            DialogMinHeight = 570;
        }


        /// <summary>
        /// Gets the mappings.
        /// </summary>
        /// <value>The mappings.</value>
        public GridCollectionViewModel<IClientServerOperationMapping, ClientServerOperationMappingWrapper> Mappings
        {
            get
            {
                if (mappings == null)
                {
                    // The factory passed here adds a row through AddNew(true), whereas
                    // CreateNewMapping uses AddNew(false).
                    mappings = new GridCollectionViewModel<IClientServerOperationMapping, ClientServerOperationMappingWrapper>(Element.OperationMappings, () => this.Element.OperationMappings.AddNew(true), this);

                    // The grid wrapper does not watch the model collection itself, so changes are
                    // forwarded here; both handlers are detached again in BeforeClosingDialog.
                    Element.OperationMappings.CollectionChanged += mappings.OnCollectionChanged;
                    Element.OperationMappings.CollectionChanged += MappingChanged;
                }
                return mappings;
            }
        }

        /// <summary>
        /// Gets the header name of the first element.
        /// </summary>
        /// <value>The header name of the first element.</value>
        public override string HeaderNameFirstElement
        {
            get { return Resources.ClientServerInterfaceMappingViewModel_First_Operation_Ref; }
        }

        /// <summary>
        /// Gets the header name of the second element.
        /// </summary>
        /// <value>The header name of the second element.</value>
        public override string HeaderNameSecondElement
        {
            get { return Resources.ClientServerInterfaceMappingViewModel_Second_Operation_Ref; }
        }

        /// <summary>
        /// Gets the command for adding a new mapping element
        /// </summary>
        public override System.Windows.Input.ICommand CmdAddMapping
        {
            get { return Mappings.NewElementCommand; }
        }

        /// <summary>
        /// Gets the command for deleting a mapping element
        /// </summary>
        public override System.Windows.Input.ICommand CmdDeleteMapping
        {
            get { return Mappings.DeleteElementCommand; }
        }

        /// <summary>
        /// Handles actions before the dialog will be closed.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();
            if (mappings != null)
            {
                // Detaching before Dispose keeps the model collection from calling into a disposed
                // grid wrapper after the dialog closes.
                Element.OperationMappings.CollectionChanged -= mappings.OnCollectionChanged;
                Element.OperationMappings.CollectionChanged -= MappingChanged;
                mappings.Dispose();
                // Resetting to null lets a later access of Mappings build a fresh wrapper with
                // fresh handlers.
                mappings = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether sub mappings are shown.
        /// </summary>
        public override bool ShowSubMappings
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Refreshes the wrenches in the grid.
        /// </summary>
        public override void RefreshWrenches()
        {
            // Touching Mappings here creates the grid wrapper and subscribes its handlers if that
            // has not happened yet.
            foreach (ClientServerOperationMappingWrapper elem in Mappings)
            {
                elem.RefreshWrench();
            }
        }

        /// <summary>
        /// Refreshs the mappings in the grid.
        /// </summary>
        internal override void RefreshMappings()
        {
            Mappings.Refresh();
            this.RefreshUnmappedElements();
            RefreshWrenches();
        }


        /// <summary>
        /// Is invoked if the mapping changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">notify data</param>
        private void MappingChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only removals free up operations, so only they require the unmapped lists to be
            // rebuilt; added rows are handled by CreateNewMapping.
            if (e != null && e.Action == NotifyCollectionChangedAction.Remove)
            {
                RefreshUnmappedElements();
            }
        }

        /// <summary>
        /// Selects the interface to be filtered in the first mapping column.
        /// </summary>
        /// <param name="preSelection">The pre selection.</param>
        /// <returns>IPortInterface</returns>
        internal override IPortInterface SelectFilterInterface(IPortInterface preSelection)
        {
            List<IBaseElement> preselectedelements = new List<IBaseElement>();

            if (preSelection != null)
            {
                preselectedelements.Add(preSelection);
            }

            var sdc = new SelectionDialogConfiguration<IClientServerInterface>();
            sdc.PreSelectedElements = preselectedelements;
            sdc.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single;
            // Cancelling the dialog or choosing nothing keeps the previous selection, which may
            // itself be null.
            return (IPortInterface)this.DialogManager.ShowSelectionDialog<IClientServerInterface>(sdc).GetSelectedElements().FirstOrDefault() ?? preSelection;
        }


        /// <summary>
        /// Guesses the filter interface for the first mapping.
        /// </summary>
        internal override void GuessFirstFilterInterface()
        {
            // An operation already mapped in the first column takes precedence: its owner is taken
            // as the interface, so the filter agrees with the existing rows.
            var firstinterfacemapping = this.Element.OperationMappings.FirstOrDefault(i => i.FirstOperationRef.Value != null);
            if (firstinterfacemapping != null)
            {
                // The cast assumes a referenced operation is always owned by a port interface; any
                // other owner throws here.
                this.FirstFilterInterface = (IPortInterface)firstinterfacemapping.FirstOperationRef.Value.Owner;
            }

            // Falls back to the connector's left port only when no row supplies the interface; a
            // left interface that is not client/server leaves the filter null.
            if (this.FirstFilterInterface == null)
            {
                var con = this.ContextElement as ISwConnector;
                if (con != null && con.GetLeftPortPrototype() != null)
                {
                    this.FirstFilterInterface = con.GetLeftPortPrototype().GetInterface() as IClientServerInterface;
                }
            }
        }


        /// <summary>
        /// Guesses the filter interface for the second mapping.
        /// </summary>
        internal override void GuessSecondFilterInterface()
        {
            // Mirrors GuessFirstFilterInterface for the second column, using the connector's right
            // port as the fallback.
            var firstinterfacemapping = this.Element.OperationMappings.FirstOrDefault(i => i.SecondOperationRef.Value != null);
            if (firstinterfacemapping != null)
            {
                this.SecondFilterInterface = (IPortInterface)firstinterfacemapping.SecondOperationRef.Value.Owner;
            }

            if (this.SecondFilterInterface == null)
            {
                var con = this.ContextElement as ISwConnector;
                if (con != null && con.GetRightPortPrototype() != null)
                {
                    this.SecondFilterInterface = con.GetRightPortPrototype().GetInterface() as IClientServerInterface;
                }
            }
        }


        /// <summary>
        /// Determines whether the given element is contained in the first mapping.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if [contains] [the specified element]; otherwise, <c>false</c>.</returns>
        internal override bool FirstMappingContains(IIdentifiable element)
        {
            // Reference equality, so a null element matches any row whose first reference is still
            // unset.
            return this.Element.OperationMappings.Any(i => i.FirstOperationRef.Value == element);
        }


        /// <summary>
        /// Determines whether the given element is contained in the second mapping.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if [contains] [the specified element]; otherwise, <c>false</c>.</returns>
        internal override bool SecondMappingContains(IIdentifiable element)
        {
            return this.Element.OperationMappings.Any(i => i.SecondOperationRef.Value == element);
        }


        /// <summary>
        /// Creates the new mapping element
        /// </summary>
        /// <param name="first">The 1st slected element from the overview tree</param>
        /// <param name="second">The 2nd slected element from the overview tree</param>
        public override void CreateNewMapping(object first, object second)
        {
            // Both references are set afterwards, and either may be null when nothing was selected
            // on that side, which leaves a half-filled row.
            IClientServerOperationMapping mapping = this.Element.OperationMappings.AddNew(false);
            mapping.FirstOperationRef.Set((IClientServerOperation)((ShortNameAdapter)first)?.Entity, null, null);
            mapping.SecondOperationRef.Set((IClientServerOperation)((ShortNameAdapter)second)?.Entity, null, null);
            // Called explicitly because MappingChanged reacts to removals only.
            this.RefreshUnmappedElements();
        }
    }
}
