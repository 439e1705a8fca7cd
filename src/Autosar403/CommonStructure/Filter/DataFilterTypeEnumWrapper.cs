/*
 * Data filter kinds numbered explicitly from 1 to 8, so no member has the enum's default value 0.
 */
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Filter
{
	public enum DataFilterTypeEnumWrapper
	{
		Always = 1,
		MaskedNewDiffersMaskedOld = 2,
		MaskedNewDiffersX = 3,
		MaskedNewEqualsX = 4,
		Never = 5,
		NewIsOutside = 6,
		NewIsWithin = 7,
		OneEveryN = 8
	}
}
