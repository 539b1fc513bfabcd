namespace GrapeCity.SpreadBuilder.Imaging
{
	/// <summary>
	/// Picture data types of a drawing BLIP.
	/// </summary>
	public enum MSOBLIPTYPE : byte
	{
		msoblipERROR = 0,
		msoblipUNKNOWN = 1,
		msoblipEMF = 2,
		msoblipWMF = 3,
		msoblipPICT = 4,
		msoblipJPEG = 5,
		msoblipPNG = 6,
		msoblipDIB = 7
	}
}
