namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Filter
{
    using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

    /// <summary>
    /// Interaction logic for DataFilterView.xaml
    /// </summary>
    public partial class DataFilterView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFilterView"/> class.
        /// </summary>
        public DataFilterView()
        {
            // Code-behind only. All bindings and the data context come from the XAML and the view
            // model.
            this.InitializeComponent();
        }
    }
}
