using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Runnable
{
    public class RunnableArgumentRowsTests
    {
        [Fact]
        public void ArgumentRowsShowTheSignatureOfTheOperationThatStartsTheRunnable()
        {
            var operation = ElementFactory.Create<IClientServerOperation>();
            foreach (var (name, typeName) in new[] { ("Request", "uint8"), ("Result", "uint16") })
            {
                IArgumentDataPrototype argument = operation.Arguments.AddNew();
                argument.ShortName.Set(name);
                var type = ElementFactory.Create<IAutosarDataType>();
                type.ShortName.Set(typeName);
                argument.TypeTref.Set(type);
            }

            var behavior = ElementFactory.Create<ISwcInternalBehavior>();
            IRunnableEntity runnable = behavior.Runnables.AddNew();
            var operationInvokedEvent = ElementFactory.CreateOwned<IOperationInvokedEvent>(behavior);
            behavior.Events.Add(operationInvokedEvent);
            operationInvokedEvent.StartOnEventRef.Set(runnable);
            operationInvokedEvent.OperationIref.SetNew().TargetProvidedOperationRef.Set(operation);

            // As the runnable dialog's argument grid: the rows get the event's argument information by position.
            var information = runnable.GetArgumentInformation(operationInvokedEvent).ToList();
            var rows = information.Select(pair => new ArgumentWrapper { Element = runnable.Arguments.AddNew(), ArgumentInformation = pair }).ToList();

            Assert.Equal(new[] { "Request", "Result" }, rows.Select(row => row.ArgumentName));
            Assert.Equal(new[] { "uint8", "uint16" }, rows.Select(row => row.DataType));
        }
    }
}
