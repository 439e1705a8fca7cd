/*
 * Checks the grid row of a shared axis mapping: how a parameter instance is turned into display
 * text, and how the cell for the X input axis shows and deletes the mapping's X axis. The
 * Parameter helper builds named prototypes that both tests wrap in ParameterInstance values. The
 * second test links a mapping, a property dialog and the cell, so that the dialog's read-only flag
 * decides whether the cell's delete command may run.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.InternalBehavior
{
    public class SharedAxisRowsTests
    {
        /// <summary>
        /// Creates a free-standing parameter prototype with the given short name, so the text
        /// conversions have a name to show.
        /// </summary>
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

            // A null instance and an instance without a parameter both give null rather than text.
            // A missing port leaves just the parameter name, and with both present the port and
            // parameter names are joined by a dot, as in Calib.Axis.
            Assert.Null(SharedAxisMappingWrapper.ParameterInstanceToString(null));
            Assert.Null(SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(port, null)));
            Assert.Equal("Axis", SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(null, Parameter("Axis"))));
            Assert.Equal("Calib.Axis", SharedAxisMappingWrapper.ParameterInstanceToString(new ParameterInstance(port, Parameter("Axis"))));
            // Unlike ParameterInstanceToString, ParameterToString gives a marker text for a null
            // parameter instead of null.
            Assert.Equal("~MissingParameter~", SharedAxisMappingWrapper.ParameterToString(null));
        }

        [Fact]
        public void TheXAxisCellShowsAndClearsTheMappingsXAxisOnlyInAWritableDialog()
        {
            var mapping = ElementFactory.Create<ISharedAxisMapping>();
            IParameterDataPrototype yAxis = Parameter("YAxis");
            // Both axes are set so the test can show that deleting X leaves Y untouched.
            mapping.SharedXAxisParameter = new ParameterInstance(null, Parameter("Axis"));
            mapping.SharedYAxisParameter = new ParameterInstance(null, yAxis);
            var dialog = ElementFactory.Create<IPropertyViewModel<ISwcInternalBehavior>>();
            // The wrapper gets the mapping and the dialog whose IsReadOnly the cell consults, and
            // the cast exposes the cell's delete command and DisplayName.
            var cell = (SharedAxisParameterCellViewModel)new SharedAxisMappingWrapper { Element = mapping, DialogViewModel = dialog }.XInputAxis;
            var changed = new List<string>();
            // Records each property-change notification, so the test can check that the whole
            // sequence raises just one, for DisplayName.
            cell.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.Equal("Axis", cell.DisplayName);

            // The delete command follows the dialog's read-only flag on each CanExecute query,
            // without the cell being rebuilt.
            dialog.IsReadOnly = true;
            Assert.False(cell.DeleteCommand.CanExecute(null));
            dialog.IsReadOnly = false;
            Assert.True(cell.DeleteCommand.CanExecute(null));
            cell.DeleteCommand.Execute(null);

            // Deleting clears only the X axis reference on the mapping, and the Y axis still
            // points at the same prototype.
            Assert.Null(mapping.SharedXAxisParameter);
            Assert.Same(yAxis, mapping.SharedYAxisParameter.Value.Parameter);
            Assert.Null(cell.DisplayName);
            Assert.Equal(new[] { "DisplayName" }, changed);
            // Once the X axis is empty there is nothing left to delete, so the command is disabled
            // even in a writable dialog.
            Assert.False(cell.DeleteCommand.CanExecute(null));
        }
    }
}
