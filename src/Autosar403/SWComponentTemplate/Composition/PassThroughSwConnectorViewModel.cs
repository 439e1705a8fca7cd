using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    [EntityType(typeof(IPassThroughSwConnector))]
    [License(global::torneTec.SystemDesk.Components.LicenseType.AUTOSAR)]
    public class PassThroughSwConnectorViewModel : BaseSwConnectorViewModel<IPassThroughSwConnector, PassThroughSwConnectorView>
    {
        public PassThroughSwConnectorViewModel()
        {
            // These numbers are passed on to the base view model as they stand and are not derived
            // here.
            MainModuleNumber = 101;
            SubModuleNumber = 710;

            GeneralContextId = 2120;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        #region Properties

        /// <summary>
        /// Gets the source connection name
        /// </summary>
        public string SourceConnectionName
        {
            get
            {
                // An unset provided port gives an empty name rather than null, so the bound text
                // stays blank.
                if (Element.ProvidedOuterPortRef.Value != null)
                    return Element.ProvidedOuterPortRef.Value.ShortName.Value;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the target connection name
        /// </summary>
        public string TargetConnectionName
        {
            get
            {
                // An unset required port gives an empty name rather than null, so the bound text
                // stays blank.
                if (Element.RequiredOuterPortRef.Value != null)
                    return Element.RequiredOuterPortRef.Value.ShortName.Value;
                return string.Empty;
            }
        }

        #endregion Properties

        #region Public methods
        /// <summary>
        /// Initializes the dialog to show or hide required objects before opening the dialog.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Gets called before the dialog will be closed.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();
        }
        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Select a new source connection with selection dialog
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void SelectSourceConnection(object obj)
        {
            // Candidates are limited to provided and provider-required ports below the connector's
            // owner, with the current port preselected.
            var viewModel = new PPRPrototypeSelectionDialog();
            SelectionDialogConfiguration configuration = new SelectionDialogConfiguration
            {
                RootElement = Element.Owner,
                PreSelectedElements = new[]
                {
                    Element.ProvidedOuterPortRef.Value
                }
            };

            SelectionDialogResult result = DialogManager.ShowSelectionDialog(viewModel, configuration);
            // A cancelled selection leaves the reference and the shown name unchanged.
            if (result != false)
            {
                // Only the first selected port is used; a selection that is neither a provided nor
                // a provider-required port sets nothing.
                var selectedElement = result.GetSelectedElements().OfType<IPortPrototype>().FirstOrDefault();
                // The provided case is tested before the provider-required one, so a port matching
                // both goes through the first branch.
                if (selectedElement is IPPortPrototype)
                    Element.ProvidedOuterPortRef.TrySet(result.GetSelectedElements().OfType<IPPortPrototype>().FirstOrDefault());
                else if (selectedElement is IPRPortPrototype)
                    Element.ProvidedOuterPortRef.TrySet(result.GetSelectedElements().OfType<IPRPortPrototype>().FirstOrDefault());

                // The name is refreshed even when nothing was set, because the binding reads the
                // reference and not a stored copy.
                OnPropertyChanged(nameof(SourceConnectionName));
            }
        }

        /// <summary>
        /// Select a new target connection with selection dialog
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void SelectTargetConnection(object obj)
        {
            // Candidates are limited to required and provider-required ports below the connector's
            // owner, with the current port preselected.
            var viewModel = new RPRPrototypeSelectionDialog();
            SelectionDialogConfiguration configuration = new SelectionDialogConfiguration
            {
                RootElement = Element.Owner,
                PreSelectedElements = new[]
                {
                    Element.RequiredOuterPortRef.Value
                }
            };

            SelectionDialogResult result = DialogManager.ShowSelectionDialog(viewModel, configuration);
            if (result != false)
            {
                // Only the first selected port is used; a selection that is neither a required nor
                // a provider-required port sets nothing.
                var selectedElement = result.GetSelectedElements().OfType<IPortPrototype>().FirstOrDefault();
                // The required case is tested before the provider-required one, so a port matching
                // both goes through the first branch.
                if (selectedElement is IRPortPrototype)
                    Element.RequiredOuterPortRef.TrySet(result.GetSelectedElements().OfType<IRPortPrototype>().FirstOrDefault());
                else if (selectedElement is IPRPortPrototype)
                    Element.RequiredOuterPortRef.TrySet(result.GetSelectedElements().OfType<IPRPortPrototype>().FirstOrDefault());

                OnPropertyChanged(nameof(TargetConnectionName));
            }
        }

        /// <summary>
        /// Delete the source connection
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void DeleteSourceConnection(object obj)
        {
            // Clearing the reference makes the shown name empty and disables the delete command
            // until a port is set again.
            Element.ProvidedOuterPortRef.Clear();
            OnPropertyChanged(nameof(SourceConnectionName));
        }

        /// <summary>
        /// Checks if the source connection is deletable
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override bool CanDeleteSourceConnection(object obj)
        {
            // Deleting is offered only while a provided port is referenced.
            return Element.ProvidedOuterPortRef.Value != null;
        }

        /// <summary>
        /// Delete the target connection
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void DeleteTargetConnection(object obj)
        {
            Element.RequiredOuterPortRef.Clear();
            OnPropertyChanged(nameof(TargetConnectionName));
        }

        /// <summary>
        /// Checks if the target connection is deletable
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override bool CanDeleteTargetConnection(object obj)
        {
            // Deleting is offered only while a required port is referenced.
            return Element.RequiredOuterPortRef.Value != null;
        }

        /// <summary>
        /// Show properties of source connection
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void PropertiesSourceConnection(object obj)
        {
            // Nothing opens without a dialog manager or while the dialog is read-only.
            if (DialogManager != null && !IsReadOnly)
            {
                DialogManager.ShowDialog(Element.ProvidedOuterPortRef.Value, this);

                // The port dialog may rename the port, so the shown name is read again once it
                // closes.
                OnPropertyChanged(nameof(SourceConnectionName));
            }
        }

        /// <summary>
        /// Show properties of target connection
        /// </summary>
        /// <param name="obj">The object parameter of the command</param>
        protected override void PropertiesTargetConnection(object obj)
        {
            if (DialogManager != null && !IsReadOnly)
            {
                DialogManager.ShowDialog(Element.RequiredOuterPortRef.Value, this);

                // The port dialog may rename the port, so the shown name is read again once it
                // closes.
                OnPropertyChanged(nameof(TargetConnectionName));
            }
        }

        #endregion Protected methods
    }
}
