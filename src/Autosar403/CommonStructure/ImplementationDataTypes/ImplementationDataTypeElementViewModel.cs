using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes
{
    /// <summary/>
    [EntityType(typeof(IImplementationDataTypeElement))]
    [License(Components.LicenseType.DomainDialogs_W)]
    public class ImplementationDataTypeElementViewModel :
        NamedEntityPropertyViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementView>
    {
        /// <summary/>
        public ImplementationDataTypeElementViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 880;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 520;
        }

		/// <summary>
		///   This method is called before the dialog is shown and 
		///   after setting the properties Element, DialogManager, IsReadOnly and all other inherited properties. 
		///   Therefore inherited properties, especially IsReadOnly properties, can be set/reset in this class here.
		/// </summary>
		public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
            // Forwards model changes to the view; the handler must be removed again in
            // BeforeClosingDialog, or the element keeps this view model alive after the dialog
            // closes.
            Element.PropertyChanged += Element_PropertyChanged;
            // Uses |= so a read-only state already set by the base class is kept; a non-writable
            // element can only make the dialog stricter, never looser.
            IsReadOnly |= !Element.CheckIsWriteable();
            // Created here rather than in the constructor because Element is only available once
            // the base class has prepared the dialog.
            this.minMaxViewModel = new MinMaxControlViewModel(Element, this, false);


            this.SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
        }

        private void Element_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        /// <summary>
        ///   This method is called when the dialog is closed to execute cleanup steps.
        ///   This method is not called if the command to display the dialog was aborted via Cancel button.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Commands are created lazily, so any of them may still be null if its button was
            // never bound; the null-conditional calls cover that.
            repairStructureCommand?.Dispose();
            selectCompuMethodCommand?.Dispose();
            clearCompuMethodCommand?.Dispose();
            selectBaseTypeCommand?.Dispose();
            clearBaseTypeCommand?.Dispose();
            selectTypeRefCommand?.Dispose();
            clearTypeRefCommand?.Dispose();
            moveDownCommand?.Dispose();
            moveUpCommand?.Dispose();
            propertyCommand?.Dispose();
            showArrayElementPropertiesCommand?.Dispose();
            newArrayElementCommand?.Dispose();
            deleteArrayElementCommand?.Dispose();
            propertiesBaseTypeCommand?.Dispose();
            propertiesScalingCommand?.Dispose();
            propertiesTypeCommand?.Dispose();

            if (minMaxViewModel != null)
            {
                this.minMaxViewModel.Dispose();
                this.minMaxViewModel = null;
            }

            // The grid collection is created lazily, so it exists only if the structure grid was
            // shown. Its handler must be detached from the model collection before disposal, or
            // later changes would reach a disposed grid.
            if (structureElements != null)
            {
                Element.SubElements.CollectionChanged -= structureElements.OnCollectionChanged;
                this.structureElements.Dispose();
                this.structureElements = null;
            }

            // Detached after the child view models are released, so no model event reaches a
            // half-torn-down dialog.
            Element.PropertyChanged -= Element_PropertyChanged;

            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.Dispose();
            }
            // Cleared even if it was already null, so OnSelectedTabChange and OnOkButtonClicked
            // cannot use a disposed child after closing.
            SwDataDefPropsViewModel = null;
            base.BeforeClosingDialog();
        }

        /// <summary>
        ///   This method is called when the selected tab has changed. 
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            // Refreshes all bindings first, because the new tab may show controls whose values
            // changed while they were hidden.
            this.OnPropertyChanged("");
            base.OnSelectedTabChange();

            if (this.minMaxViewModel != null)
            {
                this.minMaxViewModel.OnPropertyChanged("");
            }

            // Assumes BeforeOpeningDialog has run; after BeforeClosingDialog this property is
            // null.
            this.SwDataDefPropsViewModel.OnSelectedTabChange();
        }

        #region Commands

        private RelayCommand repairStructureCommand;

        /// <summary>
        ///   Command to repair a faulty structure by setting the category value.
        /// </summary>
        public ICommand RepairStructureCommand =>
            repairStructureCommand ??= new RelayCommand(RepairStructure);

        /// <summary>
        /// Repairs a structure by switching the category away and back again. Both steps are needed
        /// because setting the same category twice changes nothing, while passing through a
        /// different category forces the element to rebuild its structure for the category it ends
        /// on.
        /// </summary>
        private void RepairStructure(object obj)
        {
            // Takes the first supported category that differs from the current one, so the
            // temporary value is never the same as the final value. Example: current "VALUE" gives
            // "STRUCTURE" as the detour; any other current value gives "VALUE".
            string category1 = null;
            foreach (var cat in supportedCategories)
            {
                if (cat != SelectedCategory)
                {
                    category1 = cat;
                    break;
                }
            }
            // value for category will be set after 1st structure will be set to a different value!
            var category2 = "VALUE";

            if (supportedCategories.Contains(SelectedCategory))
            {
                category2 = SelectedCategory;
            }
            // The order matters: the detour category must be set first, otherwise the final
            // category would equal the current one and no rebuild would happen.
            Element.TrySetCategory(category1);
            Element.TrySetCategory(category2);
            // An empty property name refreshes every binding, because a category change alters the
            // visibility of nearly every control.
            OnPropertyChanged("");
        }

        private RelayCommand selectCompuMethodCommand;

        /// <summary>
        ///   Command to select a <see cref="ICompuMethod">CompuMethod</see>.
        /// </summary>
        public ICommand SelectCompuMethodCommand =>
            this.selectCompuMethodCommand ??= new RelayCommand(SelectCompuMethod);

        /// <summary>
        /// Opens a selection dialog with the current CompuMethod preselected. An empty or cancelled
        /// selection leaves the element unchanged.
        /// </summary>
        private void SelectCompuMethod(object obj)
        {
            var dialogConfig = new SelectionDialogConfiguration<ICompuMethod>
            {
                PreSelectedElements = new IBaseElement[] { Element.GetCompuMethod() }
            };
            var res = DialogManager.ShowSelectionDialog(dialogConfig);
            if (res && res.GetSelectedElements() != null && res.GetSelectedElements().Any())
            {
                // Only the first selected element is used. A rejected assignment shows its
                // message, and the notifications below still run so the view matches whatever
                // value the model kept.
                var checkResult = Element.TrySetCompuMethod((ICompuMethod)res.GetSelectedElements().First());
                if (!checkResult)
                {
                    checkResult.Message.Submit().Display();
                }

                OnPropertyChanged("CompuMethod");
                OnPropertyChanged("CompuMethodInheritanceToolTip");
                OnPropertyChanged("CompuMethodInheritanceIcon");
                OnPropertyChanged("PropertiesScalingIsVisible");
            }
        }

        private RelayCommand clearCompuMethodCommand;

        /// <summary>
        ///   Command to reset to not using any <see cref="ICompuMethod">CompuMethod</see>.
        /// </summary>
        public ICommand ClearCompuMethodCommand =>
            this.clearCompuMethodCommand ??= new RelayCommand(ClearCompuMethod, CanClearCompuMethod);

        private void ClearCompuMethod(object obj)
        {
            // Clearing relies on TrySetCompuMethod accepting null; all bindings are refreshed
            // because inheritance icon, tooltip and scaling button depend on it.
            Element.TrySetCompuMethod(null);
            OnPropertyChanged("");
        }

        private bool CanClearCompuMethod(object obj)
        {
            return Element.GetCompuMethod() != null;
        }

        private RelayCommand selectBaseTypeCommand;

        /// <summary>
        ///   Command to select a <see cref="ISwBaseType">base type</see>.
        /// </summary>
        public ICommand SelectBaseTypeCommand =>
            this.selectBaseTypeCommand ??= new RelayCommand(SelectBaseType);

        private void SelectBaseType(object obj)
        {
            var dialogConfig = new SelectionDialogConfiguration<ISwBaseType>
            {
                PreSelectedElements = new IBaseElement[] { Element.GetBaseType() }
            };
            var res = DialogManager.ShowSelectionDialog(dialogConfig);
            if (res && res.GetSelectedElements() != null && res.GetSelectedElements().Any())
            {
                // A rejected base type shows the check message, and the display is refreshed
                // anyway.
                var checkResult = Element.TrySetBaseType((ISwBaseType)res.GetSelectedElements().First());
                if (!checkResult)
                {
                    checkResult.Message.Submit().Display();
                }

                OnPropertyChanged("BaseType");
                OnPropertyChanged("PropertiesBaseTypeIsVisible");
            }
        }

        private bool CanClearBaseType(object obj)
        {
            return Element.GetBaseType() != null;
        }

        private RelayCommand clearBaseTypeCommand;

        /// <summary>
        ///   Command to reset to not using any <see cref="ISwBaseType">base type</see>.
        /// </summary>
        public ICommand ClearBaseTypeCommand =>
            this.clearBaseTypeCommand ??= new RelayCommand(ClearBaseType, CanClearBaseType);

        private void ClearBaseType(object obj)
        {
            Element.TrySetBaseType(null);
            OnPropertyChanged("");
        }

        private RelayCommand selectTypeRefCommand;

        /// <summary>
        ///   Command to select a type <see cref="IImplementationDataType">reference</see>.
        /// </summary>
        public ICommand SelectTypeRefCommand =>
            this.selectTypeRefCommand ??= new RelayCommand(SelectTypeRef);

        private void SelectTypeRef(object obj)
        {
            var dialogConfig = new SelectionDialogConfiguration<IImplementationDataType>
            {
                PreSelectedElements = new IBaseElement[] { Element.GetTypeReference() }
            };
            var res = DialogManager.ShowSelectionDialog(dialogConfig);
            if (res && res.GetSelectedElements() != null && res.GetSelectedElements().Any())
            {
                // The selected type is cast to IImplementationDataType because the selection
                // dialog is restricted to that type.
                var checkResult = Element.TrySetTypeReference((IImplementationDataType)res.GetSelectedElements().First());
                if (!checkResult)
                {
                    checkResult.Message.Submit().Display();
                }

                OnPropertyChanged("TypeRef");
                OnPropertyChanged("PropertiesTypeIsVisible");
            }
        }

        private bool CanClearTypeRef(object obj)
        {
            return Element.GetTypeReference() != null;
        }

        private RelayCommand clearTypeRefCommand;

        /// <summary>
        ///   Command to clear type reference.
        /// </summary>
        public ICommand ClearTypeRefCommand =>
            this.clearTypeRefCommand ??= new RelayCommand(ClearTypeRef, CanClearTypeRef);

        private void ClearTypeRef(object obj)
        {
            Element.TrySetTypeReference(null);
            OnPropertyChanged("");
        }

        private RelayCommand moveUpCommand;

        /// <summary>
        ///   Command to move and positionate a structure element above
        /// </summary>
        public ICommand MoveUpCommand =>
            this.moveUpCommand ??= new RelayCommand(MoveUp, CanMoveUp);

        /// <summary>
        /// Moves the selected structure element one position up in the model and then selects it
        /// again.
        /// </summary>
        private void MoveUp(object obj)
        {
            if (SelectedElement != null)
            {
                // Store selected element for later usage to avoid unexpected behaviour because of plasticity.
                var element = SelectedElement.Element;
                Element.MoveUp(SelectedElement.Element);

                // Restore selection (and focus) to moved element.
                foreach (var tableItem in StructureElements)
                {
                    if (ReferenceEquals(element, tableItem.Element))
                    {
                        StructureElements.FocusAndSelectElement(tableItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moving is allowed only with exactly one selected row that is not already first; with no
        /// grid there is nothing to move.
        /// </summary>
        private bool CanMoveUp(object obj)
        {
            if (SelectedElement == null || StructureElements.SelectedElements.Count > 1)
            {
                return false;
            }

            var first = (structureElements != null) ? structureElements.FirstOrDefault() : null;
            return structureElements != null && ! ReferenceEquals(selectedElement, first);
        }

        private RelayCommand moveDownCommand;

        /// <summary>
        ///   Command to move and positionate a structure element below
        /// </summary>
        public ICommand MoveDownCommand =>
            this.moveDownCommand ??= new RelayCommand(MoveDown, CanMoveDown);

        private void MoveDown(object obj)
        {
            if (SelectedElement != null)
            {
                // Store selected element for later usage to avoid unexpected behaviour because of plasticity.
                var element = SelectedElement.Element;
                Element.MoveDown(SelectedElement.Element);

                // Restore selection (and focus) to moved element.
                foreach (var tableItem in StructureElements)
                {
                    if (ReferenceEquals(element, tableItem.Element))
                    {
                        StructureElements.FocusAndSelectElement(tableItem);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of CanMoveUp: disabled for multiple selection and for the last row.
        /// </summary>
        private bool CanMoveDown(object obj)
        {
            if (SelectedElement == null || StructureElements.SelectedElements.Count > 1)
            {
                return false;
            }

            var last = (structureElements != null) ? structureElements.LastOrDefault() : null;
            return structureElements != null && ! ReferenceEquals(selectedElement, last);
        }

        private RelayCommand propertyCommand;

        /// <summary>
        ///   Command to open properties dialog of selected element.
        /// </summary>
        public ICommand PropertyCommand =>
            this.propertyCommand ??= new RelayCommand(ShowProperties);

        private void ShowProperties(object obj)
        {
            if (SelectedElement != null)
            {
                // The nested dialog may rename or change the sub-element, so all bindings are
                // refreshed after it returns.
                DialogManager.ShowDialog(SelectedElement.Element, this);
                OnPropertyChanged("");
            }
        }

        private RelayCommand showArrayElementPropertiesCommand;
        /// <summary>
        ///   Command to open properties dialog of array element.
        /// </summary>
        public ICommand ShowArrayElementPropertiesCommand =>
            this.showArrayElementPropertiesCommand ??= new RelayCommand(ShowArrayElementProperties, CanShowArrayElementProperties);

        /// <summary>
        /// An array element has at most one sub-element, its element type, which is always the
        /// first entry.
        /// </summary>
        private void ShowArrayElementProperties(object obj)
        {
            if (Element.SubElements.FirstOrDefault() != null)
            {
                DialogManager.ShowDialog(Element.SubElements.FirstOrDefault(), this);
                OnPropertyChanged("ArrayElementName");
            }
        }

        private RelayCommand newArrayElementCommand;

        /// <summary>
        ///   Command to create new array element.
        /// </summary>
        public ICommand NewArrayElementCommand =>
            this.newArrayElementCommand ??= new RelayCommand(NewArrayElement, CanNewArrayElement);

        /// <summary>
        /// Creates the array element only when none exists, keeping the single-element rule for
        /// arrays.
        /// </summary>
        private void NewArrayElement(object obj)
        {
            var elm = Element.SubElements.FirstOrDefault();
            if (elm == null)
            {
                Element.SubElements.TryAddNew(out elm, true);
                OnPropertyChanged("ArrayElementName");
            }
        }

        private RelayCommand deleteArrayElementCommand;

        /// <summary>
        ///   Command to delete array element.
        /// </summary>
        public ICommand DeleteArrayElementCommand =>
            this.deleteArrayElementCommand ??= new RelayCommand(DeleteArrayElement, CanShowArrayElementProperties);

        private void DeleteArrayElement(object obj)
        {
            if (Element.SubElements.FirstOrDefault() != null)
            {
                // The deletion helper may ask for or refuse deletion; the name is refreshed only
                // when something was actually deleted.
                if (Element.GetProject().DeleteElementsForComfortableAccess(Element.SubElements, DeletionConfirmationMode.Automatic))
                {
                    OnPropertyChanged("ArrayElementName");
                }
            }
        }

        /// <summary>
        /// True whenever a sub-element exists; this also enables the delete command and, negated,
        /// disables creating a second one.
        /// </summary>
        private bool CanShowArrayElementProperties(object obj)
        {
            if (Element.SubElements.FirstOrDefault() != null)
            {
                return true;
            }
            return false;
        }

        private bool CanNewArrayElement(object obj)
        {
            return ! CanShowArrayElementProperties(null);
        }

        #endregion

        #region Properties

        private MinMaxControlViewModel minMaxViewModel;

        private ImplementationDataTypeElementWrapper selectedElement;

        private GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper> structureElements;

        /// <summary>
        ///   Flag to determine whether edit controls are visible or not.
        /// </summary>
        public bool ShowEditControls
        {
            get
            {
                // Edit controls are hidden both for categories the dialog cannot handle and for
                // supported categories whose structure fails the model check; the repair command
                // covers the second case.
                return !IsFailedStructure && !IsUnsupported;
            }
        }

        /// <summary>
        ///   Flag to determine whether current category structure is unsupported by dialog or not.
        /// </summary>
        public bool IsUnsupported
        {
            get
            {
                return !supportedCategories.Contains(SelectedCategory);
            }
        }

        /// <summary>
        ///   Flag to determine whether current category structure is failed or not.
        /// </summary>
        public bool IsFailedStructure
        {
            get
            {
                // Excludes unsupported categories so that an element is never reported as both
                // unsupported and failed.
                return !IsUnsupported && ! Element.CheckCategoryAndStructure();
            }
        }

        /// <summary>
        ///   List of valid categories.
        /// </summary>
        public object Categories
        {
            get
            {
                return torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.ImplementationDataTypeInfo.ValidCategories;
            }
        }

        /// <summary>
        ///   Property for selected category of the element.
        /// </summary>
        public string SelectedCategory
        {
            get { return Element.Category.Value; }
            set
            {
                // A null value from the combo box is ignored so the category is never cleared, but
                // all bindings are still refreshed.
                if (value != null)
                {
                    Element.TrySetCategory(value);
                }

                OnPropertyChanged("");
                // The min/max view depends on the category too and needs its own refresh; this
                // setter assumes the dialog is open.
                MinMaxViewModel.OnPropertyChanged("");
            }
        }

        /// <summary>
        ///   Property for the base type of the element.
        /// </summary>
        public string BaseType
        {
            get
            {
                if (Element.GetBaseType() != null && Element.GetBaseType().ShortName.Value != null)
                {
                    return Element.GetBaseType().ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        ///   Property for the CompuMethod of the element.
        /// </summary>
        public string CompuMethod
        {
            get
            {
                if (Element.GetCompuMethod() != null && Element.GetCompuMethod().ShortName.Value != null)
                {
                    return Element.GetCompuMethod().ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        ///   Property for the InvalidValue of the element.
        /// </summary>
        public string InvalidValue
        {
            get
            {
                if (Element.InvalidValue != null)
                {
                    return Element.InvalidValue.ReadableString();
                }
                return string.Empty;
            }
            set
            {
                // The model decides whether the text is accepted; a rejected value leaves the old
                // invalid value in place.
                Element.TrySetInvalidValue(value);
            }
        }

        /// <summary>
        ///   Property for the TypeRef of the element.
        /// </summary>
        public string TypeRef
        {
            // Shows the directly referenced type only for the TYPE_REFERENCE category; otherwise
            // the reference is read from the data definition properties.
            get
            {
                if (Element.GetTypeReference() != null && Element.GetTypeReference().ShortName.Value != null && TypeRefVisible == Visibility.Visible)
                {
                    return Element.GetTypeReference().ShortName.Value;
                }
                else
                {
                    var swDataDefPropsConditional = Element.GetSwDataDefProps();
                    if (swDataDefPropsConditional != null)
                    {
                        var result = swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference;
                        // A missing reference shows an empty field. A reference whose target
                        // cannot be resolved is reported as a binding error and displays its
                        // stored path instead, so the user still sees what it points to.
                        switch (result.AccessError)
                        {
                            case ORTargetAccessErrorKind.Success:
                                return swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.Target.ShortName.Value;
                            case ORTargetAccessErrorKind.NoReferenceValue:
                                return string.Empty;
                            default:
                                AddError("TypeRef", swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.MessageText, Severity.Error);
                                return swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.ExportInformation.Path;
                        }
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        ///   Property for the indices of all <see cref="ArraySizeSemanticsEnum">array size semanticses</see>.
        /// </summary>
        public Array ArraySizeSemanticsValues
        {
            get
            {
                return Enum.GetValues(typeof(ArraySizeSemanticsEnum));
            }
        }

        /// <summary>
        ///   Property for the current <see cref="ArraySizeSemanticsEnum">array size semantics</see> value.
        /// </summary>
        public ArraySizeSemanticsEnum ArraySizeSemantic
        {
            get
            {
                return Element.GetEffectiveArraySizeSemantics();
            }
            set
            {
                // The array size semantics affect the array element, so its name is refreshed.
                Element.TrySetEffectiveArraySizeSemantics(value);
                this.OnPropertyChanged("ArrayElementName");
            }
        }

        /// <summary>
        ///   Property for the array size of the element.
        /// </summary>
        public string ArraySize
        {
            get
            {
                if (Element.GetEffectiveArraySize() != null)
                {
                    return Element.GetEffectiveArraySize().ReadableContent();
                }
                return string.Empty;
            }
            set
            {
                // The size is passed as text and the model validates it; an invalid entry keeps
                // the previous size.
                Element.TrySetEffectiveArraySize(value);
                this.OnPropertyChanged("ArrayElementName");
            }
        }

        /// <summary>
        ///   Property for the array element name of the element.
        /// </summary>
        public string ArrayElementName
        {
            get
            {
                // The name is shown only for the ARRAY category, so sub-elements of a structure
                // are never shown as an array element.
                if (Element.SubElements.FirstOrDefault() != null && ArrayElementPropertiesVisible == Visibility.Visible)
                {
                    return Element.SubElements.FirstOrDefault().ShortName.Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        ///   Property for the selected <see cref="ImplementationDataTypeElementWrapper">element wrapper</see> of the element.
        /// </summary>
        public ImplementationDataTypeElementWrapper SelectedElement { get => selectedElement; set { selectedElement = value; OnPropertyChanged(nameof(SelectedElement)); } }

        /// <summary>
        ///   ViewModel for MinMax control.
        /// </summary>
        public MinMaxControlViewModel MinMaxViewModel
        {
            get { return minMaxViewModel; }
        }

        /// <summary>
        ///   Property for the <see cref="ImplementationDataTypeElementWrapper">element wrappers</see> of the element.
        /// </summary>
        public GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper> StructureElements
        {
            get
            {
                if (structureElements == null)
                {
                    // Created lazily on first binding. The delegate lets the grid add rows through
                    // the model, and returns null when the model refuses a new sub-element.
                    structureElements = new GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper>(Element.SubElements, () =>
                    {
                        if(Element.SubElements.TryAddNew(out var subElement, true))
                        {
                            return subElement;
                        }
                        return null;
                    }, this);
                    // Keeps the grid in step with model changes made elsewhere, such as by nested
                    // dialogs; detached again in BeforeClosingDialog.
                    Element.SubElements.CollectionChanged += structureElements.OnCollectionChanged;
                }
                return structureElements;
            }
        }

        /// <summary>
        ///   Property for the inheritance icon status.
        /// </summary>
        public System.Windows.Media.ImageSource CompuMethodInheritanceIcon
        {
            get
            {
                // A new bitmap is built on each read; the icon is only read when bindings refresh.
                switch (Element.GetCompuMethodInheritance().Kind)
                {
                    case PropertyInheritanceEnum.NoInheritance:
                        return null;
                    case PropertyInheritanceEnum.Inherit:
                        var inherit = new System.Windows.Media.Imaging.BitmapImage();
                        inherit.BeginInit();
                        inherit.UriSource = new Uri("pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Inherit.png", UriKind.RelativeOrAbsolute);
                        inherit.EndInit();
                        return inherit;
                    case PropertyInheritanceEnum.Redefine:
                        var redefine = new System.Windows.Media.Imaging.BitmapImage();
                        redefine.BeginInit();
                        redefine.UriSource = new Uri("pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Redefine.png", UriKind.RelativeOrAbsolute);
                        redefine.EndInit();
                        return redefine;
                }
                return null;
            }
        }

        /// <summary>
        ///   Property for the inheritance icon status tooltip.
        /// </summary>
        public string CompuMethodInheritanceToolTip
        {
            get
            {
                return Element.GetCompuMethodInheritance().ReadableInfo;
            }
        }

        /// <summary>
        ///   Property for the visibility of element controls if category is type reference category.
        /// </summary>
        public Visibility TypeRefVisible
        {
            get
            {
                if (Element.Category.Value == "TYPE_REFERENCE")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        ///   Property for the visibility of element controls if category is array category.
        /// </summary>
        public Visibility ArrayElementPropertiesVisible
        {
            get
            {
                if (Element.Category.Value == "ARRAY")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        ///   Property for the visibility of array size semantics control if category is array category.
        /// </summary>
        public Visibility ArraySizeSemanticsVisible
        {
            get
            {
                if (Element.Category.Value == "ARRAY")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        ///   Property for the visibility of array size control if category is array category.
        /// </summary>
        public Visibility ArraySizeVisible
        {
            get
            {
                if (Element.Category.Value == "ARRAY")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        ///   Property for the visibility of structure element controls if category is structure category.
        /// </summary>
        public Visibility StructurePropertiesVisibile
        {
            get
            {
                if (Element.Category.Value == "STRUCTURE")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        ///   Property for the visibility of CompuMethod control if category is value or type reference category.
        /// </summary>
        public Visibility CompuMethodVisible
        {
            get
            {
                // VALUE and TYPE_REFERENCE are the only categories that carry scaling, constraints
                // and invalid value; STRUCTURE and ARRAY hide these controls.
                if (Element.Category.Value != "VALUE" && Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        /// <summary>
        ///   Property for the visibility of data constraints control if category is value or type reference category.
        /// </summary>
        public Visibility DataConstrVisible
        {
            get
            {
                if (Element.Category.Value != "VALUE" && Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        /// <summary>
        ///   Property for the visibility of InvalidValue control if category is value or type reference category.
        /// </summary>
        public Visibility InvalidValueVisible
        {
            get
            {
                if (Element.Category.Value != "VALUE" && Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        ///   Property for the visibility of BaseType control if category is value category.
        /// </summary>
        public Visibility BaseTypeVisible
        {
            get
            {
                if (Element.Category.Value != "VALUE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        ///   Property for the visibility of ImplementationDataType control if category is type reference category.
        /// </summary>
        public Visibility ImplementationDataTypeVisible
        {
            get
            {
                if (Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        /// <summary>
        ///   Property for array element if category is structure category.
        /// </summary>
        public Visibility StructureGridVisible
        {
            get
            {
                if (Element.Category.Value != "STRUCTURE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        #endregion

        /// <summary>
        ///   Flag to determine whether element is properly configured for usage of scaling property or not.
        /// </summary>
        public bool PropertiesBaseTypeIsVisible
        {
            get
            {
                return Element.GetBaseType() != null;
            }
        }

        private RelayCommand propertiesBaseTypeCommand;

        /// <summary>
        ///   Command to open properties dialog for properties of element.
        /// </summary>
        public ICommand PropertiesBaseTypeCommand =>
            this.propertiesBaseTypeCommand ??= new RelayCommand(PropertiesBaseType, CanPropertiesBaseType);

        private bool CanPropertiesBaseType(object obj)
        {
            return Element.GetBaseType() != null;
        }

        private void PropertiesBaseType(object obj)
        {
            this.DialogManager.ShowDialog(Element.GetBaseType(), this);
            OnPropertyChanged("");
        }

        /// <summary>
        ///   Flag to determine whether element is properly configured for usage of scaling property or not.
        /// </summary>
        public bool PropertiesScalingIsVisible
        {
            get
            {
                return Element.GetCompuMethod() != null;
            }
        }

        private RelayCommand propertiesScalingCommand;

        /// <summary>
        ///   Command to open properties dialog for scaling of element.
        /// </summary>
        public ICommand PropertiesScalingCommand =>
            this.propertiesScalingCommand ??= new RelayCommand(PropertiesScaling, CanPropertiesScaling);

        private bool CanPropertiesScaling(object obj)
        {
            return Element.GetCompuMethod() != null;
        }

        private void PropertiesScaling(object obj)
        {
            this.DialogManager.ShowDialog(Element.GetCompuMethod(), this);
            OnPropertyChanged("");
        }

        /// <summary>
        ///   Flag to determine whether element is properly configured for usage of properties of or not.
        /// </summary>
        public bool PropertiesTypeIsVisible
        {
            get
            {
                return Element.GetTypeReference() != null;
            }
        }

        private RelayCommand propertiesTypeCommand;

        /// <summary>
        ///   Command to open properties dialog for properties of element.
        /// </summary>
        public ICommand PropertiesTypeCommand =>
            this.propertiesTypeCommand ??= new RelayCommand(PropertiesType, CanPropertiesType);

        private bool CanPropertiesType(object obj)
        {
            return Element.GetTypeReference() != null;
        }

        private void PropertiesType(object obj)
        {
            this.DialogManager.ShowDialog(Element.GetTypeReference(), this);
            OnPropertyChanged("");
        }

        /// <summary>
        /// Categories the dialog can edit; any other valid category is shown as unsupported and its
        /// edit controls are hidden.
        /// </summary>
        private string[] supportedCategories = new string[]
        {
            "VALUE", "STRUCTURE", "ARRAY", "TYPE_REFERENCE"
        };

        /// <summary>
        /// Child ViewModel
        /// </summary>
        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel
        {
            get;
            private set;
        }

        protected override void OnOkButtonClicked()
        {
            // Refreshes the child view model before the base class handles OK, so its bindings
            // show the current state while the dialog closes.
            if (SwDataDefPropsViewModel != null)
            {
                SwDataDefPropsViewModel.OnPropertyChanged("");
            }
            base.OnOkButtonClicked();
        }
    }
}
