/*
 * Backs the properties dialog of an implementation data type. It exposes the edited element's
 * category, base type, computation method, type reference, array size and structure sub-elements
 * as bindable properties and relay commands. Visibility properties compare the category string to
 * show or collapse each section. BeforeOpeningDialog must run first: it subscribes to the
 * element's PropertyChanged and creates the min/max and SwDataDefProps child view models that
 * other members use, including the SelectedCategory setter. Commands are built lazily on first
 * read and released in BeforeClosingDialog. Most edits go through the element's Try* setters and
 * then raise PropertyChanged, often with an empty name so every binding refreshes.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using Views = torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.Core;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes
{
    /// <summary>
    /// Element, supplied by the generic base class, is the IImplementationDataType being edited.
    /// Most properties below read it again on every get instead of caching values, so a refresh
    /// always shows the current model state.
    /// </summary>
    [EntityType(typeof(IImplementationDataType))]
    [License(torneTec.SystemDesk.Components.LicenseType.Basic)]
    public class ImplementationDataTypeViewModel : NamedEntityPropertyViewModel<IImplementationDataType, ImplementationDataTypeView>
    {
        //Helperobjects for Commands
        private RelayCommand repairStructureCommand;
        /// <summary>
        /// Each command field stays null until its property getter first runs. BeforeClosingDialog
        /// disposes only the ones that were actually created, checking each for null.
        /// </summary>
        private RelayCommand selectCompuMethodCommand;
        private RelayCommand clearCompuMethodCommand;
        private RelayCommand selectBaseTypeCommand;
        private RelayCommand clearBaseTypeCommand;
        private RelayCommand selectTypeRefCommand;
        private RelayCommand clearTypeRefCommand;
        private RelayCommand moveDownCommand;
        private RelayCommand moveUpCommand;
        private RelayCommand propertyCommand;
        private RelayCommand showArrayElementPropertiesCommand;

        //ViewModels
        private MinMaxControlViewModel minMaxViewModel;

        /// <summary>
        /// The grid row currently selected. The move and property commands act on it, CanMoveUp and
        /// CanMoveDown compare it by reference with the grid's first and last wrappers, and it is
        /// cleared when the dialog closes.
        /// </summary>
        private ImplementationDataTypeElementWrapper selectedElement;

        // Collections
        private GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper> structureElements;

        /// <summary>
        /// Gets the repair structure command.
        /// </summary>
        /// <value>The repair structure command.</value>
        public ICommand RepairStructureCommand
        {
            get
            {
                // Built on first access and reused afterwards, so every binding to this property
                // gets the same command instance.
                if (this.repairStructureCommand == null)
                {
                    this.repairStructureCommand = new RelayCommand(this.RepairStructure);
                }
                return this.repairStructureCommand;
            }
        }

        /// <summary>
        /// Gets the select computation method command.
        /// </summary>
        /// <value>
        /// The select computation method command.
        /// </value>
        public ICommand SelectCompuMethodCommand
        {
            get
            {
                if (this.selectCompuMethodCommand == null)
                {
                    this.selectCompuMethodCommand = new RelayCommand(this.SelectCompuMethod);
                }
                return this.selectCompuMethodCommand;
            }
        }

        /// <summary>
        /// Gets the clear computation method command.
        /// </summary>
        /// <value>
        /// The clear computation method command.
        /// </value>
        public ICommand ClearCompuMethodCommand
        {
            get
            {
                if (this.clearCompuMethodCommand == null)
                {
                    // CanClearCompuMethod enables this command only while the element has a
                    // computation method.
                    this.clearCompuMethodCommand = new RelayCommand(this.ClearCompuMethod, this.CanClearCompuMethod);
                }
                return this.clearCompuMethodCommand;
            }
        }

        /// <summary>
        /// Gets the command for array element properties
        /// </summary>
        public ICommand ShowArrayElementPropertiesCommand
        {
            get
            {
                if (showArrayElementPropertiesCommand == null)
                {
                    // Has no can-execute delegate; ShowArrayElementProperties creates the array
                    // element itself when none exists yet.
                    showArrayElementPropertiesCommand = new RelayCommand(ShowArrayElementProperties);
                }
                return showArrayElementPropertiesCommand;
            }
        }

        /// <summary>
        /// Gets the select base type command.
        /// </summary>
        /// <value>
        /// The select base type command.
        /// </value>
        public ICommand SelectBaseTypeCommand
        {
            get
            {
                if (this.selectBaseTypeCommand == null)
                {
                    this.selectBaseTypeCommand = new RelayCommand(this.SelectBaseType);
                }
                return this.selectBaseTypeCommand;
            }
        }

        /// <summary>
        /// Gets the clear base type command.
        /// </summary>
        /// <value>
        /// The clear base type command.
        /// </value>
        public ICommand ClearBaseTypeCommand
        {
            get
            {
                if (this.clearBaseTypeCommand == null)
                {
                    // CanClearBaseType enables this command only while a base type is set.
                    this.clearBaseTypeCommand = new RelayCommand(this.ClearBaseType, this.CanClearBaseType);
                }
                return this.clearBaseTypeCommand;
            }
        }

        /// <summary>
        /// Gets the select type reference command.
        /// </summary>
        /// <value>
        /// The select type reference command.
        /// </value>
        public ICommand SelectTypeRefCommand
        {
            get
            {
                if (this.selectTypeRefCommand == null)
                {
                    this.selectTypeRefCommand = new RelayCommand(this.SelectTypeRef);
                }
                return this.selectTypeRefCommand;
            }
        }

        /// <summary>
        /// Gets the clear type reference command.
        /// </summary>
        /// <value>
        /// The clear type reference command.
        /// </value>
        public ICommand ClearTypeRefCommand
        {
            get
            {
                if (this.clearTypeRefCommand == null)
                {
                    // CanClearTypeRef enables this command only while GetAbstractTypeReference
                    // returns an element.
                    this.clearTypeRefCommand = new RelayCommand(this.ClearTypeRef, this.CanClearTypeRef);
                }
                return this.clearTypeRefCommand;
            }
        }

        /// <summary>
        /// Returns the MoveUp command.
        /// </summary>
        public ICommand MoveUpCommand
        {
            get
            {
                if (this.moveUpCommand == null)
                {
                    // CanMoveUp disables this command for an empty selection, a multi-row
                    // selection or the first row.
                    this.moveUpCommand = new RelayCommand(MoveUp, CanMoveUp);
                }
                return this.moveUpCommand;
            }
        }

        /// <summary>
        /// Returns the MoveDown command.
        /// </summary>
        public ICommand MoveDownCommand
        {
            get
            {
                if (this.moveDownCommand == null)
                {
                    // CanMoveDown mirrors CanMoveUp but blocks the last row instead of the first.
                    this.moveDownCommand = new RelayCommand(MoveDown, CanMoveDown);
                }
                return this.moveDownCommand;
            }
        }

        /// <summary>
        /// Gets the property command.
        /// </summary>
        /// <value>
        /// The property command.
        /// </value>
        public ICommand PropertyCommand
        {
            get
            {
                if (propertyCommand == null)
                {
                    // ShowProperties does nothing when no grid row is selected.
                    propertyCommand = new RelayCommand(this.ShowProperties);
                }

                return propertyCommand;
            }
        }

        //View Bindings
        public bool ShowEditControls
        {
            // Edit controls appear only when the category is one of the supported ones and the
            // element's structure matches it. IsFailedStructure already excludes unsupported
            // categories, so the two flags never overlap.
            get { return !this.IsFailedStructure && !this.IsUnsupported; }
        }

        public bool IsUnsupported
        {
            // True for any category outside supportedCategories, including a null category value,
            // because Contains(null) is false for the array.
            get { return !supportedCategories.Contains(this.SelectedCategory); }
        }

        public bool IsFailedStructure
        {
            // IsUnsupported is checked first, so CheckCategoryAndStructure runs only for supported
            // categories. An unsupported category is therefore reported by IsUnsupported alone,
            // not as a failed structure.
            get { return !this.IsUnsupported && !this.Element.CheckCategoryAndStructure(); }
        }

        public object Categories
        {
            // Offers ImplementationDataTypeInfo.ValidCategories to the view. Picking any value not
            // in supportedCategories makes IsUnsupported true and hides the edit controls.
            get { return ImplementationDataTypeInfo.ValidCategories; }
        }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        /// <value>
        /// The selected category.
        /// </value>
        public string SelectedCategory
        {
            get
            {
                return ((IIdentifiable)this.Element).Category.Value;
            }

            set
            {
                // A null value leaves the category unchanged, but the notifications below still
                // fire. If TrySetCategory rejects the value, the refresh simply shows the old
                // category again.
                if (value != null)
                {
                    ((IIdentifiable)this.Element).TrySetCategory(value);
                }
                // The category decides the visibility of almost every section, so all bindings are
                // refreshed. The min/max child is refreshed too, which assumes BeforeOpeningDialog
                // has already created it.
                this.OnPropertyChanged("");
                this.MinMaxViewModel.OnPropertyChanged("");
            }
        }

        public string BaseType
        {
            get
            {
                // Only VALUE shows a base type name. For any other category this returns an empty
                // string, even when the element still holds a base type.
                if (this.BaseTypeVisible == Visibility.Visible)
                {
                    if (this.Element.GetBaseType() == null)
                    {
                        return string.Empty;
                    }
                    return this.Element.GetBaseType().ShortName.Value;
                }
                return string.Empty;
            }
        }

        public string CompuMethod
        {
            get
            {
                // The computation method name is shown for VALUE and TYPE_REFERENCE; every other
                // category yields an empty string.
                if (this.CompuMethodVisible == Visibility.Visible)
                {
                    if (this.Element.GetCompuMethod() == null)
                    {
                        return string.Empty;
                    }
                    return this.Element.GetCompuMethod().ShortName.Value;
                }
                return string.Empty;
            }
        }

        public string InvalidValue
        {
            get
            {
                // A missing invalid value is shown as an empty string. The setter hands the raw
                // text to TrySetInvalidValue, ignores its result and raises no notification.
                if (this.Element.InvalidValue == null)
                {
                    return string.Empty;
                }
                return this.Element.InvalidValue.ReadableString();
            }
            set
            {
                this.Element.TrySetInvalidValue(value);
            }
        }

        public string TypeEmitter
        {
            get
            {
                // A null emitter value is shown as an empty string so the text box never binds to
                // null.
                if (this.Element.TypeEmitter.Value != null)
                {
                    return this.Element.TypeEmitter.Value;
                }
                return string.Empty;
            }
            set
            {
                // The message text of the TrySet result goes to UpdateErrorState with Error
                // severity. The lambda selects the TypeEmitter property, which ties the error to
                // this binding.
                this.UpdateErrorState(this.Element.TypeEmitter.TrySet(value).MessageText, () => this.TypeEmitter, Severity.Error);
            }
        }

        public double LabelTypeEmitterWidth
        {
            get
            {
                // Returns the label width for the type emitter row: 150 when the category is ARRAY
                // and 104 for every other category.
                if (this.Element.Category.Value == "ARRAY")
                {
                    return 150;
                }
                else
                {
                    return 104;
                }
            }
        }

        public string TypeRef
        {
            get
            {
                // The direct type reference name is used first, but only for TYPE_REFERENCE and
                // only when it has a short name. Otherwise the getter falls back to the
                // implementation data type reference of the SwDataDefProps conditional.
                if (this.Element.GetAbstractTypeReference() != null && this.Element.GetAbstractTypeReference().ShortName.Value != null && this.TypeRefVisible == Visibility.Visible)
                {
                    return this.Element.GetAbstractTypeReference().ShortName.Value;
                }

                var swDataDefPropsConditional = this.Element.GetSwDataDefProps();

                if (swDataDefPropsConditional != null)
                {
                    // NoError shows the target's short name and NoReference shows nothing. Any
                    // other access error adds a Warning on TypeRef and shows the stored export
                    // path, so an unresolved reference still shows where it points. The warning is
                    // added again on every read of this getter.
                    switch (swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.AccessError)
                    {
                        case ORTargetAccessErrorKind.NoError:
                            return swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.Target.ShortName.Value;

                        case ORTargetAccessErrorKind.NoReference:
                            return string.Empty;

                        default:
                            this.AddError("TypeRef", swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.MessageText, Severity.Warning);
                            return swDataDefPropsConditional.ImplementationDataTypeRef.AUTOSARReference.ExportInformation.Path;
                    }
                }

                return string.Empty;
            }
        }

        public Array ArraySizeSemanticsValues
        {
            get
            {
                // Lists every ArraySizeSemanticsEnum member for the selection control.
                return Enum.GetValues(typeof(ArraySizeSemanticsEnum));
            }
        }

        public ArraySizeSemanticsEnum ArraySizeSemantic
        {
            get
            {
                // Reads the effective semantics from the element. The setter ignores the TrySet
                // result and then refreshes ArrayElementName so the label re-reads the model after
                // the change.
                return this.Element.GetEffectiveArraySizeSemantics();
            }
            set
            {
                this.Element.TrySetEffectiveArraySizeSemantics(value);
                this.OnPropertyChanged("ArrayElementName");
            }
        }

        public string ArrayElementName
        {
            get
            {
                // The first sub-element is treated as the array element. An empty string comes
                // back when there is no sub-element or when the category is not ARRAY.
                if (this.Element.SubElements.FirstOrDefault() != null && this.ArrayElementPropertiesVisible == Visibility.Visible)
                {
                    return this.Element.SubElements.FirstOrDefault().ShortName.Value;
                }

                return string.Empty;
            }
        }

        public string ArraySize
        {
            get
            {
                // Shows the readable content of the effective array size, only for ARRAY. The
                // setter passes the raw text to TrySetEffectiveArraySize, ignores its result and
                // refreshes ArrayElementName.
                if (this.Element.GetEffectiveArraySize() != null && this.ArraySizeVisible == Visibility.Visible)
                {
                    return this.Element.GetEffectiveArraySize().ReadableContent();
                }
                return string.Empty;
            }
            set
            {
                this.Element.TrySetEffectiveArraySize(value);
                this.OnPropertyChanged("ArrayElementName");
            }
        }

        /// <summary>
        /// Gets or sets the selected element.
        /// </summary>
        /// <value>
        /// The selected element.
        /// </value>
        public ImplementationDataTypeElementWrapper SelectedElement
        {
            get { return this.selectedElement; }

            set
            {
                // Raising SelectedElement lets bindings follow a selection that MoveUp or MoveDown
                // changes through the grid.
                this.selectedElement = value;
                this.OnPropertyChanged("SelectedElement");
            }
        }

        /// <summary>
        /// Gets the min/max values view model.
        /// </summary>
        /// <value>
        /// The min/max values view model.
        /// </value>
        public MinMaxControlViewModel MinMaxViewModel
        {
            // Null before BeforeOpeningDialog creates it and again after BeforeClosingDialog
            // disposes it.
            get { return this.minMaxViewModel; }
        }

        /// <summary>
        /// Returns the collection view model with the structure elements
        /// </summary>
        public GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper> StructureElements
        {
            get
            {
                // Built on first access over Element.SubElements. CanMoveUp and CanMoveDown read
                // this property too, so evaluating either one also creates the grid model.
                if (this.structureElements == null)
                {
                    this.structureElements = new GridCollectionViewModel<IImplementationDataTypeElement, ImplementationDataTypeElementWrapper>(
                         this.Element.SubElements,
                        () =>
                        {
                            IImplementationDataTypeElement structElement;
                            // The new-row factory asks the model to append a sub-element. The
                            // result is tested as a boolean, and when it reports failure the
                            // factory returns null instead of an element.
                            ElementCheckResult result = this.Element.SubElements.TryAddNew(out structElement, true);
                            if (result)
                            {
                                return structElement;
                            }
                            return null;

                        }, this);

                        // Forwards model-side adds, removals and moves to the grid.
                        // BeforeClosingDialog removes this handler before disposing the grid, so
                        // no change reaches a disposed object.
                        this.Element.SubElements.CollectionChanged += this.structureElements.OnCollectionChanged;
                }
                return this.structureElements;
            }
        }

        public ImageSource CompuMethodInheritanceIcon
        {
            get
            {
                // None, and any kind without its own case, yields no icon. Inherited and Redefined
                // each load a fresh BitmapImage from a pack URI into the dialog assembly's
                // resources on every read.
                switch (this.Element.GetCompuMethodInheritance().Kind)
                {
                    case PropertyInheritanceEnum.None:
                        return null;
                    case PropertyInheritanceEnum.Inherited:
                        {
                            var img = new BitmapImage();
                            img.BeginInit();
                            img.UriSource = new Uri("pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Inherit.png");
                            img.EndInit();
                            return img;
                        }
                    case PropertyInheritanceEnum.Redefined:
                        {
                            var img = new BitmapImage();
                            img.BeginInit();
                            img.UriSource = new Uri("pack://application:,,,/torneTec.SystemDesk.DomainDialogs.SoftwareSystems;component/Resources/Inheritance_Redefine.png");
                            img.EndInit();
                            return img;
                        }
                }
                return null;
            }
        }

        public string CompuMethodInheritanceToolTip
        {
            get
            {
                // Shows the inheritance state's ReadableInfo text as the tooltip.
                return this.Element.GetCompuMethodInheritance().ReadableInfo;
            }
        }

        public Visibility ArrayElementPropertiesVisible
        {
            get
            {
                // This and the following visibility properties compare the category with exact,
                // case-sensitive string equality. ARRAY shows the array element, size semantics
                // and size rows; TYPE_REFERENCE shows the type reference rows; STRUCTURE shows the
                // structure grid.
                if (this.Element.Category.Value != "ARRAY")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility TypeRefVisible
        {
            get
            {
                if (this.Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility ArraySizeSemanticsVisible
        {
            get
            {
                if (this.Element.Category.Value != "ARRAY")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility ArraySizeVisible
        {
            get
            {
                if (this.Element.Category.Value != "ARRAY")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }

        }

        public Visibility StructurePropertiesVisibile
        {
            get
            {
                if (this.Element.Category.Value != "STRUCTURE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility CompuMethodVisible
        {
            get
            {
                // VALUE and TYPE_REFERENCE both show the computation method; the data constraint
                // and invalid value rows below follow the same rule.
                if (this.Element.Category.Value != "VALUE" && this.Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility DataConstrVisible
        {
            get
            {
                if (this.Element.Category.Value != "VALUE" && this.Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility InvalidValueVisible
        {
            get
            {
                if (this.Element.Category.Value != "VALUE" && this.Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility BaseTypeVisible
        {
            get
            {
                // Only VALUE shows the base type. BaseType returns an empty string whenever this
                // property is Collapsed.
                if (this.Element.Category.Value != "VALUE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility ImplementationDataTypeVisible
        {
            get
            {
                if (this.Element.Category.Value != "TYPE_REFERENCE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility StructureGridVisible
        {
            get
            {
                if (this.Element.Category.Value != "STRUCTURE")
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public string StructureHeight
        {
            get
            {
                if (this.Element.Category.Value != "STRUCTURE")
                {
                    // Returns a grid row height as text. The star value lets the structure row
                    // take the remaining space, and "0" collapses it for every category except
                    // STRUCTURE.
                    return "0";
                }
                return "*";
            }
        }

        /// <summary>
        /// The order of these entries matters. RepairStructure takes the first entry that differs
        /// from the current category as its intermediate category, and IsUnsupported checks
        /// membership in this array.
        /// </summary>
        private string[] supportedCategories = { "VALUE", "STRUCTURE", "ARRAY", "TYPE_REFERENCE" };


        /// <summary>
        /// Only sets base-class identifiers, passed as given, and the minimum dialog height.
        /// Element-dependent setup happens in BeforeOpeningDialog.
        /// </summary>
        public ImplementationDataTypeViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 860;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;

            // dialog window height
            this.DialogMinHeight = 605;
        }

        public override void BeforeOpeningDialog()
        {
            // The base class runs first; the subscription and the child view models below are
            // created only after it.
            base.BeforeOpeningDialog();
            this.Element.PropertyChanged += this.Element_PropertyChanged;
            // The OR keeps a read-only state that is already set; otherwise the element's own
            // writeability decides.
            this.IsReadOnly = this.IsReadOnly || !this.Element.CheckIsWriteable();
            this.minMaxViewModel = new MinMaxControlViewModel(this.Element, this, false);
            this.SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(this.Element, this);
        }

        /// <summary>
        /// Forwards model property names unchanged, so only view model properties that share a name
        /// with a model property refresh this way.
        /// </summary>
        private void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        public override void BeforeClosingDialog()
        {
            // Each lazily created command is disposed only if its getter ever ran.
            if (this.repairStructureCommand != null)
            {
                this.repairStructureCommand.Dispose();
            }
            if (this.selectCompuMethodCommand != null)
            {
                this.selectCompuMethodCommand.Dispose();
            }
            if (this.clearCompuMethodCommand != null)
            {
                this.clearCompuMethodCommand.Dispose();
            }
            if (this.selectBaseTypeCommand != null)
            {
                this.selectBaseTypeCommand.Dispose();
            }
            if (this.clearBaseTypeCommand != null)
            {
                this.clearBaseTypeCommand.Dispose();
            }
            if (this.selectTypeRefCommand != null)
            {
                this.selectTypeRefCommand.Dispose();
            }
            if (this.clearTypeRefCommand != null)
            {
                this.clearTypeRefCommand.Dispose();
            }
            if (this.moveDownCommand != null)
            {
                this.moveDownCommand.Dispose();
            }
            if (this.moveUpCommand != null)
            {
                this.moveUpCommand.Dispose();
            }
            if (this.propertyCommand != null)
            {
                this.propertyCommand.Dispose();
            }
            if (showArrayElementPropertiesCommand != null)
            {
                showArrayElementPropertiesCommand.Dispose();
            }
            if (this.propertiesBaseTypeCommand != null)
            {
                this.propertiesBaseTypeCommand.Dispose();
            }
            if (this.propertiesScalingCommand != null)
            {
                this.propertiesScalingCommand.Dispose();
            }
            if (this.propertiesTypeCommand != null)
            {
                this.propertiesTypeCommand.Dispose();
            }

            // The min/max child is disposed and nulled, so OnSelectedTabChange and later reads see
            // null rather than a disposed object.
            if (this.minMaxViewModel != null)
            {
                this.minMaxViewModel.Dispose();
                this.minMaxViewModel = null;
            }

            if (this.structureElements != null)
            {
                // The handler is removed before Dispose so the element's collection no longer
                // holds a reference to the disposed grid. A later read of StructureElements would
                // build a new grid.
                this.Element.SubElements.CollectionChanged -= this.structureElements.OnCollectionChanged;
                this.structureElements.Dispose();
                this.structureElements = null;
            }

            // Undoes the subscription made in BeforeOpeningDialog; otherwise the element would
            // keep this view model reachable through its event.
            this.Element.PropertyChanged -= this.Element_PropertyChanged;

            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.Dispose();
            }

            this.SwDataDefPropsViewModel = null;
            selectedElement = null;
            // The base teardown runs last, after this view model has released its own commands,
            // children and subscriptions.
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            // A tab switch refreshes every binding. Min/max errors are cleared before that child
            // refreshes. Both children are null-checked because this can run when they do not
            // exist.
            this.OnPropertyChanged("");
            if (this.minMaxViewModel != null)
            {
                this.minMaxViewModel.ClearErrors();
                this.minMaxViewModel.OnPropertyChanged("");
            }
            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.OnSelectedTabChange();
            }

            base.OnSelectedTabChange();
        }

        private void RepairStructure(object obj)
        {

            // Sets the category to some other supported value and then back, so TrySetCategory
            // applies the wanted category again. For VALUE, newCategory becomes STRUCTURE and
            // newSelection stays VALUE. For an unsupported category, newCategory is VALUE, the
            // first differing entry, and newSelection falls back to VALUE, so VALUE is set twice.
            string newCategory = null;

            foreach (string availableCategory in this.supportedCategories)
            {
                if (availableCategory != this.SelectedCategory)
                {
                    newCategory = availableCategory;
                    break;
                }
            }

            string newSelection = "VALUE";
            if (this.supportedCategories.Contains(this.SelectedCategory))
            {
                newSelection = this.SelectedCategory;
            }

            this.Element.TrySetCategory(newCategory);
            this.Element.TrySetCategory(newSelection);

            this.OnPropertyChanged("");
        }


        /// <summary>
        /// Selects the computation method.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SelectCompuMethod(object obj)
        {
            // The current computation method, which may be null, is passed as the preselection so
            // the dialog opens on it.
            SelectionDialogConfiguration<ICompuMethod> configuration = new SelectionDialogConfiguration<ICompuMethod>
            {
                PreSelectedElements = new IBaseElement[] { this.Element.GetCompuMethod() }
            };

            var result = this.DialogManager.ShowSelectionDialog(configuration);

            // The dialog result is converted to bool first. Only a confirmed result with at least
            // one selected element is applied, and only the first selected element is used.
            if ((bool)result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                this.Element.TrySetCompuMethod((ICompuMethod)result.GetSelectedElements().First());
                // Raises only the names tied to the computation method, not a full refresh.
                this.OnPropertyChanged("CompuMethod");
                this.OnPropertyChanged("InheritanceIconVisible");
                this.OnPropertyChanged("CompuMethodInheritanceToolTip");
                this.OnPropertyChanged("CompuMethodInheritanceIcon");
                this.OnPropertyChanged("PropertiesScalingIsVisible");
            }
        }

        /// <summary>
        /// Clears the computation method.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ClearCompuMethod(object obj)
        {
            // Passing null removes the method. The full refresh also updates the inheritance icon,
            // the tooltip and the visibility flags.
            this.Element.TrySetCompuMethod(null);
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Determines whether this instance [can clear computation method] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can clear computation method] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanClearCompuMethod(object obj)
        {
            return (this.Element.GetCompuMethod() != null);
        }

        /// <summary>
        /// Selects the base type.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SelectBaseType(object obj)
        {
            // Preselects the current base type, if any, in the selection dialog.
            SelectionDialogConfiguration<ISwBaseType> configuration = new SelectionDialogConfiguration<ISwBaseType>
            {
                PreSelectedElements = new IBaseElement[] { this.Element.GetBaseType() }
            };

            var result = this.DialogManager.ShowSelectionDialog(configuration);

            // Same acceptance rule as SelectCompuMethod: confirmed, not empty, first element only.
            if ((bool)result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                this.Element.TrySetBaseType((ISwBaseType)result.GetSelectedElements().First());
                // Also raises PropertiesBaseTypeIsVisible because that flag depends on whether a
                // base type is set.
                this.OnPropertyChanged("BaseType");
                this.OnPropertyChanged("PropertiesBaseTypeIsVisible");
            }
        }

        /// <summary>
        /// Determines whether this instance [can clear base type] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can clear base type] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanClearBaseType(object obj)
        {
            return (this.Element.GetBaseType() != null);
        }

        /// <summary>
        /// Clears the base type.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ClearBaseType(object obj)
        {
            this.Element.TrySetBaseType(null);
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Selects the type reference.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SelectTypeRef(object obj)
        {
            SelectionDialogConfiguration<IImplementationDataType> configuration = new SelectionDialogConfiguration<IImplementationDataType>
            {
                PreSelectedElements = new IBaseElement[] { this.Element.GetAbstractTypeReference() }
            };

            var result = this.DialogManager.ShowSelectionDialog(configuration);

            if ((bool)result && result.GetSelectedElements() != null && result.GetSelectedElements().Any())
            {
                // A rejected reference has its message submitted and displayed. A full refresh
                // follows in both cases, so the view always reflects what the model kept.
                var typeResult = this.Element.TrySetTypeReference((IImplementationDataType)result.GetSelectedElements().First());
                if (!typeResult)
                {
                    typeResult.Message.Submit().Display();
                }
                this.OnPropertyChanged("");

            }
        }

        /// <summary>
        /// Determines whether this instance [can clear type reference] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can clear type reference] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanClearTypeRef(object obj)
        {
            return (this.Element.GetAbstractTypeReference() != null);
        }

        /// <summary>
        /// Clears the type reference.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ClearTypeRef(object obj)
        {
            // Clears the reference and refreshes every binding, including TypeRef and
            // PropertiesTypeIsVisible.
            this.Element.TrySetTypeReference(null);
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Shows the properties.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ShowProperties(object obj)
        {
            if (this.SelectedElement != null)
            {
                // Opens the properties dialog for the selected row's model element with this view
                // model passed as the second argument. A full refresh follows because edits there
                // can change values shown in the grid.
                this.DialogManager.ShowDialog(this.SelectedElement.Element, this);
                this.OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Shows the properties of the array element
        /// </summary>
        /// <param name="obj"></param>
        private void ShowArrayElementProperties(object obj)
        {
            // The array's element is the first sub-element. If there is none, one is created
            // before the dialog opens.
            IImplementationDataTypeElement structElement = this.Element.SubElements.FirstOrDefault();
            if (structElement == null)
            {
                this.Element.SubElements.TryAddNew(out structElement, true);
            }

            // If creation failed and structElement is still null, no dialog opens. Otherwise the
            // first sub-element is read again and shown, then its name label is refreshed.
            if (structElement != null)
            {
                this.DialogManager.ShowDialog(this.Element.SubElements.FirstOrDefault(), this);
                this.OnPropertyChanged("ArrayElementName");
            }
        }

        /// <summary>
        /// Moves the up.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void MoveUp(object obj)
        {
            if (this.SelectedElement != null)
            {
                // The model element is kept so the selection can be restored by matching Element
                // instead of wrapper identity, whichever wrapper holds the row after the move.
                IImplementationDataTypeElement moveElement = this.SelectedElement.Element;
                this.Element.MoveUp(this.SelectedElement.Element);
                foreach (ImplementationDataTypeElementWrapper el in this.StructureElements)
                {
                    if (moveElement == el.Element)
                    {
                        // Selecting the moved row again lets repeated clicks keep moving the same
                        // element.
                        this.StructureElements.FocusAndSelectElement(el);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can move up] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can move up] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanMoveUp(object obj)
        {
            // With rows A, B, C and B selected the command is enabled. With A selected it is
            // disabled, because A is the grid's first wrapper. Selecting more than one row always
            // disables it.
            if (this.SelectedElement == null || this.StructureElements.SelectedElements.Count > 1)
            {
                return false;
            }
            ImplementationDataTypeElementWrapper firstElement = this.structureElements != null ? this.structureElements.FirstOrDefault() : null;
            return this.structureElements != null && !ReferenceEquals(this.selectedElement, firstElement);
        }

        /// <summary>
        /// Moves the down.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void MoveDown(object obj)
        {
            if (this.SelectedElement != null)
            {
                // Same approach as MoveUp: remember the model element, move it, then select the
                // wrapper that holds it.
                IImplementationDataTypeElement moveElement = this.SelectedElement.Element;
                this.Element.MoveDown(this.SelectedElement.Element);
                foreach (ImplementationDataTypeElementWrapper el in this.StructureElements)
                {
                    if (moveElement == el.Element)
                    {
                        this.StructureElements.FocusAndSelectElement(el);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can move down] the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can move down] the specified object; otherwise, <c>false</c>.
        /// </returns>
        private bool CanMoveDown(object obj)
        {
            // With rows A, B, C and C selected the command is disabled, because C is the last
            // wrapper. Selecting more than one row also disables it.
            if (this.SelectedElement == null || this.StructureElements.SelectedElements.Count > 1)
            {
                return false;
            }

            ImplementationDataTypeElementWrapper lastElement = this.structureElements != null ? this.structureElements.LastOrDefault() : null;
            return this.structureElements != null && !ReferenceEquals(this.selectedElement, lastElement);
        }


        /// <summary>
        /// Returns the SwDataDefPropsViewModel instance.
        /// </summary>
        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }

        protected override void OnOkButtonClicked()
        {
            // Refreshes every SwDataDefProps binding before the base OK handling runs.
            if (this.SwDataDefPropsViewModel != null)
            {
                this.SwDataDefPropsViewModel.OnPropertyChanged("");
            }
            base.OnOkButtonClicked();
        }

        public bool PropertiesBaseTypeIsVisible
        {
            get
            {
                // True whenever a base type is set, whatever the category. SelectBaseType raises
                // this name after a change.
                return (this.Element.GetBaseType() != null);
            }
        }

        /// <summary>
        /// Created lazily like the other commands and disposed in BeforeClosingDialog.
        /// </summary>
        private RelayCommand propertiesBaseTypeCommand;

        public ICommand PropertiesBaseTypeCommand
        {
            get
            {
                if (this.propertiesBaseTypeCommand == null)
                {
                    this.propertiesBaseTypeCommand = new RelayCommand(this.PropertiesBaseType, this.CanPropertiesBaseType);
                }
                return this.propertiesBaseTypeCommand;
            }
        }

        private bool CanPropertiesBaseType(object obj)
        {
            return (this.Element.GetBaseType() != null);
        }

        private void PropertiesBaseType(object obj)
        {
            // Opens the dialog of the referenced base type. The full refresh afterwards picks up a
            // changed short name in BaseType.
            this.DialogManager.ShowDialog(this.Element.GetBaseType(), this);
            this.OnPropertyChanged("");
        }

        public bool PropertiesScalingIsVisible
        {
            get
            {
                // True whenever a computation method is set. SelectCompuMethod raises this name
                // after a change.
                return (this.Element.GetCompuMethod() != null);
            }
        }

        /// <summary>
        /// Created lazily and disposed in BeforeClosingDialog together with the other commands.
        /// </summary>
        private RelayCommand propertiesScalingCommand;

        public ICommand PropertiesScalingCommand
        {
            get
            {
                if (this.propertiesScalingCommand == null)
                {
                    this.propertiesScalingCommand = new RelayCommand(this.PropertiesScaling, this.CanPropertiesScaling);
                }
                return this.propertiesScalingCommand;
            }
        }

        private bool CanPropertiesScaling(object obj)
        {
            return (this.Element.GetCompuMethod() != null);
        }

        private void PropertiesScaling(object obj)
        {
            // Opens the computation method's own dialog and refreshes every binding afterwards, so
            // a renamed method shows up in CompuMethod.
            this.DialogManager.ShowDialog(this.Element.GetCompuMethod(), this);
            this.OnPropertyChanged("");
        }

        public bool PropertiesTypeIsVisible
        {
            get
            {
                // True whenever GetAbstractTypeReference returns an element, whatever the
                // category. The full refreshes in SelectTypeRef and ClearTypeRef update it.
                return (this.Element.GetAbstractTypeReference() != null);
            }
        }

        /// <summary>
        /// Created lazily and disposed in BeforeClosingDialog with the other property commands.
        /// </summary>
        private RelayCommand propertiesTypeCommand;

        public ICommand PropertiesTypeCommand
        {
            get
            {
                if (this.propertiesTypeCommand == null)
                {
                    this.propertiesTypeCommand = new RelayCommand(this.PropertiesType, this.CanPropertiesType);
                }
                return this.propertiesTypeCommand;
            }
        }

        private bool CanPropertiesType(object obj)
        {
            return (this.Element.GetAbstractTypeReference() != null);
        }

        private void PropertiesType(object obj)
        {
            // Opens the referenced data type's own dialog and refreshes everything afterwards, so
            // TypeRef shows any changed name.
            this.DialogManager.ShowDialog(this.Element.GetAbstractTypeReference(), this);
            this.OnPropertyChanged("");
        }
    }
}
