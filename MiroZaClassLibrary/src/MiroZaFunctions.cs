using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Hilfsfunktionen der Lagekarte.
	/// </summary>
	public static class MiroZaFunctions
	{
		#region Bilder -------------------------------------------

		/// <summary>
		/// Lässt den Benutzer eine Bilddatei wählen und lädt sie, ohne die Datei gesperrt zu halten.
		/// </summary>
		/// <returns>Das Bild, oder null bei Abbruch.</returns>
		public static Image ImageFromFile()
		{
			using (OpenFileDialog openDlg = new OpenFileDialog())
			{
				openDlg.Filter = MiroZaConstants.ImageFileFilter;
				if (openDlg.ShowDialog() != DialogResult.OK)
				{
					return null;
				}
				using (FileStream stream = File.OpenRead(openDlg.FileName))
				using (Image image = Image.FromStream(stream))
				{
					return new Bitmap(image);
				}
			}
		}

		#endregion //Bilder
	}
}
