using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    /// <summary>
    /// The software component implementation dialog's part that follows the element's properties while the dialog is
    /// open, selects and clears the behavior reference, and clears the reference errors on a tab change.
    /// </summary>
    public partial class SwcImplementationViewModel
    {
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
            // Each command field is created only when a binding first reads its property, so
            // either can still be null here.
            newInternalBehavior?.Dispose();
            deleteInternalBehavior?.Dispose();

            // Detaches the entity property handlers registered in BeforeOpeningDialog, so the
            // element no longer raises change notifications into a closed view model.
            AddEntityPropertyChangedEvent(true);

            // The null-conditional skips disposal when BehaviorRef was never read and so never
            // created.
            behaviorRef?.Dispose();

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Selected Tab on ImplementationView is Changed new global changes are allowed
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            // Reference errors are dropped on tab change; the base then raises an empty property
            // name, so all bindings on the page re-read their values.
            DeleteError(nameof(BehaviorRef));
            DeleteError(nameof(ResourceConsumption));

            base.OnSelectedTabChange();
        }
        #endregion

        #region | Properties |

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
