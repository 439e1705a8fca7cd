using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Compiler
{
    /// <summary>
    /// Interaction logic for CompilerView.xaml
    /// </summary>
    public partial class CompilerView : BaseView {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompilerView"/> class.
        /// </summary>
        public CompilerView() {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Provides the view model for the dialog.
    /// </summary>
    [EntityType(typeof(ICompiler))]
    [License(LicenseType.BasicDialogs)]
    public partial class CompilerViewModel : NamedEntityPropertyViewModel<ICompiler, CompilerView> {
        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>The vendor.</value>
        public string Vendor {
            get {
                return Element.Vendor.Value;
            }
            set {
                // The TrySet result is ignored, so an invalid vendor does not mark the field as an
                // error.
                Element.Vendor.TrySet(value);
                OnPropertyChanged(nameof(Vendor));
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version {
            get {
                return Element.Version.Value;
            }
            set {
                // The TrySet result drives the error state of Version, so a rejected value is
                // flagged in the dialog. The change notification is still raised either way, and
                // it shows the value that is stored.
                UpdateErrorState(Element.Version.TrySet(value), nameof(Version));
                OnPropertyChanged(nameof(Version));
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CompilerViewModel"/> class.
        /// </summary>
        public CompilerViewModel() {
            /// <summary> AUTOSAR_MMOD_REFS_COMPILER </summary>
            MainModuleNumber = 101;
            /// <summary> AUTOSAR_SMOD_REFS_IMPLAREA </summary>
            SubModuleNumber = 710;
            /// <summary> AUTOSAR_CTI_COMPILER_GENERAL </summary>
            GeneralContextId = 740;
            /// <summary> AUTOSAR_CTI_COMPILER_SDATA </summary>
            SpecialDataContextId = 102;
            /// <summary> AUTOSAR_CTI_COMPILER_ADVANCED </summary>
            AdvancedContextId = 100;
            // The help IDs above match the exclusive area dialog except for the general context
            // (740 vs 750). Only this dialog sets a minimum height.
            DialogMinHeight = 370;
        }

        /// <summary>
        /// Actions to be performed before opening the dialog.
        /// </summary>
        public override void BeforeOpeningDialog() {
            // Subscription comes before base opening; BeforeClosingDialog removes it with remove:
            // true in the same order.
            AddEntityPropertyChangedEvent();
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Actions to be performed before closing the dialog.
        /// </summary>
        public override void BeforeClosingDialog() {
            AddEntityPropertyChangedEvent(remove: true);
            base.BeforeClosingDialog();
        }
    }
}
