/*
 * Uses reflection over the public static string properties of the Resources designer class, and
 * fails with the names of all properties whose value is null or empty.
 */
using System.Linq;
using System.Reflection;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using Xunit;

namespace SoftwareSystems.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryStringOfTheDesignerClassIsThere()
        {
            var missing = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(property => property.PropertyType == typeof(string))
                .Where(property => string.IsNullOrEmpty((string)property.GetValue(null)))
                .Select(property => property.Name)
                .ToList();

            Assert.Empty(missing);
        }
    }
}
