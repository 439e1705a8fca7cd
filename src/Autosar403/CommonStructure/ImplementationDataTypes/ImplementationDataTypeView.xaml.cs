using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes
{
    /// <summary>
    /// Interaction logic for ImplementationDataTypeView.xaml
    /// </summary>
    public partial class ImplementationDataTypeView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImplementationDataTypeView"/> class.
        /// </summary>
        public ImplementationDataTypeView()
        {
            // Loads the XAML markup, which declares an empty BaseView with no content of its own,
            // so this view adds no controls to the dialog.
            InitializeComponent();
        }
    }
}
