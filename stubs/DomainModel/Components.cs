// Stand-in for the host application's licensing (torneTec.SystemDesk.Components): not part of this project.
namespace torneTec.SystemDesk.Components
{
    /// <summary>The licence kinds that dialogs ask for with [License].</summary>
    /// <remarks>The callers spell None, SystemDesk and Autosar also in capitals: one licence kind under both spellings.</remarks>
    public enum LicenseType
    {
        None, All, AnyValid, Activated, Free, Base, Basic, Standard, STANDARD_EDITION, SystemDesk_Standard,
        Advanced, Professional, Elementary, Explicit, ExpertLicense, Foundation, Commercial, DefaultLicense,
        LocalLicense, Addon, Classic, ClosedPlus, MassProduction, ProductionCode, Platform, BasicPlatformBase,
        BasicDataDescription, BasicDialogs, BusManager, ComponentDescription, Fibex, SoftwareSystems,
        SystemConfigurationDesk, SystemDesk, SystemDeskPro, SystemDeskSoftwareMode,
        SystemDeskAUTOSARClassicAdvanced, Autosar, AUTOSAR4, Autosar403, AR4_3, AutosarFoundation,
        ASC_DD_AUTOSAR, AUTOSAR_DOMAIN_DIALOGS, DomainDialogs_W, component_editor_software_systems,
        NONE = None, SYSTEMDESK = SystemDesk, AUTOSAR = Autosar
    }

    /// <summary>
    /// The host's licence check. This stand-in has no licence server behind it: every licence type is
    /// answered with "not available", always.
    /// </summary>
    public static class LicenseManager
    {
        public static bool IsAvailable(LicenseType licenseType)
        {
            return false;
        }
    }
}
