using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;

/// <summary>
/// This class represents the view of the <see cref="PortAPIOptionViewModel" />.
/// </summary>
public partial class PortAPIOptionView : BaseView
{
    /// <summary>
    /// Initializes a new instance of <see cref="PortAPIOptionView" />.
    /// </summary>
    public PortAPIOptionView()
    {
        // Loads the XAML layout; the view gets its data from the port API option view model.
        InitializeComponent();
    }
}
