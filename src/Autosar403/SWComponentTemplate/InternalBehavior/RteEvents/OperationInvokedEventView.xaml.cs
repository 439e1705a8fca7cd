#region Using Directives

using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    /// <summary>
    /// View of the operationInvokedEvent dialog.
    /// </summary>
    public partial class OperationInvokedEventView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperationInvokedEventView"/> class.
        /// </summary>
        public OperationInvokedEventView()
        {
            InitializeComponent();
        }
    }
}
