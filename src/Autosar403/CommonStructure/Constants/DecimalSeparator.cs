/*
 * Choice of dot or comma as the decimal separator, marked serializable.
 */
using System;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
	[Serializable]
	public enum DecimalSeparator
	{
		Dot,
		Comma
	}
}
