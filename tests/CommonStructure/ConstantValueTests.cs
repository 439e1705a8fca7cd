/*
 * Builds a constant for a two-field record type and edits it through the value specification
 * wrapper tree. It checks that the rows follow the record's elements and that edits reach the
 * constant's value specification.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.CommonStructure
{
    public class ConstantValueTests
    {
        private static readonly IPropertyViewModel Dialog = ElementFactory.Create<IPropertyViewModel>();

        /// <summary>
        /// Returns a primitive type whose category the test relies on: VALUE refuses text such as
        /// "fast", while STRING takes "km/h".
        /// </summary>
        private static IApplicationPrimitiveDataType Primitive(string category)
        {
            var type = ElementFactory.Create<IApplicationPrimitiveDataType>();
            type.Category.Set(category);
            return type;
        }

        [Fact]
        public void AConstantMadeForARecordTypeShowsOneLabelledRowPerElementAndKeepsWhatIsTyped()
        {
            var record = ElementFactory.Create<IApplicationRecordDataType>();
            foreach (var (name, category) in new[] { ("speed", "VALUE"), ("unit", "STRING") })
            {
                IApplicationRecordElement element = record.Elements.AddNew();
                element.ShortName.Set(name);
                element.TypeTref.Set(Primitive(category));
            }

            var constant = ElementFactory.Create<IConstantSpecification>();
            // TryCreateForDataType fills the constant with a value shaped like the record, one
            // field per element in element order. The wrapper is built on the resolved value
            // helper.
            Assert.True(constant.GetValueSpecProxy().TryCreateForDataType(record));
            var root = new ValueSpecificationElementWrapper(constant.GetValueSpecProxy().ResolveReference(), Dialog);

            Assert.Equal(new[] { "speed", "unit" }, root.SubElements.Select(row => row.ShortLabel));
            Assert.True(root.IsScalarReadOnly);
            root.ShortLabel = "Start";
            root.SubElements[0].Scalar = "2.5";
            root.SubElements[1].Scalar = "km/h";
            // "fast" is refused for the numeric field. The row is flagged, and the model keeps
            // 2.5, as the readable string {2.5, km/h} shows.
            root.SubElements[0].Scalar = "fast";

            Assert.True(root.SubElements[0].HasError);
            Assert.Equal("Start", constant.ValueSpec.Value.ShortLabel.Value);
            Assert.Equal("{2.5, km/h}", constant.ValueSpec.Value.ReadableString());
        }
    }
}
