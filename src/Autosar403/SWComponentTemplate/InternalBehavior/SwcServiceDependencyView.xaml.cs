using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;



namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior
{
    /// <summary>
    ///    Represents a view for SwcServiceDependency
    /// </summary>
    public partial class SwcServiceDependencyView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwcServiceDependencyView"/> class and initializes all DevExpress grid relevant properties accordingly
        /// </summary>
        public SwcServiceDependencyView()
        {
            // Static DevExpress setting that applies to every grid in the process, so it is set
            // before InitializeComponent builds this view's grids.
            DataControlBase.AllowInfiniteGridSize = true;
            InitializeComponent();
        }
    }
}
