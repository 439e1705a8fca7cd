/*
 * Edits which component type a software component prototype references. Three lazily created relay
 * commands select, clear or open that type, and each edit raises a change notification for
 * ComponentType so bound views re-read it. The ComponentType getter rebuilds its validation errors
 * on every read. When the dialog's context is an ECU configuration and the prototype is owned
 * directly by that configuration's ECU flat view type, the getter also flags composition types. In
 * that case selection is restricted to candidates the configuration accepts, unless the prototype
 * is derived from the source system. BeforeClosingDialog disposes whichever commands were created
 * before the base class cleans up.
 */
using System;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.GuiFoundation.ViewModels;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwComponentPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components
{
    /// <summary>
    /// ViewModel for SwComponentPrototype.
    /// </summary>
    [EntityType(typeof(ISwComponentPrototype))]
    [EntityTypeInContext(typeof(ISwComponentPrototype), typeof(IEcuConfiguration))]
    [License(LicenseType.SystemDesk)]
    public class SwComponentPrototypeViewModel : NamedEntityPropertyViewModel<ISwComponentPrototype, SwComponentPrototypeView>
    {
        #region Commands

        /// <summary>
        /// These stay null until the matching command property is first read, which is why
        /// BeforeClosingDialog checks each one before disposing it.
        /// </summary>
        private RelayCommand selectComponentTypeCommand;
        private RelayCommand deleteComponentTypeCommand;
        private RelayCommand propertiesComponentTypeCommand;


        /// <summary>
        /// Command to set and select component type.
        /// </summary>
        public ICommand SelectComponentTypeCommand => selectComponentTypeCommand ?? (selectComponentTypeCommand = new RelayCommand(SelectComponentType, CanSelectComponentType));

        /// <summary>
        /// Command to delete component type.
        /// </summary>
        public ICommand DeleteComponentTypeCommand => deleteComponentTypeCommand ?? (deleteComponentTypeCommand = new RelayCommand(DeleteComponentType, CanDeleteComponentType));

        /// <summary>
        /// Command to show properties of component type.
        /// </summary>
        public ICommand PropertiesComponentTypeCommand => propertiesComponentTypeCommand ?? (propertiesComponentTypeCommand = new RelayCommand(PropertiesComponentType,
            o => Element.TypeTref.Value != null));

        #endregion

        #region Constructor

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public SwComponentPrototypeViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 2080;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Dispose local object instances.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // A command exists only if its property was read, so each dispose is guarded
            // separately; base cleanup runs after all three.
            if (selectComponentTypeCommand != null)
            {
                selectComponentTypeCommand.Dispose();
            }

            if (deleteComponentTypeCommand != null)
            {
                deleteComponentTypeCommand.Dispose();
            }

            if (propertiesComponentTypeCommand != null)
            {
                propertiesComponentTypeCommand.Dispose();
            }
            base.BeforeClosingDialog();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the component type as string.
        /// </summary>
        public string ComponentType
        {
            get
            {
                // Errors for this property are cleared at the start of every read, so the returned
                // text and the reported errors always describe the reference's current state
                // whenever a binding re-reads after OnPropertyChanged.
                DeleteError(nameof(ComponentType));

                if (Element.TypeTref.Value != null)
                {
                    // A composition type is still displayed by its short name, but it gets an
                    // error when the prototype sits directly in the context ECU configuration's
                    // flat view type.
                    if (Element.TypeTref.Value is ICompositionSwComponentType)
                    {
                        var ecuConfiguration = ContextElement as IEcuConfiguration;
                        if (ecuConfiguration != null && Element.Owner == ecuConfiguration.GetEcuFlatViewType())
                        {
                            AddError(nameof(ComponentType), Resources.ErrorProviderEcuFlatViewNoCompositions, Severity.Error);
                        }
                    }
                    return Element.TypeTref.Value.ShortName.Value;
                }
                else
                {
                    // The reference did not resolve. An unset reference yields an empty string
                    // with no error. Any other access error is reported, and the stored path from
                    // the export information is shown, so a dangling reference still tells the
                    // user what it pointed to.
                    if (Element.TypeTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.ReferenceIsUnset)
                    {
                        AddError(nameof(ComponentType), Element.TypeTref.AUTOSARReference.MessageText, Severity.Error);
                        return Element.TypeTref.AUTOSARReference.ExportInformation.Path;
                    }
                    return string.Empty;
                }
            }
        }

        #endregion

        #region Private Methods        

        /// <summary>
        /// Check if component type could be changed.
        /// </summary>
        /// <param name="obj">Event argument.</param>
        /// <returns>Returns true if component type could be changed.</returns>
        private bool CanSelectComponentType(object obj)
        {
            // Choosing a type depends only on the prototype being writeable, whether or not a type
            // is already set.
            return Element.CheckIsWriteable();
        }

        /// <summary>
        /// Check if component type could be deleted.
        /// </summary>
        /// <param name="obj">Event argument.</param>
        /// <returns>Returns true if component type could be deleted.</returns>
        private bool CanDeleteComponentType(object obj)
        {
            // Clearing needs the reference to permit it and some reference to be set, resolved or
            // dangling, so a broken path can be removed as well as a valid one.
            return Element.TypeTref.CheckClear() && Element.TypeTref.AUTOSARReference.AccessError != ORTargetAccessErrorKind.ReferenceIsUnset;
        }

        /// <summary>
        /// Delete component type.
        /// </summary>
        /// <param name="obj">Event argument.</param>
        private void DeleteComponentType(object obj)
        {
            // The notification is raised only when clearing succeeded, so a failed attempt leaves
            // the displayed name unchanged.
            if (Element.TrySetTypeTref(null))
            {
                OnPropertyChanged(nameof(ComponentType));
            }
        }

        /// <summary>
        /// Show Properties of component type.
        /// </summary>
        /// <param name="obj">Event argument.</param>
        private void PropertiesComponentType(object obj)
        {
            // This repeats the command's CanExecute test. After the dialog closes, the name is
            // re-read because the type may have been edited there.
            if (Element.TypeTref.Value != null)
            {
                DialogManager.ShowDialog((object)Element.TypeTref.Value, this);
                OnPropertyChanged(nameof(ComponentType));
            }
        }

        /// <summary>
        /// Select and set a component type for the prototype.
        /// </summary>
        /// <param name="obj">Event argument.</param>
        private void SelectComponentType(object obj)
        {
            // A null filter means the selection dialog offers every candidate. The filter is
            // applied only when the prototype is directly in the ECU flat view and not derived
            // from the source system. In that case only types the configuration accepts for its
            // flat view are listed.
            Predicate<ITypeTref> canBeAddedToEcuFlatView = null;
            var ecuConfiguration = ContextElement as IEcuConfiguration;
            if (ecuConfiguration != null && Element.Owner == ecuConfiguration.GetEcuFlatViewType() && !ecuConfiguration.IsDerivedFromSourceSystem(Element))
            {
                canBeAddedToEcuFlatView = ecuConfiguration.CanBeAddedToEcuFlatView;
            }

            // The current type, if any, is preselected so that confirming without a change keeps
            // it.
            var config = new SelectionDialogConfiguration<ITypeTref>
            {
                PreSelectedElements = new IBaseElement[] { Element.TypeTref.Value },
                ElementFilter = canBeAddedToEcuFlatView
            };
            var dialogResult = DialogManager.ShowSelectionDialog(config);
            // The code continues only if the dialog was confirmed and returned at least one
            // element, and it uses only the first one.
            if (dialogResult && dialogResult.GetSelectedElements() != null && dialogResult.GetSelectedElements().Any())
            {
                var checkResult = Element.TrySetTypeTref((torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components.ISwComponentType)dialogResult.GetSelectedElements().First());
                // A failed assignment is shown to the user unless the failure was the user
                // cancelling. The notification below runs in either case so the view shows
                // whatever state resulted.
                if (!checkResult && !(checkResult.Exception is torneTec.SystemDesk.DomainModel.Exceptions.UserCanceledOperationException))
                {
                    checkResult.Message.Submit().Display();
                }
                OnPropertyChanged(nameof(ComponentType));
            }
        }
      
        #endregion
        /// <summary>
        /// True if the context element is an ECU configuration, this component is a direct child of the ECU flat view and it is derived from the source system, else false.
        /// </summary>
        public bool IsEcuConfigurationContextAndInheritedBySystem => ContextElement is IEcuConfiguration ecuConfigurationContext &&
                                      Element != null &&
                                      Element.Owner == ecuConfigurationContext.GetEcuFlatViewType() &&
                                      ecuConfigurationContext.IsDerivedFromSourceSystem(Element);
    }
}
