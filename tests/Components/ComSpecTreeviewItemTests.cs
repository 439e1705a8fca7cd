using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Communication;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class ComSpecTreeviewItemTests
    {
        private static ComSpecTreeviewItem Item(IVariableDataPrototype data, IPortPrototype port, IPortInterface portInterface, QueuedDefinition queued)
        {
            return new ComSpecTreeviewItem(data, port, portInterface, null, () => queued, true);
        }

        [Fact]
        public void ShowsTheElementTickedWhenThePortHasAComSpecForIt()
        {
            var port = ElementFactory.Create<IPPortPrototype>();
            var data = ElementFactory.Create<IVariableDataPrototype>();
            var senderReceiver = ElementFactory.Create<ISenderReceiverInterface>();
            Assert.False(Item(data, port, senderReceiver, QueuedDefinition.Queued).IsSelected);

            port.ProvidedComSpecs.AddNewQueuedSenderComSpec().DataElementRef.Set(data);
            var item = Item(data, port, senderReceiver, QueuedDefinition.Queued);
            Assert.True(item.IsSelected);
            Assert.Same(port.ProvidedComSpecs.Single(), item.UnderlyingElement);
        }

        [Fact]
        public void TickingAddsTheComSpecOfThePortAndInterfaceKind()
        {
            var data = ElementFactory.Create<IVariableDataPrototype>();

            var provided = ElementFactory.Create<IPPortPrototype>();
            Item(data, provided, ElementFactory.Create<ISenderReceiverInterface>(), QueuedDefinition.NonQueued).IsSelected = true;
            var sender = Assert.IsAssignableFrom<INonqueuedSenderComSpec>(provided.ProvidedComSpecs.Single());
            Assert.Same(data, sender.DataElementRef.Value);

            var required = ElementFactory.Create<IRPortPrototype>();
            Item(data, required, ElementFactory.Create<ISenderReceiverInterface>(), QueuedDefinition.Queued).IsSelected = true;
            Assert.IsAssignableFrom<IQueuedReceiverComSpec>(required.RequiredComSpecs.Single());

            var nvRequired = ElementFactory.Create<IRPortPrototype>();
            Item(data, nvRequired, ElementFactory.Create<INvDataInterface>(), QueuedDefinition.Queued).IsSelected = true;
            Assert.Same(data, Assert.IsAssignableFrom<INvRequireComSpec>(nvRequired.RequiredComSpecs.Single()).VariableRef.Value);
        }
    }
}
