/*
 * Drives the property dialog of a composition software component type. It exposes the element's
 * ports, component prototypes and three kinds of connectors as grid view models, and wraps their
 * new and delete commands with extra rules. Each grid is built on first access from the element's
 * live collection and subscribes to that collection's CollectionChanged event; BeforeClosingDialog
 * unsubscribes, disposes and nulls every grid, so a later access builds a fresh one. When the
 * dialog shows the ECU configuration's flat-view type, port and delegation-connector editing is
 * blocked and deletion is limited to items not derived from the source system. Separately, every
 * change to SelectedComSpecPorts recomputes a selection kind, loads the two comspec grids and
 * raises notifications for three visibility properties; BeforeOpeningDialog attaches that handler,
 * so selection changes are only observed after it ran.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CompositionSw
{
    /// <summary>
    /// Besides the plain composition type, the class is registered for that type inside an ECU
    /// configuration context, which is the context that IsEcuConfigurationContextAndFlatView and
    /// the per-item deletion checks test for.
    /// </summary>
    [EntityType(typeof(ICompositionSwComponentType))]
    [EntityTypeInContext(typeof(ICompositionSwComponentType), typeof(IEcuConfiguration))]
    [License(LicenseType.Platform)]
    public class CompositionSwComponentTypeViewModel :
        NamedEntityPropertyViewModel<ICompositionSwComponentType, CompositionSwComponentTypeView>
    {
        /// <summary>
        /// Grid over Element.Ports, built lazily by the Ports getter and released in
        /// BeforeClosingDialog; null means not yet built or already released.
        /// </summary>
        private MultiGridCollectionViewModel<IPortPrototype, PortWrapper> ports;
        private GridCollectionViewModel<ISwComponentPrototype, SwComponentWrapper> components;
        /// <summary>
        /// The three connector grids all read from the same Element.Connectors collection, each
        /// filtered to one connector kind, and each attaches its own handler to that collection's
        /// CollectionChanged event.
        /// </summary>
        private GridCollectionViewModel<IAssemblySwConnector, AssemblySwConnectorWrapper> assemblyConnectors;
        private GridCollectionViewModel<IDelegationSwConnector, DelegationSwConnectorWrapper> delegationConnectors;
        private GridCollectionViewModel<IPassThroughSwConnector, PassThroughSwConnectorWrapper> passThroughConnectors;

        /// <summary>
        /// The command for creating a new port
        /// </summary>
        private RelayCommand newPortCommand;

        /// <summary>
        /// The command for deleting a port
        /// </summary>
        private RelayCommand deletePortCommand;

        /// <summary>
        /// The command for deleting a swComponent
        /// </summary>
        private RelayCommand deleteComponentCommand;

        /// <summary>
        /// The command for deleting an assembly connector
        /// </summary>
        private RelayCommand deleteAssemblyConnectorCommand;

        /// <summary>
        /// The command for deleting an delegation connector
        /// </summary>
        private RelayCommand deleteDelegationConnectorCommand;

        /// <summary>
        /// The command for creating a new delegation connector
        /// </summary>
        private RelayCommand newDelegationConnectorCommand;

        /// <summary>
        /// Holds the communication specifications of the selected ports: the provided side for
        /// provide-require selections, otherwise the single direction the selection has.
        /// </summary>
        private readonly ComSpecGridControlViewModel comSpecsViewModel;
        /// <summary>
        /// Filled only when the selection consists of provide-require ports, where it holds their
        /// required side; cleared for pure provide or pure require selections.
        /// </summary>
        private readonly ComSpecGridControlViewModel requiredComSpecsViewModel;
        /// <summary>
        /// Result of the last UpdateSelectedComspecMode run; the three visibility properties derive
        /// solely from this value.
        /// </summary>
        private ComSpecControlSelectionKind comSpecControlKind;

        /// <summary>
        /// Backing field for SelectedComSpecPorts; nulled on close so the getter creates a new
        /// collection that has no handler attached.
        /// </summary>
        private ObservableCollection<PortWrapper> selectedComSpecPorts;

        #region Properties


        /// <summary>
        /// True, if the ViewModel belongs to an ECU configuration context whose type is depicted within flat view. Otherwise false.
        /// </summary>
        public bool IsEcuConfigurationContextAndFlatView
        {
            get
            {
                // Any context that is not an ECU configuration, including a null one, yields
                // false.
                var ecuAsDerivedFrom = ContextElement as IEcuConfiguration;
                // Interface-typed operands make this a reference comparison, so another
                // composition opened under the same ECU configuration is not treated as the flat
                // view.
                return (ecuAsDerivedFrom != null) &&
                       (Element == ecuAsDerivedFrom.GetEcuFlatViewType());
            }
        }


        /// <summary>
        ///     Collection of <see cref="PortWrapper" />. Always use this wrapped port collection to set/get ports
        ///     and delete single or multiple ports in the ports GUI collection.
        /// </summary>
        public MultiGridCollectionViewModel<IPortPrototype, PortWrapper> Ports
        {
            get
            {
                // Built once on first access; later calls return the same grid until
                // BeforeClosingDialog nulls it.
                if (ports == null)
                {
                    // One creation entry per port kind, keyed by the menu text; each delegate
                    // ignores its type argument and adds a port of its fixed kind straight to the
                    // element's port collection.
                    var dictionary = new Dictionary<string, MultiGridCollectionViewModel<IPortPrototype, PortWrapper>.AddNewElementDelegate>
                    {
                        { Resources.MenuItemPPort, (type) => Element.Ports.AddNewPPortPrototype(true) },
                        { Resources.MenuItemRPort, (type) => Element.Ports.AddNewRPortPrototype(true) },
                        { Resources.MenuItemPRPort, (type) => Element.Ports.AddNewPRPortPrototype(true) }
                    };

                    ports = new MultiGridCollectionViewModel<IPortPrototype, PortWrapper>(Element.Ports, dictionary, this);
                    // Keeps the grid in step with ports added or removed in the model by any
                    // means; the matching unsubscribe is in BeforeClosingDialog.
                    Element.Ports.CollectionChanged += ports.OnCollectionChanged;
                }

                return ports;
            }
        }

        /// <summary>
        ///     Collection of <see cref="SwComponentWrapper" />. Always use this wrapped SW component collection to set/get
        ///     software components and create or delete software components in the SW components GUI collection.
        /// </summary>
        public GridCollectionViewModel<ISwComponentPrototype, SwComponentWrapper> Components
        {
            get
            {
                if (components == null)
                {
                    // The creation delegate returns the new prototype when TryAddNew succeeds and
                    // null otherwise, so a failed add yields no element.
                    components = new GridCollectionViewModel<ISwComponentPrototype, SwComponentWrapper>(
                        Element.Components,
                        () => Element.Components.TryAddNew(out var element, true) ? element : null,
                        this);
                    // Same subscription pattern as the ports grid, undone in BeforeClosingDialog.
                    Element.Components.CollectionChanged += components.OnCollectionChanged;
                }

                return components;
            }
        }

        /// <summary>
        ///     Collection of wrapped <see cref="IAssemblySwConnector" />. Always use this wrapped SW connector collection to set/get
        ///     connectors and create or delete connectors in the SW connectors GUI collection.
        /// </summary>
        public GridCollectionViewModel<IAssemblySwConnector, AssemblySwConnectorWrapper> AssemblyConnectors
        {
            get
            {
                if (assemblyConnectors == null)
                {
                    // OfType narrows the shared connectors collection to assembly connectors for
                    // this grid.
                    assemblyConnectors = new GridCollectionViewModel<IAssemblySwConnector, AssemblySwConnectorWrapper>(
                        Element.Connectors.OfType<IAssemblySwConnector>(),
                        () => Element.Connectors.TryAddNewAssemblySwConnector(out var element, true) ? element : null,
                        this);
                    // Subscribes to the whole connectors collection, so changes to connectors of
                    // any kind reach this grid's handler too.
                    Element.Connectors.CollectionChanged += assemblyConnectors.OnCollectionChanged;
                }

                return assemblyConnectors;
            }
        }

        /// <summary>
        ///     Collection of <see cref="DelegationSwConnectorWrapper" />. Always use this wrapped SW connector collection to set/get
        ///     Connectors and create or delete connectors in the SW connectors GUI collection.
        /// </summary>
        public GridCollectionViewModel<IDelegationSwConnector, DelegationSwConnectorWrapper> DelegationConnectors
        {
            get
            {
                if (delegationConnectors == null)
                {
                    delegationConnectors = new GridCollectionViewModel<IDelegationSwConnector, DelegationSwConnectorWrapper>(
                        Element.Connectors.OfType<IDelegationSwConnector>(),
                        () => Element.Connectors.TryAddNewDelegationSwConnector(out var element, true) ? element : null,
                        this);
                    // Same pattern as the assembly grid; this handler also receives events for
                    // every connector kind.
                    Element.Connectors.CollectionChanged += delegationConnectors.OnCollectionChanged;
                }

                return delegationConnectors;
            }
        }

        /// <summary>
        ///     Collection of <see cref="PassThroughSwConnectorWrapper" />. Always use this wrapped SW connector collection to set/get
        ///     Connectors and create or delete connectors in the SW connectors GUI collection.
        /// </summary>
        public GridCollectionViewModel<IPassThroughSwConnector, PassThroughSwConnectorWrapper> PassThroughConnectors
        {
            get
            {
                if (passThroughConnectors == null)
                {
                    passThroughConnectors = new GridCollectionViewModel<IPassThroughSwConnector, PassThroughSwConnectorWrapper>(
                        Element.Connectors.OfType<IPassThroughSwConnector>(),
                        () => Element.Connectors.TryAddNewPassThroughSwConnector(out var element, true) ? element : null,
                        this);
                    // Third handler on the shared connectors collection; each of the three is
                    // removed separately on close.
                    Element.Connectors.CollectionChanged += passThroughConnectors.OnCollectionChanged;
                }

                return passThroughConnectors;
            }
        }

        /// <summary>
        ///     Gets the command that creates a new port.
        /// </summary>
        public ICommand NewPortCommand => newPortCommand ?? (newPortCommand = new RelayCommand(NewPort, CanNewPort));

        /// <summary>
        /// New ports are refused in the flat view even when the grid's own command would allow
        /// them.
        /// </summary>
        private bool CanNewPort(object o)
        {
            return Ports.NewElementCommand.CanExecute(o) && !IsEcuConfigurationContextAndFlatView;
        }

        private void NewPort(object o)
        {
            Ports.NewElementCommand.Execute(o);
        }

        /// <summary>
        ///     Gets the command that deletes a selected port.
        /// </summary>
        public ICommand DeletePortCommand =>
            deletePortCommand ?? (deletePortCommand = new RelayCommand(DeletePort, CanDeletePort));

        private bool CanDeletePort(object o)
        {
            // Deleting ports follows the same flat-view rule as creating them.
            return Ports.DeleteElementCommand.CanExecute(o) && !IsEcuConfigurationContextAndFlatView;
        }

        private void DeletePort(object o)
        {
            Ports.DeleteElementCommand.Execute(o);
        }

        /// <summary>
        ///     Gets the command that deletes a selected software component.
        /// </summary>
        public ICommand DeleteComponentCommand =>
            deleteComponentCommand ?? (deleteComponentCommand = new RelayCommand(DeleteComponent, CanDeleteComponent));

        private bool CanDeleteComponent(object o)
        {
            // The command parameter must itself be a deletable component wrapper, and every
            // selected component must pass the same check; a null or differently typed parameter
            // disables the command. Example: with three selected components in the flat view, one
            // of them derived from the source system, All fails and the whole delete is disabled.
            return
                CanDeleteSwComponentWrapper(o as SwComponentWrapper) &&
                Components.SelectedElements.OfType<SwComponentWrapper>().All(CanDeleteSwComponentWrapper);
        }

        /// <summary>
        /// Checks one component: the grid's own rule must allow the delete and, in the flat view,
        /// the component must also not stem from the source system.
        /// </summary>
        private bool CanDeleteSwComponentWrapper(SwComponentWrapper swComponentWrapper)
        {
            if (swComponentWrapper == null)
            {
                return false;
            }
            var swComponent = swComponentWrapper.Element;
            // The grid's rule comes first; when it refuses, the flat-view logic is never
            // consulted.
            if (Components.DeleteElementCommand.CanExecute(swComponentWrapper))
            {
                if (swComponent != null)
                {
                    var ecuConfigurationContext = ContextElement as IEcuConfiguration;
                    if (ecuConfigurationContext != null)
                    {
                        // An ECU configuration context outside the flat view adds no restriction.
                        if (IsEcuConfigurationContextAndFlatView)
                        {
                            // Components derived from the source system are kept; components
                            // present only in the flat view may be deleted.
                            return !ecuConfigurationContext.IsDerivedFromSourceSystem(swComponent);
                        }
                    }
                }

                // Reached for a null element, a non-ECU context or outside the flat view, where
                // the grid's verdict alone decides.
                return true;
            }

            return false;
        }

        private void DeleteComponent(object o)
        {
            Components.DeleteElementCommand.Execute(o);
        }

        /// <summary>
        ///     Gets the command that deletes a selected assembly connector.
        /// </summary>
        public ICommand DeleteAssemblyConnectorCommand =>
            deleteAssemblyConnectorCommand ?? (deleteAssemblyConnectorCommand =
                new RelayCommand(DeleteAssemblyConnector, CanDeleteAssemblyConnector));

        private bool CanDeleteAssemblyConnector(object o)
        {
            // Same two-level check as for components: the parameter itself and every selected
            // assembly connector must be deletable, and a null parameter disables the command.
            return
                CanDeleteAssemblyConnectorWrapper(o as AssemblySwConnectorWrapper) &&
                AssemblyConnectors.SelectedElements.OfType<AssemblySwConnectorWrapper>().All(CanDeleteAssemblyConnectorWrapper);
        }

        /// <summary>
        /// Checks one assembly connector: grid rule first, then in the flat view a connector is
        /// kept only when both ends are source-system components. Example: left derived and right
        /// derived returns false; left derived and right not derived returns true; left not derived
        /// returns true without looking at the right end.
        /// </summary>
        private bool CanDeleteAssemblyConnectorWrapper(AssemblySwConnectorWrapper assemblySwConnectorWrapper)
        {
            if (assemblySwConnectorWrapper == null)
            {
                return false;
            }
            var assemblyConnector = assemblySwConnectorWrapper.Element;
            if (AssemblyConnectors.DeleteElementCommand.CanExecute(assemblySwConnectorWrapper))
            {
                if (assemblyConnector != null)
                {
                    var ecuConfigurationContext = ContextElement as IEcuConfiguration;
                    if (ecuConfigurationContext != null)
                    {
                        if (IsEcuConfigurationContextAndFlatView)
                        {
                            // Both ends must resolve; a connector with a missing end falls through
                            // to true.
                            if ((assemblyConnector.GetLeftComponentPrototype() != null) &&
                                (assemblyConnector.GetRightComponentPrototype() != null) &&
                                ecuConfigurationContext.IsDerivedFromSourceSystem(assemblyConnector.GetLeftComponentPrototype()))
                            {
                                return !ecuConfigurationContext.IsDerivedFromSourceSystem(assemblyConnector.GetRightComponentPrototype());
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        private void DeleteAssemblyConnector(object o)
        {
            AssemblyConnectors.DeleteElementCommand.Execute(o);
        }

        /// <summary>
        ///     Gets the command that deletes a selected delegation connector.
        /// </summary>
        public ICommand DeleteDelegationConnectorCommand =>
            deleteDelegationConnectorCommand ?? (deleteDelegationConnectorCommand =
                new RelayCommand(DeleteDelegationConnector, CanDeleteDelegationConnector));

        private bool CanDeleteDelegationConnector(object o)
        {
            // Delegation connectors cannot be deleted at all in the flat view, whereas components
            // and assembly connectors are judged per item.
            return DelegationConnectors.DeleteElementCommand.CanExecute(o) && !IsEcuConfigurationContextAndFlatView;
        }

        private void DeleteDelegationConnector(object o)
        {
            DelegationConnectors.DeleteElementCommand.Execute(o);
        }

        /// <summary>
        /// Gets the command that creates a new delegation connector.
        /// </summary>
        public ICommand NewDelegationConnectorCommand =>

            newDelegationConnectorCommand ?? (newDelegationConnectorCommand =
               new RelayCommand(NewDelegationConnector, CanNewDelegationConnector));

        private bool CanNewDelegationConnector(object o)
        {
            // Creating delegation connectors is likewise disabled in the flat view.
            return DelegationConnectors.NewElementCommand.CanExecute(o) && !IsEcuConfigurationContextAndFlatView;
        }

        private void NewDelegationConnector(object o)
        {
            DelegationConnectors.NewElementCommand.Execute(o);
        }
        #endregion Properties
        /// <summary>
        /// Sets fixed dialog identifiers and the width through inherited properties, and creates
        /// the two comspec grids once; they live as long as this view model and are disposed in
        /// BeforeClosingDialog.
        /// </summary>
        public CompositionSwComponentTypeViewModel()
        {
            MainModuleNumber = 101;

            SubModuleNumber = 710;

            GeneralContextId = 220;

            SpecialDataContextId = 102;

            AdvancedContextId = 100;

            DialogWidth = 730;

            // Both comspec grids get this view model as owner here; UpdateSelectedComspecMode sets
            // the owner again on each selection change.
            comSpecsViewModel = new ComSpecGridControlViewModel(this);
            comSpecsViewModel.DisplayPortQualifier = true;
            requiredComSpecsViewModel = new ComSpecGridControlViewModel(this);
            requiredComSpecsViewModel.DisplayPortQualifier = true;
        }

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // From here on every add, remove or clear of the selection reruns
            // UpdateSelectedComspecMode.
            SelectedComSpecPorts.CollectionChanged += SelectedComSpecPortsOnCollectionChanged;
            // The mapping tab gets the element's mapping references and a delegate for gathering
            // the used application data types, which it can call when it needs them.
            DataMappingRefImpl = new DataMappingSetTabViewModelImpl(this, Element.DataTypeMappingRefs, Element.GatherUsedApplicationDataTypes);
        }

        /// <summary>
        /// Releases resources in the ViewModel.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Each grid is unsubscribed before disposal so the model's collection no longer holds
            // its handler, then nulled so a reopened dialog rebuilds it through its getter.
            if (ports != null)
            {
                Element.Ports.CollectionChanged -= ports.OnCollectionChanged;
                ports.Dispose();
                ports = null;
            }

            if (components != null)
            {
                Element.Components.CollectionChanged -= components.OnCollectionChanged;
                components.Dispose();
                components = null;
            }

            if (assemblyConnectors != null)
            {
                // The three connector grids are unsubscribed one by one because each attached its
                // own handler to the shared connectors collection.
                Element.Connectors.CollectionChanged -= assemblyConnectors.OnCollectionChanged;
                assemblyConnectors.Dispose();
                assemblyConnectors = null;
            }

            if (delegationConnectors != null)
            {
                Element.Connectors.CollectionChanged -= delegationConnectors.OnCollectionChanged;
                delegationConnectors.Dispose();
                delegationConnectors = null;
            }

            if (passThroughConnectors != null)
            {
                Element.Connectors.CollectionChanged -= passThroughConnectors.OnCollectionChanged;
                passThroughConnectors.Dispose();
                passThroughConnectors = null;
            }

            // Only commands whose getters actually created them are disposed.
            newPortCommand?.Dispose();
            deletePortCommand?.Dispose();
            deleteComponentCommand?.Dispose();
            deleteAssemblyConnectorCommand?.Dispose();
            deleteDelegationConnectorCommand?.Dispose();
            newDelegationConnectorCommand?.Dispose();

            // Disposed and cleared here; BeforeOpeningDialog creates a new instance.
            DataMappingRefImpl?.Dispose();
            DataMappingRefImpl = null;

            // The comspec grids are readonly and created in the constructor, so they are disposed
            // without a null check.
            requiredComSpecsViewModel.Dispose();
            comSpecsViewModel.Dispose();

            // The handler is detached before Clear so clearing the selection does not rerun the
            // comspec update against the grids just disposed.
            SelectedComSpecPorts.CollectionChanged -= SelectedComSpecPortsOnCollectionChanged;
            SelectedComSpecPorts.Clear();
            // Nulling the field makes the getter hand out a fresh collection without the handler
            // afterwards.
            selectedComSpecPorts = null;

            base.BeforeClosingDialog();
        }

        #region Implementation of DomainObjectHandlerViewModel<ICompositionSwComponentType>


        /// <summary>
        /// Concrete <see cref="DataMappingSetTabViewModelImpl"/> instance of the ViewModel.
        /// </summary>
        public DataMappingSetTabViewModelImpl DataMappingRefImpl { get; set; }

        #endregion Implementation of DomainObjectHandlerViewModel<ICompositionSwComponentType>

        #region port support

        /// <summary>
        /// List of selected <see cref="IPortPrototype"/>s.
        /// </summary>
        public ObservableCollection<PortWrapper> SelectedComSpecPorts
        {
            get
            {
                // Created on demand, so the getter never returns null; BeforeClosingDialog relies
                // on this when it detaches and clears.
                return selectedComSpecPorts ?? (selectedComSpecPorts = new ObservableCollection<PortWrapper>());
            }
            private set
            {
                selectedComSpecPorts = value;
            }
        }
        /// <summary>
        /// Handler for CollectionChanged event occuring if <see cref="SelectedComSpecPorts"/> changes.
        /// </summary>
        /// <param name="sender">Instance informing about the change.</param>
        /// <param name="notifyCollectionChangedEventArgs">Not in use.</param>
        private void SelectedComSpecPortsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The kind is recomputed before the notifications because all three visibility getters
            // read it.
            UpdateSelectedComspecMode();

            OnPropertyChanged("ShowComSpecSelectionHit");
            OnPropertyChanged("ShowComSpecTabControl");
            OnPropertyChanged("ShowComSpecDirectly");
        }

        /// <summary>
        /// Configure the viewmodel for selected comspec ports and setup the selection staeus of these ports
        /// </summary>
        private void UpdateSelectedComspecMode()
        {
            // Read-only state is reapplied on each change because it depends on the flat-view
            // context and the current IsReadOnly value.
            comSpecsViewModel.OwnerView = this;
            comSpecsViewModel.IsReadOnly = IsEcuConfigurationContextAndFlatView || IsReadOnly;

            requiredComSpecsViewModel.OwnerView = this;
            requiredComSpecsViewModel.IsReadOnly = IsEcuConfigurationContextAndFlatView || IsReadOnly;

            // An empty selection shows the selection hint.
            if (SelectedComSpecPorts.Count == 0)
            {
                comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
                return;
            }

            // The first port sets the interface type and direction that every other selected port
            // must match.
            var interfaceTypeOfFirstElement = SelectedComSpecPorts.First().Element.GetInterface();
            // A first port without an interface cannot be matched against the rest, so the hint is
            // shown.
            if (interfaceTypeOfFirstElement == null)
            {
                comSpecControlKind = ComSpecControlSelectionKind.NonSelection;
                return;
            }

            var type = interfaceTypeOfFirstElement.GetType();
            // PortToDirection yields null for provide-require, false for require and true for all
            // other ports.
            var directionOfFirstElement = PortToDirection(SelectedComSpecPorts.First().Element);

            // Provide-require ports are split: the main grid takes the provided side and the
            // required grid the required side of the same ports.
            if (directionOfFirstElement == null)
            {
                comSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, true);
                requiredComSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, false);
                requiredComSpecsViewModel.AddPort(SelectedComSpecPorts.First().Element);
            }
            else
            {
                // A single-direction selection uses only the main grid, so the required grid is
                // emptied.
                comSpecsViewModel.CreateMode(SelectedComSpecPorts.First().Element, directionOfFirstElement.Value);
                requiredComSpecsViewModel.Clear();
            }
            comSpecsViewModel.AddPort(SelectedComSpecPorts.First().Element);

            // Every further port must share the direction and the runtime interface type of the
            // first; one mismatch invalidates the whole selection. Example: a provide port plus a
            // require port of one sender-receiver interface compare true against false, so both
            // grids are cleared and the kind becomes InvalidSelection.
            foreach (var port in SelectedComSpecPorts.Skip(1))
            {
                // The null test on GetInterface comes before GetType is called on it.
                if (directionOfFirstElement !=
                    PortToDirection(port.Element) ||
                    port.Element.GetInterface() == null ||
                    type != port.Element.GetInterface().GetType())
                {
                    requiredComSpecsViewModel.Clear();
                    comSpecsViewModel.Clear();
                    comSpecControlKind = ComSpecControlSelectionKind.InvalidSelection;
                    return;
                }
                // The required grid collects further ports only for provide-require selections.
                if (directionOfFirstElement == null)
                {
                    requiredComSpecsViewModel.AddPort(port.Element);
                }
                comSpecsViewModel.AddPort(port.Element);
            }

            // Both grids are notified once, after all matching ports have been added.
            comSpecsViewModel.OnPropertyChanged("");
            requiredComSpecsViewModel.OnPropertyChanged("");

            // Per interface family, a null direction selects the combined kind shown in the tab
            // control, true the provided-side kind and false the required-side kind. Example: two
            // provide ports of one sender-receiver interface yield SenderComSpecs, which makes
            // ShowComSpecDirectly visible.
            if (interfaceTypeOfFirstElement is ISenderReceiverInterface)
            {
                if (directionOfFirstElement == null)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.SenderReceiverComSpecs;
                    return;
                }
                if (directionOfFirstElement == true)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.SenderComSpecs;
                    return;
                }
                comSpecControlKind = ComSpecControlSelectionKind.ReceiverComSpecs;
                return;
            }
            // Client-server follows the same three-way mapping, with provide ports giving
            // ServerComSpecs and require ports ClientComSpecs.
            if (interfaceTypeOfFirstElement is IClientServerInterface)
            {
                if (directionOfFirstElement == null)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ClientServerComSpecs;
                    return;
                }
                if (directionOfFirstElement == true)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ServerComSpecs;
                    return;
                }
                comSpecControlKind = ComSpecControlSelectionKind.ClientComSpecs;
                return;
            }
            if (interfaceTypeOfFirstElement is IModeSwitchInterface)
            {
                if (directionOfFirstElement == null)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ModeSwitchSenderReceiverComSpecs;
                    return;
                }
                if (directionOfFirstElement == true)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ModeSenderComSpecs;
                    return;
                }
                comSpecControlKind = ComSpecControlSelectionKind.ModeReceiverComSpecs;
                return;
            }

            if (interfaceTypeOfFirstElement is INvDataInterface)
            {
                if (directionOfFirstElement == null)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.NvComSpecs;
                    return;
                }
                if (directionOfFirstElement == true)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.NvProvideComSpecs;
                    return;
                }
                comSpecControlKind = ComSpecControlSelectionKind.NvRequireComSpecs;
                return;
            }           
            
            if (interfaceTypeOfFirstElement is IParameterInterface)
            {
                if (directionOfFirstElement == null)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ParameterComSpecs;
                    return;
                }
                if (directionOfFirstElement == true)
                {
                    comSpecControlKind = ComSpecControlSelectionKind.ParameterProvideComSpecs;
                    return;
                }
                comSpecControlKind = ComSpecControlSelectionKind.ParameterRequireComSpecs;
                return;
            }
        }

        /// <summary>
        /// Maps a port to the three-valued direction used throughout the comspec logic; the
        /// provide-require test runs first and anything that is neither provide-require nor require
        /// counts as provide.
        /// </summary>
        private static bool? PortToDirection(IPortPrototype port)
        {
            if (port is IPRPortPrototype)
            {
                return null;
            }
            if (port is IRPortPrototype)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Eventtriggered if <see cref="PortWrapper"/> SelectedItem changes
        /// If no ports or ports of differing direction or interface type are selected the selection hint is shown
        /// </summary>
        public Visibility ShowComSpecSelectionHit
        {
            get
            {
                // The hint is visible for empty selections, a first port without an interface, and
                // mixed directions or interface types.
                if ((comSpecControlKind == ComSpecControlSelectionKind.InvalidSelection) ||
                    (comSpecControlKind == ComSpecControlSelectionKind.NonSelection))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Eventtriggered if <see cref="PortWrapper"/> SelectedItem changes
        /// Only if one or more PR ports of one interface type are selected
        /// the TabcontrolOfComSpecs is shown
        /// </summary>
        public Visibility ShowComSpecTabControl
        {
            get
            {
                // These five combined kinds are exactly the ones set for provide-require
                // selections, which need the tab control to show both sides.
                if ((comSpecControlKind == ComSpecControlSelectionKind.SenderReceiverComSpecs) ||
                    (comSpecControlKind == ComSpecControlSelectionKind.ClientServerComSpecs) ||
                    (comSpecControlKind == ComSpecControlSelectionKind.NvComSpecs) ||
                    (comSpecControlKind == ComSpecControlSelectionKind.ModeSwitchSenderReceiverComSpecs) ||
                    (comSpecControlKind == ComSpecControlSelectionKind.ParameterComSpecs))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Eventtriggered if <see cref="PortWrapper"/> SelectedItem changes
        /// Only if there is a single or multiple Ports of one direction and one interface element
        /// the specific ComSpecControl gets directly shown
        /// </summary>
        public Visibility ShowComSpecDirectly
        {
            get
            {
                // Visible only when neither of the other two is, so exactly one of the three areas
                // is visible for any kind value.
                if ((ShowComSpecSelectionHit == Visibility.Collapsed) &&
                    (ShowComSpecTabControl == Visibility.Collapsed))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// viewmodel for provided and required comspec
        /// if multiple port selected of same type and same direction this view model contains the ComspecElements
        /// </summary>
        public ComSpecGridControlViewModel ComSpecsViewModel
        {
            get
            {
                return comSpecsViewModel;
            }
        }
        /// <summary>
        /// viewmodel for required comspec
        /// if multiple port selected of same type and direction == null this view model contains the ComspecElements
        /// </summary>
        public ComSpecGridControlViewModel RequiredComSpecsViewModel
        {
            get
            {
                return requiredComSpecsViewModel;
            }
        }

        /// <summary>
        /// Both comspec grids refresh all their elements before the base class handles the tab
        /// switch.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            RequiredComSpecsViewModel.RefreshGUIForAllElements();
            ComSpecsViewModel.RefreshGUIForAllElements();
            base.OnSelectedTabChange();
        }

        #endregion port support
    }
}
