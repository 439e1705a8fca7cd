using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.AtomicSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class PortWrapTests
    {
        [Fact]
        public void PortWrapReadsTheInterfaceOfItsPortKind()
        {
            var senderReceiver = ElementFactory.Create<IPortInterface>();
            senderReceiver.ShortName.Set("Speed");
            var provided = ElementFactory.Create<IPPortPrototype>();
            provided.ProvidedInterfaceTref.Set(senderReceiver);
            var required = ElementFactory.Create<IRPortPrototype>();
            required.RequiredInterfaceTref.Set(senderReceiver);

            Assert.Equal("Speed", new PortWrap { Element = provided }.Interface);
            Assert.Equal("Speed", new PortWrap { Element = required }.Interface);
            Assert.Equal(string.Empty, new PortWrap { Element = ElementFactory.Create<IPRPortPrototype>() }.Interface);
        }
    }
}
