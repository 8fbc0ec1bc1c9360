/*
 * Holds the program's fixed German texts as public string constants: tree node labels, the
 * application name, file dialog filters, a read-only caption, log entry texts and two titles.
 * Because they are const, their values are copied into every assembly that uses them at compile
 * time, so changing one means rebuilding those assemblies.
 */
using System.Windows.Forms;


namespace MiroZaClassLibrary
{
	public static class MiroZaConstants
	{

		#region Keywords -------------------------------------------

		/// <summary>
		/// The digit prefixes make an ordinal text sort put Personal before Lagekarte.
		/// </summary>
		public const string mainNode1 = "1 - Personal";
		public const string mainNode2 = "2 - Lagekarte";

		public const string ApplicationName = "elrinia";
		/// <summary>
		/// Filter strings follow the FileDialog format of a description and a pattern joined by a
		/// bar; ImageFileFilter separates its four extensions with semicolons.
		/// </summary>
		public const string ProjectFileFilter = "elrinia Projekt (*.fsp)|*.fsp";
		public const string ImageFileFilter = "Bilddateien (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";

		public const string ReadOnly = "Lesemodus";

		#region Photos ---------------------------------------------

		#endregion //Photos


		#region EinsatzTagebuch ------------------------------------

		public const string EtbObjChg = "Einheit geändert";
		public const string EtbObjAdd = "Einheit hinzugefügt";
		public const string EtbObjDel = "Einheit gelöscht";
		public const string EtbObjDelMap = "Einheit von Lagekarte gelöscht";
		public const string EtbObjMov = "Einheit verschoben";

		public const string EtbObjStateChg = "Status gewechselt";
		public const string EtbObjStaerkeChg = "Stärke gewechselt";
		public const string EtbDeleted = "Einsatztagebuch gelöscht!";
		public const string EtbDelRemark = "Das Einsatztagebuch wurde gelöscht! Dieser Eintrag wurde erstellt, um die Veränderung erkennbar zu machen";
		public const string EtbElementDelRemark = "Die Untereinheiten wurden ggf. ebenfalls gelöscht";

		#endregion //EinsatzTagebuch


		#region Tabs -----------------------------------------------

		#endregion //Tabs


		#region TaktischeZeichen -----------------------------------

		#endregion //TaktischeZeichen


		#region TaktischerVerlauf ----------------------------------

		/// <summary>
		/// Ends with a carriage return and line feed, so any text appended to this title starts on
		/// a new line.
		/// </summary>
		public const string TaktElemVerlTitle = "Zeitlicher Verlauf: \r\n";

		#endregion //TaktischerVerlauf


		#region Stärkeübersicht ------------------------------------

		public const string StaerkUebersTitel = "Stärkeübersicht";

		#endregion //Stärkeübersicht


		#endregion //Keywords

		#region Helper functions -----------------------------------

		#endregion //Helper functions

	}  //end class MiroZaConstants

	
}  //end namespace MiroZaClassLibrary
