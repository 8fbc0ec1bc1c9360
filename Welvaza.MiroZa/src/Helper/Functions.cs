/*
 * Derives a tactical element's Organisation and Art from the folder names in a backslash-separated
 * path, using "Sonstige" for anything not recognised.
 */
using System;
using System.Collections.Generic;
using Welvaza.MiroZa;
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.Helper
{
    internal static class Functions
    {
        /// <summary>
        /// PathToInfo
        /// </summary>
        /// <param name="Path">String</param>
        /// <param name="te">Object</param>
        public static void PathToInfo(String Path, TaktischesElement te)
        {
            // "leer" marks "not found yet", and Art starts from the same marker.
            String Organisation = "leer";
            String Art = Organisation;

            // Every segment is checked with exact, case-sensitive matching, so a later match
            // overrides an earlier one. For example, "X\THW\1_TaktischeFormation\Zug.png" gives
            // Organisation "THW" and Art "TaktischeFormation".
            foreach (String part in Path.Split('\\'))
            {
                switch (part)
                {
                    case "THW":
                    case "FW":
                    case "Bundespolizei":
                    case "Polizei":
                    case "Bundeswehr":
                    case "DRK":
                    case "BRK":
                    case "MHD":
                    case "Malteser":
                    case "DLRG":
                    case "Wasserwacht":
                    case "Johanniter":
                        Organisation = part;
                        break;
                    case "1_TaktischeFormation":
                    case "2_StelleEinrichtung":
                    case "3_Person":
                    case "4_Gebaeude":
                    case "5_FahrzeugeGeraete":
                    case "A_Massnahme":
                    case "B_GefahrSchaden":
                    case "C_Einsatzstellen":
                    case "D_Kommunikation":
                    // Remove(0, 2) drops the two-character prefix, so "E_EinzMaßn_Anlass_Ereignis"
                    // becomes "EinzMaßn_Anlass_Ereignis".
                    case "E_EinzMaßn_Anlass_Ereignis": Art = part.Remove(0, 2); break;
                    default: break;
                }
            }
            // Any value still holding the marker falls back to "Sonstige". Both properties are
            // always written.
            if (Organisation == "leer") Organisation = "Sonstige";
            if (Art == "leer") Art = "Sonstige";
            te.Organisation = Organisation;
            te.Art = Art;
        }
    }
}
