/*
 * Backs the runnable entity dialog by exposing the runnable's properties for binding, with each
 * edit routed through the model property's Set or TrySet and any rejection message passed to
 * UpdateErrorState. Server call points and asynchronous server call result points share one grid,
 * which is built on first read from a flat operations list. The model's two source collections are
 * watched, and their changes are copied into that list, which in turn feeds the grid. Commands
 * open property dialogs for the selected row, delete rows and generate short names. AddOperation
 * creates new call points from operations picked in an interface selection dialog.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Markup;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ROperationInAtomicSwcInstanceRefSubtypes;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// The ViewModel for the Runnable Dialog
    /// </summary>
    [EntityType(typeof(IRunnableEntity))]
    [License(Components.LicenseType.AUTOSAR_DOMAIN_DIALOGS)]
    public partial class RunnableViewModel: NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        private ORPropertyDescriptorViewModel<ISwAddrMethod> swAddrMethodRef;
        /// <summary>
        /// Flat list behind the server call point grid: call points first, then result points, in
        /// the order the ServerCallPoint getter builds it. OperationsOnCollectionChanged keeps it
        /// in step with the model.
        /// </summary>
        private ObservableCollection<IIdentifiable> operations;
        /// <summary>
        /// Null until ServerCallPoint is first read. The delete command pair checks for null here
        /// rather than building the grid.
        /// </summary>
        private Autosar403.SWComponentTemplate.InternalBehavior.Runnable.OperationGridCollectionViewModel serverCallPoint;
        private GridCollectionViewModel<IRunnableEntityArgument, ArgumentWrapper> arguments;
        private bool hasArgumentsCountMissmatch;
        private bool hasNoOperationInvokedEvent;
        private ArgumentWrapper currentSelectedArgumentWrapper;
        private ObservableCollection<DataAccessWrapper> dataAccess;
        private bool existsInvalidDataAccesses;
        private DataAccessWrapper selectedDataAccess;
        private ObservableCollection<Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea.ExclusiveAreaWrapper> exclusiveAreas;
        private Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea.ExclusiveAreaWrapper selectedExclusiveArea;
        private GridCollectionViewModel<IWaitPoint, WaitPointWrap> waitPoint;
        private GridCollectionViewModel<IRTEEvent, RteEventsWrap> triggeringEvents;
        private GridCollectionViewModel<IParameterAccess, ParameterAccessWrapper> parameterAccess;
        private GridCollectionViewModel<IModeSwitchPoint, ModeSwitchPointWrap> modeSwitchPoints;
        private GridCollectionViewModel<IExternalTriggeringPoint, ExternalTriggeringPointWrap> externalTriggeringPoints;
        private GridCollectionViewModel<IInternalTriggeringPoint, InternalTriggerinPointWrap> internalTriggeringPoints;
        private RelayCommand propertiesResultPointCommand;
        private RelayCommand propertiesServerCallPointCommand;
        private RelayCommand deleteServerCallPointCommand;
        private RelayCommand generateServerCallPointNamesCommand;
        private RelayCommand deleteInvalidDataAccessesCommand;
        private RelayCommand selectDataAccessCommand;
        private RelayCommand deleteDataAccessCommand;
        private RelayCommand generateDataAccessNamesCommand;
        private RelayCommand newArgumentCommand;
        private RelayCommand deleteArgumentCommand;
        private RelayCommand propertiesArgumentCommand;
        private RelayCommand generateAllArgumentsCommand;
        private RelayCommand fixArgumentsCommand;
        private RelayCommand deleteAllArgumentsCommand;
        private RelayCommand argumentUpCommand;
        private RelayCommand argumentDownCommand;
        private RelayCommand generateParameterAccessNamesCommand;
        private RelayCommand generateModeSwitchPointNamesCommand;
        private RelayCommand generateExternalTriggeringPointNamesCommand;
        private RelayCommand propertiesExclusiveAreasCommand;
        private bool existsInvalidExclusiveAreaReferences;
        private RelayCommand selectExclusiveAreaCommand;
        private RelayCommand deleteExclusiveAreaCommand;
        private RelayCommand deleteInvalidExclusiveAreasCommand;
        private RelayCommand generateModeAccessPointCommand;
        private RelayCommand deleteModeAccessPointCommand;
        private RelayCommand selectModeAccessPointCommand;
        private GridCollectionViewModel<IModeAccessPoint, Autosar403.SWComponentTemplate.IB.Runnable.ModeAccessPointWrapper> modeAccessPoints;
        /// <summary>
        /// The short name before the latest rename, first taken in AddShortNameChangedEvent.
        /// </summary>
        private string oldShortName;

        /// <summary>
        /// Constructor
        /// </summary>
        public RunnableViewModel()
        {
            // Fixed dialog identifiers and sizes. The minimum width is 160 below the opening width
            // of 765. The minimum height equals the opening height, so the dialog can be narrowed
            // but not made shorter than it opens.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 800;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogWidth = 765;
            DialogHeight = 555;
            DialogMinWidth = 605;
            DialogMinHeight = 555;
        }

        /// <summary>
        /// CanBeInvokedConcurrently
        /// </summary>
        public bool? CanBeInvokedConcurrently
        {
            get => Element.CanBeInvokedConcurrently.Value;
            // A null from the view is passed straight to the model's Set.
            set => Element.CanBeInvokedConcurrently.Set(value);
        }
        /// <summary>
        /// Symbol
        /// </summary>
        public string Symbol
        {
            get => Element.Symbol.Value;
            set
            {
                // TrySet returns a result whose MessageText is handed to UpdateErrorState for the
                // Symbol property. This lets a rejected value surface as an error on that field.
                UpdateErrorState(Element.Symbol.TrySet(value).MessageText, () => Element.Symbol);
                // Raised after every attempt, so the view re-reads Symbol even when TrySet refused
                // the new value.
                OnPropertyChanged(() => Symbol);
            }
        }
        /// <summary>
        /// MinimumStartInterval
        /// </summary>
        public double? MinimumStartInterval
        {
            get => Element.MinimumStartInterval.Value;
            set => UpdateErrorState(Element.MinimumStartInterval.TrySet(value).MessageText, () => Element.MinimumStartInterval);
        }

        /// <summary>
        /// Runnable Category
        /// </summary>
        public string RunnableCategory => Element.ReadableRunnableCategory;

        /// <summary>
        /// Address Method-Ref
        /// </summary>
        public ORPropertyDescriptorViewModel<ISwAddrMethod> SwAddrMethodRef
        {
            get
            {
                // Created once on first read and reused afterwards; it wraps the model's
                // SwAddrMethodRef with this view model as context.
                return swAddrMethodRef ??= new ORPropertyDescriptorViewModel<ISwAddrMethod>(
                    Element.SwAddrMethodRef, this,nameof(Element.SwAddrMethodRef));
            }
        }

        /// <summary>
        /// The server call points of the runnable and its asynchronous server call result points, one row each.
        /// Built on first read; the rows follow the runnable's two lists until the collection is cleared.
        /// </summary>
        public Autosar403.SWComponentTemplate.InternalBehavior.Runnable.OperationGridCollectionViewModel ServerCallPoint
        {
            get
            {
                if (serverCallPoint == null)
                {
                    // Call points come first, then result points, so a fresh build groups the two
                    // kinds. The Cast is needed because Concat requires one element type.
                    operations = new ObservableCollection<IIdentifiable>(
                        Element.ServerCallPoints.Cast<IIdentifiable>().Concat(Element.AsynchronousServerCallResultPoints));
                    serverCallPoint = new Autosar403.SWComponentTemplate.InternalBehavior.Runnable.OperationGridCollectionViewModel(
                        operations, AddSynchronousServerCallPoint, this);
                    // Changes to the flat list reach the grid through its own handler. Model
                    // changes reach the flat list through the two handlers hooked below.
                    operations.CollectionChanged += serverCallPoint.OnCollectionChanged;
                    // Removing before adding keeps a later rebuild, taken when the field is null
                    // again, from attaching a second handler to the model collections. Removing a
                    // handler that is not attached does nothing in .NET.
                    UnhookServerCallPointEventHandler();
                    Element.ServerCallPoints.CollectionChanged += ServerCallPointsOnCollectionChanged;
                    Element.AsynchronousServerCallResultPoints.CollectionChanged += AsynchronousServerCallPointsOnCollectionChanged;
                }

                return serverCallPoint;
            }
        }

        /// <summary>
        /// Stops following the runnable's server call points and result points.
        /// </summary>
        private void UnhookServerCallPointEventHandler()
        {
            Element.ServerCallPoints.CollectionChanged -= ServerCallPointsOnCollectionChanged;
            Element.AsynchronousServerCallResultPoints.CollectionChanged -= AsynchronousServerCallPointsOnCollectionChanged;
        }

        /// <summary>
        /// Follows renames of the runnable, so that OnShortNameChanged can carry the symbol along; the short name
        /// at opening is the first old name.
        /// </summary>
        private void AddShortNameChangedEvent()
        {
            oldShortName = Element.ShortName.Value;
            // Unsubscribing first means calling this again still leaves exactly one
            // OnShortNameChanged handler on the short name.
            Element.ShortName.PropertyChanged -= OnShortNameChanged;
            Element.ShortName.PropertyChanged += OnShortNameChanged;
        }

        /// <summary>
        /// Result Point
        /// </summary>
        /// <param name="obj">Command parameter</param>
        private void PropertiesResultPoint(object obj)
        {
            // The selected row may wrap either a call point or a result point.
            // GetResultPointForProperties decides which model object the dialog edits.
            OperationWrapper serverCallPointWrapper = ServerCallPoint.SelectedElement as OperationWrapper;
            if (serverCallPointWrapper != null
                && serverCallPointWrapper.GetResultPointForProperties() != null)
            {
                DialogManager.ShowDialog(serverCallPointWrapper.GetResultPointForProperties(), this);
            }
            // Refreshes even when no dialog was shown, so the rows redraw any values the dialog
            // changed.
            serverCallPoint.Refresh();
        }

        /// <summary>
        /// Result Point
        /// </summary>
        /// <param name="obj">Command parameter</param>
        ///<returns>True, if command can be executed</returns>
        private bool CanPropertiesResultPoint(object obj)
        {
            // Enabled only for a single selection whose wrapper can supply a result point.
            OperationWrapper serverCallPointWrapper = ServerCallPoint.SelectedElement as OperationWrapper;
            if (serverCallPointWrapper != null
                && ServerCallPoint.SelectedElements.Count == 1
                && serverCallPointWrapper.GetResultPointForProperties() != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Invokes the command to edit the selected result point
        /// </summary>
        public ICommand PropertiesResultPointCommand
        {
            get
            {
                return propertiesResultPointCommand ??= new RelayCommand(PropertiesResultPoint, CanPropertiesResultPoint);
            }
        }


        /// <summary>
        /// Server call point
        /// </summary>
        /// <param name="obj">Command parameter</param>
        private void PropertiesServerCallPoint(object obj)
        {
            OperationWrapper serverCallPointWrapper = ServerCallPoint.SelectedElement as OperationWrapper;
            if (serverCallPointWrapper != null
                && serverCallPointWrapper.GetCallPointForProperties() != null)
            {
                // Opens the property dialog for the call point behind the selected row; this
                // dialog becomes its owner.
                DialogManager.ShowDialog(serverCallPointWrapper.GetCallPointForProperties(), this);

            }
            // Unlike the result point command, this one clears the grid and announces a new
            // ServerCallPoint, so rows are rebuilt rather than just redrawn.
            ClearServerCallPointCollection();
            OnPropertyChanged(nameof(ServerCallPoint));
            //restore selected item
            foreach (OperationWrapper operation in serverCallPoint)
            {
                // Rows are matched by the wrapped model element instead of by wrapper, because the
                // rows after the rebuild may be different wrapper objects. The selection captured
                // before the dialog is then re-applied.
                if (serverCallPointWrapper != null
                    && ReferenceEquals(serverCallPointWrapper.Element, operation.Element))
                {
                    serverCallPoint.SelectedElement = operation;
                }
            }
        }

        /// <summary>
        /// Server call point
        /// </summary>
        /// <param name="obj">Command parameter</param>
        ///<returns>True, if command can be executed</returns>
        private bool CanPropertiesServerCallPoint(object obj)
        {
            // Same rule as the result point command: exactly one selected row, and the wrapper
            // must yield a call point.
            OperationWrapper serverCallPointWrapper = ServerCallPoint.SelectedElement as OperationWrapper;
            if (serverCallPointWrapper != null
                && ServerCallPoint.SelectedElements.Count == 1
                && serverCallPointWrapper.GetCallPointForProperties() != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Invokes the command to edit the selected server point
        /// </summary>
        public ICommand PropertiesServerCallPointCommand
        {
            get
            {
                return propertiesServerCallPointCommand ??= new RelayCommand(PropertiesServerCallPoint, CanPropertiesServerCallPoint);
            }
        }


        /// <summary>
        /// Delete server call point.
        /// </summary>
        /// <param name="obj">Command parameter</param>
        private void DeleteServerCallPoint(object obj)
        {
            // Delegates to the grid's own delete command. Nothing happens if the grid has not been
            // built yet.
            if (serverCallPoint != null)
            {
                serverCallPoint.DeleteElementCommand.Execute(obj);
            }
        }

        /// <summary>
        /// Delete server call point.
        /// </summary>
        /// <param name="obj">Command parameter</param>
        ///<returns>True, if command can be executed</returns>
        private bool CanDeleteServerCallPoint(object obj)
        {
            if (serverCallPoint != null)
            {
                // Looks only at the primary selection, and the wrapper's CanDelete decides whether
                // it can be removed.
                OperationWrapper operation = serverCallPoint.SelectedElement as OperationWrapper;
                if (operation != null
                    && operation.CanDelete)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Invokes the command to delete selected server call point
        /// </summary>
        public ICommand DeleteServerCallPointCommand
        {
            get
            {
                return deleteServerCallPointCommand ??= new RelayCommand(DeleteServerCallPoint, CanDeleteServerCallPoint);
            }
        }

        /// <summary>
        /// Command to generate default short names for wrapped ServerCallPoints
        /// </summary>
        public RelayCommand GenerateServerCallPointNamesCommand
        {
            get
            {
                // Enabled as soon as at least one row is selected; rows of either kind count.
                return generateServerCallPointNamesCommand ?? (generateServerCallPointNamesCommand =
                    new RelayCommand(GenerateServerCallPointNames, o => ServerCallPoint.SelectedElements.Count >= 1));
            }
        }

        private void GenerateServerCallPointNames(object obj)
        {
            foreach (OperationWrapper operationWrapper in ServerCallPoint.SelectedElements)
            {
                // Only rows wrapping an IServerCallPoint get a generated name, so selected result
                // point rows are skipped.
                if (operationWrapper.Element is IServerCallPoint serverCallPointElement)
                {
                    ServerCallPointExtension.TrySetGeneratedShortName(serverCallPointElement);
                }
            }
            // Redraws the rows in place so the new names show without a rebuild.
            ServerCallPoint.Refresh();
        }

        private void ServerCallPointsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Both model collections feed the same handler, because they share one flat list.
            OperationsOnCollectionChanged(notifyCollectionChangedEventArgs);
        }

        private void AsynchronousServerCallPointsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            OperationsOnCollectionChanged(notifyCollectionChangedEventArgs);
        }

        /// <summary>
        /// Adds or removes the changed items to/from the OperationsCollection that contains the server call points and the asynchronous server points
        /// </summary>
        /// <param name="notifyCollectionChangedEventArgs">notifyCollectionChangedEventArgs</param>
        private void OperationsOnCollectionChanged(NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    // An item already in the list is not added twice. A new item is appended at
                    // the end: with [SCP1, RP1], adding SCP2 gives [SCP1, RP1, SCP2], so new rows
                    // are not regrouped until a rebuild.
                    IIdentifiable addItem = notifyCollectionChangedEventArgs.NewItems.OfType<IIdentifiable>().FirstOrDefault();

                    if (addItem != null && !operations.Contains(addItem))
                    {
                        operations.Add(addItem);
                        serverCallPoint.Refresh();
                    }
                    break;
                }
                case NotifyCollectionChangedAction.Remove:
                {
                    IIdentifiable removeItem = notifyCollectionChangedEventArgs.OldItems.OfType<IIdentifiable>().FirstOrDefault();

                    // Removing an asynchronous call point also drops the first result point whose
                    // AsynchronousServerCallPointRef points at it. This keeps the grid from
                    // showing a result point for a call point that is gone.
                    if (removeItem is IAsynchronousServerCallPoint)
                    {
                        IAsynchronousServerCallResultPoint asynchronousServerCallResultPoint = null;
                        foreach (IAsynchronousServerCallResultPoint resultPoint in operations.OfType<IAsynchronousServerCallResultPoint>())
                        {
                            if (resultPoint.AsynchronousServerCallPointRef.Value == removeItem)
                            {
                                asynchronousServerCallResultPoint = resultPoint;
                                break;
                            }
                        }
                        if (asynchronousServerCallResultPoint != null)
                        {
                            operations.Remove(asynchronousServerCallResultPoint);
                        }
                    }

                    if (removeItem is IAsynchronousServerCallResultPoint)
                    {
                        operations.Remove(removeItem);
                        serverCallPoint.Refresh();
                    }

                    // Removes the item itself. Remove on an ObservableCollection just returns
                    // false when the item is no longer present.
                    if (removeItem != null)
                    {
                        operations.Remove(removeItem);
                    }
                    break;
                }
                case NotifyCollectionChangedAction.Reset:
                {
                    // A reset on either model collection discards the rows, and the raised change
                    // lets the view re-read ServerCallPoint.
                    ClearServerCallPointCollection();
                    OnPropertyChanged(nameof(ServerCallPoint));
                    break;
                }
                // Replace and Move leave the flat list and the rows as they are.
                case NotifyCollectionChangedAction.Replace:
                {
                    break;
                }
                case NotifyCollectionChangedAction.Move:
                {
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the last call point created in this call, or null when the dialog is cancelled
        /// or nothing new was created. The local serverCallPoint hides the field of the same name;
        /// the ServerCallPoint used below is the property.
        /// </summary>
        private IServerCallPoint AddOperation(ServerCallPointKind kind)
        {
            IServerCallPoint serverCallPoint = null;
            // The associations of the runnable's current call points are passed to the selection
            // dialog along with the filter.
            var existingPortElementAssociation = ExtractPortElementAssociation(Element.ServerCallPoints.ToList());

            // Only client-server operations pass the selection filter. The type list sets which
            // kinds of node the tree shows: operations, interfaces, required and provided-required
            // ports, and atomic components.
            InterfaceSelectionDialog selectionDialog = new InterfaceSelectionDialog(
                Resources.PortElements,
                el => el is IClientServerOperation,
                existingPortElementAssociation,
                new[] { typeof(IClientServerOperation), typeof(IPortInterface), typeof(IRPortPrototype), typeof(IPRPortPrototype), typeof(IAtomicSwComponentType) });
            // Several operations can be picked at once, and the tree opens expanded with no
            // property pane.
            selectionDialog.FilteredTreeViewModel.SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multiple;
            selectionDialog.ShowPropertyView = false;
            selectionDialog.FilteredTreeViewModel.IsExpanded = true;

            // The tree starts at the runnable owner's owner.
            if ((bool)DialogManager.ShowSelectionDialog(selectionDialog,
                    new GuiFoundation.Helper.Dialogs.SelectionDialogConfiguration() { RootElement = Element.Owner.Owner }))
            {
                foreach (var selection in selectionDialog.GetSelectedElementsWithPortAssosiation())
                {
                    if (selection.Element is IClientServerOperation operation)
                    {
                        // Selections that CheckOperationAlreadyExists reports as already present
                        // are skipped, so no second call point is made for them.
                        if (!CheckOperationAlreadyExists(selection))
                        {

                            switch (kind)
                            {
                                case ServerCallPointKind.Asynchronous:
                                    serverCallPoint = Element.ServerCallPoints.AddNewAsynchronousServerCallPoint();
                                    break;
                                case ServerCallPointKind.Synchronous:
                                    serverCallPoint = Element.ServerCallPoints.AddNewSynchronousServerCallPoint();
                                    break;
                            }
                            if (serverCallPoint != null)
                            {
                                // The new call point's operation instance reference names the
                                // chosen operation and its port. If the port is not an
                                // IContextRPortRef, the as cast passes null.
                                var operationKindRef = serverCallPoint.OperationIref.SetNew();
                                operationKindRef.TargetRequiredOperationRef.Set(operation);
                                operationKindRef.ContextRPortRef.Set(selection.Port as IContextRPortRef);
                                // Each new call point gets a generated short name right away, as
                                // GenerateServerCallPointNames does for existing ones.
                                ServerCallPointExtension.TrySetGeneratedShortName(serverCallPoint);
                            }
                        }
                    }
                }
                // After the loop, the elements GetUnselectedElements returns for this dialog are
                // deleted from the project without asking for confirmation.
                Element.GetProject()
                    .DeleteElementsForComfortableAccess(GetUnselectedElements(selectionDialog),
                        DeletionConfirmationMode.Never);
                // Redraws the grid once for the whole batch; the model collection handlers have
                // already appended the new rows.
                ServerCallPoint.Refresh();
            }

            return serverCallPoint;
        }
    }
}
