namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    /// <summary>
    /// The 'Implemnation' dialog's older version: what it adds to the software component implementation dialog
    /// (following the element's properties, clearing the reference errors on a tab change).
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
