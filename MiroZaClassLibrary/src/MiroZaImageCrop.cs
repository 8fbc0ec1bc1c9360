using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Dialog, der ein eingefügtes Bild an den Rändern beschneidet und wählen lässt, ob es
	/// als Karte (Hintergrund) oder als Bild auf die Lagekarte kommt.
	/// </summary>
	public class MiroZaImageCrop : Form
	{
		#region Felder
		private Image originalImage;
		private PictureBox pictureBoxPreview;
		private NumericUpDown nUDLinks;
		private NumericUpDown nUDOben;
		private NumericUpDown nUDRechts;
		private NumericUpDown nUDUnten;
		/// <summary>
		/// Das Bild wird als Karte (Hintergrund) eingefügt.
		/// </summary>
		public RadioButton rBKarte;
		/// <summary>
		/// Das Bild wird als Bild eingefügt.
		/// </summary>
		public RadioButton rBBild;
		#endregion

		#region Konstruktor
		public MiroZaImageCrop()
		{
			this.pictureBoxPreview = new PictureBox();
			this.pictureBoxPreview.Location = new Point(12, 12);
			this.pictureBoxPreview.Size = new Size(400, 300);
			this.pictureBoxPreview.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBoxPreview.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.pictureBoxPreview);

			this.nUDLinks = this.AddRand("Links", 0);
			this.nUDOben = this.AddRand("Oben", 1);
			this.nUDRechts = this.AddRand("Rechts", 2);
			this.nUDUnten = this.AddRand("Unten", 3);

			this.rBKarte = new RadioButton();
			this.rBKarte.Text = "Karte";
			this.rBKarte.Checked = true;
			this.rBKarte.Location = new Point(424, 132);
			this.rBBild = new RadioButton();
			this.rBBild.Text = "Bild";
			this.rBBild.Location = new Point(424, 156);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(424, 260);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Abbrechen";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(424, 289);

			this.Controls.AddRange(new Control[] { this.rBKarte, this.rBBild, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(540, 324);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Bild zuschneiden";
		}

		/// <summary>
		/// Legt Beschriftung und Eingabefeld für einen Rand an, in Pixeln des Originalbildes.
		/// </summary>
		private NumericUpDown AddRand(string text, int row)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new Point(424, 15 + row * 28);
			label.Size = new Size(50, 20);
			NumericUpDown rand = new NumericUpDown();
			rand.Name = "nUD" + text;
			rand.Location = new Point(476, 12 + row * 28);
			rand.Size = new Size(52, 20);
			rand.ValueChanged += delegate { this.pictureBoxPreview.Image = this.CropImage; };
			this.Controls.Add(label);
			this.Controls.Add(rand);
			return rand;
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Das zu beschneidende Bild; setzt die Ränder zurück und zeigt die Vorschau.
		/// </summary>
		public Image OriginalImage
		{
			set
			{
				this.originalImage = value;
				foreach (NumericUpDown rand in new NumericUpDown[] { nUDLinks, nUDOben, nUDRechts, nUDUnten })
				{
					rand.Value = 0;
					rand.Maximum = value == null ? 0 : Math.Max(value.Width, value.Height);
				}
				this.pictureBoxPreview.Image = this.CropImage;
			}
		}

		/// <summary>
		/// Das Bild ohne die eingestellten Ränder; mindestens ein Pixel bleibt stehen. Null ohne Originalbild.
		/// </summary>
		public Image CropImage
		{
			get
			{
				if (this.originalImage == null)
				{
					return null;
				}
				int links = Math.Min((int)nUDLinks.Value, originalImage.Width - 1);
				int oben = Math.Min((int)nUDOben.Value, originalImage.Height - 1);
				int breite = Math.Max(1, originalImage.Width - links - (int)nUDRechts.Value);
				int hoehe = Math.Max(1, originalImage.Height - oben - (int)nUDUnten.Value);
				Bitmap crop = new Bitmap(breite, hoehe);
				using (Graphics g = Graphics.FromImage(crop))
				{
					g.DrawImage(originalImage, new Rectangle(0, 0, breite, hoehe), new Rectangle(links, oben, breite, hoehe), GraphicsUnit.Pixel);
				}
				return crop;
			}
		}
		#endregion
	}
}
