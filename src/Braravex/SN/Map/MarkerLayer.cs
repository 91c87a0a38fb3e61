namespace Braravex.SN.Map
{
	/// <summary>
	/// Drawing order of map markers: lower values are drawn first.
	/// </summary>
	public enum MarkerLayer
	{
		DEFAULT = 0,
		PATH = 1,
		STATION = 2
	}
}
