// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARObject : IBaseElement
    {
    }

    public partial interface IReferrable : IARObject
    {
        IARPropertyDescriptor<string> ShortName { get; }
    }

    public partial interface IIdentifiable : IReferrable
    {
        IARPropertyDescriptor<string> Category { get; }
        IARPropertyDescriptor<string> SdDescription { get; }
        ElementCheckResult TrySetCategory(string category);
    }

    public partial interface IMultidimensionalTime : IARObject
    {
        IARPropertyDescriptor<uint?> CseCode { get; }
        IARPropertyDescriptor<int?> CseCodeFactor { get; }
    }
}
