// Stand-in for the host application's model (how many elements use an element): not part of this project.
using System.Linq;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The host's usage count of an element.</summary>
    public static class UsageCountExtension
    {
        /// <summary>How many elements of the model use the element: those other than its owner that hold it (in a value, descriptor or list).</summary>
        public static int GetUsageCount(this IBaseElement element)
        {
            return ModelElements.Query<IBaseElement>().Count(user => !ReferenceEquals(user, element.Owner) && ElementFactory.Held(user).Contains(element));
        }
    }
}
