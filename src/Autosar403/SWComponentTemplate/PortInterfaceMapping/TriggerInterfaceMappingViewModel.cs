using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    ///  ViewModel class for the Trigger Interface Mapping Dialog.
    /// </summary>
    /// <seealso cref="torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping.BasicMappingViewModel&lt;torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.ITriggerInterfaceMapping, torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping.TriggerInterfaceMappingView&gt;" />
    [EntityType(typeof(ITriggerInterfaceMapping))]
    [License(LicenseType.SystemConfigurationDesk)]
    public class TriggerInterfaceMappingViewModel : BasicMappingViewModel<ITriggerInterfaceMapping, TriggerInterfaceMappingView>
    {
        #region Fields

        private GridCollectionViewModel<ITriggerMapping, TriggerMappingWrapper> mappings;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerInterfaceMappingViewModel"/> class.
        /// </summary>
        public TriggerInterfaceMappingViewModel()
        {
            // These numbers identify the dialog's module and context; they are passed through
            // unchanged.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 236;
            // The minimum height equals the initial height, so the dialog can grow but not shrink
            // below 570.
            DialogHeight = 570;
            DialogMinHeight = 570;
        }

        #endregion Constructor

        #region GuiProperties

        /// <summary>
        /// Gets the trigger mapping collection wrapper.
        /// </summary>
        /// <value>
        /// The mappings.
        /// </value>
        public GridCollectionViewModel<ITriggerMapping, TriggerMappingWrapper> Mappings
        {
            get
            {
                if (mappings == null)
                {
                    // The collection view is created lazily on first access and reused afterwards;
                    // the new-element factory passes true to AddNew, unlike CreateNewMapping which
                    // passes false.
                    mappings = new GridCollectionViewModel<ITriggerMapping, TriggerMappingWrapper>(Element.TriggerMappings, () => Element.TriggerMappings.AddNew(true), this);
                    // Both handlers are attached exactly once, in the same branch that creates the
                    // view, so they stay paired with the view's lifetime.
                    Element.TriggerMappings.CollectionChanged += mappings.OnCollectionChanged;
                    Element.TriggerMappings.CollectionChanged += MappingChanged;
                }

                return mappings;
            }
        }

        /// <summary>
        /// Gets the localized name of the first element.
        /// </summary>
        /// <value>
        /// The name of the header first element.
        /// </value>
        public override string HeaderNameFirstElement
        {
            get
            {
                return Resources.TriggerInterfaceMappingViewModel_First_Trigger_Ref;
            }
        }

        /// <summary>
        /// Gets the localized name of the second element.
        /// </summary>
        /// <value>
        /// The name of the header second element.
        /// </value>
        public override string HeaderNameSecondElement
        {
            get
            {
                return Resources.TriggerInterfaceMappingViewModel_Second_Trigger_Ref;
            }
        }

        /// <summary>
        /// Gets the command to create a new mapping between the 1st and the second element.
        /// </summary>
        /// <value>
        /// The command, which creates a mapping element.
        /// </value>
        public override ICommand CmdAddMapping
        {
            get
            {
                return Mappings.NewElementCommand;
            }
        }

        /// <summary>
        /// Gets the command to delete a mapping element between the 1st and the second element.
        /// </summary>
        /// <value>
        /// The command, which deletes the currently selected mapping.
        /// </value>
        public override ICommand CmdDeleteMapping
        {
            get
            {
                return Mappings.DeleteElementCommand;
            }
        }

        #endregion GuiProperties

        #region AbstractMethods

        /// <summary>
        /// Detaches the mapping collection from the element before the dialog closes.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();

            //workaround to allow garbage collection
            if (mappings != null)
            {
                // Handlers must be detached before the view is disposed, otherwise the model
                // collection keeps this view model and the view alive.
                Element.TriggerMappings.CollectionChanged -= mappings.OnCollectionChanged;
                Element.TriggerMappings.CollectionChanged -= MappingChanged;
                mappings.Dispose();
                // Clearing the field lets a later access to Mappings rebuild a fresh view with new
                // subscriptions.
                mappings = null;
            }
        }

        /// <summary>
        /// Update all wrenches for invalid connectors.
        /// </summary>
        public override void RefreshWrenches()
        {
            // Reading Mappings here creates the collection view if it does not exist yet.
            foreach (TriggerMappingWrapper mapping in Mappings)
            {
                mapping.RefreshWrench();
            }
        }

        #endregion AbstractMethods

        #region Methods

        /// <summary>
        /// refresh mapping gui element
        /// </summary>
        internal override void RefreshMappings()
        {
            // Order matters: the grid rows are refreshed first so the unmapped list and wrenches
            // are computed against the current mappings.
            Mappings.Refresh();
            RefreshUnmappedElements();
            RefreshWrenches();
        }

        /// <summary>
        /// Handles changes of the trigger mappings.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void MappingChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only removals are handled here; additions update the unmapped list through
            // CreateNewMapping or the drop handlers instead.
            if (e != null && e.Action == NotifyCollectionChangedAction.Remove)
            {
                // mapping was removed: its triggers have to be readded to unmapped list
                RefreshUnmappedElements();
            }
        }

        /// <summary>
        /// selects a suitable filter interface
        /// </summary>
        /// <param name="preSelection"></param>
        /// <returns></returns>
        internal override IPortInterface SelectFilterInterface(IPortInterface preSelection)
        {
            List<IBaseElement> preSelectedElements = new List<IBaseElement>();
            if (preSelection != null)
            {
                preSelectedElements.Add(preSelection);
            }

            SelectionDialogConfiguration<ITriggerInterface> searchConfiguration = new SelectionDialogConfiguration<ITriggerInterface>
            {
                PreSelectedElements = preSelectedElements,
                SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.SingleSelectionAllOrInstancesFilter
            };
            // If the dialog returns no selection, the previous interface is kept rather than
            // clearing the filter.
            return (IPortInterface)DialogManager.ShowSelectionDialog(searchConfiguration).GetSelectedElements().FirstOrDefault() ?? preSelection;
        }

        /// <summary>
        /// Guess filterinterface from   existing mappings
        /// </summary>
        internal override void GuessFirstFilterInterface()
        {
            // The first mapping that has a first trigger decides the interface; later mappings
            // pointing to other interfaces are ignored.
            ITriggerMapping firstMapping = Element.TriggerMappings.FirstOrDefault(
                (i) => i.FirstTriggerRef.Value != null);
            if (firstMapping != null)
            {
                // The owner of a trigger is expected to be its port interface; any other owner
                // type would make this cast throw.
                FirstFilterInterface = (IPortInterface)firstMapping.FirstTriggerRef.Value.Owner;
            }

            // Falls back to the connector's left port only when no mapping gave an interface; a
            // non-trigger interface yields null.
            if (FirstFilterInterface == null)
            {
                ISwConnector connector = ContextElement as ISwConnector;
                if (connector != null && connector.GetLeftPortPrototype() != null)
                {
                    FirstFilterInterface = connector.GetLeftPortPrototype().GetInterface() as ITriggerInterface;
                }
            }
        }

        /// <summary>
        /// Guess filterinterface from   existing mappings
        /// </summary>
        internal override void GuessSecondFilterInterface()
        {
            ITriggerMapping secondMapping = Element.TriggerMappings.FirstOrDefault(
                (i) => i.SecondTriggerRef.Value != null);
            if (secondMapping != null)
            {
                SecondFilterInterface = (IPortInterface)secondMapping.SecondTriggerRef.Value.Owner;
            }

            // Same fallback as for the first side, using the connector's right port instead.
            if (SecondFilterInterface == null)
            {
                ISwConnector connector = ContextElement as ISwConnector;
                if (connector != null && connector.GetRightPortPrototype() != null)
                {
                    SecondFilterInterface = connector.GetRightPortPrototype().GetInterface() as ITriggerInterface;
                }
            }
        }

        /// <summary>
        /// check if mapping with this element is already existing in first element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal override bool FirstMappingContains(IIdentifiable element)
        {
            // A reference equality check; a null element matches every mapping whose first trigger
            // is unset.
            return Element.TriggerMappings.Any(i => i.FirstTriggerRef.Value == element);
        }

        /// <summary>
        /// check if mapping with this element is already existing in second element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal override bool SecondMappingContains(IIdentifiable element)
        {
            return Element.TriggerMappings.Any(i => i.SecondTriggerRef.Value == element);
        }

        /// <summary>
        /// create new mapping
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public override void CreateNewMapping(object first, object second)
        {
            ITriggerMapping mapping = Element.TriggerMappings.AddNew(false);
            // A null adapter leaves the reference set to null, so a mapping can be created with
            // only one side filled.
            mapping.FirstTriggerRef.Set((ITrigger)((ShortNameAdapter)first)?.Entity);
            mapping.SecondTriggerRef.Set((ITrigger)((ShortNameAdapter)second)?.Entity);
            // Wrenches are not refreshed here, unlike after a drop, so the new mapping's tooltip
            // is computed on its first read.
            RefreshUnmappedElements();
        }

        #endregion Methods
    }
}
