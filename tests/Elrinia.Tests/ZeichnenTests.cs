/*
 * Tests for the map shapes MiroZaLine, MiroZaRect, MiroZaCirc, MiroZaImage, MiroZaBackImage and
 * MiroZaText. They cover drawing, hit testing, moving, resizing, rotating, ordering and fill
 * opacity. Drawing tests render onto a white 100 x 100 bitmap and check single pixels, so results
 * depend on exact coordinates.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using MiroZaClassLibrary;
using Xunit;

namespace Elrinia.Tests
{
	/// <summary>
	/// Die Formen der Lagekarte: zeichnen, auswählen, verschieben, Größe ändern, drehen, ordnen.
	/// </summary>
	public class ZeichnenTests
	{
		/// <summary>
		/// Draws one shape for the given map number onto a fresh white bitmap; a shape of another
		/// map leaves it white, as the second line check shows.
		/// </summary>
		private static Bitmap Zeichne(IFSoftGraphics form, int karte)
		{
			Bitmap bmp = new Bitmap(100, 100);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				form.Draw(g, karte, false);
			}
			return bmp;
		}

		private static Bitmap Bild(int breite, int hoehe, Color farbe)
		{
			Bitmap bmp = new Bitmap(breite, hoehe);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(farbe);
			}
			return bmp;
		}

		[Fact]
		public void FormenZeichnenNurAufIhrerKarte()
		{
			Assert.Equal(Color.Red.ToArgb(), Zeichne(new MiroZaLine(new Point(0, 50), new Point(99, 50), Color.Red, 3, 1), 1).GetPixel(50, 50).ToArgb());
			Assert.Equal(Color.White.ToArgb(), Zeichne(new MiroZaLine(new Point(0, 50), new Point(99, 50), Color.Red, 3, 1), 2).GetPixel(50, 50).ToArgb());

			MiroZaRect rect = new MiroZaRect(new Rectangle(20, 20, 40, 40), Color.Blue, 2, 1);
			rect.Farbe = Color.Lime;
			rect.Farbdeckung = 100;
			Bitmap r = Zeichne(rect, 1);
			// (20, 40) lies on the blue left border; at full Farbdeckung the fill must make the
			// centre pure green.
			Assert.Equal(Color.Blue.ToArgb(), r.GetPixel(20, 40).ToArgb());
			Assert.True(r.GetPixel(40, 40).G > 250 && r.GetPixel(40, 40).R < 5);

			Bitmap c = Zeichne(new MiroZaCirc(new Rectangle(10, 10, 80, 80), Color.Blue, 3, 1), 1);
			Assert.Equal(Color.Blue.ToArgb(), c.GetPixel(10, 50).ToArgb());
			// (11, 11) lies inside the bounding box but outside the ellipse, so it stays white.
			Assert.Equal(Color.White.ToArgb(), c.GetPixel(11, 11).ToArgb());

			Bitmap i = Zeichne(new MiroZaImage(Bild(10, 10, Color.Green), new Point(30, 30), 1), 1);
			Assert.Equal(Color.Green.ToArgb(), i.GetPixel(35, 35).ToArgb());
			// A 10 x 10 image at (30, 30) covers 30..39, so (45, 45) lies outside it.
			Assert.Equal(Color.White.ToArgb(), i.GetPixel(45, 45).ToArgb());

			MiroZaBackImage hintergrund = new MiroZaBackImage(Bild(10, 10, Color.Green), new Point(0, 0), 1);
			// After setImgSize(2) the 10 x 10 background reaches past (15, 15), which it could not
			// at its own size.
			hintergrund.setImgSize(2);
			Assert.Equal(Color.Green.ToArgb(), Zeichne(hintergrund, 1).GetPixel(15, 15).ToArgb());

			Bitmap t = Zeichne(new MiroZaText("XXXX", new Point(10, 10), new Font(FontFamily.GenericSansSerif, 20), Color.Black, 1), 1);
			bool schwarz = false;
			for (int x = 10; x < 90; x++)
				for (int y = 10; y < 40; y++)
					schwarz |= t.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
			Assert.True(schwarz);
		}

		[Fact]
		public void DruckZeigtDieLinienartWieDieAnzeige()
		{
			MiroZaLine line = new MiroZaLine(new Point(0, 50), new Point(99, 50), Color.Red, 3, 1);
			line.Linienart = DashStyle.Dash;
			MiroZaCirc circ = new MiroZaCirc(new Rectangle(10, 10, 80, 80), Color.Blue, 3, 1);
			circ.Linienart = DashStyle.Dot;
			MiroZaRect rect = new MiroZaRect(new Rectangle(10, 10, 80, 80), Color.Blue, 3, 1);
			rect.Linienart = DashStyle.DashDot;
			foreach (IFSoftGraphics form in new IFSoftGraphics[] { line, circ, rect })
			{
				Bitmap anzeige = Zeichne(form, 1);
				Bitmap druck = new Bitmap(100, 100);
				using (Graphics g = Graphics.FromImage(druck))
				{
					g.Clear(Color.White);
					// Print at offset 0 must produce exactly the pixels that Draw produces, dash
					// pattern included.
					form.Print(g, 0, 0, false);
				}
				for (int x = 0; x < 100; x++)
					for (int y = 0; y < 100; y++)
						Assert.Equal(anzeige.GetPixel(x, y).ToArgb(), druck.GetPixel(x, y).ToArgb());
			}
		}

		[Fact]
		public void AuswahlTrifftFormUndGriffe()
		{
			MiroZaRect rect = new MiroZaRect(new Rectangle(100, 100, 50, 40), Color.Black, 1, 1);
			Assert.Equal("shape", rect.checkShape(new Point(100, 120), 1));
			// Only a rectangle's outline hits: its centre (125, 120) returns none, and so does a
			// point on the edge when asked for map 2.
			Assert.Equal("none", rect.checkShape(new Point(125, 120), 1));
			Assert.Equal("none", rect.checkShape(new Point(300, 300), 1));
			Assert.Equal("none", rect.checkShape(new Point(100, 120), 2));
			rect.SelectShape(true);
			// Once the shape is selected, points near the top-left and bottom-right corners hit
			// the resize handles, and the outline reports shapeSel.
			Assert.Equal("startrect", rect.checkShape(new Point(98, 98), 1));
			Assert.Equal("endrect", rect.checkShape(new Point(150, 140), 1));
			Assert.Equal("shapeSel", rect.checkShape(new Point(100, 120), 1));

			MiroZaLine line = new MiroZaLine(new Point(10, 10), new Point(40, 10), Color.Black, 1, 1);
			Assert.Equal("shape", line.checkShape(new Point(25, 11), 1));
			Assert.Equal("none", line.checkShape(new Point(25, 20), 1));
			line.SelectShape(true);
			Assert.Equal("startrect", line.checkShape(new Point(10, 10), 1));
			Assert.Equal("endrect", line.checkShape(new Point(40, 10), 1));

			MiroZaImage bild = new MiroZaImage(new Bitmap(20, 10), new Point(0, 0), 1);
			// An image hits anywhere inside its area, unlike the rectangle.
			Assert.Equal("shape", bild.checkShape(new Point(15, 5), 1));
			Assert.Equal("none", bild.checkShape(new Point(25, 5), 1));
		}

		[Fact]
		public void VerschiebenBleibtAufDerKarte()
		{
			MiroZaLine line = new MiroZaLine(new Point(2, 5), new Point(20, 5), Color.Black, 1, 1);
			line.setPoint(new Point(-5, 0));
			// A move of -5 would put the start at x = -3. The start stops at 0 while the end still
			// moves to 15, so the line shrinks from 18 to 15 wide.
			Assert.Equal(new Rectangle(0, 5, 15, 0), line.getRect());

			MiroZaRect rect = new MiroZaRect(new Rectangle(10, 10, 30, 30), Color.Black, 1, 1);
			rect.setPoint(new Point(5, -20));
			// A rectangle moved above the top stops at y = 0 but keeps its 30 x 30 size.
			Assert.Equal(new Rectangle(15, 0, 30, 30), rect.getRect());
		}

		[Fact]
		public void GroesseAendernMitMindestmass()
		{
			MiroZaCirc circ = new MiroZaCirc(new Rectangle(10, 10, 30, 30), Color.Black, 1, 1);
			circ.resize(new Point(10, -25), false);
			// The height 30 - 25 = 5 is raised to the minimum of 10, while the width grows to 40.
			Assert.Equal(new Rectangle(10, 10, 40, 10), circ.getRect());

			MiroZaLine line = new MiroZaLine(new Point(0, 0), new Point(10, 10), Color.Black, 1, 1);
			line.resize(new Point(5, 5), true);
			// With true the start point moves instead of the end: (0,0)-(10,10) becomes
			// (5,5)-(10,10).
			Assert.Equal(new Rectangle(5, 5, 5, 5), line.getRect());

			MiroZaImage bild = new MiroZaImage(new Bitmap(20, 30), new Point(0, 0), 1);
			bild.resize(new Point(10, -25), false);
			Assert.Equal(new Size(30, 10), bild.getRect().Size);
			// Resizing changes only the displayed size; getOrigSize still returns the image's 20 x
			// 30.
			Assert.Equal(new Size(20, 30), bild.getOrigSize());
		}

		[Fact]
		public void BildDrehtUmNeunzigGrad()
		{
			Bitmap quelle = new Bitmap(20, 10);
			quelle.SetPixel(0, 0, Color.Red);
			MiroZaImage bild = new MiroZaImage(quelle, new Point(0, 0), 1);
			bild.rotateShape();
			Assert.Equal(new Size(10, 20), bild.getRect().Size);
			// The turn is clockwise: the top-left pixel of the 20 x 10 source ends at (9, 0) of
			// the 10 x 20 result.
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap)bild.getImage()).GetPixel(9, 0).ToArgb());

			MiroZaBackImage frisch = new MiroZaBackImage(new Bitmap(20, 10), new Point(0, 0), 1);
			frisch.rotateShape();
			Assert.Equal(new Size(10, 20), frisch.getRect().Size);

			MiroZaBackImage karte = new MiroZaBackImage(new Bitmap(20, 10), new Point(0, 0), 1);
			karte.resize(new Point(10, 0), false);
			karte.rotateShape();
			Assert.Equal(new Size(10, 30), karte.getRect().Size);
			// Rotating a resized map swaps the displayed 30 x 10 to 10 x 30 and also swaps the
			// original size to 10 x 20.
			Assert.Equal(new Size(10, 20), karte.getOrigSize());
		}

		[Fact]
		public void ReihenfolgeSortiertAufsteigend()
		{
			MiroZaLine a = new MiroZaLine(new Point(0, 0), new Point(1, 1), Color.Black, 1, 1);
			MiroZaText b = new MiroZaText("b", new Point(0, 0), SystemFonts.DefaultFont, Color.Black, 1);
			MiroZaRect c = new MiroZaRect(new Rectangle(0, 0, 10, 10), Color.Black, 1, 1);
			a.setOrderNo(3);
			b.setOrderNo(1);
			c.setOrderNo(2);
			ArrayList projekt = new ArrayList { a, b, c };
			// MapOrderComparer orders shapes of any type by their order number: 1, 2, 3 gives b,
			// c, a.
			projekt.Sort(new MapOrderComparer());
			Assert.Equal(new object[] { b, c, a }, projekt.ToArray());
		}

		[Fact]
		public void FarbdeckungWirdBegrenzt()
		{
			MiroZaRect rect = new MiroZaRect(new Rectangle(0, 0, 10, 10), Color.Black, 1, 1);
			rect.Farbdeckung = 150;
			Assert.Equal(100, rect.Farbdeckung);
			rect.Farbdeckung = -5;
			// Farbdeckung is clamped to 0..100, and at 0 the fill brush is fully transparent.
			Assert.Equal(0, rect.Farbdeckung);
			Assert.Equal(0, ((SolidBrush)rect.FillBrush()).Color.A);
		}
	}
}
