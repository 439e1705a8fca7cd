// Stand-in for the host application's model (torneTec.SystemDesk.DomainModel.EntityFoundation.Core): not part of this project.
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The in-memory model: the elements the element factory made, for the host's model queries.</summary>
    internal static class ModelElements
    {
        private static readonly List<object> Made = new List<object>();

        /// <summary>Keeps <paramref name="element"/> in the model and returns it.</summary>
        internal static object Add(object element)
        {
            lock (Made)
            {
                Made.Add(element);
            }

            return element;
        }

        /// <summary>The elements of type <typeparamref name="T"/> in the model that are not deleted, nor below a deleted owner.</summary>
        internal static IEnumerable<T> Query<T>() where T : class
        {
            List<T> elements;
            lock (Made)
            {
                elements = Made.OfType<T>().ToList();
            }

            return elements.Where(element => !ElementFactory.IsDeleted(element));
        }

        /// <summary>Every element the factory made, deleted or not.</summary>
        internal static List<object> All()
        {
            lock (Made)
            {
                return Made.ToList();
            }
        }
    }
}
