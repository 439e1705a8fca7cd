/*
 * Supplies the shared dialog view-model logic for editing an RTE event. It binds the runnable that
 * the event starts, edits the event's mode-disabling dependencies through a selection dialog, and
 * shows read-only wait-point and activation text. Sub-view-models are built lazily on first
 * property access. BeforeOpeningDialog subscribes to the runnable descriptor so derived classes
 * refresh through RefreshAfterRunnablePropertiesChanged, and BeforeClosingDialog unsubscribes and
 * disposes what was created. Mode-disabling edits detach the grid from the model collection, apply
 * removals and additions inside one user transaction, then reattach it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.RteEvents;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.RModeInAtomicSwcInstanceRefSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    public abstract class BaseRteEventViewModel<TNamedEntity, TDialog> : NamedEntityPropertyViewModel<TNamedEntity, TDialog>
        where TNamedEntity : IRTEEvent, IIdentifiable
        where TDialog : BaseView, new()
    {
        internal const string ADVANCED_TAB_NAME = "Advanced";
        /// <summary>
        /// Built lazily by ModeDisablingDependencies and set back to null on close, so reopening
        /// builds a new grid bound to the current element.
        /// </summary>
        protected GridCollectionViewModel<IRModeInAtomicSwcInstanceRef, RModeInAtomicSwcInstanceRefWrapper> modeDisablingDependencies;
        protected TabItem selectedTabItem;
        private ORPropertyDescriptorViewModel<IRunnableEntity> startOnEventRef;

        protected abstract void RefreshAfterRunnablePropertiesChanged();

        public ORPropertyDescriptorViewModel<IRunnableEntity> StartOnEventRef
        {
            get
            {
                // The descriptor is built once; the OnhandlesRunnable filter limits selectable
                // runnables to those with the same owner as the event.
                return startOnEventRef
                    ?? (startOnEventRef = new ORPropertyDescriptorViewModel<IRunnableEntity>(Element.StartOnEventRef, this, "StartOnEventRef", OnhandlesRunnable));
            }
        }

        public GridCollectionViewModel<IRModeInAtomicSwcInstanceRef, RModeInAtomicSwcInstanceRefWrapper> ModeDisablingDependencies
        {
            get
            {
                if (modeDisablingDependencies == null)
                {
                    modeDisablingDependencies = new GridCollectionViewModel<IRModeInAtomicSwcInstanceRef, RModeInAtomicSwcInstanceRefWrapper>(Element.DisabledModeIrefs, AddModeDisablingDependencies, this);
                    // The grid listens to the model collection so outside changes reach the view;
                    // BeforeClosingDialog removes this handler before disposing the grid.
                    Element.DisabledModeIrefs.CollectionChanged += modeDisablingDependencies.OnCollectionChanged;
                }

                return modeDisablingDependencies;
            }
        }

        public string WaitPoints
        {
            get
            {
                var waitPointNames = new List<string>();
                // Each referencing wait point is listed as "name (runnable)", with its owner cast
                // to a runnable; for example, wait point WP1 in runnable R1 gives "WP1 (R1)".
                foreach (var waitPoint in Element.GetReferencingWaitPoints())
                {
                    var runnable = (IRunnableEntity)waitPoint.Owner;

                    waitPointNames.Add($"{waitPoint.ShortName.Value} ({runnable.ShortName.Value})");
                }

                if (waitPointNames.Any())
                {
                    return string.Join(", ", waitPointNames);
                }
                else
                {
                    return Resources.NoWaitPointIsUnblockingThisEvent;
                }
            }
        }

        public string ActivationInfo
        {
            get
            {
                var activationInfo = Element.GetActivationInfo();
                if (string.IsNullOrEmpty(activationInfo))
                {
                    // Null or empty activation info is shown as a single space.
                    return " ";
                }
                else
                {
                    return activationInfo;
                }
            }
        }

        /// <summary>
        /// Used as the grid's add callback; AddModeIrefs always returns null, so the grid gets no
        /// item back and the selection is applied to the model collection directly.
        /// </summary>
        internal IRModeInAtomicSwcInstanceRef AddModeDisablingDependencies()
        {
            return AddModeIrefs(this);
        }

        internal IRModeInAtomicSwcInstanceRef AddModeIrefs(BaseRteEventViewModel<TNamedEntity, TDialog> viewModel)
        {
            var dialog = new ModeIrefSelectionDialog(viewModel.Element, ModeIrefSelectionDialog.ModeIrefType.DisabledModeIrefs);
            if ((bool)DialogManager.ShowSelectionDialog(dialog, new SelectionDialogConfiguration { RootElement = viewModel.Element.Owner }))
            {
                var updatedModeIrefs = dialog.SelectedModeIrefs;
                // Snapshot copy, so removing from the live collection inside the loop does not
                // change the sequence being enumerated.
                var oldModeDisablingDependencies = viewModel.Element.DisabledModeIrefs.ToList();

                // BeginDataUpdate and the detached handler keep the grid from reacting to each
                // single Remove or AddNew; both are undone after the transaction.
                modeDisablingDependencies.BeginDataUpdate();
                viewModel.Element.DisabledModeIrefs.CollectionChanged -= viewModel.ModeDisablingDependencies.OnCollectionChanged;
                using (UserTransactionManager.CreateTransaction("UpdatingData(DomainDialogs.SoftwareSystems)", Resources.UpdatingDataTransaction))
                {
                    // Remove the modeIrefs not selected in the view.
                    foreach (var modeIref in oldModeDisablingDependencies)
                    {
                        // An existing reference survives only if the selection still holds its
                        // mode declaration with the same context port.
                        if (!updatedModeIrefs.ContainsModeDeclaration(modeIref.TargetModeDeclarationRef.Value, modeIref.ContextPortRef.ValueAs<IAbstractRequiredPortPrototype>()))
                        {
                            viewModel.Element.DisabledModeIrefs.Remove(modeIref);
                        }
                    }

                    // Create the new modeIref which is selected in the view.
                    foreach (var item in updatedModeIrefs)
                    {
                        // Example: selection {A on P1, B on P1} against existing {A on P1, C on
                        // P2} removes C on P2, adds B on P1 and leaves A on P1 untouched, so no
                        // duplicate is created.
                        if (!ContainsDisabledModeIref(viewModel, item))
                        {
                            AddDisabledModeIref(viewModel, item);
                        }
                    }
                }
                viewModel.Element.DisabledModeIrefs.CollectionChanged += viewModel.ModeDisablingDependencies.OnCollectionChanged;
                modeDisablingDependencies.EndDataUpdate();
            }

            return null;
        }

        private static bool ContainsDisabledModeIref(BaseRteEventViewModel<TNamedEntity, TDialog> viewModel, ModeIrefSelection modeIrefSelection)
        {
            // Matches by SdId of both mode declaration and context port; entries with no context
            // port never match.
            return viewModel.Element.DisabledModeIrefs.Any(t => t.TargetModeDeclarationRef.Value.SdId.Equals(modeIrefSelection.ModeDeclaration.SdId)
                                                                && t.ContextPortRef.Value != null
                                                                && t.ContextPortRef.Value.SdId.Equals(modeIrefSelection.RPortPrototype.SdId));
        }

        private static void AddDisabledModeIref(BaseRteEventViewModel<TNamedEntity, TDialog> viewModel, ModeIrefSelection item)
        {
            // AddNew places the entry in the collection first, then its references are filled in.
            var modeIref = viewModel.Element.DisabledModeIrefs.AddNew();
            modeIref.TargetModeDeclarationRef.TrySet(item.ModeDeclaration);
            // Context port and mode group are set only when the mode declaration belongs to a mode
            // declaration group, and the group prototype only when the port's interface is a mode
            // switch interface.
            if (item.ModeDeclaration.Owner is IModeDeclarationGroup)
            {
                modeIref.ContextPortRef.TrySet((IContextPortRef)item.RPortPrototype);

                if (item.RPortPrototype.GetInterface() is IModeSwitchInterface interfaceRef)
                {
                    modeIref.ContextModeDeclarationGroupPrototypeRef.TrySet(interfaceRef.ModeGroup.Value);
                }
            }
        }

        public override void BeforeOpeningDialog()
        {
            // Paired with the call passing true in BeforeClosingDialog.
            AddEntityPropertyChangedEvent(false);
            // Both an edit of the selected runnable and the choice of another runnable lead to
            // RefreshAfterRunnablePropertiesChanged.
            StartOnEventRef.ElementPropertiesChanged += StartOnEventRefOnElementPropertiesChanged;
            StartOnEventRef.SelectedElementChanged += StartOnEventRefOnElementPropertiesChanged;
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            // Skipped when the descriptor was never created.
            if (startOnEventRef != null)
            {
                startOnEventRef.ElementPropertiesChanged -= StartOnEventRefOnElementPropertiesChanged;
                startOnEventRef.SelectedElementChanged -= StartOnEventRefOnElementPropertiesChanged;
                startOnEventRef.Dispose();
            }

            if (modeDisablingDependencies != null)
            {
                // The handler is removed before disposal so the model collection no longer calls
                // into the disposed grid.
                Element.DisabledModeIrefs.CollectionChanged -= modeDisablingDependencies.OnCollectionChanged;
                modeDisablingDependencies.Dispose();
            }

            // Cleared so ModeDisablingDependencies builds and subscribes a fresh grid if the
            // dialog is opened again.
            modeDisablingDependencies = null;

            AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // An empty property name signals that all properties changed, so every binding,
            // including WaitPoints and ActivationInfo, re-reads on each tab switch.
            OnPropertyChanged("");
            // The grid is refreshed only for the mode-disabling tab, found by comparing its header
            // with the localized title.
            if (SelectedTabItem != null && SelectedTabItem.Header.Equals(Resources.TabTitleModeDisablingDependencies))
            {
                ModeDisablingDependencies.Refresh();
            }

            base.OnSelectedTabChange();
        }

        protected List<IPortPrototype> GetPortPrototypes()
        {
            // Ports exist only when the event sits in an internal behavior owned by an atomic
            // software component; otherwise an empty list is returned.
            if (!(Element.Owner is ISwcInternalBehavior swcInternBehav && swcInternBehav.Owner is IAtomicSwComponentType atomicSwc))
            {
                return new List<IPortPrototype>();
            }
         
            return atomicSwc.Ports.ToList();
        }

        private void StartOnEventRefOnElementPropertiesChanged()
        {
            RefreshAfterRunnablePropertiesChanged();
        }

        private bool OnhandlesRunnable(IRunnableEntity runnable)
        {
            // Only runnables whose owner has the same SdId as the event's owner qualify.
            return (runnable.Owner.SdId == Element.Owner.SdId);
        }
    }
}
