/*
 * Provides the dialog view and view model for an NV block software component type, plus a
 * single-choice selection dialog for the RAM block element of an NV block data mapping. The view
 * model lazily wraps the component's NV block descriptors in a grid collection view model, passes
 * it add and delete callbacks, and subscribes it to collection changes until the dialog closes.
 * The selection dialog builds a small tree: the mapping's owning descriptor, its RAM block
 * variable and, for STRUCTURE types, that type's sub-elements. It focuses whichever node the
 * mapping already references.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
    /// <summary>
    ///   The interaction logic for NvBlockSwComponentTypeView.xaml.
    /// </summary>
    public partial class NvBlockSwComponentTypeView : BaseView
    {
        /// <summary>
        ///   Initializes a new instance of <see cref="NvBlockSwComponentTypeView"/>.
        /// </summary>
        public NvBlockSwComponentTypeView()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    ///   ViewModel for the NV Block Software Component Type.
    /// </summary>
    [EntityType(typeof(INvBlockSwComponentType))]
    [EntityTypeInContext(typeof(INvBlockSwComponentType), typeof(IEcuConfiguration))]
    [License(LicenseType.NONE)]
    public class NvBlockSwComponentTypeViewModel : BaseAtomicSwComponentTypeViewModel<
                                                   INvBlockSwComponentType,
                                                   NvBlockSwComponentTypeView>
    {
        /// <summary>
        /// Built on first access to NvBlocks and released in BeforeClosingDialog; null means no
        /// grid is currently subscribed to the descriptor collection.
        /// </summary>
        private GridCollectionViewModel<INvBlockDescriptor, NvBlockDescriptorElementWrapper> nvBlocks;

        /// <summary>
        ///   Initializes a new instance of the <see cref="NvBlockSwComponentTypeViewModel"/>
        ///   class.
        /// </summary>
        public NvBlockSwComponentTypeViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 200;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        /// <summary>
        ///   Gets the collection view model containing all NV blocks of the current NV Block
        ///   Software Component Type.
        /// </summary>
        public GridCollectionViewModel<INvBlockDescriptor, NvBlockDescriptorElementWrapper> NvBlocks
        {
            get
            {
                // The first access builds the grid with the add, single-delete and bulk-delete
                // callbacks below, and later accesses reuse it.
                if (this.nvBlocks == null)
                {
                    this.nvBlocks =
                        new GridCollectionViewModel
                            <INvBlockDescriptor, NvBlockDescriptorElementWrapper>(
                            this.Element.NvBlockDescriptors, DeleteNvBlockDescriptor,
                            DeleteNvBlockDescriptors, AddNewNvBlockDescriptor, this);
                    // Subscribing keeps the grid in step with descriptor additions and removals
                    // made outside it; BeforeClosingDialog removes this handler again.
                    this.Element.NvBlockDescriptors.CollectionChanged += this.nvBlocks.OnCollectionChanged;
                }

                return this.nvBlocks;
            }
        }


        private INvBlockDescriptor AddNewNvBlockDescriptor()
        {
            // The grid receives the created descriptor through this return value.
            INvBlockDescriptor newNvBlockDescriptor = this.Element.NvBlockDescriptors.AddNew(true);
            return newNvBlockDescriptor;
        }

        private bool DeleteNvBlockDescriptor(INvBlockDescriptor blockDescriptor)
        {
            // The guard only skips Remove on an empty collection; true is returned whether or not
            // the descriptor was present.
            if (this.Element.NvBlockDescriptors.Count > 0)
            {
                this.Element.NvBlockDescriptors.Remove(blockDescriptor);
            }

            OnPropertyChanged("NvBlocks");

            return true;
        }

        private bool DeleteNvBlockDescriptors(IEnumerable<INvBlockDescriptor> blockDescriptors)
        {
            // The non-short-circuit & deletes every descriptor even after one returns false; the
            // seed makes an empty input yield true, and the result is true only if each deletion
            // returned true.
            return blockDescriptors.Aggregate(true,
                                              (current, blockDescriptor) =>
                                              current & DeleteNvBlockDescriptor(blockDescriptor));
        }

        /// <summary>
        ///   Deactivates the collection view models of this view on closing it.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            if (this.nvBlocks != null)
            {
                // The handler is removed before Dispose so the disposed grid gets no further
                // collection events; NvBlocks returns the existing field here because it is
                // non-null.
                this.Element.NvBlockDescriptors.CollectionChanged -= this.NvBlocks.OnCollectionChanged;
                this.nvBlocks.Dispose();
                // Clearing the field lets a later NvBlocks access rebuild and resubscribe the grid
                // if the dialog is opened again.
                this.nvBlocks = null;
            }

            base.BeforeClosingDialog();
        }
    }

    /// <summary>
    /// Selection dialog that offers the owning descriptor's RAM block variable and its structure
    /// elements as mapping targets.
    /// </summary>
    class RamBlockStructureSelectionDialog : CustomSelectionViewModel
    {
        readonly INvBlockDataMapping element;

        internal RamBlockStructureSelectionDialog(INvBlockDataMapping element)
        {
            this.element = element;
            // One node at a time may be chosen, with the property view shown and the tree expanded
            // from the start.
            FilteredTreeViewModel.SelectionMode = SelectionMode.SINGLE_NODE;
            ShowPropertyView = true;
            FilteredTreeViewModel.IsExpanded = true;
        }

        protected override void CreateTree(IBaseElement owner)
        {
            // The mapping's owner must be an NV block descriptor, otherwise the cast throws;
            // without a RAM block the tree stays empty and OK cannot be enabled.
            INvBlockDescriptor currentNvBlockDescriptor = (INvBlockDescriptor)element.Owner;
            if (currentNvBlockDescriptor.RamBlock.Value == null)
            {
                return;
            }

            // Stays null when the mapping has no RAM block element, so nothing gets focused.
            IIdentifiable variableInImplementationDataInstanceRef = null;

            if (element.NvRamBlockElement.Value != null)
            {
                variableInImplementationDataInstanceRef =
                    element.NvRamBlockElement.Value.LocalVariableRef.Value;
                // LocalVariableRef takes precedence; the target data prototype of
                // AutosarVariableInImplDatatype is used only when the local reference is unset.
                if ((variableInImplementationDataInstanceRef == null) &&
                    (element.NvRamBlockElement.Value.AutosarVariableInImplDatatype
                     .Value != null))
                {
                    variableInImplementationDataInstanceRef =
                        element.NvRamBlockElement.Value.AutosarVariableInImplDatatype
                               .Value.TargetDataPrototypeRef.Value;
                }
            }

            // The descriptor forms the root with the RAM block variable as its single child.
            var rootItem = new ReferrableTreeElementViewModel(currentNvBlockDescriptor);
            FilteredTreeViewModel.Elements.Add(rootItem);
            var variable = new ReferrableTreeElementViewModel(
                currentNvBlockDescriptor.RamBlock.Value);
            rootItem.Children.Add(variable);

            // Preselects the variable when the mapping already references the RAM block itself.
            if (currentNvBlockDescriptor.RamBlock.Value == variableInImplementationDataInstanceRef)
            {
                FilteredTreeViewModel.FocusedElement = variable;
            }

            var implementationDataType =
                currentNvBlockDescriptor.RamBlock.Value.TypeTref.Value as
                    IImplementationDataType;

            // Only an implementation data type with category STRUCTURE gets sub-element nodes; any
            // other type, or a type that is not an implementation data type so the as-cast yields
            // null, leaves the variable as a leaf.
            if ((implementationDataType != null) &&
                (implementationDataType.Category.Value == "STRUCTURE"))
            {
                foreach (var implementationDataTypeElement in
                    implementationDataType.SubElements)
                {
                    var implementationDataTypeElementViewModel =
                        new ReferrableTreeElementViewModel(
                            implementationDataTypeElement);
                    variable.Children.Add(implementationDataTypeElementViewModel);

                    // A matching sub-element overrides any earlier focus assignment, so the most
                    // specific referenced node ends up focused.
                    if (implementationDataTypeElement == variableInImplementationDataInstanceRef)
                    {
                        FilteredTreeViewModel.FocusedElement = implementationDataTypeElementViewModel;
                    }
                }
            }
        }

        protected override bool CanHitOkButton()
        {
            // OK is enabled only when the selected node is a variable data prototype or an
            // implementation data type element, and disabled when nothing is selected.
            return FilteredTreeViewModel.GetSelectedElement<IReferrable>()
                       is IVariableDataPrototype
                   ||
                   FilteredTreeViewModel.GetSelectedElement<IReferrable>()
                       is IImplementationDataTypeElement;
        }
    }
}
