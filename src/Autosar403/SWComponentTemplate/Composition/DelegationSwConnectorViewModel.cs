/*
 * Edits a delegation connector that joins an outer port of a composition (the source) to a port of
 * an inner component prototype (the target, held as an instance reference of a context component
 * plus a port). The select methods choose a selection dialog from what is already set on the
 * opposite side. They write the chosen element through the connector's references and then raise a
 * property change for SourceConnectionName or TargetConnectionName so the shown text follows the
 * model. The delete and properties methods clear, or open the dialog of, the existing reference
 * and refresh the same names.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using DelegationSwConnectorSubtypes = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.DelegationSwConnectorSubtypes;
using PPortInCompositionInstanceRefSubtypes = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.PPortInCompositionInstanceRefSubtypes;
using RPortInCompositionInstanceRefSubtypes = torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.RPortInCompositionInstanceRefSubtypes;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
  /// <summary>
  /// Element, ContextElement, DialogManager and IsReadOnly come from the generic base class, typed
  /// here to IDelegationSwConnector and DelegationSwConnectorView.
  /// </summary>
  [EntityType(typeof (IDelegationSwConnector))]
  [License(LicenseType.ComponentDescription)]
  public class DelegationSwConnectorViewModel : BaseSwConnectorViewModel<IDelegationSwConnector, DelegationSwConnectorView>
  {
    public DelegationSwConnectorViewModel()
    {
      // These module and context numbers are only stored here; nothing in this class reads them.
      this.MainModuleNumber = 101;
      this.SubModuleNumber = 710;
      this.GeneralContextId = 2110;
      this.SpecialDataContextId = 102;
      this.AdvancedContextId = 100;
    }

    public bool IsEcuConfigurationContextAndInheritedBySystem
    {
      get
      {
        // True only when the dialog is opened from an ECU configuration and the connector is owned
        // by that configuration's flat-view type; a null Element gives false instead of throwing.
        return this.ContextElement is IEcuConfiguration ecuConfiguration && this.Element != null && this.Element.Owner == ecuConfiguration.GetEcuFlatViewType();
      }
    }

    /// <summary>
    /// Unlike the property above, this dereferences Element without a check, so it needs an element
    /// to be set; an unset outer port yields an empty string.
    /// </summary>
    public string SourceConnectionName => this.Element.OuterPortRef.Value != null ? this.Element.OuterPortRef.Value.ShortName.Value : string.Empty;

    public string TargetConnectionName
    {
      get
      {
        // No reference at all shows nothing, while a partly filled reference shows placeholders
        // for its missing parts.
        if (this.Element.InnerPortIref.Value == null)
          return string.Empty;
        // Placeholders survive for any part that is unset, e.g. context component "Ctrl" with no
        // port gives "Ctrl.~MissingPort~".
        string str1 = "~MissingComponent~";
        string str2 = "~MissingPort~";
        IPortInCompositionTypeInstanceRef importValue = this.Element.InnerPortIref.Value;
        // The P and R checks are independent; a reference of neither kind returns both
        // placeholders joined by a dot.
        if (importValue is IPPortInCompositionInstanceRef compositionInstanceRef)
        {
          if (compositionInstanceRef.ContextComponentRef.Value != null)
            str1 = compositionInstanceRef.ContextComponentRef.Value.ShortName.Value;
          if (compositionInstanceRef.TargetPPortRef.Value != null)
            str2 = compositionInstanceRef.TargetPPortRef.Value.ShortName.Value;
        }
        if (importValue is IRPortInCompositionInstanceRef compositionInstanceRef1)
        {
          if (compositionInstanceRef1.ContextComponentRef.Value != null)
            str1 = compositionInstanceRef1.ContextComponentRef.Value.ShortName.Value;
          if (compositionInstanceRef1.TargetRPortRef.Value != null)
            str2 = compositionInstanceRef1.TargetRPortRef.Value.ShortName.Value;
        }
        return str1 + "." + str2;
      }
    }

    /// <summary>
    /// Both dialog hooks only forward to the base class.
    /// </summary>
    public override void BeforeOpeningDialog() => base.BeforeOpeningDialog();

    public override void BeforeClosingDialog() => base.BeforeClosingDialog();

    /// <summary>
    /// Picks the dialog from the inner reference: none, or a P reference whose target is a PR port,
    /// gets the generic port dialog; an R reference gets the RPR dialog; any other P reference gets
    /// the PPR dialog. Cancelling leaves the connector unchanged.
    /// </summary>
    protected override void SelectSourceConnection(object obj)
    {
      IPPortInCompositionInstanceRef compositionInstanceRef = this.Element.InnerPortIref.Value as IPPortInCompositionInstanceRef;
      // This test must come before the P-reference branch below, otherwise a P reference to a PR
      // port would be sent to the PPR dialog.
      if (this.Element.InnerPortIref.Value == null || (compositionInstanceRef != null && compositionInstanceRef.TargetPPortRef.Value is IPRPortPrototype))
      {
        SelectionDialogConfiguration<IPortPrototype> configuration = new SelectionDialogConfiguration<IPortPrototype>()
        {
          PreSelectedElements = new IBaseElement[1]
          {
            this.Element.OuterPortRef.Value
          },
          RootElement = this.Element.Owner
        };
        SelectionDialogResult selectionDialogResult = this.DialogManager.ShowSelectionDialog<IPortPrototype>(configuration);
        if (!(bool) selectionDialogResult)
          return;
        // Only the first selected element is used; with no selection FirstOrDefault passes null to
        // TrySet.
        this.Element.OuterPortRef.TrySet((DelegationSwConnectorSubtypes.IOuterPortRef) selectionDialogResult.GetSelectedElements().FirstOrDefault<IBaseElement>(), new uint?(), (string) null);
        this.OnPropertyChanged("SourceConnectionName");
        return;
      }
      if (this.Element.InnerPortIref.Value is IRPortInCompositionInstanceRef)
      {
        RPRPrototypeSelectionDialog selection = new RPRPrototypeSelectionDialog();
        SelectionDialogResult selectionDialogResult = this.DialogManager.ShowSelectionDialog((CustomSelectionViewModel) selection, new SelectionDialogConfiguration()
        {
          PreSelectedElements = new IBaseElement[1]
          {
            this.Element.OuterPortRef.Value
          },
          RootElement = this.Element.Owner
        });
        if (!(bool) selectionDialogResult)
          return;
        this.Element.OuterPortRef.TrySet((DelegationSwConnectorSubtypes.IOuterPortRef) selectionDialogResult.GetSelectedElements().FirstOrDefault<IBaseElement>(), new uint?(), (string) null);
        this.OnPropertyChanged("SourceConnectionName");
      }
      else
      {
        // An inner reference of any other kind opens no dialog.
        if (!(this.Element.InnerPortIref.Value is IPPortInCompositionInstanceRef))
          return;
        PPRPrototypeSelectionDialog selection = new PPRPrototypeSelectionDialog();
        if (!(bool) this.DialogManager.ShowSelectionDialog((CustomSelectionViewModel) selection, new SelectionDialogConfiguration()
        {
          PreSelectedElements = new IBaseElement[1]
          {
            this.Element.OuterPortRef.Value
          },
          RootElement = this.Element.Owner
        }))
          return;
        // Here the selection is read from the dialog view model itself rather than from the
        // returned result as in the branches above.
        this.Element.OuterPortRef.TrySet((DelegationSwConnectorSubtypes.IOuterPortRef) ((SelectionViewModel) selection).GetSelectedElements().FirstOrDefault<IBaseElement>(), new uint?(), (string) null);
        this.OnPropertyChanged("SourceConnectionName");
      }
    }

    /// <summary>
    /// Mirrors source selection: no outer port or a PR port uses InnerPortSelectionDialog, an R
    /// port the requester dialog, a P port the provider dialog. The current context component is
    /// preselected in each.
    /// </summary>
    protected override void SelectTargetConnection(object obj)
    {
      SelectionViewModel viewModel = null;
      if (this.Element.OuterPortRef.Value == null || this.Element.OuterPortRef.Value is IPRPortPrototype)
      {
        viewModel = new InnerPortSelectionDialog();
        ((InnerPortSelectionDialog) viewModel).PreselectedContextComponent = this.Element.InnerPortIref.Value?.GetComponentPrototype();
      }
      else if (this.Element.OuterPortRef.Value is IRPortPrototype)
      {
        viewModel = new RequesterIrefSelectionDialog();
        ((RequesterIrefSelectionDialog) viewModel).PreselectedContextComponent = this.Element.InnerPortIref.Value?.GetComponentPrototype();
      }
      else if (this.Element.OuterPortRef.Value is IPPortPrototype)
      {
        viewModel = new ProviderIrefSelectionDialog();
        ((ProviderIrefSelectionDialog) viewModel).PreselectedContextComponent = this.Element.InnerPortIref.Value?.GetComponentPrototype();
      }
      // With no inner reference the preselection list holds a single null entry.
      IPortPrototype portPrototype = null;
      if (this.Element.InnerPortIref.Value != null)
        portPrototype = this.Element.InnerPortIref.Value.GetPortPrototype();
      SelectionDialogConfiguration<IPortPrototype> configuration = new SelectionDialogConfiguration<IPortPrototype>()
      {
        PreSelectedElements = new List<IBaseElement>()
        {
          (IBaseElement) portPrototype
        },
        RootElement = this.Element.Owner
      };
      // An outer port of any other type leaves viewModel null, so no dialog opens.
      if (viewModel == null || !(bool) this.DialogManager.ShowSelectionDialog((CustomSelectionViewModel) viewModel, (SelectionDialogConfiguration) configuration))
        return;
      IPortPrototype portPrototype1 = (IPortPrototype) viewModel.GetSelectedElements().FirstOrDefault<IBaseElement>();
      // The context component is not part of the selection result; it is taken from the owner of
      // the focused tree node when that owner wraps a component prototype.
      ReferrableTreeElementViewModel owner = viewModel.FilteredTreeViewModel.FocusedElement.Owner as ReferrableTreeElementViewModel;
      ISwComponentPrototype swComponentPrototype = (ISwComponentPrototype) null;
      if (owner != null && owner.Element is ISwComponentPrototype element)
        swComponentPrototype = element;
      // Either a port or a component is enough to continue; with only a component none of the
      // branches below match, yet TargetConnectionName is still raised.
      if (portPrototype1 == null && swComponentPrototype == null)
        return;
      // Each branch replaces the inner reference with a new instance reference of the matching
      // kind before setting its target port.
      if (portPrototype1 is IRPortPrototype innerPortIref)
      {
        IRPortInCompositionInstanceRef compositionInstanceRef = this.Element.InnerPortIref.SetNewRPortInCompositionInstanceRef(false);
        compositionInstanceRef.TargetRPortRef.Set((RPortInCompositionInstanceRefSubtypes.ITargetRPortRef) innerPortIref, new uint?(), (string) null);
        // The context component is set only when one was found in the tree.
        if (swComponentPrototype != null)
          compositionInstanceRef.ContextComponentRef.Set(swComponentPrototype, new uint?(), (string) null);
      }
      else if (portPrototype1 is IPPortPrototype targetPPortRef)
      {
        IPPortInCompositionInstanceRef compositionInstanceRef = this.Element.InnerPortIref.SetNewPPortInCompositionInstanceRef(false);
        compositionInstanceRef.TargetPPortRef.Set((PPortInCompositionInstanceRefSubtypes.ITargetPPortRef) targetPPortRef, new uint?(), (string) null);
        if (swComponentPrototype != null)
          compositionInstanceRef.ContextComponentRef.Set(swComponentPrototype, new uint?(), (string) null);
      }
      else if (portPrototype1 is IPRPortPrototype targetPPortRef2)
      {
        // A PR port is stored through a P-port instance reference, which is why
        // TargetConnectionName and SelectSourceConnection read PR targets via TargetPPortRef.
        IPPortInCompositionInstanceRef compositionInstanceRef = this.Element.InnerPortIref.SetNewPPortInCompositionInstanceRef(false);
        compositionInstanceRef.TargetPPortRef.Set((PPortInCompositionInstanceRefSubtypes.ITargetPPortRef) targetPPortRef2, new uint?(), (string) null);
        if (swComponentPrototype != null)
          compositionInstanceRef.ContextComponentRef.Set(swComponentPrototype, new uint?(), (string) null);
      }
      this.OnPropertyChanged("TargetConnectionName");
    }

    /// <summary>
    /// Clears the outer port and refreshes its name, which then becomes empty.
    /// </summary>
    protected override void DeleteSourceConnection(object obj)
    {
      this.Element.OuterPortRef.Clear();
      this.OnPropertyChanged("SourceConnectionName");
    }

    /// <summary>
    /// Enables deletion only while an outer port is referenced.
    /// </summary>
    protected override bool CanDeleteSourceConnection(object obj)
    {
      return this.Element.OuterPortRef.Value != null;
    }

    protected override void DeleteTargetConnection(object obj)
    {
      // Clearing the instance reference removes context component and port together.
      this.Element.InnerPortIref.Clear();
      this.OnPropertyChanged("TargetConnectionName");
    }

    /// <summary>
    /// Enables deletion only while an inner instance reference exists.
    /// </summary>
    protected override bool CanDeleteTargetConnection(object obj)
    {
      return this.Element.InnerPortIref.Value != null;
    }

    protected override void PropertiesSourceConnection(object obj)
    {
      // Does nothing without a dialog manager or when read-only; otherwise opens the referenced
      // port's own dialog, passing this view model.
      if (this.DialogManager == null || this.IsReadOnly)
        return;
      this.DialogManager.ShowDialog((object) this.Element.OuterPortRef.Value, (IBaseViewModel) this, (IBaseElement) null, (DialogConfiguration) null);
      // Refreshes afterwards so changes made in that dialog, such as a new short name, show here.
      this.OnPropertyChanged("SourceConnectionName");
    }

    protected override void PropertiesTargetConnection(object obj)
    {
      if (this.DialogManager == null || this.IsReadOnly)
        return;
      // Opens the dialog of the instance reference itself, not of its target port.
      this.DialogManager.ShowDialog((object) this.Element.InnerPortIref.Value, (IBaseViewModel) this, (IBaseElement) null, (DialogConfiguration) null);
      // Refreshes the combined component and port text after that dialog returns.
      this.OnPropertyChanged("TargetConnectionName");
    }
  }
}
