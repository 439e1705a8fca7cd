namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping;

using global::torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

/// <summary>
/// Holds the UI of  Element mappings editorial control
/// </summary>
public partial class SubelementMappingView : BaseView
{
    /// <summary>
    /// initialize component of <see cref="SubelementMappingView"/> class
    /// </summary>
    public SubelementMappingView()
    {
        // This static setting applies to every DevExpress grid in the process, and it is set
        // before InitializeComponent so the grids in this view are built with it.
        DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;
        this.InitializeComponent();
    }
}
