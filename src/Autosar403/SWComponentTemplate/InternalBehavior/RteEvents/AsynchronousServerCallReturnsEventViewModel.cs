/*
 * Backs the editing dialog for an asynchronous server call returns event by setting the dialog's
 * module and context ids and exposing its event source reference. That reference is wrapped in a
 * descriptor that is built lazily. The descriptor shows the referenced result point as
 * "runnable.point" and picks a new one through a custom selection dialog. The dialog hooks call
 * AddEntityPropertyChangedEvent with false on opening and true on closing, and the descriptor is
 * disposed on closing.
 */
#region DependencyPackages
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents;

[EntityType(typeof(IAsynchronousServerCallReturnsEvent))]
[License(torneTec.SystemDesk.Components.LicenseType.STANDARD_EDITION)]
public class AsynchronousServerCallReturnsEventViewModel
    : BaseRteEventViewModel<IAsynchronousServerCallReturnsEvent, AsynchronousServerCallReturnsEventView>
{
    /// <summary>
    /// Stays null until EventSourceRef is first read, so closing may find nothing to dispose.
    /// </summary>
    private ORPropertyDescriptorViewModel<IAsynchronousServerCallResultPoint> eventSourceRef;

    public AsynchronousServerCallReturnsEventViewModel()
    {
        MainModuleNumber = 101;
        SubModuleNumber = 710;
        GeneralContextId = 1040;
        SpecialDataContextId = 102;
        AdvancedContextId = 100;
    }

    public ORPropertyDescriptorViewModel<IAsynchronousServerCallResultPoint> EventSourceRef =>
        eventSourceRef ??= new ORPropertyDescriptorViewModel<IAsynchronousServerCallResultPoint>(
            Element.EventSourceRef, this, nameof(EventSourceRef))
        {
            CustomResolvableDisplayName = EventSourceRefDisplayName,
            CustomSelectType = SelectEventSourceRef
        };

    private string EventSourceRefDisplayName()
    {
        var value = Element.EventSourceRef.Value;
        // The owner is cast to a runnable entity, giving text such as "Run1.Point1" for a point
        // named Point1 under runnable Run1.
        if (value != null) return $"{((IRunnableEntity)value.Owner).ShortName.Value}.{value.ShortName.Value}";
        return string.Empty;
    }

    #region Overridden member methods

    public override void BeforeOpeningDialog()
    {
        AddEntityPropertyChangedEvent(false);
        base.BeforeOpeningDialog();
    }

    public override void BeforeClosingDialog()
    {
        // Disposed before the base close so the descriptor is released while the dialog is still
        // being torn down.
        if (eventSourceRef != null) eventSourceRef.Dispose();
        AddEntityPropertyChangedEvent(true);
        base.BeforeClosingDialog();
    }

    protected override void OnSelectedTabChange()
    {
        base.OnSelectedTabChange();
    }

    #endregion

    private void SelectEventSourceRef(object obj)
    {
        // Both the owner and its owner must exist; otherwise no dialog opens and the reference is
        // unchanged.
        if (Element.Owner != null && Element.Owner.Owner != null)
        {
            var dlg = new CustomSelectionDialogs.AsynchronousServerCallResultPointDialog((ISwcInternalBehavior)Element.Owner,
                Element.EventSourceRef.Value);

            var result = DialogManager.ShowSelectionDialog(dlg);
            if (result && result.GetSelectedElements() != null)
            {
                var firstSelection = result.GetSelectedElements()
                    .OfType<IAsynchronousServerCallResultPoint>().FirstOrDefault();
                // Only the first selected result point is kept; a selection with none leaves the
                // reference as it was.
                if (firstSelection != null) Element.EventSourceRef.TrySet(firstSelection);
                // Raised whether or not the reference changed, so the bound display is refreshed
                // after every accepted dialog.
                OnPropertyChanged(nameof(EventSourceRef));
            }
        }
    }

    /// <summary>
    /// Left empty, so runnable property changes need no refresh here.
    /// </summary>
    protected override void RefreshAfterRunnablePropertiesChanged()
    {
    }
}
