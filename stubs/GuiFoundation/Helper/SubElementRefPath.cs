// Stand-in for the host application's helpers (torneTec.SystemDesk.GuiFoundation.Helper): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>How the grids show one side of a sub-element mapping.</summary>
    public static class SubElementRefPathExtension
    {
        /// <summary>The path of the element the reference refers to; null when it refers to none.</summary>
        public static string GetCompositePath(this ISubElementRef subElementRef)
        {
            return subElementRef.GetCompositeElementRef()?.GetPath();
        }
    }
}
