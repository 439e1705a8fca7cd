/*
 * Code-behind for the included-data-type-set dialog view, a BaseView whose constructor only loads
 * its XAML layout; IncludedDataTypeSetViewModel supplies the data and behavior.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.IncludedDataTypeSet
{
    /// <summary>
    /// Interaction logic for IncludedDataTypeSetView.xaml
    /// </summary>
    public partial class IncludedDataTypeSetView : BaseView
    {
        public IncludedDataTypeSetView()
        {
            InitializeComponent();
        }
    }
}
