/*
 * Code-behind that only builds the client-server interface view from its XAML.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;

public partial class ClientServerInterfaceView : BaseView
{
    public ClientServerInterfaceView()
    {
        InitializeComponent();
    }
}
