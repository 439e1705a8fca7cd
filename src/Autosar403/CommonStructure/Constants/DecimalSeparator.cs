using System;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants.Base;
using torneTec.SystemDesk.Modeling.Foundation;
using NumberStyles = System.Globalization.NumberStyles;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
	/// <summary>
	/// Which decimal separator a number uses: dot or comma.
	/// </summary>
	[Serializable]
	public enum DecimalSeparator
	{
		Dot,
		Comma
	}
}
