/*
 * Backs a WPF editing dialog for an IVariableDataPrototype element: its type reference, init
 * value, implementation policy and invalidation policy. Which of these are shown, and which
 * choices they offer, depend on the kind of element that owns the prototype. Each command is built
 * on first access and pairs an action with a can-execute check. After an action changes the model,
 * it raises OnPropertyChanged for TypeTref and/or InitValue so the bound fields re-read it.
 * BeforeOpeningDialog must run before the SwDataDefProps panel is used, and BeforeClosingDialog
 * disposes what was built.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// Bound to IVariableDataPrototype entities through the attribute; most members read Element
  /// afresh on each access instead of caching model values.
  /// </summary>
  [EntityTypeAttribute(typeof(IVariableDataPrototype))]
  [LicenseAttribute(torneTec.SystemDesk.Components.LicenseType.component_editor_software_systems)]
  public class VariableDataViewModel : NamedEntityPropertyViewModel<IVariableDataPrototype, VariableDataView>
  {
    /// <summary>
    /// Built lazily by TypeTref and disposed in BeforeClosingDialog.
    /// </summary>
    private ORPropertyDescriptorViewModel<ITypeTref> typeRef;

    private RelayCommand newInitValueCommand;
    private RelayCommand newLocalInitValueCommand;
    private RelayCommand deleteInitValueCommand;
    private RelayCommand propertiesInitValueCommand;

    private RelayCommand newTypeTrefValueCommand;
    private RelayCommand deleteTypeTrefValueCommand;

    private RelayCommand selectInitValueCommand;

    /// <summary>
    /// Policy choices returned by SwImplPolicies, one array per owner kind; the three
    /// non-sender-receiver arrays each hold only STANDARD.
    /// </summary>
    private SwImplPolicyEnum[] swImplForSr = { SwImplPolicyEnum.STANDARD, SwImplPolicyEnum.QUEUED, SwImplPolicyEnum.MEASUREMENT_POINT };
    private SwImplPolicyEnum[] swImplForStandard = { SwImplPolicyEnum.STANDARD };
    private SwImplPolicyEnum[] swImplForTypedPim = { SwImplPolicyEnum.STANDARD };
    private SwImplPolicyEnum[] swImplStaticMemory = { SwImplPolicyEnum.STANDARD };

    public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }

    public object Categories
    {
      get
      {
        return torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.ApplicationDataTypeInfo.ValidPrimitiveCategories;
      }
    }

    /// <summary>
    /// Computed on each read from the current init value and resolved data type, so it is stale
    /// until OnPropertyChanged(nameof(InitValue)) is raised after a change.
    /// </summary>
    public string InitValue
    {
      get
      {
        return PortPrototypeViewModel.ReadableInitValue(Element.InitValue.Value, Element.TypeTref.ValueAs<IAutosarDataType>());
      }
    }

    public ORPropertyDescriptorViewModel<ITypeTref> TypeTref
    {
      // The descriptor's select and delete actions go through this view model's commands, so type
      // changes also refresh InitValue and update the error state.
      get => typeRef ?? (typeRef = new ORPropertyDescriptorViewModel<ITypeTref>(Element.TypeTref, this, nameof(TypeTref), null, null)
      {
        SelectCommand = NewTypeTrefValueCommand,
        DeleteCommand = DeleteTypeTrefValueCommand
      });
    }

    public SwImplPolicyEnum SwImplPolicy
    {
      // Falls back to SwImplPolicyEnum.standard when the element has no SwDataDefProps; reading
      // does not create them.
      get => Element.GetSwDataDefProps()?.SwImplPolicy.Value ?? SwImplPolicyEnum.standard;
      set
      {
        // Writing creates the props if they are missing; the change is announced only when
        // TrySetSwImplPolicy succeeds.
        if (Element.CreateOrGetSwDataDefProps().TrySetSwImplPolicy(value))
        {
          OnPropertyChanged(nameof(SwImplPolicy));
        }
      }
    }

    public SwImplPolicyEnum[] SwImplPolicies
    {
      // Owner decides the list: a sender-receiver interface allows three policies, while other
      // owners allow only STANDARD.
      get
      {
        if (Element.Owner is ISenderReceiverInterface)
        {
          return swImplForSr;
        }

        // For an internal behavior, membership in the typed per-instance memories is tested before
        // static memories; both lists and the fallback yield the same single choice.
        if (Element.Owner is ISwcInternalBehavior behavior)
        {
          if (behavior.ArTypedPerInstanceMemorys.Contains(Element))
          {
            return swImplForTypedPim;
          }

          if (behavior.StaticMemorys.Contains(Element))
          {
            return swImplStaticMemory;
          }
        }

        return swImplForStandard;
      }
    }

    public Visibility SwImplPolicyVisibility
    {
      get
      {
        // Only service-interface owners hide the policy selector; Collapsed also frees its layout
        // space.
        if (Element.Owner is IServiceInterface)
        {
          return Visibility.Collapsed;
        }

        return Visibility.Visible;
      }
    }

    public Visibility InitValueVisibility
    {
      get
      {
        // Hidden, unlike Collapsed, keeps the init value area's layout space while hiding it for
        // interface owners.
        if ((Element.Owner is IPortInterface) ||
          (Element.Owner is IServiceInterface))
        {
          return Visibility.Hidden;
        }

        return Visibility.Visible;
      }
    }

    public ICommand NewTypeTrefValueCommand
    {
      get
      {
        if (newTypeTrefValueCommand == null)
        {
          newTypeTrefValueCommand = new RelayCommand(NewTypeTRefValue, CanNewTypeTRefValue);
        }

        return newTypeTrefValueCommand;
      }
    }

    public ICommand NewInitValueCommand
    {
      get
      {
        if (newInitValueCommand == null)
        {
          newInitValueCommand = new RelayCommand(NewInitValue, CanNewInitValue);
        }

        return newInitValueCommand;
      }
    }

    public ICommand NewLocalInitValueCommand
    {
      get
      {
        if (newLocalInitValueCommand == null)
        {
          // Shares CanNewInitValue with NewInitValueCommand, so both are offered under the same
          // conditions.
          newLocalInitValueCommand = new RelayCommand(NewLocalInitValue, CanNewInitValue);
        }

        return newLocalInitValueCommand;
      }

    }

    public ICommand DeleteTypeTrefValueCommand
    {
      get
      {
        if (deleteTypeTrefValueCommand == null)
        {
          deleteTypeTrefValueCommand = new RelayCommand(DeleteTypeTRefValue, CanDeleteTypeTRefValue);
        }

        return deleteTypeTrefValueCommand;
      }
    }

    public ICommand PropertiesInitValueCommand
    {
      get
      {
        if (propertiesInitValueCommand == null)
        {
          // Runs the same edit path as NewInitValueCommand but has its own enable check.
          propertiesInitValueCommand = new RelayCommand(NewInitValue, CanInitValueProperties);
        }

        return propertiesInitValueCommand;
      }
    }

    /// <summary>
    /// Enabled only for init value patterns outside the listed five; none, literal, functionCall,
    /// constantReference and noLiteral all disable it.
    /// </summary>
    private bool CanInitValueProperties(object obj)
    {
      var annotationValue = Element.GetInitValueProxy();
      switch (annotationValue.ResolveReference().GetPattern())
      {
        case ConstantValuePattern.none:
        case ConstantValuePattern.literal:
        case ConstantValuePattern.functionCall:
        case ConstantValuePattern.constantReference:
        case ConstantValuePattern.noLiteral:
          return false;
      }

      return true;
    }

    public ICommand DeleteInitValueCommand
    {
      get
      {
        if (deleteInitValueCommand == null)
        {
          deleteInitValueCommand = new RelayCommand(DeleteInitValue, CanDeleteInitValue);
        }

        return deleteInitValueCommand;
      }
    }

    private void NewInitValue(object obj)
    {
      // Passes the prototype's owner's owner as the context element; InitValue is refreshed only
      // when EditInitValue reports a change.
      if (PortPrototypeViewModel.EditInitValue(Element.GetInitValueProxy(), Element.TypeTref.ValueAs<IAutosarDataType>(), (IARElement)Element.Owner.Owner, null, Element, this))
      {
        OnPropertyChanged(nameof(InitValue));
      }
    }

    private void NewLocalInitValue(object obj)
    {
      // Does nothing when the type reference does not resolve to an IAutosarDataType.
      var type = Element.TypeTref.ValueAs<IAutosarDataType>();
      if (type is not null)
      {
        var proxy = Element.GetInitValueProxy();
        // Creates a value inside the init value proxy that matches the referenced type; the dialog
        // opens only if this succeeds.
        var status = proxy.TryCreateForDataType(Element.TypeTref.Value);
        if (status)
        {
          IBaseElement value = proxy.ThisValue();
          using (var dialogContainer = value.OpenDialog())
          {
            // ShowDialog returns a nullable result, so a closed or cancelled dialog (false or
            // null) leaves CommitDialog false before the container is disposed.
            var result = DialogManager.ShowDialog(proxy, this);
            if (result == true)
            {
              dialogContainer.CommitDialog = true;
            }
            else
            {
              dialogContainer.CommitDialog = false;
            }
          }

          // Raised whenever creation succeeded, even if the dialog was cancelled.
          OnPropertyChanged(nameof(InitValue));
        }
      }
    }

    private void NewTypeTRefValue(object obj)
    {
      // Preselects the current type and limits candidates with SelectionFilterVariableDataType.
      var configuration = new SelectionDialogConfiguration<ITypeTref> { PreSelectedElements = new IBaseElement[] { Element.TypeTref.Value }, ElementFilter = type => SelectionFilterVariableDataType(type, this.Element) };
      var selectionResult = DialogManager.ShowSelectionDialog(configuration);
      if (selectionResult)
      {
        // Each selected ITypeTref is checked and then set in turn, so with several selections the
        // last one stays set.
        foreach (var item in selectionResult.GetSelectedElements())
        {
          if (item is ITypeTref newValue)
          {
            // The CheckSet result feeds the error state for TypeTref before Set is applied.
            UpdateErrorState(Element.TypeTref.CheckSet(newValue), nameof(TypeTref));
            Element.TypeTref.Set(newValue);
          }
        }

        OnPropertyChanged(nameof(TypeTref));
        OnPropertyChanged(nameof(InitValue));
      }
    }

    internal static bool SelectionFilterVariableDataType(ITypeTref type, IVariableDataPrototype ownerElement)
    {
      // Rejects null; a classic owner accepts only classic types, while a non-classic owner
      // accepts any type. Example: for a classic prototype, a type with IsClassicDataType false is
      // filtered out.
      return type != null && (type.IsClassicDataType || !ownerElement.IsClassic());
    }

    private bool CanNewInitValue(object obj)
    {
      // All three must hold: no init value yet, a resolvable data type, and that type reporting
      // kYes for constant creation.
      return Element.InitValue.Value is null &&
        Element.TypeTref.ValueAs<IAutosarDataType>() is not null &&
        Element.TypeTref.ValueAs<IAutosarDataType>().CheckCanCreateConstant() == CanCreateConstantKind.kYes;
    }

    private bool CanNewTypeTRefValue(object obj)
    {
      return true;
    }

    private void DeleteInitValue(object obj)
    {
      if (Element.InitValue.Value is not null)
      {
        // InitValue is refreshed only when DeleteForComfortableAccess reports success.
        if (Element.InitValue.Value.DeleteForComfortableAccess())
        {
          OnPropertyChanged(nameof(InitValue));
        }
      }
    }

    private void DeleteTypeTRefValue(object obj)
    {
      if (Element.TypeTref.Value is not null)
      {
        // Clearing still raises both notifications, and the TryClear outcome goes to the error
        // state for TypeTref.
        UpdateErrorState(Element.TypeTref.TryClear(), nameof(TypeTref));
        OnPropertyChanged(nameof(TypeTref));
        OnPropertyChanged(nameof(InitValue));
      }
    }

    private bool CanDeleteInitValue(object obj)
    {
      return Element is not null &&
          Element.InitValue.Value is not null;
    }

    private bool CanDeleteTypeTRefValue(object obj)
    {
      return Element is not null &&
          Element.TypeTref.Value is not null;
    }

    public ICommand SelectInitValueCommand
    {
      get
      {
        if (selectInitValueCommand == null)
        {
          selectInitValueCommand = new RelayCommand(SelectInitValue, CanSelectInitValue);
        }

        return selectInitValueCommand;
      }
    }

    private bool CanSelectInitValue(object obj)
    {
      // Selecting a value depends only on the element being writeable, not on whether an init
      // value or type exists.
      return Element is not null && Element.CheckIsWriteable();
    }

    private void SelectInitValue(object obj)
    {
      // Delegates selection to PortPrototypeViewModel and refreshes InitValue only when it reports
      // a change.
      if (PortPrototypeViewModel.SelectInitValueForProxy(Element.GetInitValueProxy(), this))
      {
        OnPropertyChanged(nameof(InitValue));
      }
    }

    public override void BeforeOpeningDialog()
    {
      base.BeforeOpeningDialog();
      // Paired with the call in BeforeClosingDialog, which passes true.
      AddEntityPropertyChangedEvent(false);
      // Created here, after the base has run, so it exists only while the dialog is open.
      SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
    }

    public override void BeforeClosingDialog()
    {
      // The event call comes first and base.BeforeClosingDialog last, so disposal happens while
      // the base state is still intact.
      AddEntityPropertyChangedEvent(true);
      typeRef?.Dispose();
      newInitValueCommand?.Dispose();
      newLocalInitValueCommand?.Dispose();
      deleteInitValueCommand?.Dispose();
      propertiesInitValueCommand?.Dispose();
      newTypeTrefValueCommand?.Dispose();
      deleteTypeTrefValueCommand?.Dispose();
      selectInitValueCommand?.Dispose();
      SwDataDefPropsViewModel?.Dispose();
      // Cleared so the null-conditional in OnSelectedTabChange skips it once the dialog is closed.
      SwDataDefPropsViewModel = null;
      base.BeforeClosingDialog();
    }

    protected override void OnSelectedTabChange()
    {
      base.OnSelectedTabChange();
      // An empty property name tells WPF bindings that every property may have changed, so all
      // bound fields re-read on a tab switch.
      OnPropertyChanged("");
      SwDataDefPropsViewModel?.OnSelectedTabChange();
    }

    public Visibility InvalidationPolicyVisibility
    {
      get
      {
        // Invalidation policy applies only to sender-receiver interface owners and is collapsed
        // for all others.
        if (Element.Owner is ISenderReceiverInterface)
        {
          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }

    public HandleInvalidEnum InvalidationPolicy
    {
      get
      {
        if (Element.Owner is ISenderReceiverInterface owner)
        {
          // The policy is stored on the owning interface per element, not on the prototype itself.
          return owner.GetInvalidationPolicy(Element);
        }

        // Owners that are not sender-receiver interfaces report none, and the setter ignores
        // writes for them.
        return HandleInvalidEnum.none;
      }
      set
      {
        if (Element.Owner is ISenderReceiverInterface owner)
        {

          // The change is announced only when the owner accepts the value.
          if (owner.TrySInvalidationPolicy(Element, value))
          {
            OnPropertyChanged(nameof(InvalidationPolicy));
          }
        }
      }
    }

  }
}
