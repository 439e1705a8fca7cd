// Stand-in for DevExpress (DevExpress.Mvvm.Native): not part of this project.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static partial class LinqExtensions
    {
        /// <summary>Calls <paramref name="action"/> for each item.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }
    }
}
