using System;
using System.Globalization;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Ereignisdaten einer Zoom-Änderung.
	/// </summary>
	public class ZoomEventArgs : EventArgs
	{
		public ZoomEventArgs(float zoom)
		{
			this.Zoom = zoom;
		}

		/// <summary>
		/// Der neue Zoomfaktor: 1.0 für 100 %, 0 für "an Fenster anpassen".
		/// </summary>
		public float Zoom { get; private set; }
	}

	/// <summary>
	/// Auswahlfeld in der Werkzeugleiste für die Zoomstufe in Prozent oder "an Fenster anpassen".
	/// Der Benutzer wählt eine Stufe aus der Liste oder gibt einen Prozentwert ein.
	/// </summary>
	public class MiroZaToolStripZoomBox : ToolStripComboBox
	{
		#region Felder
		/// <summary>
		/// Eintrag, der die Karte an das Fenster anpasst (Zoomfaktor 0).
		/// </summary>
		public const string Anpassen = "Anpassen";
		private float zoomfactor = 1.0F;
		#endregion

		public MiroZaToolStripZoomBox()
		{
			this.Items.AddRange(new object[] { "500%", "250%", "200%", "150%", "125%", "100%", "75%", "50%", "25%", Anpassen });
			this.Text = "100%";
			this.SelectedIndexChanged += delegate
			{
				if (this.SelectedItem != null)
				{
					this.Uebernehmen(this.SelectedItem.ToString());
				}
			};
			this.KeyDown += delegate (object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter)
				{
					this.Uebernehmen(this.Text);
				}
			};
			this.Leave += delegate { this.Uebernehmen(this.Text); };
		}

		/// <summary>
		/// Der eingestellte Zoomfaktor: 1.0 für 100 %, 0 für "an Fenster anpassen".
		/// </summary>
		public float Zoomfactor
		{
			get { return zoomfactor; }
		}

		public event EventHandler<ZoomEventArgs> ZoomChanged;

		/// <summary>
		/// Übernimmt den gewählten oder eingegebenen Text als Zoomstufe. Ein ungültiger oder nicht positiver Wert
		/// stellt die bisherige Stufe wieder her.
		/// </summary>
		private void Uebernehmen(string eingabe)
		{
			float neu;
			string text = eingabe.Trim();
			if (text == Anpassen)
			{
				neu = 0;
			}
			else
			{
				float prozent;
				if (!float.TryParse(text.TrimEnd('%').Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out prozent) || prozent <= 0)
				{
					this.Text = zoomfactor == 0 ? Anpassen : (zoomfactor * 100).ToString(CultureInfo.CurrentCulture) + "%";
					return;
				}
				neu = prozent / 100F;
			}
			if (neu != zoomfactor)
			{
				zoomfactor = neu;
				if (ZoomChanged != null)
				{
					ZoomChanged(this, new ZoomEventArgs(neu));
				}
			}
		}
	}
}
