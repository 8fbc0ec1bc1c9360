/*
 * Groups the enumerations used across the model: types and states of tactical elements, connection
 * kinds, log book and technical log states and kinds, order states, transmission kinds, user
 * roles, priority levels and organisations. Several model classes keep a state as the enum
 * member's name via ToString, so renaming a member changes the text they store and compare.
 * TactElemState starts at Erstellt, the state of every new TaktischesElement.
 */
namespace Welvaza.MiroZa.Helper
{
  public static class FsEnums
  {
    #region Taktisches Element
    /// <summary>
    /// Explicit numbers keep each value fixed even if members are added or reordered.
    /// </summary>
    public enum  TactElemType
    {
        TaktischeFormation = 0,
        StelleEinrichtung = 1,
        Gebaeude = 2,
        FahrzeugeGeraete = 3,
        Person=4,
        Massnahme = 5,
        GefahrSchaden = 6,
        Einsatzstellen = 7,
        Kommunikation = 8,
        E_EinzMaßn_Anlass_Ereignis = 9,
        Sonstige = 10
    }
   
    /// <summary>
    /// Status des Taktischen Elementes
    /// </summary>
    public enum TactElemState
    {
        //Alarmierung/Anfahrt
        Erstellt = 0,
        Alarmiert = 1,
        Anfahrt = 2,
        im_Einsatz = 3,
        Einruecken = 4,

        //Erreichbarkeit/Verfügbarkeit
        Bereitschaft = 5,
        Wiederherstellen = 6,
        in_Ruhe = 7,
        nicht_verfuegbar = 8,

        //Funkmeldungsempf.
        Notruf = 9,
        Frei_auf_Funk = 10,
        Frei_auf_Wache = 11,

        //Abschluss Transport/Einsatz
        Einsatz_übern = 12,
        Einsatzst_An = 13,
        Patient_aufgen = 14,
        Patient_übergeb = 15,
        Im_Krankenhaus = 16,
        Nicht_einsatzber = 17,
    }
    
    /// <summary>
    /// Art der Verbindung, über die ein Kontakt erreichbar ist
    /// </summary>
    public enum VerbindungType
    {
        Funk_Uebergeordnet = 0,
        Funk_Untergeordnet = 1,
        Telefon = 2,
        Fax = 3,
    }

    #endregion

    #region EtbEntryState
    /// <summary>
    /// Darstellungsstatus für EinsatzTagesBuch (neu, erstellt oder ergänzt)
    /// </summary>
    public enum EtbEntryState
    {
        /// <summary>
        /// neu is the state every new EtbEintrag starts in, and the only one in which it is not
        /// read-only.
        /// </summary>
        neu = 0,
        erstellt = 1,
        ergaenzt = 2
    }
    /// <summary>
    /// ersrellungsart eines Eintrages
    /// </summary>
    public enum EtbTyp
    {
        Automatisch = 0,
        Manuell = 1,
        Ergaenzung = 2
    }


    #endregion

    #region Auftrag
    public enum AuftragState
    {
        /// <summary>
        /// New orders start in Erstellt.
        /// </summary>
        Erstellt = 0,
        Uebermittelt = 1,
        in_Arbeit = 2,
        Erledigt = 3
    }
    #endregion

    #region Log

    public enum UebermType
    {
        Funk = 0,
        Kurier = 1,
        Telefon = 2,
        Fax = 3,
        /// <summary>
        /// offen is the transmission kind of a new order.
        /// </summary>
        offen = 4
    }

    #endregion

    #region Berechtigungen

    /// <summary>
    /// Rechte zur Bearbeitung innerhalb der Workspaces
    /// </summary>
    public enum TaktNutzerRollen
    {
        Leiter = 0,
        S1 = 1,
        S2 = 2,
        S3 = 3,
        S4 = 4,
        S5 = 5,
        S6 = 6,
        S7 = 7,
        Funk = 8,
        FüGeh = 9,
        Sichter = 10,
        FbBsch = 11,
        FbSan = 12,
        FbTHW = 13,
        FbPol = 14,
        FbBPol = 15,
        FbBW = 16,
        alle = 17,
    }
    #endregion

    #region TBB

    /// <summary>
    /// Darstellungsstatus für TechnischesBetriebsBuch (neu, erstellt oder ergänzt)
    /// </summary>
    public enum TbbEntryState
    {
        /// <summary>
        /// Same members and values as EtbEntryState.
        /// </summary>
        neu = 0,
        erstellt = 1,
        ergaenzt = 2
    }

    public enum TbbEreignisse
    {
        Betriebsaufnahme = 0,
        Name_Betriebspersonals = 1,
        Ablösung = 2,
        Dienst_uebrn = 3,
        Dienst_ueberg = 4,
        Betriebsende = 5
    }

    public enum TbbTyp
    {
        /// <summary>
        /// Same members and values as EtbTyp.
        /// </summary>
        Automatisch = 0,
        Manuell = 1,
        Ergaenzung = 2
    }
    #endregion

    #region allgemein
    public enum BosVorrangstufen
    {
        Staatsnot = 0,
        Blitz = 1,
        Sofort = 2,
        Alarm = 3,
        ohne = 4
    }
    public enum MiroZaEnumOrg
    {
        /// <summary>
        /// There are no explicit values here, so members are numbered 0 upward in order: ARV is 0,
        /// and inserting a member shifts every later number.
        /// </summary>
        ARV,
        ASB,
        BF,
        Bundespolizei,
        Bundeswehr,
        DGzRS,
        DLRG,
        DRF,
        DRK,
        DRK_Bergwacht,
        DRK_Wasserwacht,
        FFW,
        FSD,
        JUH,
        MHD,
        Polizei,
        THW,
        Sonstige
    }
    #endregion
  }
}
