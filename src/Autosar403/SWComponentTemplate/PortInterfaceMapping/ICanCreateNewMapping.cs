/*
 * Creates a mapping from two untyped elements, given as first and second.
 */
using System;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
	internal interface ICanCreateNewMapping
	{
		void CreateNewMapping( Object first, Object second );
	}
}
