namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

    /// <summary>
    /// Interaction logic for ConstantSpecificationView.xaml.
    /// </summary>
    public partial class ConstantSpecificationView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantSpecificationView"/> class.
        /// </summary>
        public ConstantSpecificationView()
        {
            // Code-behind only. The constant's commands and value text are bound from the XAML.
            this.InitializeComponent();
        }
    }
}
