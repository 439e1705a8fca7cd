// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARObject
    {
        /// <summary>The icon of the element (a WPF image; typed dynamic so that no domain interface names a WPF type).</summary>
        dynamic ActualWpfImage { get; }
    }

    /// <summary>An element that may stand in a package.</summary>
    public partial interface IARElement : IIdentifiable
    {
    }
}
