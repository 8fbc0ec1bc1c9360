using System.Collections;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Sortiert die Elemente einer Lagekarte aufsteigend nach ihrer Reihenfolge (getOrderNo).
	/// </summary>
	public class MapOrderComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((IFSoftGraphics)x).getOrderNo().CompareTo(((IFSoftGraphics)y).getOrderNo());
		}
	}
}
