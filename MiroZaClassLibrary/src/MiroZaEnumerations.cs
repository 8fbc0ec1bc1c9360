/*
 * Declares the enumerations for tactical elements, for the operations log with its orders and
 * notes, and for graphical objects on the situation map. None of them sets explicit values, so
 * each member's number is its position counted from zero; inserting or reordering members shifts
 * the numbers of all later ones.
 */
namespace MiroZaClassLibrary
{
	#region TaktischeElemente ----------------------------

	#region Führungsorganisation -------------------------

	/// <summary>
	/// Eighteen members, so Sonstige has the value 17.
	/// </summary>
	public enum MiroZaEnumOrg
	{
		ARV, ASB, BF, Bundespolizei, Bundeswehr, DGzRS, DLRG,
		DRF, DRK, DRK_Bergwacht, DRK_Wasserwacht, FFW, FSD,
		JUH, MHD, Polizei, THW, Sonstige
	}
	#endregion //Führungsorganisation

	#region Größenordnung ---------------------------------

	/// <summary>
	/// The digit in a name is not its value: Bereitschaft1 is 4 and Sonstige is 7.
	/// </summary>
	public enum MiroZaEnumGroeOrd
	{
		Trupp, Staffel, Gruppe, Zug,
		Bereitschaft1, Bereitschaft2, Bereitschaft3, Sonstige
	}
	#endregion //Größenordnung

	#region Statustext ------------------------------------

	/// <summary>
	/// ToString returns the identifier with its underscores, such as im_Einsatz.
	/// </summary>
	public enum MiroZaEnumStatus
	{
		Alarmiert, Anfahrt, im_Einsatz, Einruecken, Bereitschaft, Wiederherstellen, 
		in_Ruhe, nicht_verfuegbar, Notruf, Frei_auf_Funk, Frei_auf_Wache, Einsatz_übern, 
		Einsatzst_An, Patient_aufgen, Patient_übergeb, Im_Krankenhaus, Nicht_einsatzber
	}
	#endregion //Statustext

	#region Grundtypzeichen ---------------------------------

	public enum MiroZaEnumGruZei
	{
		Person, FahrzeugGerät, Formation, Stelle, 
		Gebäude, Gefahr, Massnahme, Ereignis, Sonstige
	}
	#endregion //Grundtypzeichen

	#endregion //TaktischeElemente

	#region Einsatztagebuch ------------------------------

	#region Zeiteinheit ------------------------------------

	/// <summary>
	/// The order is not by magnitude: Min is 0, Sek is 1 and Std is 2.
	/// </summary>
	public enum MiroZaEnumZeit
	{
		Min, Sek, Std
	}
	#endregion //Zeiteinheit
	

	#region Auftrag ----------------------------------------

	public enum MiroZaEnumUeberm
	{
		Funk, Kurier, Telefon, Fax, offen
	}

	public enum MiroZaEnumAuftrStatus
	{
		Erstellt, Übermittelt, in_Arbeit, Erledigt
	}
	#endregion //Auftrag

	#region Notizbuch --------------------------------------

	public enum MiroZaEnumNotizTitel
	{
		Anruf, Nachricht, Notiz, Termin, ToDo
	}
	#endregion //Notizbuch

	#endregion Einsatztagebuch

	#region Einsatztagebuch/Aufträge und Notizbuch -------

	public enum MiroZaEnumEtbEntryType
	{
		manuell, automatisch, ergaenzung
		// manuell : Eingabe from keyboard
		//automatisch: automatisch, durch aktionen erzeugt
	}
	#endregion //Einsatztagebuch/Aufträge und Notizbuch

	#region Lagekarte ------------------------------------

	#region Karte/Zeichen ----------------------------------

	/// <summary>
	/// none comes last with value 7, so a default-initialised field of this type holds tactelement,
	/// not none.
	/// </summary>
	public enum MiroZaEnumGraphObjType
	{
		tactelement, line, rectangle, circle, image, backimage, text, none
	}
	#endregion //Karte/Zeichen

	#endregion //Lagekarte

}
