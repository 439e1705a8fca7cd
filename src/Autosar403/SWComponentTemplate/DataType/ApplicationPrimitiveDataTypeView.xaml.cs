/*
 * Code-behind for the application primitive data type view; its constructor only loads the
 * XAML-defined layout.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    public partial class ApplicationPrimitiveDataTypeView
    {
        public ApplicationPrimitiveDataTypeView()
        {
            InitializeComponent();
        }
    }
}
