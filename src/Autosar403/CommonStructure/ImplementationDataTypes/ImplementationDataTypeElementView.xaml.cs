/*
 * Code-behind for a dialog view deriving from BaseView, whose constructor only loads the layout
 * defined in the XAML.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ImplementationDataTypes;


/// <summary>
/// Interaction logic for ImplementationDataTypeElementView.xaml
/// </summary>
public partial class ImplementationDataTypeElementView : BaseView
{
    public ImplementationDataTypeElementView()
    {
        InitializeComponent();
    }
}
