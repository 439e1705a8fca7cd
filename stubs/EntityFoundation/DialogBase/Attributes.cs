// Stand-in for the host application's dialog attributes
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes): not part of this project.
using System;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes
{
    /// <summary>Names the element interface whose dialog the view model is.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class EntityTypeAttribute : Attribute
    {
        public EntityTypeAttribute(Type entityType)
        {
            EntityType = entityType;
        }

        public Type EntityType { get; }
    }

    /// <summary>The licence the host asks for before it opens the dialog.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class LicenseAttribute : Attribute
    {
        public LicenseAttribute(LicenseType licenseType)
        {
            LicenseType = licenseType;
        }

        public LicenseType LicenseType { get; }
    }
}
