/*
 * Backs a property dialog for an asynchronous server call point. It lets the user link result
 * points, which live under runnables, and through the first of them link returns events. It also
 * edits the point's timeout. The links are not stored on the call point itself. GetResultPoints
 * scans every runnable of the internal behavior two levels above the element for result points
 * that reference this element by SdId. GetEvents then scans the behavior's events for returns
 * events whose source is the first such result point. Every can-execute check reruns these scans,
 * and every action ends by raising change notifications so the display names and multiplicity
 * flags are recomputed.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    

    /// <summary>
    /// Binds this view model to IAsynchronousServerCallPoint entities. Element, OnPropertyChanged,
    /// AddError and UpdateErrorState are not declared in this class and come from the base view
    /// model.
    /// </summary>
    [EntityType(typeof(IAsynchronousServerCallPoint))]
    [License(LicenseType.Base)]

    public class AsynchronousServerCallPointViewModel : NamedEntityPropertyViewModel<IAsynchronousServerCallPoint, AsynchronousServerCallPointView>
    {
        /// <summary>
        /// Each command field stays null until its property is first read, so BeforeClosingDialog
        /// disposes only the commands that were actually created.
        /// </summary>
        private RelayCommand addResultPointCommand;
        private RelayCommand selectResultPointCommand;
        private RelayCommand propertiesResultPointCommand;
        private RelayCommand deleteResultPointCommand;
        private RelayCommand addEventCommand;
        private RelayCommand selectEventCommand;
        private RelayCommand propertiesEventCommand;
        private RelayCommand deleteEventCommand;

        public AsynchronousServerCallPointViewModel()
        {
            // Sets the module and context identifiers that the base dialog uses; these values are
            // constant for this view model.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2140;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }


        /// <summary>
        /// For a single linked result point, shows the owning runnable's short name, a dot, then
        /// the point's short name; runnable R1 owning point RP gives "R1.RP". Two or more links
        /// give a fixed message, and no link gives an empty string.
        /// </summary>
        public string ResultPointName
        {
            get
            {
                if (HasMultipleResultPoints)
                {
                    return "Multiple result points.";
                }
                IAsynchronousServerCallResultPoint result = GetResultPoint();
                if (result != null)
                {
                    // The cast relies on result points being owned by a runnable, which is where
                    // GetResultPoints finds them.
                    return ((IRunnableEntity)result.Owner).ShortName.Value + "." + result.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool HasMultipleResultPoints
        {
            get
            {
                // Count() enumerates the whole query, so each read walks every runnable's result
                // points.
                return GetResultPoints().Count() > 1;
            }
        }

        /// <summary>
        /// Adding and selecting are enabled only while no result point refers to this call point.
        /// Properties needs exactly one link, and delete needs at least one.
        /// </summary>
        public ICommand AddResultPointCommand =>
            addResultPointCommand ??= new RelayCommand(AddResultPoint, CanAddResultPoint);

        public ICommand SelectResultPointCommand =>
            selectResultPointCommand ??= new RelayCommand(SelectResultPoint, CanSelectPoint);

        public ICommand PropertiesResultPointCommand =>
            propertiesResultPointCommand ??= new RelayCommand(PropertiesResultPoint, CanPropertiesResultPoint);

        public ICommand DeleteResultPointCommand =>
            deleteResultPointCommand ??= new RelayCommand(DeleteResultPoint, CanDeleteResultPoint);


        
        /// <summary>
        /// Events are looked up only through the first result point, so without one the user is
        /// prompted to create or select one. Otherwise it follows the same many/one/none pattern as
        /// ResultPointName but shows only the event's short name.
        /// </summary>
        public string EventName
        {
            get
            {
                if (GetResultPoint() is null)
                {
                    return "Create or select a result point first.";
                }
                if (HasMultipleReturnsEvents)
                {
                    return "Multiple events.";
                }
                IAsynchronousServerCallReturnsEvent returnsEvent = GetEvents().FirstOrDefault();
                if (returnsEvent != null)
                {
                    return returnsEvent.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool HasMultipleReturnsEvents
        {
            get
            {
                return GetEvents().Count() > 1;
            }
        }

        /// <summary>
        /// The setter writes through TrySet and passes the resulting message to UpdateErrorState
        /// under the Timeout descriptor at error severity, so an invalid value is reported on this
        /// field.
        /// </summary>
        public double? Timeout
        {
            get
            {
                return Element.Timeout.Value;
            }
            set
            {
                UpdateErrorState<IPrimitiveDescriptor<double?>>(Element.Timeout.TrySet(value).MessageText, () => Element.Timeout, Severity.Error);
            }
        }


        /// <summary>
        /// Adding and selecting an event need exactly one linked result point with no events yet.
        /// Properties needs exactly one event, and delete needs at least one.
        /// </summary>
        public ICommand AddEventCommand =>
            addEventCommand ??= new RelayCommand(AddEvent, CanAddEvent);

        public ICommand SelectEventCommand =>
            selectEventCommand ??= new RelayCommand(SelectEvent, CanSelectEvent);

        public ICommand PropertiesEventCommand =>
            propertiesEventCommand ??= new RelayCommand(PropertiesEvent, CanPropertiesEvent);

        public ICommand DeleteEventCommand =>
            deleteEventCommand ??= new RelayCommand(DeleteEvent, CanDeleteEvent);

        public override void BeforeOpeningDialog()
          {
            // This code is executed before the dialog (represented by the view) is being shown.
            AddEntityPropertyChangedEvent(false);

            // The dialog will be opened after this procedure call.
            base.BeforeOpeningDialog();
        }

       
        /// <summary>
        /// Perform cleanup tasks.
        /// </summary>
        /// <remarks>
        /// Remarks: This code will be executed after the dialog is being closed.
        /// </remarks>
        public override void BeforeClosingDialog()
        {
            // Each lazily created command is disposed; the null checks skip commands whose
            // property was never read by the view.
            if (addResultPointCommand != null)
                addResultPointCommand.Dispose();
            if (selectResultPointCommand != null)
                selectResultPointCommand.Dispose();
            if (propertiesResultPointCommand != null)
                propertiesResultPointCommand.Dispose();
            if (deleteResultPointCommand != null)
                deleteResultPointCommand.Dispose();
            
            if (addEventCommand != null)
                addEventCommand.Dispose();
            if (selectEventCommand != null)
                selectEventCommand.Dispose();
            if (propertiesEventCommand != null)
                propertiesEventCommand.Dispose();
            if (deleteEventCommand != null)
                deleteEventCommand.Dispose();


            // Counterpart of the AddEntityPropertyChangedEvent(false) call in BeforeOpeningDialog,
            // made before the base class finishes closing.
            AddEntityPropertyChangedEvent(true);
            
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Returns the first match in runnable order, or null. When several result points exist,
        /// every action that uses this method ignores the others.
        /// </summary>
        private IAsynchronousServerCallResultPoint GetResultPoint()
        {
            return GetResultPoints().FirstOrDefault();
        }

        /// <summary>
        /// The four display properties have no setters and are recomputed on each read, so the view
        /// refreshes them only when these notifications are raised.
        /// </summary>
        private void CallPropertyChangedForAll()
        {
            OnPropertyChanged(() => ResultPointName);
            OnPropertyChanged(() => EventName);
            OnPropertyChanged(() => HasMultipleResultPoints);
            OnPropertyChanged(() => HasMultipleReturnsEvents);
        }

        private IEnumerable<IAsynchronousServerCallResultPoint> GetResultPoints()
        {
            // Requires the call point to sit two levels below an ISwcInternalBehavior; the as-cast
            // yields null for any other owner.
            ISwcInternalBehavior swcInternalBehavior = Element.Owner.Owner as ISwcInternalBehavior;
            foreach (IRunnableEntity item in swcInternalBehavior.Runnables)
            {
                foreach (IAsynchronousServerCallResultPoint asynchronousServerCallResultPoint in item.AsynchronousServerCallResultPoints)
                {
                    // Matches by SdId rather than by object identity, and skips result points
                    // whose call point reference is unset.
                    if (asynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value != null && asynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value.SdId == Element.SdId)
                    {
                        yield return asynchronousServerCallResultPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a picker seeded with the current result point. The reference of the first chosen
        /// result point is set to this call point, and a rejected TrySet is recorded as an error on
        /// ResultPointName. Notifications are raised even when the dialog is cancelled.
        /// </summary>
        private void SelectResultPoint(object obj)
        {
            if (Element.Owner != null && Element.Owner.Owner != null)
            {
                AsynchronousServerCallResultPointDialog viewModel = new AsynchronousServerCallResultPointDialog(Element.Owner.Owner as ISwcInternalBehavior, GetResultPoint());
                SelectionDialogResult dialogResult = DialogManager.ShowSelectionDialog(viewModel);
                if (dialogResult && dialogResult.GetSelectedElements() != null)
                {
                    IAsynchronousServerCallResultPoint resultPoint = dialogResult.GetSelectedElements().OfType<IAsynchronousServerCallResultPoint>().FirstOrDefault();
                    if (resultPoint != null)
                    {
                        ElementCheckResult elementCheckResult = resultPoint.AsynchronousServerCallPointRef.TrySet(Element);
                        if (!elementCheckResult)
                        {
                            AddError("ResultPointName", elementCheckResult);
                        }
                    }
                }
            }
            CallPropertyChangedForAll();
        }

        private bool CanSelectPoint(object obj)
        {
            return !GetResultPoints().Any();
        }

        private bool CanAddResultPoint(object obj)
        {
            return !GetResultPoints().Any();
        }

        /// <summary>
        /// Lets the user pick a single runnable and creates a new result point under it. It then
        /// links that point to this call point and, on success, opens the new point's own dialog,
        /// passing this view model.
        /// </summary>
        private void AddResultPoint(object obj)
        {
            if (Element.Owner != null && Element.Owner.Owner != null)
            {
                RunnableSelectionDialog viewModel = new RunnableSelectionDialog(Element.Owner.Owner as ISwcInternalBehavior, GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Single);
                SelectionDialogResult dialogResult = DialogManager.ShowSelectionDialog(viewModel);
                if (dialogResult && viewModel.GetSelectedElement() != null)
                {
                    // The new point is created and committed before the link is attempted, so if
                    // TrySet fails the unlinked result point stays in the runnable.
                    IAsynchronousServerCallResultPoint resultPoint = viewModel.GetSelectedElement().AsynchronousServerCallResultPoints.AddNew(commitTransaction: true);
                    ElementCheckResult elementCheckResult = resultPoint.AsynchronousServerCallPointRef.TrySet(Element);
                    if (!elementCheckResult)
                    {
                        AddError("ResultPointName", elementCheckResult);
                    }
                    else
                    {
                        List<IAsynchronousServerCallReturnsEvent> events = GetEvents().ToList();
                        DialogManager.ShowDialog(resultPoint, this);
                    }
                }
            }
            CallPropertyChangedForAll();
        }

        private bool CanPropertiesResultPoint(object obj)
        {
            return GetResultPoints().Count() == 1;
        }

        private void PropertiesResultPoint(object obj)
        {
            // Enabled only when exactly one link exists, so GetResultPoint returns that one point
            // here.
            DialogManager.ShowDialog(GetResultPoint(), this);
            CallPropertyChangedForAll();
        }
       

        private bool CanDeleteResultPoint(object obj)
        {
            return GetResultPoints().Any();
        }

        /// <summary>
        /// After the user confirms, deletes every linked result point, not just the first.
        /// </summary>
        private void DeleteResultPoint(object obj)
        {
            if (MessageBoxService.ShowDialogClearWarningPropertiesDialog(Resources.MessageboxDeleteAsyncResultPoint))
            {
                // ToList takes a snapshot of the lazy query so that deleting points does not
                // change the sequence being enumerated.
                foreach (IAsynchronousServerCallResultPoint point in GetResultPoints().ToList())
                {
                    point.DeleteForComfortableAccess();
                }
            }
            CallPropertyChangedForAll();
        }


        /// <summary>
        /// Yields nothing when no result point is linked. Otherwise it yields each returns event in
        /// the behavior whose source reference has the first result point's SdId. Events tied to
        /// any other result points of this call point are not included.
        /// </summary>
        private IEnumerable<IAsynchronousServerCallReturnsEvent> GetEvents()
        {
            IAsynchronousServerCallResultPoint resultPoint = GetResultPoint();
            if (resultPoint == null)
            {
                yield break;
            }
            ISwcInternalBehavior swcInternalBehavior = Element.Owner.Owner as ISwcInternalBehavior;
            foreach (IAsynchronousServerCallReturnsEvent returnsEvent in swcInternalBehavior.Events.OfType<IAsynchronousServerCallReturnsEvent>())
            {
                if (returnsEvent.EventSourceRef.Value != null && returnsEvent.EventSourceRef.Value.SdId == resultPoint.SdId)
                {
                    yield return returnsEvent;
                }
            }
        }

        private bool CanSelectEvent(object obj)
        {
            return GetResultPoints().Count() == 1 && !GetEvents().Any();
        }

        /// <summary>
        /// Opens the returns event picker on the behavior that owns the result point's runnable.
        /// The source of the first chosen event is set to the result point, and a failure is
        /// recorded on EventName.
        /// </summary>
        private void SelectEvent(object obj)
        {
            IAsynchronousServerCallResultPoint resultPoint = GetResultPoint();
            if (resultPoint != null)
            {
                AsynchronousServerCallReturnsEventDialog viewModel = new AsynchronousServerCallReturnsEventDialog(resultPoint.Owner.Owner as ISwcInternalBehavior, false);
                SelectionDialogResult dialogResult = DialogManager.ShowSelectionDialog(viewModel);
                if (dialogResult)
                {
                    IAsynchronousServerCallReturnsEvent returnsEvent = dialogResult.GetSelectedElements().OfType<IAsynchronousServerCallReturnsEvent>().FirstOrDefault();
                    if (returnsEvent != null)
                    {
                        ElementCheckResult elementCheckResult = returnsEvent.EventSourceRef.TrySet(resultPoint);
                        if (!elementCheckResult)
                        {
                            AddError("EventName", elementCheckResult);
                        }
                        CallPropertyChangedForAll();
                    }
                }
            }
        }


        private bool CanAddEvent(object obj)
        {
            return GetResultPoints().Count() == 1 && !GetEvents().Any();
        }

        /// <summary>
        /// Creates a returns event in the behavior that owns the result point's runnable and
        /// commits it immediately. Its source is set to the result point and its start-on-event
        /// reference to that runnable, so the event starts the same runnable that holds the result
        /// point.
        /// </summary>
        private void AddEvent(object obj)
        {
            IAsynchronousServerCallResultPoint resultPoint = GetResultPoint();
            if (resultPoint != null)
            {
                IAsynchronousServerCallReturnsEvent returnsEvent = (resultPoint.Owner.Owner as ISwcInternalBehavior).Events.AddNewAsynchronousServerCallReturnsEvent(commitTransaction: true);
                ElementCheckResult elementCheckResult = returnsEvent.EventSourceRef.TrySet(resultPoint);
                // Each failed TrySet adds its own EventName error, and the event dialog below
                // opens regardless of failures.
                if (!elementCheckResult)
                {
                    AddError("EventName", elementCheckResult);
                }
                ElementCheckResult elementCheckResult2 = returnsEvent.StartOnEventRef.TrySet((IRunnableEntity)resultPoint.Owner);
                if (!elementCheckResult2)
                {
                    AddError("EventName", elementCheckResult2);
                }
                DialogManager.ShowDialog(returnsEvent, this);
                CallPropertyChangedForAll();
            }
        }

        private bool CanPropertiesEvent(object obj)
        {
            // Requires a linked result point and exactly one returns event sourced from it.
            if (GetResultPoint() != null)
            {
                return GetEvents().Count() == 1;
            }
            return false;
        }

        private void PropertiesEvent(object obj)
        {
            // The can-execute check guarantees exactly one event here, so FirstOrDefault returns
            // that event.
            IAsynchronousServerCallReturnsEvent returnsEvent = GetEvents().FirstOrDefault();
            if (returnsEvent != null)
            {
                DialogManager.ShowDialog(returnsEvent, this);
            }
            CallPropertyChangedForAll();
        }


        private bool CanDeleteEvent(object obj)
        {
            if (GetResultPoint() != null)
            {
                return GetEvents().Any();
            }
            return false;
        }

        private void DeleteEvent(object obj)
        {
            // After the user confirms, deletes every returns event of the first result point,
            // taking a ToList snapshot first as DeleteResultPoint does. Notifications are raised
            // only when the user confirms.
            if (MessageBoxService.ShowDialogClearWarningPropertiesDialog(Resources.MessageboxDeleteAsyncReturnsEvent))
            {
                foreach (IAsynchronousServerCallReturnsEvent returnsEvent in GetEvents().ToList())
                {
                    returnsEvent.DeleteForComfortableAccess();
                }
                CallPropertyChangedForAll();
            }
        }

    }

}
