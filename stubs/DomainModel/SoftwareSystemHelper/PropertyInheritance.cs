// Stand-in for the host application's domain model helpers (torneTec.SystemDesk.DomainModel.SoftwareSystemHelper):
// not part of this project.
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>
    /// Where the value of a property comes from. The dialogs name the three states in three ways (NotInherited/None/
    /// NoInheritance, Inherited/Inherit, Redefined/Redefine): the names of one state are one value.
    /// </summary>
    public enum PropertyInheritanceEnum
    {
        NotInherited, Inherited, Redefined,
        None = NotInherited, NoInheritance = NotInherited, Inherit = Inherited, Redefine = Redefined
    }

    /// <summary>Where the value of a property comes from, and a text that tells it.</summary>
    public partial class PropertyInheritance
    {
        internal PropertyInheritance(PropertyInheritanceEnum kind, string readableInfo)
        {
            Kind = kind;
            ReadableInfo = readableInfo;
        }

        public PropertyInheritanceEnum Kind { get; }

        public string ReadableInfo { get; }
    }

    /// <summary>What the host knows of application data types.</summary>
    public static partial class ApplicationDataTypeInfo
    {
        public static readonly string[] ValidPrimitiveCategories = { "BOOLEAN", "VALUE", "VAL_BLK", "STRING", "CURVE", "MAP", "COM_AXIS" };

        /// <summary>The profiles of variable-size arrays.</summary>
        public static readonly Array VsaProfiles = new[] { "VSA_LINEAR", "VSA_SQUARE", "VSA_RECTANGULAR", "VSA_FULLY_FLEXIBLE" };

        /// <summary>Whether the unit comes from the type's computation method (the type has none of its own), is redefined over it, or is the type's own.</summary>
        public static PropertyInheritance UnitInheritance(this IApplicationPrimitiveDataType dataType)
        {
            AUTOSAR.AsamHdo.ComputationMethod.ICompuMethod compuMethod = dataType.CompuMethod;
            AUTOSAR.AsamHdo.Units.IUnit inherited = compuMethod?.UnitRef.Value;
            return inherited == null ? new PropertyInheritance(PropertyInheritanceEnum.NotInherited, string.Empty)
                : dataType.GetSwDataDefProps()?.UnitRef.Value == null ? new PropertyInheritance(PropertyInheritanceEnum.Inherited, $"Inherited from '{compuMethod.ShortName.Value}': '{inherited.ShortName.Value}'.")
                : new PropertyInheritance(PropertyInheritanceEnum.Redefined, $"Redefines '{inherited.ShortName.Value}' of '{compuMethod.ShortName.Value}'.");
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    public partial interface IConstantValueHelper
    {
        /// <summary>The value the helper edits.</summary>
        EntityFoundation.Core.IBaseElement ThisValue();
    }
}
