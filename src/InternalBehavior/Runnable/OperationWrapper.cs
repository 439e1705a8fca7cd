/*
 * Presents one grid row for a runnable dialog. The row is either a server call point held in
 * Element or an asynchronous result point held in AsynchronousServerCallResultPoint. The display
 * properties resolve their text through TryGetCallPoint, which uses the wrapped element or, for a
 * result-point row, the call point that the result point references. Rows are editable and
 * deletable only while their element belongs to the runnable the dialog shows. Picking a new value
 * in the Invocation combo box swaps a synchronous call point for an asynchronous one, or the
 * reverse. It copies the operation, port and timeout into the new call point, and
 * SelectedInvocation tracks which kind was last applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
  public class OperationWrapper : ElementWrapperBase<IIdentifiable>
  {
    /// <summary>
    /// When this is set, the row stands for a result point, and most getters read from the call
    /// point it references instead of from Element.
    /// </summary>
    public IAsynchronousServerCallResultPoint AsynchronousServerCallResultPoint { get; set; }
    
    private ComboBoxCellViewModel invocation;

    /// <summary>
    /// These casts assume Element is owned by a runnable that is owned by an internal behavior; any
    /// other owner makes the cast throw.
    /// </summary>
    private IRunnableEntity MyRunnable => (IRunnableEntity) Element.Owner;
    private ISwcInternalBehavior MyInternalBehavior => (ISwcInternalBehavior) MyRunnable.Owner;
    
    
    /// <summary>
    /// Gets a value indicating whether this instance can be deleted.
    /// </summary>
     
    public bool CanDelete
    {
      get
      {
        // A result-point row can be deleted only once it references no call point; any other row
        // only when its element is not owned by another runnable.
        if (AsynchronousServerCallResultPoint != null)
          return AsynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value == null;
        return !IsServerCallPointOfAnotherRunnable();
      }
    }

    private bool IsServerCallPointOfAnotherRunnable()
    {
      // This is true only when the dialog is a named-entity view model and Element's owning
      // runnable differs from the dialog's element; any null link yields false.
      if (DialogViewModel is INamedEntityPropertyViewModel viewModel && Element != null && Element.Owner != null && MyRunnable != (IRunnableEntity) viewModel.GetElement())
        return true;
      return false;
    }

    /// <summary>
    /// Gets the short name of the server call point.
    /// </summary>
    [WrapperProperty]
    public string ShortName
    {
      get
      {
        if (AsynchronousServerCallResultPoint != null)
        {
          // The name gets its owner's short name as a prefix when the call point belongs to
          // another runnable, e.g. "R2.Call1"; if the reference is unset, the getter falls through
          // to an empty string.
          if (AsynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value is IAsynchronousServerCallPoint asynchronousServerCallPoint)
            return ((IIdentifiable) asynchronousServerCallPoint.Owner != MyRunnable ? ((IIdentifiable) asynchronousServerCallPoint.Owner).ShortName.Value + "." : string.Empty) + asynchronousServerCallPoint.ShortName.Value;
        }
        else
          return Element.ShortName.Value;
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets the port referenced by the server call point.
    /// </summary>
    [WrapperProperty]
    public string Port
    {
      get
      {
        // Any link in this chain may be null, so the whole chain is checked before it is read
        // again for the name.
        if (TryGetCallPoint()?.OperationIref.Value?.ContextRPortRef.Value != null)
          return TryGetCallPoint().OperationIref.Value.ContextRPortRef.Value.ShortName.Value;
        return string.Empty;
      }
    }
    private IServerCallPoint TryGetCallPoint()
    {
       // This resolves to Element when Element is itself a call point, otherwise to the call point
       // referenced by the result point, and otherwise to null.
       IServerCallPoint callPoint = Element as IServerCallPoint;
        if (callPoint == null && AsynchronousServerCallResultPoint != null)
        {
            callPoint = AsynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value;
        }
        return callPoint;
    }

    /// <summary>
    /// Gets the operation referenced by the server call point.
    /// </summary>
    [WrapperProperty]
    public string Operation
    {
      get
      {
        if (TryGetCallPoint()?.OperationIref.Value?.TargetRequiredOperationRef.Value != null)
          return TryGetCallPoint().OperationIref.Value.TargetRequiredOperationRef.Value.ShortName.Value;
        return string.Empty;
      }
    }
    
    /// <summary>
    /// Info if Some operations are Asynchronous, others need Synchronous Call
    /// The value of the selected type is shown in a comboBox.
    /// </summary>
    [WrapperProperty]
    public ComboBoxCellViewModel Invocation
    {
      get
      {
        if (invocation == null)
        {
          // The combo box is created on first access; its items are the InvocationEnum names as
          // strings, and the change handler is attached once here.
          invocation = new ComboBoxCellViewModel(Enum.GetNames(typeof(InvocationEnum)));
          ((NotifyPropertyChanged) invocation).PropertyChanged += InvocationOnPropertyChanged;
        }

        return invocation;
      }
    }
    
    
    /// <summary>
    /// The handler compares a new selection with this value, so it converts only when the selection
    /// differs from the kind last applied.
    /// </summary>
    internal InvocationEnum SelectedInvocation { get; set; }
    private void InvocationOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // Only a change of SelectedItem to a non-null value triggers a conversion.
      if (propertyChangedEventArgs.PropertyName != "SelectedItem" || Invocation.SelectedItem == null)
        return;
      // A conversion needs a RunnableViewModel dialog and a row that wraps a call point; rows for
      // result points are ignored.
      if (DialogViewModel is RunnableViewModel viewModel && Element is IServerCallPoint element)
      {
       IServerCallPoint newCallPoint = null;
        if (Enum.TryParse<InvocationEnum>(invocation.SelectedItem.ToString(), out var selectedValue)
            && selectedValue == InvocationEnum.Asynchronous && this.SelectedInvocation == InvocationEnum.Synchronous)
        {
          // BeginDataUpdate and EndDataUpdate bracket both the addition and the removal, so the
          // list takes them in as one update.
          viewModel.ServerCallPoint.BeginDataUpdate();

          newCallPoint =
            viewModel.Element.ServerCallPoints.AddNewAsynchronousServerCallPoint(AddDefaultElements: true);

          if (newCallPoint != null)
          {
            // The operation and port are copied from the old call point's instance reference; both
            // become null if it has none.
            var operationReference = newCallPoint.OperationIref.SetNew(SetXmlElementCreated: true);
            operationReference.TargetRequiredOperationRef.Set(element.OperationIref.Value?.TargetRequiredOperationRef.Value);
            operationReference.ContextRPortRef.Set(element.OperationIref.Value?.ContextRPortRef.Value);
            newCallPoint.Timeout.TrySet(element.Timeout.Value);
            ServerCallPointExtension.TrySetGeneratedShortName(newCallPoint);
          }

          // The old synchronous call point is removed only after its values have been copied into
          // the new one.
          viewModel.Element.ServerCallPoints.Remove(element);


          viewModel.ServerCallPoint.EndDataUpdate();

          // The applied kind is recorded, so a repeated event with the same selection changes
          // nothing.
          SelectedInvocation = InvocationEnum.Asynchronous;
          return;
        }

        if (Enum.TryParse(invocation.SelectedItem.ToString(), out selectedValue)
            && selectedValue == InvocationEnum.Synchronous  && this.SelectedInvocation == InvocationEnum.Asynchronous)
        {
          // Operation, port and timeout are captured before deletion, because the old element is
          // gone afterwards.
          var operation = element.OperationIref.Value?.TargetRequiredOperationRef.Value;
          var port = element.OperationIref.Value?.ContextRPortRef.Value;
          var timeout = element.Timeout.Value;
          // A new synchronous call point is created only if the asynchronous one was actually
          // deleted.
          var deleted = element.DeleteForComfortableAccess();
            
          if (deleted)
          {
viewModel.ServerCallPoint.BeginDataUpdate();

newCallPoint =
 viewModel.Element.ServerCallPoints.AddNewSynchronousServerCallPoint(AddDefaultElements: true);

if (newCallPoint != null)
{
 var operationReference = newCallPoint.OperationIref.SetNew(SetXmlElementCreated: true);
 operationReference.TargetRequiredOperationRef.Set(operation);
 operationReference.ContextRPortRef.Set(port);
 newCallPoint.Timeout.TrySet(timeout);
 ServerCallPointExtension.TrySetGeneratedShortName(newCallPoint);
}
viewModel.ServerCallPoint.EndDataUpdate();

SelectedInvocation = InvocationEnum.Synchronous;
            return;
          }
          // If deletion failed, the combo box is set back to Asynchronous and SelectedInvocation
          // stays unchanged.
          Invocation.SelectedItem = InvocationEnum.Asynchronous;
        }
      }
    }
    
    
    /// <summary>
    /// Gets the result port of the server call point.
    /// To which Runnable belongs this ResultPoint
    /// </summary>
    [WrapperProperty]
    public string ResultPoint
    {
      get
      {
        // For an asynchronous call point, this collects every result point in the internal
        // behavior that references it, joined by ", ". Entries from other runnables are qualified
        // with the runnable name, e.g. "RP1, R2.RP2".
        if (Element is IAsynchronousServerCallPoint element)
        {
          var stringList = new List<string>();
          foreach (IRunnableEntity runnable in MyInternalBehavior.Runnables)
          {
            foreach (IAsynchronousServerCallResultPoint resultPoint in runnable.AsynchronousServerCallResultPoints)
            {
              if (ResultPointReferencesCallPoint(resultPoint, element))
              {
                if (runnable == MyRunnable)
                  stringList.Add(resultPoint.ShortName.Value);
                else
                  stringList.Add(runnable.ShortName.Value + "." + resultPoint.ShortName.Value);
              }
            }
          }

          return string.Join(", ", stringList);
        }
        // A result-point row shows its own short name.
        if (AsynchronousServerCallResultPoint != null)
          return this.AsynchronousServerCallResultPoint.ShortName.Value;
        return string.Empty;
      }
    }
    
    private static bool ResultPointReferencesCallPoint(
      IAsynchronousServerCallResultPoint resultPoint,
      IAsynchronousServerCallPoint callPoint)
    {
      // The two are compared as object references.
      return resultPoint.AsynchronousServerCallPointRef.Value == callPoint;
    }
    
    /// <summary>
    /// Gets the timeout of the server call point.
    /// </summary>
    [WrapperProperty(Header = "Timeout (s)")]
    public double? Timeout
    {
      get
      {
        // If no call point resolves, the getter returns null and the setter does nothing.
        return TryGetCallPoint()?.Timeout.Value;
      }
      set
      {
        TryGetCallPoint()?.Timeout.TrySet(value);
      }
    }
    
    public bool IsReadOnly
    {
      get
      {
        // Rows that do not wrap a call point, such as result-point rows, are always read-only.
        if (!(Element is IServerCallPoint))
          return true;
        return IsServerCallPointOfAnotherRunnable();
      }
    }
    
    /// <summary>
    /// Gets the value of the desc attribute.
    /// </summary>
    [WrapperProperty]
    public string Desc
    {
      get
      {
        if (Element != null && Element.SdDescription.Value != null)
          return Element.SdDescription.Value;
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns the instance to show the properties of
    /// This is the call point referenced by the result point, otherwise the wrapped element itself
    /// </summary>
    public IIdentifiable GetCallPointForProperties()
    {
      // The result may be null when the result point's reference is unset.
      if (AsynchronousServerCallResultPoint != null)
        return AsynchronousServerCallResultPoint.AsynchronousServerCallPointRef.Value;
      return (IIdentifiable) Element;
    }
    
    /// <summary>
    /// Returns the instance to show the properties of
    /// This is the ResultPoint except for SynchronousServerCallPoints, where a default null is returned.
    /// </summary>
    public IIdentifiable GetResultPointForProperties()
    {
      if (AsynchronousServerCallResultPoint != null)
        return (IIdentifiable) this.AsynchronousServerCallResultPoint;
      if (Element is ISynchronousServerCallPoint)
        return (IIdentifiable) null;
      // If Element is not an asynchronous call point, element is null here, and the first result
      // point with an unset reference matches. Otherwise the first referencing result point, in
      // runnable order, is returned.
      IAsynchronousServerCallPoint element = Element as IAsynchronousServerCallPoint;
      foreach (IRunnableEntity runnable in MyInternalBehavior.Runnables)
      {
        foreach (IAsynchronousServerCallResultPoint resultPoint in runnable.AsynchronousServerCallResultPoints)
        {
          if (ResultPointReferencesCallPoint(resultPoint, element))
            return (IIdentifiable) resultPoint;
        }
      }
      return (IIdentifiable) null;
    }

  }
}
