/*
 * Defines the dialog view and view model for an SWC implementation, adding to the shared
 * implementation view model a required RTE vendor text and a reference to the SWC internal
 * behavior. The vendor setter writes through to the element and raises change notification; the
 * behavior reference is a descriptor built on first access and then cached.
 */
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    /// <summary>
    /// Interaction logic for SwcImplementationView.xaml
    /// </summary>
    public partial class SwcImplementationView : BaseView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwcImplementationView"/> class.
        /// </summary>
        public SwcImplementationView() {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Provides the view model for the dialog.
    /// </summary>
    [EntityType(typeof(ISwcImplementation))]
    [License(LicenseType.BasicDialogs)]
    public partial class SwcImplementationViewModel : ImplementationViewModel<ISwcImplementation, SwcImplementationView> {

        /// <summary>
        /// Backing field for BehaviorRef; null until the getter first runs, then reused so every
        /// binding shares one descriptor.
        /// </summary>
        private ORPropertyDescriptorViewModel<ISwcInternalBehavior> behaviorRef;

        public string RequiredRteVendor {
            get {
                return Element.RequiredRteVendor.Value;
            }
            set {
                Element.RequiredRteVendor.TrySet(value);
                // The notification makes bound controls re-read the getter, which returns whatever
                // value the element now holds.
                OnPropertyChanged(nameof(RequiredRteVendor));
            }
        }

        /// <summary>
        /// Gets or sets the software component behavior reference.
        /// </summary>
        /// <value>The behavior reference.</value>
        public ORPropertyDescriptorViewModel<ISwcInternalBehavior> BehaviorRef {
            get {
                if (behaviorRef == null) {
                    // The filter admits only behaviors whose RootAutosar SdId equals this
                    // implementation's, so a behavior under a root with a different SdId is not
                    // offered.
                    behaviorRef = new ORPropertyDescriptorViewModel<ISwcInternalBehavior>(Element.BehaviorRef, this, nameof(BehaviorRef), ib => ib.RootAutosar.SdId == Element.RootAutosar.SdId);
                }
                return behaviorRef;
            }
        }
    }
}
