/*
 * Code-behind for the port prototype view: the constructor builds the XAML-defined layout through
 * InitializeComponent on a BaseView subclass.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype
{
    /// <summary>
    ///     The view for PortPrototype.
    /// </summary>
    public partial class PortPrototypeView : BaseView
    {
        public PortPrototypeView()
        {
            InitializeComponent();
        }
    }
}
