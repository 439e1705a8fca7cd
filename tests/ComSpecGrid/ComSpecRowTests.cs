/*
 * Drives single rows of the communication specification grid against one port and checks what each
 * row reads back and writes into the port's com specs. Each test builds a row wrapper from the
 * port, the grid view model and one interface member: an operation, a field, a mode group or a
 * parameter. It then sets row properties and asserts on both the row and the com spec the port
 * returns for that member. Most tests set ComSpecExists to true first, because the column setters
 * only reach the model once a com spec exists. The fields are per instance, and xUnit runs each
 * test on a new instance, so every test starts with an empty port and a fresh grid.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.ComSpecGrid
{
    /// <summary>
    /// The rows of the communication specification grid that load without WPF: what each column writes to the com spec of
    /// the port. (The sender and receiver rows have WPF-typed virtual properties and cannot be loaded under Mono.)
    /// </summary>
    public class ComSpecRowTests
    {
        private readonly ComSpecGridControlViewModel grid = new ComSpecGridControlViewModel();
        private readonly IPortPrototype port = ElementFactory.Create<IPortPrototype>();

        [Fact]
        public void TheServerQueueLengthIsWrittenOnlyToAnExistingComSpec()
        {
            var operation = ElementFactory.Create<IClientServerOperation>();
            var row = new ServerComSpecRowWrapper(port, operation, grid);

            // No com spec exists yet, so the write of 4 is dropped: the getter stays null and the
            // column stays disabled.
            row.QueueLength = 4;
            Assert.Null(row.QueueLength);
            Assert.False(row.QueueLengthEnabled);

            // Switching ComSpecExists on creates the server com spec for the operation. The same
            // write of 4 then lands in it as an unsigned QueueLength (4u), and the column becomes
            // enabled.
            row.ComSpecExists = true;
            row.QueueLength = 4;
            Assert.Equal(4u, port.GetServerComSpec(operation).QueueLength.Value);
            Assert.True(row.QueueLengthEnabled);
        }

        [Fact]
        public void ATimeoutShowsTheTypedTextOnceThenTheStoredNumber()
        {
            var operation = ElementFactory.Create<IClientServerOperation>();
            var row = new ClientComSpecRowWrapper(port, operation, grid) { ComSpecExists = true };

            // "1.50" is parsed and stored as 1.5. The first read returns the typed text and the
            // second returns the stored number formatted as "1.5", so the typed form is shown only
            // once.
            row.EndToEndCallResponseTimeout = "1.50";
            Assert.Equal(1.5, port.GetClientComSpec(operation).EndToEndCallResponseTimeout.Value);
            Assert.Equal("1.50", row.EndToEndCallResponseTimeout);
            Assert.Equal("1.5", row.EndToEndCallResponseTimeout);

            // An empty string clears the stored timeout to null instead of being refused as
            // unparsable, and the row then reads null.
            row.EndToEndCallResponseTimeout = string.Empty;
            Assert.Null(port.GetClientComSpec(operation).EndToEndCallResponseTimeout.Value);
            Assert.Null(row.EndToEndCallResponseTimeout);
        }

        [Fact]
        public void UncheckingAGetterKeepsAClientComSpecTheMethodOrSetterStillUses()
        {
            var field = ElementFactory.Create<IField>();
            // The getter com spec also carries an OperationRef, so another role uses it; while
            // GetterRef is unset, a row for the field reports no com spec.
            IClientComSpec shared = port.CreateOrGetAdaptiveGetterClientComSpec(field);
            shared.OperationRef.Set(ElementFactory.Create<IClientServerOperation>());
            var row = new AdaptiveGetterClientComSpecRowWrapper(port, field, grid);
            Assert.False(row.ComSpecExists);

            // Once GetterRef points at the field, a row built afterwards reports the com spec as
            // existing.
            shared.GetterRef.Set(field);
            row = new AdaptiveGetterClientComSpecRowWrapper(port, field, grid);
            Assert.True(row.ComSpecExists);

            // OperationRef is still set, so unchecking only clears GetterRef, and the port keeps
            // returning the same com spec object.
            row.ComSpecExists = false;
            Assert.Null(shared.GetterRef.Value);
            Assert.Same(shared, port.GetAdaptiveGetterClientComSpec(field));

            // With OperationRef cleared and GetterRef restored, the getter is the only user, so
            // unchecking removes the com spec from the port.
            shared.OperationRef.Set(null);
            shared.GetterRef.Set(field);
            row = new AdaptiveGetterClientComSpecRowWrapper(port, field, grid);
            row.ComSpecExists = false;
            Assert.Null(port.GetAdaptiveGetterClientComSpec(field));
        }

        [Fact]
        public void AModeSwitchAckCarriesTheTimeout()
        {
            var modeGroup = ElementFactory.Create<IModeDeclarationGroupPrototype>();
            var row = new ModeSwitchSenderComSpecRowWrapper(port, modeGroup, grid) { ComSpecExists = true };
            Assert.False(row.TimeoutEnabled);

            // Timeout is enabled only while ModeSwitchedAck is on; "2" is parsed into the ack's
            // Timeout as 2.0.
            row.ModeSwitchedAck = true;
            row.Timeout = "2";
            Assert.True(row.TimeoutEnabled);
            Assert.Equal(2.0, port.GetModeSwitchSenderComSpec(modeGroup).ModeSwitchedAck.Value.Timeout.Value);

            // Turning the ack off removes the ack object and its timeout with it, so the row
            // disables the column and shows null.
            row.ModeSwitchedAck = false;
            Assert.Null(port.GetModeSwitchSenderComSpec(modeGroup).ModeSwitchedAck.Value);
            Assert.False(row.TimeoutEnabled);
            Assert.Null(row.Timeout);
        }

        [Fact]
        public void AParameterComSpecIsFoundByTheNextRowAndItsInitValueDeleted()
        {
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            // This first row only creates the parameter provide com spec. A second row for the
            // same parameter then finds it on the port.
            new ParameterProvideComSpecRowWrapper(port, parameter, grid).ComSpecExists = true;

            var row = new ParameterProvideComSpecRowWrapper(port, parameter, grid);
            Assert.True(row.ComSpecExists);

            // The row's comSpec is used directly to create an init value. The delete command must
            // both mark that value deleted and clear the reference.
            var initValue = row.comSpec.InitValue.SetNew();
            row.DeleteInitValueCommand.Execute(null);
            Assert.True(initValue.IsDeleted);
            Assert.Null(row.comSpec.InitValue.Value);
        }

        [Fact]
        public void AComSpecTheCheckRejectsIsDroppedAfterTheSubDialog()
        {
            var modeGroup = ElementFactory.Create<IModeDeclarationGroupPrototype>();
            var row = new ModeSwitchReceiverComSpecRowWrapper(port, modeGroup, grid) { ComSpecExists = true };
            // While the com spec is still on the port, revalidation leaves ComSpecExists true.
            row.RevalidateAfterSubDialog();
            Assert.True(row.ComSpecExists);

            // The sub-dialog removed the com spec.
            port.GetModeSwitchReceiverComSpec(modeGroup).Delete();
            // The com spec was deleted outside the row, so revalidation now clears ComSpecExists.
            row.RevalidateAfterSubDialog();

            Assert.False(row.ComSpecExists);
        }
    }
}
