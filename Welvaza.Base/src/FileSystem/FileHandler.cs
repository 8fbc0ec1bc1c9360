using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Welvaza.Base.FileSystem
{
    /// <summary>
    /// Schreibt und liest Projektdateien: der ganze Objektgraph binär serialisiert.
    /// </summary>
    public static class FileHandler
    {
        #region Datei

        /// <summary>
        /// Schreibt den Objektgraphen in die Datei. Der Graph wird erst vollständig serialisiert,
        /// damit ein Fehler dabei eine bestehende Datei nicht halb überschreibt.
        /// </summary>
        /// <param name="data">Wurzel des Objektgraphen, [Serializable]</param>
        /// <param name="filename">Pfad der Projektdatei</param>
        /// <param name="appname">Überschrift einer Fehlermeldung</param>
        /// <returns>false, wenn die Datei nicht geschrieben werden konnte</returns>
        public static bool Save(object data, string filename, string appname)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(stream, data);
                    File.WriteAllBytes(filename, stream.ToArray());
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Datei " + filename + " konnte nicht gespeichert werden:\n" + ex.Message, appname, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Liest einen mit Save geschriebenen Objektgraphen.
        /// </summary>
        /// <param name="filename">Pfad der Projektdatei</param>
        /// <param name="appname">Überschrift einer Fehlermeldung</param>
        /// <returns>die Wurzel des Graphen, oder null, wenn die Datei nicht gelesen werden konnte</returns>
        public static object Open(string filename, string appname)
        {
            try
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    return new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Datei " + filename + " konnte nicht geöffnet werden:\n" + ex.Message, appname, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Schließt die Projektdatei. Save und Open halten keine Datei offen, daher steht dem nichts im Weg.
        /// </summary>
        /// <returns>true, wenn geschlossen werden kann</returns>
        public static bool Close()
        {
            return true;
        }

        #endregion //Datei
    }
}
