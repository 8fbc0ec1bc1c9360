/*
 * Small fixed-size dialog built entirely in code: a multiline text box with OK and Abbrechen
 * buttons below it. Both buttons carry a DialogResult, so clicking either one closes a dialog
 * opened with ShowDialog and returns that result. The caller then reads textBoxUserText, which is
 * public so it can also be prefilled before showing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Dialog zur Eingabe eines Textes für die Lagekarte. OK übernimmt, Abbrechen verwirft.
	/// </summary>
	public class MiroZaTextEingabe : Form
	{
		#region Felder
		/// <summary>
		/// Der vom Benutzer eingegebene Text.
		/// </summary>
		public TextBox textBoxUserText;
		private Button buttonOK;
		private Button buttonCancel;
		#endregion

		public MiroZaTextEingabe()
		{
			this.textBoxUserText = new TextBox();
			this.textBoxUserText.Multiline = true;
			this.textBoxUserText.ScrollBars = ScrollBars.Vertical;
			this.textBoxUserText.Location = new Point(12, 12);
			this.textBoxUserText.Size = new Size(276, 80);

			this.buttonOK = new Button();
			this.buttonOK.Text = "OK";
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(132, 100);

			this.buttonCancel = new Button();
			this.buttonCancel.Text = "Abbrechen";
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(213, 100);

			this.Controls.AddRange(new Control[] { this.textBoxUserText, this.buttonOK, this.buttonCancel });
			// The text box does not accept Return, so Enter triggers OK, and Escape triggers
			// Abbrechen.
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(300, 135);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Text-Eingabe";
		}
	}
}
