// Stand-in for the host application's domain model (AUTOSAR port interfaces): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    /// <summary>A port interface lies in a package (the NV block configuration finds its blueprint interfaces there).</summary>
    public partial interface IPortInterface : IPackageableElement
    {
    }
}
