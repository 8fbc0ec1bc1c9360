/*
 * Tests for the map's controls: the zoom box, image cropping and the property grid editors. The
 * editors run without a real grid through Editordienst, which acts for the user. It picks from a
 * drop-down or answers a dialog through delegates that each test sets.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MiroZaClassLibrary;
using Xunit;

namespace Elrinia.Tests
{
	/// <summary>
	/// Die Bedienelemente der Lagekarte: Zoomauswahl, Zuschneiden eines eingefügten Bildes und
	/// die Editoren des Eigenschaftenrasters.
	/// </summary>
	public class BedienungTests
	{
		/// <summary>
		/// Editordienst des Eigenschaftenrasters, der statt des Benutzers wählt bzw. den Dialog beantwortet.
		/// </summary>
		private class Editordienst : IWindowsFormsEditorService, IServiceProvider
		{
			public Action<Control> Auswahl;
			public Func<Form, DialogResult> Dialog;

			/// <summary>
			/// Only the editor service is offered; any other service request gets null.
			/// </summary>
			public object GetService(Type serviceType)
			{
				return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
			}

			public void DropDownControl(Control control)
			{
				Auswahl(control);
			}

			public void CloseDropDown()
			{
			}

			public DialogResult ShowDialog(Form dialog)
			{
				return Dialog(dialog);
			}
		}

		[Fact]
		public void LinienartWirdAusDerListeGewaehlt()
		{
			Editordienst dienst = new Editordienst { Auswahl = c => ((ListBox)c).SelectedItem = DashStyle.Dot };
			Assert.Equal(DashStyle.Dot, new DashStyleTypeEditor().EditValue(null, dienst, DashStyle.Solid));
			// With no service provider the editor cannot show its list and returns the incoming
			// value unchanged.
			Assert.Equal(DashStyle.Dash, new DashStyleTypeEditor().EditValue(null, null, DashStyle.Dash));
		}

		[Fact]
		public void TextNurMitOkUebernommen()
		{
			string gezeigt = null;
			Editordienst dienst = new Editordienst();
			dienst.Dialog = f =>
			{
				// The dialog must arrive prefilled with the current value, which is recorded
				// before the user's typing is simulated.
				MiroZaTextEingabe eingabe = (MiroZaTextEingabe)f;
				gezeigt = eingabe.textBoxUserText.Text;
				eingabe.textBoxUserText.Text = "Neu";
				return DialogResult.OK;
			};
			Assert.Equal("Neu", new MiroZaTextEingabeUITypeEditor().EditValue(null, dienst, "Alt"));
			Assert.Equal("Alt", gezeigt);
			dienst.Dialog = f => DialogResult.Cancel;
			// On Cancel the edited text is discarded and the original value is returned.
			Assert.Equal("Alt", new MiroZaTextEingabeUITypeEditor().EditValue(null, dienst, "Alt"));
		}

		[Fact]
		public void ZoomboxLiefertFaktorFuerStufeUndAnpassen()
		{
			MiroZaToolStripZoomBox box = new MiroZaToolStripZoomBox();
			Assert.Equal(1.0F, box.Zoomfactor);
			float gemeldet = -1;
			box.ZoomChanged += (s, e) => gemeldet = e.Zoom;

			box.SelectedItem = "200%";
			Assert.Equal(2.0F, box.Zoomfactor);
			Assert.Equal(2.0F, gemeldet);

			// Anpassen maps to a factor of 0, and the ZoomChanged event reports the same value as
			// Zoomfactor.
			box.SelectedItem = MiroZaToolStripZoomBox.Anpassen;
			Assert.Equal(0F, box.Zoomfactor);
			Assert.Equal(0F, gemeldet);
		}

		[Fact]
		public void ZoomboxVerwirftUngueltigeEingabe()
		{
			MiroZaToolStripZoomBox box = new MiroZaToolStripZoomBox();
			box.SelectedItem = "50%";
			box.Text = "abc";
			// OnLeave is protected, so reflection triggers the leave handling; unreadable text is
			// rejected and the box returns to the last valid level.
			typeof(ToolStripControlHost).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { System.EventArgs.Empty });
			Assert.Equal(0.5F, box.Zoomfactor);
			Assert.Equal("50%", box.Text);
		}

		[Fact]
		public void ZuschneidenEntferntDieRaender()
		{
			Bitmap quelle = new Bitmap(40, 30);
			quelle.SetPixel(10, 5, Color.Red);
			using (MiroZaImageCrop form = new MiroZaImageCrop())
			{
				form.OriginalImage = quelle;
				// Before any margin is set, the crop is the full 40 x 30 image.
				Assert.Equal(new Size(40, 30), form.CropImage.Size);
				((NumericUpDown)form.Controls.Find("nUDLinks", false)[0]).Value = 10;
				((NumericUpDown)form.Controls.Find("nUDOben", false)[0]).Value = 5;
				((NumericUpDown)form.Controls.Find("nUDRechts", false)[0]).Value = 35;
				Bitmap crop = (Bitmap)form.CropImage;
				// With left 10, top 5 and right 35 the result is 1 x 25. The red pixel at (10, 5)
				// becomes its top-left pixel, so cropping starts exactly at the left and top
				// margins.
				Assert.Equal(new Size(1, 25), crop.Size);
				Assert.Equal(Color.Red.ToArgb(), crop.GetPixel(0, 0).ToArgb());
				Assert.True(form.rBKarte.Checked);
			}
		}
	}
}
