using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    ///  View class for the Trigger Interface Mapping Dialog.
    /// </summary>
    /// <seealso cref="torneTec.SystemDesk.GuiFoundation.Controls.Dialogs.BaseView" />
    public partial class TriggerInterfaceMappingView : BaseView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerInterfaceMappingView"/> class.
        /// </summary>
        public TriggerInterfaceMappingView()
        {
            //workaround for DevExpress bug, see https://www.devexpress.com/Support/Center/Question/Details/Q511403
            DataControlBase.AllowInfiniteGridSize = true;
            // The static grid setting must be assigned before InitializeComponent creates the grid
            // controls, or it has no effect on them.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
