/*
 * Code-behind for a XAML view derived from BaseView; its only work is loading the markup-defined
 * content.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    public partial class VariableDataView : BaseView
    {
        #region ctor(s)
        public VariableDataView()
        {
            // Without this generated call, none of the markup's elements are built.
            InitializeComponent();
        }
        #endregion ctor(s)
    }
}
