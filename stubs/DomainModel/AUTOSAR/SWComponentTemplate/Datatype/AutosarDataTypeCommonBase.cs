// Stand-in for the host application's domain model (AUTOSAR data types): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    /// <summary>What data types have in common: whether an init value (constant) can be made for them.</summary>
    public partial interface IAutosarDataTypeCommonBase : IARElement
    {
        CanCreateConstantKind CheckCanCreateConstant();
    }

    public partial interface IAutosarDataType : IAutosarDataTypeCommonBase
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes
{
    /// <summary>What a data prototype's type reference points to is a data type.</summary>
    public partial interface ITypeTref : IAutosarDataTypeCommonBase
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>A packageable element (component type, interface, data type, ...).</summary>
    public partial interface IARElement : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    public partial interface ISwDataDefProps : IARObject
    {
    }
}
