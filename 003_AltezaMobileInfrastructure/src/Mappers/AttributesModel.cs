namespace Alteza.Mobile.Infrastructure.Mappers
{
	/// <summary>
	/// Has no members; the constructor does nothing.
	/// </summary>
	public class AttributesModel
	{
		public AttributesModel()
		{
		}
	}
}
