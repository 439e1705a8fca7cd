/*
 * Pairs the background event view, which only loads its markup, with a view model that binds
 * background events to it and sets its module and context ids. The open and close overrides only
 * pass through to the base, and no refresh follows runnable property changes.
 */
#region DependencyPackages
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents;

public partial class
    BackgroundEventView : BaseView
{
    public BackgroundEventView()
    {
        InitializeComponent();
    }
}

[EntityType(typeof(IBackgroundEvent))]
[License(torneTec.SystemDesk.Components.LicenseType.STANDARD_EDITION)]
public class BackgroundEventViewModel
    : BaseRteEventViewModel<IBackgroundEvent, BackgroundEventView>
{
    public BackgroundEventViewModel()
    {
        MainModuleNumber = 101;
        SubModuleNumber = 710;
        GeneralContextId = 1050;
        SpecialDataContextId = 102;
        AdvancedContextId = 100;
    }

    #region Overridden member methods

    public override void BeforeOpeningDialog()
    {
        base.BeforeOpeningDialog();
    }

    public override void BeforeClosingDialog()
    {
        base.BeforeClosingDialog();
    }

    #endregion

    /// <summary>
    /// Empty: no property here depends on the runnable.
    /// </summary>
    protected override void RefreshAfterRunnablePropertiesChanged()
    {
    }
}
