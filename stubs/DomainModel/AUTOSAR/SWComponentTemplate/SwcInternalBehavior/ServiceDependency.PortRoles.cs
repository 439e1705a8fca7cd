// Stand-in for the host application's domain model (the NV block use case and the ECU state manager roles of a
// service dependency): not part of this project.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>
    /// The host's NV block use case of a service dependency: kept as a port assignment of the dependency whose role
    /// names the use case (and which assigns no port).
    /// </summary>
    public static class SwcServiceDependencyUseCaseExtension
    {
        /// <summary>Sets the dependency up for the use case: its use case assignment replaces any other.</summary>
        public static ElementCheckResult TryCreateNvRamUseCase(this ISwcServiceDependency dependency, NvRamUseCaseEnum useCase)
        {
            foreach (IRoleBasedPortAssignment assignment in dependency.AssignedPorts.Where(IsUseCase).ToList())
            {
                dependency.AssignedPorts.Remove(assignment);
            }

            if (useCase != NvRamUseCaseEnum.Undefined)
            {
                dependency.AssignedPorts.AddNew().Role.Set(useCase.ToString());
            }

            return ElementCheckResult.Empty;
        }

        /// <summary>The use case the dependency is set up for; <paramref name="repairMessage"/> names further use cases it also holds.</summary>
        public static NvRamUseCaseEnum GetNvRamUseCase(this ISwcServiceDependency dependency, out string repairMessage)
        {
            List<string> useCases = dependency.AssignedPorts.Where(IsUseCase).Select(assignment => assignment.Role.Value).ToList();
            repairMessage = useCases.Count > 1 ? string.Join(", ", useCases.Skip(1)) : null;
            return useCases.Count == 0 ? NvRamUseCaseEnum.Undefined : (NvRamUseCaseEnum)Enum.Parse(typeof(NvRamUseCaseEnum), useCases[0]);
        }

        /// <summary>The assigned port as the dialogs show it ("port: interface", or the port alone); empty without a port.</summary>
        public static string GetPortDescription(this IRoleBasedPortAssignment assignment)
        {
            IPortPrototype port = assignment.PortPrototypeRef.Value;
            if (port == null)
            {
                return string.Empty;
            }

            return port.GetInterface() == null ? port.ShortName.Value : port.ShortName.Value + ": " + port.GetInterface().ShortName.Value;
        }

        private static bool IsUseCase(IRoleBasedPortAssignment assignment)
        {
            string role = assignment.Role.Value;
            return role != null && role != NvRamUseCaseEnum.Undefined.ToString() && Enum.GetNames(typeof(NvRamUseCaseEnum)).Contains(role)
                && assignment.PortPrototypeRef.Value == null;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds
{
    /// <summary>
    /// The host's ports of the ECU state manager needs: each role is a port assignment of the service dependency that
    /// owns the needs.
    /// </summary>
    public static class EcuStateMgrUserNeedsPortExtension
    {
        public static IRoleBasedPortAssignment GetCurrentModePort(this IEcuStateMgrUserNeeds needs) => Get(needs, "CurrentMode");

        public static IRoleBasedPortAssignment SetCurrentModePort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "CurrentMode", port);

        public static IRoleBasedPortAssignment GetBootTargetPort(this IEcuStateMgrUserNeeds needs) => Get(needs, "BootTarget");

        public static IRoleBasedPortAssignment SetBootTargetPort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "BootTarget", port);

        public static IRoleBasedPortAssignment GetShutdownTargetPort(this IEcuStateMgrUserNeeds needs) => Get(needs, "ShutdownTarget");

        public static IRoleBasedPortAssignment SetShutdownTargetPort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "ShutdownTarget", port);

        public static IRoleBasedPortAssignment GetStateRequestPort(this IEcuStateMgrUserNeeds needs) => Get(needs, "StateRequest");

        public static IRoleBasedPortAssignment SetStateRequestPort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "StateRequest", port);

        public static IRoleBasedPortAssignment GetAlarmClockPort(this IEcuStateMgrUserNeeds needs) => Get(needs, "AlarmClock");

        public static IRoleBasedPortAssignment SetAlarmClockPort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "AlarmClock", port);

        public static IRoleBasedPortAssignment GetTimePort(this IEcuStateMgrUserNeeds needs) => Get(needs, "Time");

        public static IRoleBasedPortAssignment SetTimePort(this IEcuStateMgrUserNeeds needs, IPortPrototype port) => Set(needs, "Time", port);

        private static IRoleBasedPortAssignment Get(IEcuStateMgrUserNeeds needs, string role)
        {
            return (needs.Owner as ISwcServiceDependency)?.AssignedPorts.FirstOrDefault(assignment => assignment.Role.Value == role);
        }

        /// <summary>Assigns the port in the role; a null port removes the role's assignment. The assignment, or null when there is none.</summary>
        private static IRoleBasedPortAssignment Set(IEcuStateMgrUserNeeds needs, string role, IPortPrototype port)
        {
            var dependency = needs.Owner as ISwcServiceDependency;
            IRoleBasedPortAssignment assignment = Get(needs, role);
            if (port == null)
            {
                dependency?.AssignedPorts.Remove(assignment);
                return null;
            }

            if (assignment == null && dependency != null)
            {
                assignment = dependency.AssignedPorts.AddNew();
                assignment.Role.Set(role);
            }

            assignment?.PortPrototypeRef.Set(port);
            return assignment;
        }
    }
}
