using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area7
{
    public class DataPrototypeWrapperTests
    {
        [Fact]
        public void ParameterRowShowsNameTypeAndDescription()
        {
            var type = ElementFactory.Create<IApplicationPrimitiveDataType>();
            type.ShortName.Set("Speed_T");
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            parameter.ShortName.Set("MaxSpeed");
            parameter.SdDescription.Set("upper limit");
            parameter.TypeTref.Set(type);

            var wrapper = new ParameterDataWrapper { Element = parameter };

            Assert.Equal("MaxSpeed", wrapper.ShortName);
            Assert.Equal("Speed_T", wrapper.TypeTref);
            Assert.Equal("upper limit", wrapper.Desc);
        }

        [Fact]
        public void TypeColumnIsEmptyWithoutAType()
        {
            Assert.Equal(string.Empty, new ParameterDataWrapper { Element = ElementFactory.Create<IParameterDataPrototype>() }.TypeTref);
            Assert.Equal(string.Empty, new VariableDataWrapper { Element = ElementFactory.Create<IVariableDataPrototype>() }.TypeTref);
            Assert.Equal(string.Empty, new ApplicationRecordElementWrapper { Element = ElementFactory.Create<IApplicationRecordElement>() }.TypeTref);
        }

        [Fact]
        public void RecordElementRowShowsNameTypeAndDescription()
        {
            var type = ElementFactory.Create<IApplicationPrimitiveDataType>();
            type.ShortName.Set("Speed_T");
            var element = ElementFactory.Create<IApplicationRecordElement>();
            element.ShortName.Set("Speed");
            element.SdDescription.Set("vehicle speed");
            element.TypeTref.Set(type);

            var wrapper = new ApplicationRecordElementWrapper { Element = element };

            Assert.Equal("Speed", wrapper.ShortName);
            Assert.Equal("Speed_T", wrapper.TypeTref);
            Assert.Equal("vehicle speed", wrapper.Desc);
        }
    }
}
