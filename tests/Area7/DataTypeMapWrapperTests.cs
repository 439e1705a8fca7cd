using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using Xunit;

namespace SoftwareSystems.Tests.Area7
{
    public class DataTypeMapWrapperTests
    {
        [Fact]
        public void ShowsBothReferencesOfTheMapAndLetsGoOfItWhenDisposed()
        {
            var map = ElementFactory.Create<IDataTypeMap>();
            var adt = ElementFactory.Create<IApplicationDataTypeRef>();
            var idt = ElementFactory.Create<IImplementationDataTypeRef>();
            map.ApplicationDataTypeRef.Set(adt);
            map.ImplementationDataTypeRef.Set(idt);
            var wrapper = new DataTypeMapWrapper { Element = map };

            Assert.Same(adt, ((ORPropertyDescriptorViewModel<IApplicationDataTypeRef>)wrapper.ApplicationDataTypeRef).Value);
            Assert.Same(idt, ((ORPropertyDescriptorViewModel<IImplementationDataTypeRef>)wrapper.ImplementationDataTypeRef).Value);

            wrapper.Dispose();
            Assert.Null(wrapper.Element);
        }
    }
}
