using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent
{
    /// <summary>
    ///   This class represents a View Model for the Atomic SW Component Type.
    /// </summary>
    /// <typeparam name="TNamedEntity"> Entity that is represented in the View Model. </typeparam>
    /// <typeparam name="TDialog"> View that is used for opening the view. </typeparam>
    public abstract class BaseAtomicSwComponentTypeViewModel<TNamedEntity, TDialog> :
        BaseSwComponentTypeViewModel<TNamedEntity, TDialog>
        where TNamedEntity : IAtomicSwComponentType, IIdentifiable
        where TDialog : BaseView, new()
    {
        private RelayCommand deleteInternalBehavior;
        private bool fixSymbol;
        private RelayCommand newInternalBehavior;
        private RelayCommand propertiesInternalBehavior;

        /// <summary>
        ///   Gets the delete command for internal behavior.
        /// </summary>
        public ICommand DeleteInternalBehaviorCommand =>
            this.deleteInternalBehavior ?? (
                                               this.deleteInternalBehavior =
                                                   new RelayCommand(DeleteInternalBehavior,
                                                                    CanDeleteInternalBehavior));

        /// <summary>
        ///   Gets the internal behavior of the currently selected atomic sw
        ///   component.
        /// </summary>
        public string InternalBehavior =>
            this.Element.InternalBehaviors.Count > 0
                ? this.Element.InternalBehaviors.ElementAt(0).ShortName.Value
                : string.Empty;

        /// <summary>
        ///   Gets the new command for internal behavior.
        /// </summary>
        public ICommand NewInternalBehaviorCommand =>
            this.newInternalBehavior ?? (
                                            this.newInternalBehavior =
                                                new RelayCommand(NewInternalBehavior, CanNewInternalBehavior));

        /// <summary>
        ///   Gets the properties command for internal behavior.
        /// </summary>
        public ICommand PropertiesInternalBehaviorCommand =>
            this.propertiesInternalBehavior ?? (
                                                   this.propertiesInternalBehavior =
                                                       new RelayCommand(PropertiesInternalBehavior,
                                                                        CanPropertiesInternalBehavior));

        /// <summary>
        ///   Gets or sets symbol of the selected atomic sw component type.
        /// </summary>
        public string Symbol
        {
            // While SymbolPropsOnPropertyChanged runs, a blank placeholder is returned so bindings
            // see a changed value and refresh; the real symbol is read again afterwards.
            get => this.fixSymbol ? "  " : this.Element.Symbol();
            set
            {
                // The value is always passed on to the model; the check result only updates the
                // error shown for "Symbol" and never blocks the input.
                var checkResult = this.Element.TrySetSymbol(value);
                this.UpdateErrorState(checkResult.MessageText, "Symbol",
                                      torneTec.SystemDesk.Core.Severity.NONE);
            }
        }

        /// <summary>
        ///   Detach from events etc.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Commands are disposed before the symbol handler is removed and before the base
            // cleanup runs.
            this.newInternalBehavior?.Dispose();
            this.deleteInternalBehavior?.Dispose();
            this.propertiesInternalBehavior?.Dispose();
            // Pairs with the subscription in BeforeOpeningDialog; without it the model's
            // SymbolProps would keep this view model alive.
            this.Element.SymbolProps.PropertyChanged -= SymbolPropsOnPropertyChanged;
            base.BeforeClosingDialog();
        }

        /// <summary>
        ///   Sets change handling on swSymbols.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            // Base setup runs first, then the handler is attached, so no symbol change reaches
            // this view model before the base is ready.
            base.BeforeOpeningDialog();
            this.Element.SymbolProps.PropertyChanged += SymbolPropsOnPropertyChanged;
        }

        /// <summary>
        ///   Determines if the delete internal behavior command can be executed.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        /// <returns> True if the command can be executed otherwise false. </returns>
        protected bool CanDeleteInternalBehavior(object obj)
        {
            return (this.Element != null) && (this.Element.InternalBehaviors.Count > 0);
        }

        /// <summary>
        ///   Determines if the new command for internal behavior can be executed.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        /// <returns> True if the command can be executed otherwise false. </returns>
        protected bool CanNewInternalBehavior(object obj)
        {
            // Only one internal behavior is handled, so New is enabled only while the component
            // has none.
            return (this.Element != null) && (this.Element.InternalBehaviors.Count == 0);
        }

        /// <summary>
        ///   Determines if the properties command for internal behavior can be executed.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        /// <returns> True if the command can be executed otherwise false. </returns>
        protected bool CanPropertiesInternalBehavior(object obj)
        {
            return (this.Element != null) && (this.Element.InternalBehaviors.Count > 0);
        }

        /// <summary>
        ///   Deletes the internal behavior of the selected atomic sw component type.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        protected void DeleteInternalBehavior(object obj)
        {
            if (this.Element.InternalBehaviors.Count > 0)
            {
                // The display is refreshed only when the delete reports success.
                if (this.Element.InternalBehaviors.First().DeleteForComfortableAccess())
                {
                    OnPropertyChanged(() => InternalBehavior);
                }
            }
        }

        /// <summary>
        ///   Generates a new internal behavior for the selected atomic sw component type.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        protected void NewInternalBehavior(object obj)
        {
            if (this.Element.InternalBehaviors.Count == 0)
            {
                var checkResult =
                    this.Element.InternalBehaviors.TryAddNew(
                        out ISwcInternalBehavior newSwcInternalBehavior,
                        true);
                // Runs before the success check, so a failed add shows its message against
                // InternalBehavior.
                UpdateErrorState(checkResult, () => InternalBehavior);
                if ((bool)checkResult && (newSwcInternalBehavior != null))
                {
                    // Raised both before and after the nested dialog, because the new behavior's
                    // short name can change while that dialog is open.
                    this.OnPropertyChanged(() => this.InternalBehavior);
                    this.DialogManager.ShowDialog(newSwcInternalBehavior, this);
                    this.OnPropertyChanged(() => this.InternalBehavior);
                }
            }
        }

        /// <summary>
        ///   Executes clean up when changing tabs.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            // A symbol error belongs to the tab where the symbol was entered, so it is cleared
            // when the user switches tabs.
            this.DeleteError("Symbol");
            base.OnSelectedTabChange();
        }

        /// <summary>
        ///   Acquires properties of the internal behavior of the selected atomic sw
        ///   component type.
        /// </summary>
        /// <param name="obj"> Command parameters. Not used in that method. </param>
        protected void PropertiesInternalBehavior(object obj)
        {
            if (this.Element.InternalBehaviors.Count > 0)
            {
                this.DialogManager.ShowDialog(this.Element.InternalBehaviors.First(), this);
                // The behavior's short name may have been edited in the properties dialog, so the
                // displayed name is refreshed afterwards.
                OnPropertyChanged(() => InternalBehavior);
            }
        }

        private void SymbolPropsOnPropertyChanged(object sender,
                                                  PropertyChangedEventArgs
                                                      propertyChangedEventArgs)
        {
            // An empty name refreshes every property; the flag makes Symbol read differently for
            // that refresh so its binding updates too.
            this.fixSymbol = true;
            OnPropertyChanged(string.Empty);
            this.fixSymbol = false;
            OnPropertyChanged(() => Symbol);
        }
    }
}
