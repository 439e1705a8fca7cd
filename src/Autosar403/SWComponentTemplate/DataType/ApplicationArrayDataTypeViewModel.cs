/*
 * Backs the dialog that edits an IApplicationArrayDataType by exposing the element type reference,
 * maximum element count, array size semantics, dynamic size profile and size handling as bindable
 * properties. Getters read the wrapped model element and setters write through its TrySet methods.
 * BeforeOpeningDialog creates a ConsistentAdtRemapImpl and a SwDataDefPropsControlViewModel with
 * category ARRAY for the same element, and BeforeClosingDialog disposes them along with any
 * commands that were built, so the two calls bracket every use of these helpers. Three lazily
 * built commands let the user pick, clear or open the element type, and change notifications
 * afterwards make derived values such as ElementText and VsaVisible re-read the model.
 */
using System;
using System.Linq;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.ApplicationCompositeElementDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// View model of the application array data type dialog.
    /// </summary>
    [EntityType(typeof(IApplicationArrayDataType))]
    [License(torneTec.SystemDesk.Components.LicenseType.MassProduction)]
    public class ApplicationArrayDataTypeViewModel : NamedEntityPropertyViewModel<IApplicationArrayDataType, ApplicationArrayDataTypeView>, IConsistentAdtRemapViewModel
    {
        public ApplicationArrayDataTypeViewModel()
        {
            // Context and module numbers are assigned as they stand; apart from GeneralContextId
            // they match the internal triggering point view model, and only this dialog also sets
            // a minimum height.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 560;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 460;
        }


        #region Properties

        /// <summary>
        /// Gets Element Text
        /// </summary>
        public String ElementText
        {
            get
            {
                // With no element type referenced the text box shows an empty string rather than
                // null.
                if (base.Element.ElementTypeTRef != null)
                    return base.Element.ElementTypeTRef.ShortName.Value;
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets Max Numbers of Elements
        /// </summary>
        public string MaxNumbersOfElements
        {
            get
            {
                // Yields null, not an empty string, while the wrapped element's Element value is
                // unset; otherwise the count is shown as readable text.
                return base.Element.Element.Value != null ? base.Element.MaxNumberOfElements.ReadableContent() : null;
            }
            set
            {
                // The raw text goes straight to the model; no parsing or validation happens in the
                // view model.
                base.Element.TrySetMaxNumberOfElements(value);
            }
        }

        /// <summary>
        /// Gets all items of <see cref="ArraySizeSemanticsEnum" />
        /// </summary>
        public Array ArraySizeSemanticsValues => Enum.GetValues(typeof(ArraySizeSemanticsEnum));

        /// <summary>
        /// Gets or sets ArraySizeSemantic of wrapped element
        /// </summary>   
        public ArraySizeSemanticsEnum ArraySizeSemantic
        {
            get => base.Element.ArraySizeSemantics;
            set
            {
                // Bindings for VsaVisible, DynamicArraySizeProfile and ArraySizeHandling are
                // refreshed after the write because VsaVisible is computed from ArraySizeSemantics
                // and has no setter of its own to raise a notification.
                base.Element.TrySetArraySizeSemantics(value);
                OnPropertyChanged("VsaVisible");
                OnPropertyChanged("DynamicArraySizeProfile");
                OnPropertyChanged("ArraySizeHandling");
            }
        }

        /// <summary>
        /// Gets items of DynamicArraySizeProfile 
        /// </summary>
        public Array DynamicArraySizeProfileValues => ApplicationDataTypeInfo.VsaProfiles;
       

        /// <summary>
        /// Gets or sets DynamicArraySizeProfile of wrapped element
        /// </summary> 
        public string DynamicArraySizeProfile
        {
            get => base.Element.DynamicArraySizeProfile.Value;
            set => base.Element.DynamicArraySizeProfile.TrySet(value);
        }

        /// <summary>
        /// Gets all items of <see cref="ArraySizeHandlingEnum" />
        /// </summary>
        public Array ArraySizeHandlingValues => Enum.GetValues(typeof(ArraySizeHandlingEnum));


        /// <summary>
        /// Gets or sets ArraySizeHandling of wrapped element
        /// </summary>    
        public ArraySizeHandlingEnum ArraySizeHandling
        {
            get => base.Element.ArraySizeHandling;
            set => base.Element.TrySetArraySizeHandling(value);
        }

        /// <summary>
        /// True only for VARIABLESIZE; the ArraySizeSemantic setter raises its change notification,
        /// so switching to FIXEDSIZE or any other value hides the related controls.
        /// </summary>
        public bool VsaVisible => base.Element.ArraySizeSemantics == ArraySizeSemanticsEnum.VARIABLESIZE;

        #endregion

        protected override void OnSelectedTabChange()
        {
            // The base handles the tab switch first, then every binding is refreshed, then the
            // nested SwDataDefProps view model is told; it must already exist, so this relies on
            // BeforeOpeningDialog having run.
            base.OnSelectedTabChange();
            OnPropertyChanged("");
            SwDataDefPropsViewModel.OnSelectedTabChange();
        }

        #region Override Life cycle Events

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // Both helpers are built after the base preparation and are bound to the same wrapped
            // element; OnSelectedTabChange and BeforeClosingDialog expect them to be present.
            ConsistentAdtRemapper = new ConsistentAdtRemapImpl(this, Element);
            SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
            SwDataDefPropsViewModel.Category = "ARRAY";
        }

        public override void BeforeClosingDialog()
		{
			// The commands are created only when the view first reads them, so each one may still
			// be null here.
			selectElementCommand?.Dispose();
			clearElementCommand?.Dispose();
			propertiesElementCommand?.Dispose();
			// The remapper is disposed without a null check, so BeforeOpeningDialog must have run
			// first; the base closing step comes last, after every helper is released.
			ConsistentAdtRemapper.Dispose();
			ConsistentAdtRemapper = null;

			SwDataDefPropsViewModel?.Dispose();
            SwDataDefPropsViewModel = null;
            base.BeforeClosingDialog();
        }

        #endregion

        #region Impelement IConsistentAdtRemapViewModel

        /// <summary>
        /// Part of IConsistentAdtRemapViewModel; its lifetime runs from BeforeOpeningDialog to
        /// BeforeClosingDialog.
        /// </summary>
        public ConsistentAdtRemapImpl ConsistentAdtRemapper { get; set; }

        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel {get; private set;}


        protected override void OnOkButtonClicked()
        {
            // Tells the nested SwDataDefProps view model to refresh its bindings before the base
            // OK handling runs.
            SwDataDefPropsViewModel?.OnPropertyChanged("");
            base.OnOkButtonClicked();
        }

        #endregion

        #region Element button commands
        
        /// <summary>
        /// Backing fields for the lazily built commands; keeping them lets BeforeClosingDialog
        /// dispose only those that were actually created.
        /// </summary>
        private RelayCommand selectElementCommand;
		private RelayCommand clearElementCommand;
		private RelayCommand propertiesElementCommand;

		public ICommand SelectElementCommand => selectElementCommand ?? (selectElementCommand = new RelayCommand(SelectElement));
		public ICommand ClearElementCommand => clearElementCommand ?? (clearElementCommand = new RelayCommand(ClearElement, CanClearElement));

        /// <summary>
        /// Uses the same condition as CanPropertiesElement and CanClearElement, so the button is
        /// visible exactly when its command is enabled.
        /// </summary>
        public Boolean PropertiesIsVisible => base.Element.ElementTypeTRef != null;

		public ICommand PropertiesElementCommand => propertiesElementCommand ?? (propertiesElementCommand = new RelayCommand(PropertiesElement, CanPropertiesElement));

		private bool CanPropertiesElement(object obj)
		{
			return base.Element.ElementTypeTRef != null;
		}
		private void PropertiesElement(object obj)
		{
			// Opens the referenced element type's own dialog with this view model passed along,
			// then refreshes every binding because ElementText shows that type's ShortName, which
			// may have changed there.
			DialogManager.ShowDialog(base.Element.ElementTypeTRef, this, null, null);
			OnPropertyChanged("");
		}

        private void SelectElement(object obj)
        {
            // The current element type is preselected so that the selection dialog opens on the
            // existing choice.
            SelectionDialogConfiguration<ITypeTref> config = (new SelectionDialogConfiguration<ITypeTref>
            {
                PreSelectedElements = new IApplicationDataType[]
                {
                    base.Element.ElementTypeTRef
                }
            });
            SelectionDialogResult selectionDialogResult = DialogManager.ShowSelectionDialog(config);
            // Only a result that converts to true and holds at least one selected element is
            // applied, and only the first selected element is used; it is cast to
            // IApplicationDataType.
            if (selectionDialogResult && selectionDialogResult.GetSelectedElements() != null && selectionDialogResult.GetSelectedElements().Any())
            {
                var result = base.Element.TrySetElementTypeTRef((IApplicationDataType)selectionDialogResult.GetSelectedElements().First());
                // A rejected change shows the model's message; ElementText and PropertiesIsVisible
                // are refreshed whether or not the set succeeded.
                if (!result)
                    result.Message.Submit().Display();

                OnPropertyChanged("ElementText");
                OnPropertyChanged("PropertiesIsVisible");
            }
        }

        private void ClearElement(object obj)
        {
            // The return value is not checked. Every binding is refreshed afterwards because
            // ElementText, PropertiesIsVisible and the command enable states all depend on the
            // reference.
            base.Element.TrySetElementTypeTRef((IApplicationDataType)null);
            OnPropertyChanged("");
        }

        private bool CanClearElement(object obj)
        {
            return base.Element.ElementTypeTRef != null;
        }

        #endregion

    }
}   
