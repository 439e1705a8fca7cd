/*
 * Mapping view model that can create mappings, refresh its unmapped elements and wrenches, and
 * exposes two port interfaces used as filters.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
	internal interface IBasicMappingViewModel : ICanCreateNewMapping
	{
		void RefreshUnmappedElements();
		void RefreshWrenches();

		IPortInterface FirstFilterInterface { get; }
		IPortInterface SecondFilterInterface { get; }
	}
}
