using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundationWPF.Elements;
using torneTec.SystemDesk.DialogFoundationWPF.PropertyChanged;
using torneTec.SystemDesk.DialogFoundationWPF.ViewModelBase;
using torneTec.SystemDesk.DialogFoundationWPF.WPFHelper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.Implementation;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcImplementation;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.EntityDescriptors;
using System.Linq;
using System.Xaml;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.SwcInternalBehavior;
using System.Windows.Input;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ResourceConsumption;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    /// <summary>
    /// Represents the property view of the 'Implemnation'.
    /// </summary>
    [EntityTypeAttributeWPF(typeof(ISwcImplementation))]
    public class ImplementationViewModel : NamedEntityPropertyViewModel<ISwcImplementation, ImplementationView>
    {
        #region | Properties |

        /// <summary>
        ///  Gets or sets the current programming.
        /// </summary>
        public ProgramminglanguageEnum ProgrammingLanguage
        {
            get { return Element.ProgrammingLanguage.Value; }
            set
            {
                Element.ProgrammingLanguage.TrySet(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the used code generator.
        /// </summary>
        public string UsedCodeGenerator
        {
            get { return Element.UsedCodeGenerator.Value; }
            set
            {
                Element.UsedCodeGenerator.TrySet(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the software veriosn.
        /// </summary>
        public string SwVersion
        {
            get { return Element.SwVersion.Value; }
            set
            {
                // Only SwVersion reports the result of TrySet as a validation error; the other
                // text setters ignore a rejected value.
                UpdateErrorState(Element.SwVersion.TrySet(value), "SwVersion");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the required rte vendor.
        /// </summary>
        public string RequiredRteVendor
        {
            get { return Element.RequiredRteVendor.Value; }
            set
            {
                Element.RequiredRteVendor.TrySet(value);
                OnPropertyChanged();
            }
        }

        private GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> requiredArtifacts;

        /// <summary>
        /// Gets or sets the required dependencies on artifacts.
        /// </summary>
        public GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> RequiredArtifacts => requiredArtifacts ??
                                                                                                            (requiredArtifacts = new GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap>(Element.RequiredArtifacts, o => Element.RequiredArtifacts.TryRemove(o)));

        /// <summary>
        /// Gets or sets the required dependencies of the Required Generator Tools.
        /// Is disabled in this version.
        /// </summary>
        public string RequiredGeneratorTools
        {
            // Always empty; the view shows no generator tools.
            get { return string.Empty; }
        }

        public string ResourceConsumption
        {
            get
            {
                // With no linked record the name is empty rather than null, so the bound text
                // field is cleared.
                if (Element.ResourceConsumption.Value != null)
                    return Element.ResourceConsumption.Value.ShortName.Value;
                else
                    return string.Empty;
            }
        }

        private RelayCommand newResourceConsumption;

        public ICommand NewResourceConsumptionCommand
        {
            get
            {
                if (newResourceConsumption == null)
                {
                    newResourceConsumption = new RelayCommand(NewResourceConsumption, CanResourceConsumption);
                }
                return newResourceConsumption;
            }
        }

        private RelayCommand deleteResourceConsumption;

        public ICommand DeleteResourceConsumptionCommand
        {
            get
            {
                if (deleteResourceConsumption == null)
                {
                    deleteResourceConsumption = new RelayCommand(DeleteResourceConsumption, CanDeleteResourceConsumption);
                }
                return deleteResourceConsumption;
            }
        }

        /// <summary>
        /// Gets or sets the reference to the internal behavior.
        /// </summary>
        public string BehaviorRef
        {
            get
            {
                // A failed read records an error under "BehaviorRef" and shows an empty name
                // instead of throwing, so a broken reference still lets the page open.
                ElementCheckResult elemCheck = Element.BehaviorRef.TryGet(out ISwcInternalBehavior behavior);
                if (!elemCheck)
                {
                    AddError("BehaviorRef", elemCheck.MessageText, Severity.Error);
                }
                else if (Element.BehaviorRef.Value != null)
                {
                    return Element.BehaviorRef.Value.ShortName.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Create a new InternalBehavior against given element
        /// </summary>
        private RelayCommand newInternalBehavior;
        public ICommand NewInternalBehaviorCommand
        {
            get
            {
                if (newInternalBehavior == null)
                {
                    newInternalBehavior = new RelayCommand(NewInternalBehavior, CanInternalBehavior);
                }
                return newInternalBehavior;
            }
        }

        /// <summary>
        ///  Delete Reference from internalBehavior 
        /// </summary>
        private RelayCommand deleteInternalBehavior;
        public ICommand DeleteInternalBehaviorCommand
        {
            get
            {
                if (deleteInternalBehavior == null)
                {
                    deleteInternalBehavior = new RelayCommand(DeleteInternalBehavior, CanDeleteInternalBehavior);
                }
                return deleteInternalBehavior;
            }
        }
        #endregion

        #region | Methods |

        /// <summary>
        /// Selects the internal behavior to be referenced.
        /// </summary>
        /// <param name="obj">Not used</param>
        private void NewInternalBehavior(object obj)
        {
            ISwcInternalBehavior value = null;

            var vm = new ComplexSelectionViewModel
                         {
                             SelectionMode = SelectionMode.OneReferenceOnly,
                             ShowPropertyView = false,
                             IsExpanded = true,
                         };

            // The current reference is passed as the preselection; a null value means nothing is
            // preselected.
            bool? result = vm.ShowDialog<ISwcInternalBehavior>(this, null, new IBaseElement[] { Element.BehaviorRef.Value });
            if (result.HasValue && result.Value)
            {
                // In OneReferenceOnly mode at most one element is expected; any element that is
                // not an ISwcInternalBehavior is skipped and leaves the reference unchanged.
                foreach (var element in vm.GetSelectedElements())
                {
                    value = element as ISwcInternalBehavior;
                    if (value != null)
                        UpdateErrorState(Element.BehaviorRef.TrySet(value), "BehaviorRef");
                }
            }

            // Raised even when the dialog is cancelled, so the displayed name always matches the
            // element.
            OnPropertyChanged("BehaviorRef");
        }

        /// <summary>
        /// Determines whether the NewInternalBehaviorCommmand can be executed.
        /// </summary>
        /// <param name="obj">Not used</param>
        /// <returns>Returns always <value>true</value>.</returns>
        private bool CanInternalBehavior(object obj)
        {
            return true;
        }

        /// <summary>
        /// Delete Reference from InternalBehavior
        /// </summary>
        /// <param name="obj"></param>
        private void DeleteInternalBehavior(object obj)
        {
            if (Element.BehaviorRef.Value != null)
            {
                UpdateErrorState(Element.BehaviorRef.TryClear(), "BehaviorRef");

                OnPropertyChanged("BehaviorRef");
            }
        }

        /// <summary>
        /// Determines whether the DeleteInternalBehaviorCommand can be executed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanDeleteInternalBehavior(object obj)
        {
            // Clearing is offered only while a reference exists, which matches the null check
            // inside DeleteInternalBehavior.
            if (Element.BehaviorRef.Value == null)
                return false;
            return true;
        }

        private void NewResourceConsumption(object obj)
        {
            if (Element.ResourceConsumption.Value == null)
            {
                // A new consumption record is created only when none exists; otherwise the
                // existing one is opened for editing instead.
                var result = Element.ResourceConsumption.TrySetNew(out IResourceConsumption child);
                UpdateErrorState(result, "ResourceConsumption");

                if (result && child != null)
                {
                    // Raised both before and after the child dialog so the name appears as soon as
                    // the record exists and again after the user may rename it.
                    OnPropertyChanged(nameof(ResourceConsumption));
                    DialogManager.ShowDialog(child, this);
                    OnPropertyChanged(nameof(ResourceConsumption));
                }
            }
            else
            {
                DialogManager.ShowDialog(Element.ResourceConsumption.Value, this);

                // Opening an existing record clears any earlier error left from a failed create or
                // clear.
                DeleteError(nameof(ResourceConsumption));
                OnPropertyChanged(nameof(ResourceConsumption));
            }
        }

        private bool CanResourceConsumption(object obj)
        {
            return true;
        }

        private void DeleteResourceConsumption(object obj)
        {
            if (Element.ResourceConsumption.Value != null)
            {
                UpdateErrorState(Element.ResourceConsumption.TryClear(), "ResourceConsumption");
                OnPropertyChanged(nameof(ResourceConsumption));
            }
        }

        private bool CanDeleteResourceConsumption(object obj)
        {
            if (Element.ResourceConsumption.Value == null)
                return false;
            return true;
        }

        /// <summary>
        /// Sets the module numbers, context ids and minimum height of the dialog.
        /// </summary>
        public ImplementationViewModel()
        {
            // Fixed module and context numbers that identify this dialog page to the base view
            // model.
            MainModuleNumber = 101;
            SubModuleNumber = 710;

            GeneralContextId = 760;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 470;
        }

        #region Grid was used


        #region Compilers

        /// <summary>
        /// Gets or sets the list of compilers.
        /// </summary>
        public GridCollectionViewModel<ICompiler, CompilerWrap> Compilers
        {
            get
            {
                if (compilers == null)
                {
                    // The add callback returns null when TryAddNew fails, so AddNew can report
                    // failure to NewCompiler without throwing.
                    compilers = new GridCollectionViewModel<ICompiler, CompilerWrap>(Element.Compilers, () => Element.Compilers.TryAddNew(out ICompiler child) ? child : null, removeElement: item => Element.Compilers.TryRemove(item));
                    // Keeps the grid in step with changes made to the element's compiler list
                    // outside this page; the subscription is not removed here, only the field is
                    // dropped on closing.
                    Element.Compilers.CollectionChanged += compilers.OnCollectionChanged;
                }
                return compilers;
            }
        }

        private CompilerWrap selectedCompiler;
        public CompilerWrap SelectedCompiler
        {
            get
            {
                return selectedCompiler;
            }
            set
            {
                selectedCompiler = value;
                OnPropertyChanged(nameof(SelectedCompiler));
            }
        }

        private RelayCommand compilerPropertyCommand;
        public ICommand CompilerPropertiesCommand
        {
            get
            {
                if (compilerPropertyCommand == null)
                {
                    compilerPropertyCommand = new RelayCommand(ShowCompilerProperties, CanShowCompilerProperties);
                }
                return compilerPropertyCommand;
            }
        }

        private RelayCommand newCompilerCommand;
        public ICommand NewCompilerCommand
        {
            get
            {
                if (newCompilerCommand == null)
                {
                    newCompilerCommand = new RelayCommand(NewCompiler, CanNewCompiler);
                }
                return newCompilerCommand;
            }
        }

        private RelayCommand deleteCompilerCommand;
        public ICommand DeleteCompilerCommand
        {
            get
            {
                if (deleteCompilerCommand == null)
                {
                    deleteCompilerCommand = new RelayCommand(DeleteCompiler, CanDeleteCompiler);
                }
                return deleteCompilerCommand;
            }
        }

        private GridCollectionViewModel<ICompiler, CompilerWrap> compilers;
        private void ShowCompilerProperties(object obj)
        {
            if (SelectedCompiler != null)
            {
                DialogManager.ShowDialog(SelectedCompiler.Element, this);
            }
        }

        private bool CanShowCompilerProperties(object obj)
        {
            if (SelectedCompiler == null)
                return false;

            return true;
        }

        private void NewCompiler(object obj)
        {
            // The properties dialog opens only for a compiler that was actually added.
            var result = Compilers.AddNew();
            if (result != null)
                DialogManager.ShowDialog(result.Element, this);
        }

        private bool CanNewCompiler(object obj)
        {
            return true;
        }

        private void DeleteCompiler(object obj)
        {
            if (SelectedCompiler != null)
            {
                // Removal goes through the grid model, whose callback calls TryRemove on the
                // element.
                Compilers.Remove(SelectedCompiler);
            }
        }

        private bool CanDeleteCompiler(object obj)
        {
            if (SelectedCompiler == null)
                return false;
            return true;
        }


        #endregion

        #region CodeDescriptors


        /// <summary>
        /// Gets the list of code descriptors.
        /// </summary>
        public GridCollectionViewModel<ICode, CodeDescriptorWrap> CodeDescriptors
        {
            get
            {
                if (codeDescriptor == null)
                {
                    // Built the same way as Compilers: TryAddNew failure yields null, and removal
                    // goes through TryRemove.
                    codeDescriptor = new GridCollectionViewModel<ICode, CodeDescriptorWrap>
                        (Element.CodeDescriptors, () => Element.CodeDescriptors.TryAddNew(out ICode child) ? child : null, removeElement: item => Element.CodeDescriptors.TryRemove(item));
                    Element.CodeDescriptors.CollectionChanged += codeDescriptor.OnCollectionChanged;

                }
                return codeDescriptor;
            }
        }
        private CodeDescriptorWrap selectedCodeDescriptor;
        public CodeDescriptorWrap SelectedCodeDescriptor
        {
            get
            {
                return selectedCodeDescriptor;
            }
            set
            {
                selectedCodeDescriptor = value;
                OnPropertyChanged(nameof(SelectedCodeDescriptor));
            }
        }
        private RelayCommand codeDescriptorPropertyCommand;
        public ICommand CodeDescriptorPropertiesCommand
        {
            get
            {
                if (codeDescriptorPropertyCommand == null)
                {
                    codeDescriptorPropertyCommand = new RelayCommand(ShowCodeDescriptorProperties, CanShowCodeDescriptorProperties);
                }
                return codeDescriptorPropertyCommand;
            }
        }

        private RelayCommand newCodeDescriptorCommand;
        public ICommand NewCodeDescriptorCommand
        {
            get
            {
                if (newCodeDescriptorCommand == null)
                {
                    newCodeDescriptorCommand = new RelayCommand(NewCodeDescriptor, CanNewCodeDescriptor);
                }
                return newCodeDescriptorCommand;
            }
        }

        private RelayCommand deleteCodeDescriptorCommand;
        public ICommand DeleteCodeDescriptorCommand
        {
            get
            {
                if (deleteCodeDescriptorCommand == null)
                {
                    deleteCodeDescriptorCommand = new RelayCommand(DeleteCodeDescriptor, CanDeleteCodeDescriptor);
                }
                return deleteCodeDescriptorCommand;
            }
        }
        private GridCollectionViewModel<ICode, CodeDescriptorWrap> codeDescriptor;
        private void ShowCodeDescriptorProperties(object obj)
        {
            if (SelectedCodeDescriptor != null)
            {
                DialogManager.ShowDialog(SelectedCodeDescriptor.Element, this);
            }
        }


        private bool CanShowCodeDescriptorProperties(object obj)
        {
            if (SelectedCodeDescriptor == null)
                return false;

            return true;
        }

        private void NewCodeDescriptor(object obj)
        {
            // The properties dialog opens only for a descriptor that was actually added.
            var result = CodeDescriptors.AddNew();
            if (result != null)
                DialogManager.ShowDialog(result.Element, this);
        }

        private bool CanNewCodeDescriptor(object obj)
        {
            return true;
        }

        private void DeleteCodeDescriptor(object obj)
        {
            if (SelectedCodeDescriptor != null)
            {
                CodeDescriptors.Remove(SelectedCodeDescriptor);
            }
        }

        private bool CanDeleteCodeDescriptor(object obj)
        {
            if (SelectedCodeDescriptor == null)
                return false;

            return true;
        }
        #endregion
        #endregion
        #endregion

        #region | View-interaction |

        public override void BeforeOpeningDialog()
        {
            // The handlers must be attached before the base opening logic runs, so that entity
            // changes made during opening already reach the view.
            AddEntityPropertyChangedEvent();
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Without writing new code, simply the event handler for all entity
        /// property VM has to be removed.
        /// </summary>
        public override void BeforeClosingDialog()
        {

            // Is used if a CommandInterface is bound to a control in dialog.
            if (newInternalBehavior != null)
            {
                // Each command field is created only when a binding first reads its property, so
                // any of them can still be null here.
                newInternalBehavior.Dispose();
            }

            if (deleteInternalBehavior != null)
            {
                deleteInternalBehavior.Dispose();
            }
            if (newResourceConsumption != null)
            {
                newResourceConsumption.Dispose();
            }
            if (deleteResourceConsumption != null)
            {
                deleteResourceConsumption.Dispose();
            }

            if (compilerPropertyCommand != null)
            {
                compilerPropertyCommand.Dispose();
            }
            if (newCompilerCommand != null)
            {
                newCompilerCommand.Dispose();
            }
            if (deleteCompilerCommand != null)
            {
                deleteCompilerCommand.Dispose();
            }
            if (codeDescriptorPropertyCommand != null)
            {
                codeDescriptorPropertyCommand.Dispose();
            }
            if (newCodeDescriptorCommand != null)
            {
                newCodeDescriptorCommand.Dispose();
            }
            if (deleteCodeDescriptorCommand != null)
            {
                deleteCodeDescriptorCommand.Dispose();
            }

            // Detaches the entity property handlers registered in BeforeOpeningDialog, so the
            // element no longer raises change notifications into a closed view model.
            AddEntityPropertyChangedEvent(true);

            // The grid models subscribed to the element's CollectionChanged events when first
            // built; dropping them here makes the next opening build fresh models that subscribe
            // again.
            compilers = null;
            codeDescriptor = null;

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Selected Tab on ImplementationView is Changed new global changes are allowed
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            // Reference errors are dropped on tab change; BehaviorRef may add its error again when
            // the empty-name refresh below re-reads it.
            DeleteError(nameof(BehaviorRef));
            DeleteError(nameof(ResourceConsumption));

            // An empty property name tells WPF that every property changed, so all bindings on the
            // page re-read their values.
            OnPropertyChanged(string.Empty);

            base.OnSelectedTabChange();
        }
        #endregion

        #region | Private |

        /// <summary>
        /// Adds the event handlers for all entity properties.
        /// </summary>
        private void AddEntityPropertyChangedEvent(bool remove = false)
        {
            // The handlers are always removed before adding, so calling this twice never attaches
            // them twice and the same method serves both registration and removal (remove = true).
            // BehaviorRef, Compilers and CodeDescriptors are not listed here and refresh through
            // their own paths.
            Element.ProgrammingLanguage.PropertyChanged -= OnPropertyChanged;
            Element.UsedCodeGenerator.PropertyChanged -= OnPropertyChanged;
            Element.ResourceConsumption.PropertyChanged -= OnPropertyChanged;
            Element.RequiredRteVendor.PropertyChanged -= OnPropertyChanged;
            Element.SwVersion.PropertyChanged -= OnPropertyChanged;

            if (!remove)
            {
                Element.ProgrammingLanguage.PropertyChanged += OnPropertyChanged;
                Element.UsedCodeGenerator.PropertyChanged += OnPropertyChanged;
                Element.ResourceConsumption.PropertyChanged += OnPropertyChanged;
                Element.RequiredRteVendor.PropertyChanged += OnPropertyChanged;
                Element.SwVersion.PropertyChanged += OnPropertyChanged;
            }
        }

        #endregion
    }
}
