/*
 * Tests for Welvaza.Base: saving and opening project files with FileHandler, the AppLogger,
 * loading images without locking the file, AlphanumComparatorFast and the BubbleSort extension.
 * xUnit creates a fresh instance for each test, so every test gets its own temporary folder from
 * the constructor, and Dispose deletes it with all its contents afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welvaza.Base.AppBasics;
using Welvaza.Base.FileSystem;
using Welvaza.Base.Helpers;
using Xunit;

namespace Elrinia.Tests
{
	/// <summary>
	/// Welvaza.Base: Projektdatei, Logdatei, natürliche Ordnung und Sortieren der Kinder.
	/// </summary>
	public class BasisTests : IDisposable
	{
		private readonly string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public BasisTests()
		{
			Directory.CreateDirectory(ordner);
		}

		public void Dispose()
		{
			Directory.Delete(ordner, true);
		}

		/// <summary>
		/// Tree node with a back reference to its parent, so a save and open round trip must keep
		/// the cycle and the object identity.
		/// </summary>
		[Serializable]
		private class Knoten
		{
			public string Name;
			public List<Knoten> Kinder = new List<Knoten>();
			public Knoten Eltern;
		}

		/// <summary>
		/// Nicht serialisierbar, vergleicht nur nach Schluessel.
		/// </summary>
		private class Eintrag : IComparable
		{
			public int Schluessel;
			public string Name;

			public int CompareTo(object obj)
			{
				return Schluessel.CompareTo(((Eintrag)obj).Schluessel);
			}
		}

		/// <summary>
		/// Führt eine Aktion aus, die eine Meldung zeigt, und schließt die Meldung, sobald sie offen ist.
		/// </summary>
		private static T MitMeldung<T>(Func<T> aktion)
		{
			// A WinForms Timer ticks on the UI thread only while messages are pumped, which the
			// message shown by the action does. Each tick closes the first open form and notes
			// that one was open, and the assertion fails if none ever appeared.
			bool gemeldet = false;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					gemeldet = true;
					form.Close();
					break;
				}
			};
			timer.Start();
			T result = aktion();
			timer.Dispose();
			Assert.True(gemeldet);
			return result;
		}

		[Fact]
		public void ProjektdateiSpeichernUndOeffnen()
		{
			Knoten wurzel = new Knoten { Name = "Einsatz" };
			wurzel.Kinder.Add(new Knoten { Name = "Zug 1", Eltern = wurzel });
			string datei = Path.Combine(ordner, "Einsatz.spp");

			Assert.True(FileHandler.Save(wurzel, datei, "elrinia"));
			Knoten gelesen = (Knoten)FileHandler.Open(datei, "elrinia");
			Assert.Equal("Zug 1", gelesen.Kinder[0].Name);
			// Assert.Same checks that the child's Eltern is the restored root object itself, not a
			// separate copy.
			Assert.Same(gelesen, gelesen.Kinder[0].Eltern);
			Assert.True(FileHandler.Close());
		}

		[Fact]
		public void ProjektdateiFehlerLiefernNull()
		{
			string kaputt = Path.Combine(ordner, "kaputt.spp");
			File.WriteAllText(kaputt, "kein Projekt");
			Assert.Null(MitMeldung(() => FileHandler.Open(Path.Combine(ordner, "fehlt.spp"), "elrinia")));
			Assert.Null(MitMeldung(() => FileHandler.Open(kaputt, "elrinia")));
			// Eintrag is not serializable, so saving fails; the next assertion shows that the
			// failed save left the existing file untouched.
			Assert.False(MitMeldung(() => FileHandler.Save(new Eintrag(), kaputt, "elrinia")));
			Assert.Equal("kein Projekt", File.ReadAllText(kaputt));
		}

		[Fact]
		public void LogdateiErhaeltEintraege()
		{
			string datei = Path.Combine(ordner, "app.log");
			AppLogger logger = new AppLogger();
			// Before setFileName there is no writer, so the entry is dropped and reported as
			// false.
			Assert.False(logger.AddExceptionEntry(new Exception("vorher")));
			Assert.True(logger.setFileName(datei));
			logger.AddInformationEntry("Start");
			logger.AddErrorEntry("Fehler X");
			Assert.True(logger.AddExceptionEntry(new InvalidOperationException("kaputt")));
			logger.StopLogging();
			logger.AddInformationEntry("nach dem Ende");

			string[] zeilen = File.ReadAllLines(datei);
			Assert.Contains("Start", zeilen[0]);
			Assert.Contains("Fehler X", zeilen[1]);
			Assert.Contains("InvalidOperationException: kaputt", zeilen[2]);
			Assert.DoesNotContain("nach dem Ende", File.ReadAllText(datei));
			// A path inside a folder that does not exist cannot be opened, so setFileName returns
			// false.
			Assert.False(logger.setFileName(Path.Combine(ordner, "fehlt", "app.log")));
		}

		[Fact]
		public void BildLadenGibtDieDateiFrei()
		{
			string datei = Path.Combine(ordner, "bild.png");
			using (System.Drawing.Bitmap quelle = new System.Drawing.Bitmap(3, 2))
			{
				quelle.Save(datei, System.Drawing.Imaging.ImageFormat.Png);
			}
			System.Drawing.Image bild = ImageTools.ImageFromFile(datei);
			// Deleting the file right after loading succeeds only if ImageFromFile no longer holds
			// it open, while the image stays usable.
			File.Delete(datei);
			Assert.Equal(new System.Drawing.Size(3, 2), bild.Size);
		}

		[Fact]
		public void NatuerlicheOrdnung()
		{
			AlphanumComparatorFast vergleich = new AlphanumComparatorFast();
			Assert.True(vergleich.Compare("A2", "A10") < 0);
			Assert.True(vergleich.Compare("A10", "A2") > 0);
			Assert.True(vergleich.Compare("Zug 1", "Zug 1a") < 0);
			Assert.True(vergleich.Compare("B1", "A2") > 0);
			// Digit runs compare as numbers, so leading zeros don't count, and null sorts before
			// any string.
			Assert.Equal(0, vergleich.Compare("A02", "A2"));
			Assert.True(vergleich.Compare(null, "A") < 0);
			Assert.Equal(0, vergleich.Compare(null, null));
		}

		[Fact]
		public void BubbleSortSortiertStabilUndMeldetNichtsBeiSortierter()
		{
			ObservableCollection<Eintrag> liste = new ObservableCollection<Eintrag>
			{
				new Eintrag { Schluessel = 3, Name = "c" }, new Eintrag { Schluessel = 1, Name = "b" },
				new Eintrag { Schluessel = 3, Name = "a" }, new Eintrag { Schluessel = 2, Name = "d" }
			};
			liste.BubbleSort();
			// Keys 3,1,3,2 with names c,b,a,d sort to b(1), d(2), c(3), a(3): the two 3s keep
			// their order, so the sort is stable.
			Assert.Equal("bdca", string.Concat(liste.Select(t => t.Name)));

			int meldungen = 0;
			liste.CollectionChanged += delegate { meldungen++; };
			// A list that is already sorted must raise no CollectionChanged, so the sort moves
			// nothing when the order is right.
			liste.BubbleSort();
			Assert.Equal(0, meldungen);
		}
	}
}
