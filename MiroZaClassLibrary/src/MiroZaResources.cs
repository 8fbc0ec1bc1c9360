/*
 * Supplies the map's toolbar icons and template sheets as bitmaps built in code, not loaded from
 * files. Every property getter calls one of two helpers, so each access returns a new Bitmap. Two
 * reads never share an instance, and each caller owns what it gets and should dispose it.
 */
using System.Drawing;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Bilder der Lagekarte: die Symbole der Werkzeugleiste und die Vorlagenblätter.
	/// Alle sind leere Platzhalter: Symbole 24 x 24 transparent, Blätter weiß.
	/// </summary>
	public static class MiroZaResources
	{
		#region Werkzeugleiste ---------------------------------

		public static Bitmap tSB_Map_Linie { get { return Symbol(); } }
		public static Bitmap tSB_Map_Rechteck { get { return Symbol(); } }
		public static Bitmap tSB_Map_Text { get { return Symbol(); } }
		public static Bitmap tSB_Map_Karte { get { return Symbol(); } }
		public static Bitmap tSB_Map_Bild { get { return Symbol(); } }
		public static Bitmap tSB_Map_TaktElemLaden { get { return Symbol(); } }
		public static Bitmap tSB_Map_Schadenkonto { get { return Symbol(); } }
		public static Bitmap tSB_Map_Notiz { get { return Symbol(); } }
		public static Bitmap tSB_Map_Drehen { get { return Symbol(); } }
		public static Bitmap tSB_Map_NachVorn { get { return Symbol(); } }
		public static Bitmap tSB_Map_NachHinten { get { return Symbol(); } }
		public static Bitmap tSB_Map_Druckrahmen { get { return Symbol(); } }
		public static Bitmap tSB_Schriftart { get { return Symbol(); } }
		public static Bitmap tSB_Map_Farbe { get { return Symbol(); } }
		public static Bitmap tSB_Map_Zusatzinfos { get { return Symbol(); } }

		#endregion //Werkzeugleiste

		#region Blätter ----------------------------------------

		/// <summary>
		/// Vorlage Schadenkonto (leeres Blatt als Platzhalter).
		/// </summary>
		public static Bitmap Schadenkonto { get { return Blatt(); } }

		/// <summary>
		/// Leeres Blatt für Notizen.
		/// </summary>
		public static Bitmap leer { get { return Blatt(); } }

		#endregion //Blätter

		#region Hilfsfunktionen --------------------------------

		/// <summary>
		/// The default 32-bit ARGB pixels of a new Bitmap start fully transparent, so the blank
		/// icon needs no drawing.
		/// </summary>
		private static Bitmap Symbol()
		{
			return new Bitmap(24, 24);
		}

		private static Bitmap Blatt()
		{
			Bitmap blatt = new Bitmap(595, 842);
			// The Graphics is disposed before the sheet is returned, so only the bitmap stays with
			// the caller. The 595 x 842 surface starts transparent and is cleared to white here.
			using (Graphics g = Graphics.FromImage(blatt))
			{
				g.Clear(Color.White);
			}
			return blatt;
		}

		#endregion //Hilfsfunktionen
	}
}
