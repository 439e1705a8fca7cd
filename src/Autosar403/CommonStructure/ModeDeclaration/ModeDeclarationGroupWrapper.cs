/*
 * Presents an IModeDeclarationGroup as a grid row. Three read-only properties, each marked
 * WrapperProperty, pass through the wrapped element's image, short name and description.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	public class ModeDeclarationGroupWrapper : ElementWrapperBase<IModeDeclarationGroup>
	{
		#region Image
		/// <summary>
		/// The empty header leaves the image column without a title.
		/// </summary>
		[WrapperProperty(Header = "")]
		public System.Windows.Media.ImageSource Image
		{
			get { return this.Element.ActualWpfImage.Source; }
		}
		#endregion

		#region Name
		[WrapperProperty()]
		public string ShortName
		{
			// Each getter reads the element at call time, so a row shows current values rather
			// than a snapshot.
			get { return this.Element.ShortName.Value; }
		}
		#endregion

		#region Desc
		[WrapperProperty()]
		public string Desc
		{
			get { return this.Element.SdDescription.Value; }
		}
		#endregion
	}
}
