/*
 * Backs the editor for an assembly connector by showing and changing its provider and requester
 * instance references. The two name properties turn each reference into a "component.port" label.
 * The select commands open a port selection dialog, which is filtered in an ECU configuration
 * context, and then write the chosen port and focused component into a new reference. The delete
 * and properties commands act on the current reference. Every command that changes a reference
 * raises a property change for its label, so the view reads the text again; Element and
 * ContextElement come from the base view model.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    [EntityType(typeof(IAssemblySwConnector))]
    [EntityTypeInContext(typeof(IAssemblySwConnector), typeof(IEcuConfiguration))]
    [License(LicenseType.BusManager)]
    public class AssemblySwConnectorViewModel : BaseSwConnectorViewModel<IAssemblySwConnector, AssemblySwConnectorView>
    {
        #region Constructor

        /// <summary>
        /// Sets the module and context identifiers that the base view model keeps; their values are
        /// used exactly as given.
        /// </summary>
        public AssemblySwConnectorViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2100;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        #endregion

        #region ECU Configuration

        /// <summary>
        /// Indicates whether all relevant information exists to process this viewmodel for ECU Configuration
        /// </summary>
        public bool IsEcuConfigurationContextAndInheritedBySystem
        {
            get
            {
                // ContextElement is only a configuration when the dialog is opened for a connector
                // inside an ECU configuration; for any other context the cast yields null and the
                // property is false.
                IEcuConfiguration configContext = ContextElement as IEcuConfiguration;

                // The && chain short-circuits, so both component prototypes are checked for null
                // before they are passed on; the property is true only when the connector sits in
                // that configuration's ECU flat view type and both ends come from the source
                // system.
                return configContext != null &&
                       Element != null &&
                       Element.GetLeftComponentPrototype() != null &&
                       Element.GetRightComponentPrototype() != null &&
                       Element.Owner == configContext.GetEcuFlatViewType() &&
                       configContext.IsDerivedFromSourceSystem(Element.GetLeftComponentPrototype()) &&
                       configContext.IsDerivedFromSourceSystem(Element.GetRightComponentPrototype());
            }
        }

        #endregion

        #region Properties

        public string SourceConnectionName
        {
            get
            {
                // Returns an empty string when no provider reference exists; otherwise each
                // missing part gets a placeholder, so a reference to component "Ctrl" with no port
                // yields "Ctrl.~MissingPort~".
                if (Element.ProviderIref.Value is not null)
                {
                    string componentContext = "~MissingComponent~";
                    if (Element.ProviderIref.Value.ContextComponentRef.Value is not null)
                    {
                        componentContext = Element.ProviderIref.Value.ContextComponentRef.Value.ShortName.Value;
                    }

                    string portName = "~MissingPort~";
                    if (Element.ProviderIref.Value.TargetPPortRef.Value is not null)
                    {
                        portName = Element.ProviderIref.Value.TargetPPortRef.Value.ShortName.Value;
                    }

                    return componentContext + "." + portName;
                }

                return string.Empty;
            }
        }

        public string TargetConnectionName
        {
            get
            {
                // Mirrors SourceConnectionName for the requester reference, but reads the port
                // from TargetRPortRef instead of TargetPPortRef.
                if (Element.RequesterIref.Value is not null)
                {
                    string componentContext = "~MissingComponent~";
                    if (Element.RequesterIref.Value.ContextComponentRef.Value is not null)
                    {
                        componentContext = Element.RequesterIref.Value.ContextComponentRef.Value.ShortName.Value;
                    }

                    string portName = "~MissingPort~";
                    if (Element.RequesterIref.Value.TargetRPortRef.Value is not null)
                    {
                        portName = Element.RequesterIref.Value.TargetRPortRef.Value.ShortName.Value;
                    }

                    return componentContext + "." + portName;
                }

                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Opens the selection dialog for selecting a context component and a corresponding port.
        /// </summary>
        protected override void SelectSourceConnection(object obj)
        {
            // Flow: build the dialog, narrow its component list in an ECU configuration, preselect
            // the current choice, show the dialog, then build a new provider reference from the
            // result.
            ProviderIrefSelectionDialog newDialog = new ProviderIrefSelectionDialog();

            #region Evaluate ContextComponent Filter
            IBaseElement Ctx = ContextElement;
            IEcuConfiguration ecuConf = Ctx as IEcuConfiguration;
            // The filter applies only when the connector belongs to this configuration's ECU flat
            // view and the right component prototype is derived from the source system; in that
            // case the dialog offers only prototypes that are not derived from it.
            if (ecuConf != null && Element.Owner == ecuConf.GetEcuFlatViewType())
            {
                var rightCtx = Element.GetRightComponentPrototype();
                if (rightCtx != null && ecuConf.IsDerivedFromSourceSystem(rightCtx))
                {
                    newDialog.ComponentPrototypeFilter = (swc => !ecuConf.IsDerivedFromSourceSystem(swc));
                }
            }
            #endregion

            // When a reference exists, its port and context component are preselected so the
            // dialog opens on the current choice; otherwise prePort stays null and no component is
            // preselected.
            IPortPrototype prePort = null;
            if (Element.ProviderIref.Value is not null)
            {
                prePort = Element.ProviderIref.Value.TargetPPortRef.Value;
                newDialog.PreselectedContextComponent = Element.ProviderIref.Value.ContextComponentRef.Value;
            }
        
            // The tree is rooted at the connector's owner, so only elements below that owner can
            // be chosen.
            var dialogConfiguration = new SelectionDialogConfiguration
            {
                RootElement = Element.Owner,
                PreSelectedElements = new List<IBaseElement>() { prePort },
            };

            var results = DialogManager.ShowSelectionDialog(newDialog, dialogConfiguration);

            // The dialog result converts to a boolean, and the body runs only when that value is
            // true.
            if (results)
            {
                // Takes the first selected element as a port prototype; FirstOrDefault gives null
                // when nothing is selected.
                IPortPrototype selectedElement = (IPortPrototype)results.GetSelectedElements().FirstOrDefault();
                // The context component is taken from the tree's focused node rather than from the
                // selection, and is kept only if that node wraps a component prototype.
                GuiFoundation.Controls.FilteredTreeControl.ViewModels.ReferrableTreeElementViewModel focusedElement =
                    newDialog.FilteredTreeViewModel.FocusedElement.Owner as GuiFoundation.Controls.FilteredTreeControl.ViewModels.ReferrableTreeElementViewModel;
                ISwComponentPrototype contextComponentPrototype = null;
                if (focusedElement != null)
                {
                    if (focusedElement.Element is ISwComponentPrototype focusedComponentPrototype)
                    {
                        contextComponentPrototype = focusedComponentPrototype;
                    }
                }

                // Nothing changes unless a port or a component was found; otherwise SetNew(true)
                // gives a new provider reference that is filled below.
                if (selectedElement is not null || contextComponentPrototype is not null)
                {
                    var newProviderIref = Element.ProviderIref.SetNew(true);
                    // Only P ports and PR ports are stored as the target; a selected port of any
                    // other type leaves the new reference without a target port.
                    if (selectedElement is IPPortPrototype prPort)
                    {
                        newProviderIref.TargetPPortRef.Set(prPort);
                    }
                    else
                    {
                        if (selectedElement is IPRPortPrototype pprPort)
                        {
                            newProviderIref.TargetPPortRef.Set(pprPort);
                        }
                    }

                    if (contextComponentPrototype is not null)
                    {
                        newProviderIref.ContextComponentRef.Set(contextComponentPrototype);
                    }

                    // Lets bound views read SourceConnectionName again so the label shows the new
                    // reference.
                    OnPropertyChanged("SourceConnectionName");
                }
            }
        }
    
        /// <summary>
        /// Opens the selection dialog for selecting a context component and a corresponding port.
        /// </summary>
        protected override void SelectTargetConnection(object obj)
        {
            // Same flow as SelectSourceConnection, but it builds a requester reference and accepts
            // R and PR ports.
            RequesterIrefSelectionDialog newDialog = new RequesterIrefSelectionDialog();

            #region Evaluate ContextComponent Filter
            IBaseElement Ctx = ContextElement;
            IEcuConfiguration ecuConf = Ctx as IEcuConfiguration;
            // Here the filter depends on the left component prototype, while the source side
            // depends on the right one.
            if (ecuConf != null && Element.Owner == ecuConf.GetEcuFlatViewType())
            {
                var rightCtx = Element.GetLeftComponentPrototype();
                if (rightCtx != null && ecuConf.IsDerivedFromSourceSystem(rightCtx))
                {
                    newDialog.ComponentPrototypeFilter = (swc => !ecuConf.IsDerivedFromSourceSystem(swc));
                }
            }
            #endregion

            IPortPrototype prePort = null;
            // Preselection comes from the current requester reference's R port and context
            // component, when the reference exists.
            if (Element.RequesterIref.Value is not null)
            {
                prePort = Element.RequesterIref.Value.TargetRPortRef.Value;
                newDialog.PreselectedContextComponent = Element.RequesterIref.Value.ContextComponentRef.Value;
            }

            var dialogConfiguration = new SelectionDialogConfiguration
            {
                RootElement = Element.Owner,
                PreSelectedElements = new List<IBaseElement> { prePort },
            };

            var results = DialogManager.ShowSelectionDialog(newDialog, dialogConfiguration);

            if (results)
            {
                IPortPrototype selectedElement = (IPortPrototype)results.GetSelectedElements().FirstOrDefault();
                GuiFoundation.Controls.FilteredTreeControl.ViewModels.ReferrableTreeElementViewModel focusedElement =
                    newDialog.FilteredTreeViewModel.FocusedElement.Owner as GuiFoundation.Controls.FilteredTreeControl.ViewModels.ReferrableTreeElementViewModel;
                ISwComponentPrototype contextComponentPrototype = null;
                if (focusedElement != null)
                {
                    if (focusedElement.Element is ISwComponentPrototype focusedComponentPrototype)
                    {
                        contextComponentPrototype = focusedComponentPrototype;
                    }
                }

                // As on the source side, a new requester reference is created only when a port or
                // a component was found.
                if (selectedElement is not null || contextComponentPrototype is not null)
                {
                    var newRequesterIref = Element.RequesterIref.SetNew(true);
                    // R ports and PR ports are stored as TargetRPortRef; a port of any other type
                    // leaves the target unset.
                    if (selectedElement is IRPortPrototype rPort)
                    {
                        newRequesterIref.TargetRPortRef.Set(rPort);
                    }
                    else
                    {
                        if (selectedElement is IPRPortPrototype prPort)
                        {
                            newRequesterIref.TargetRPortRef.Set(prPort);
                        }
                    }

                    if (contextComponentPrototype is not null)
                    {
                        newRequesterIref.ContextComponentRef.Set(contextComponentPrototype);
                    }

                    // Refreshes the target label after the requester reference has been replaced.
                    OnPropertyChanged("TargetConnectionName");
                }
            }
        }

        /// <summary>
        /// Deletes the source connection.
        /// </summary>
        protected override void DeleteSourceConnection(object obj)
        {
            // The label is refreshed only when a reference exists and DeleteForComfortableAccess
            // returns true; if the delete reports false, nothing is raised.
            if (Element.ProviderIref.Value is not null && Element.ProviderIref.Value.DeleteForComfortableAccess())
            {
                OnPropertyChanged("SourceConnectionName");
            }
        }

        /// <summary>
        /// Determines whether the source connection can be deleted.
        /// </summary>
        protected override bool CanDeleteSourceConnection(object obj)
        {
            // Enables the delete command only while a provider reference exists, which matches the
            // guard in DeleteSourceConnection.
            return Element.ProviderIref.Value is not null;
        }

        /// <summary>
        /// Deletes the target connection.
        /// </summary>
        protected override void DeleteTargetConnection(object obj)
        {
            // Same rule as DeleteSourceConnection, applied to the requester reference and its
            // label.
            if (Element.RequesterIref.Value is not null && Element.RequesterIref.Value.DeleteForComfortableAccess())
            {
                OnPropertyChanged("TargetConnectionName");
            }
        }

        /// <summary>
        /// Determines whether the target connection can be deleted.
        /// </summary>
        protected override bool CanDeleteTargetConnection(object obj)
        {
            // Enables target deletion only while a requester reference exists.
            return Element.RequesterIref.Value is not null;
        }

        /// <summary>
        /// Opens the properties of the port in composition instance reference.
        /// </summary>
        protected override void PropertiesSourceConnection(object obj)
        {
            // The reference's own dialog opens only when a dialog manager is present and the view
            // is editable; the label change is raised right after ShowDialog returns, whatever was
            // done in it.
            if (DialogManager != null && !IsReadOnly)
            {
                DialogManager.ShowDialog(Element.ProviderIref.Value, this);
                OnPropertyChanged("SourceConnectionName");
            }
        }

        /// <summary>
        /// Opens the properties of the port in composition instance reference.
        /// </summary>
        protected override void PropertiesTargetConnection(object obj)
        {
            if (DialogManager != null && !IsReadOnly)
            {
                // Shows the requester reference's dialog with this view model passed as the second
                // argument, then refreshes the target label.
                DialogManager.ShowDialog(Element.RequesterIref.Value, this);
                OnPropertyChanged("TargetConnectionName");
            }
        }
    }
}
