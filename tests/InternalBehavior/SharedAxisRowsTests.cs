using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehavior
{
    public class SharedAxisRowsTests
    {
        private static IParameterDataPrototype Parameter(string name)
        {
            var parameter = ElementFactory.Create<IParameterDataPrototype>();
            parameter.ShortName.Set(name);
            return parameter;
        }

        [Fact]
        public void AxisParameterIsNamedThroughItsPortAndMissingOnesAreMarked()
        {
            var port = ElementFactory.Create<IRPortPrototype>();
            port.ShortName.Set("Calib");

            Assert.Null(SharedAxisMappingWrapper.ParameterInstanceToString(null));
            Assert.Null(SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(port, null)));
            Assert.Equal("Axis", SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(null, Parameter("Axis"))));
            Assert.Equal("Calib.Axis", SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(port, Parameter("Axis"))));
            Assert.Equal("~MissingParameter~", SharedAxisMappingWrapper.ParameterToString(null));
        }

        [Fact]
        public void AxisCellClearsTheAxisAndCanSelectOnlyWhereTheMappingAllows()
        {
            ParameterInstance? axis = new ParameterInstance(null, Parameter("Axis"));
            bool editable = false;
            var cell = new SharedAxisParameterCellViewModel
            {
                CanEditAxisParameter = () => editable,
                GetAxisParameter = () => axis,
                SetAxisParameter = value => axis = value,
                DialogViewModel = ElementFactory.Create<IBaseViewModel>(),
            };
            var changed = new List<string>();
            cell.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            Assert.Equal("Axis", cell.DisplayName);
            Assert.False(cell.SelectCommand.CanExecute(null));
            editable = true;
            Assert.True(cell.SelectCommand.CanExecute(null));

            Assert.True(cell.DeleteCommand.CanExecute(null));
            cell.DeleteCommand.Execute(null);
            Assert.Null(axis);
            Assert.Null(cell.DisplayName);
            Assert.Equal(new[] { "DisplayName" }, changed);
            Assert.False(cell.DeleteCommand.CanExecute(null));
        }
    }
}
