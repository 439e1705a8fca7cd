/*
 * Marks whether a term belongs to the dividend or the divisor of a quotient.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
	public enum QuotientTermeType
	{
		Dividend,
		Divisor
	}
}
