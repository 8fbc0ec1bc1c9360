/*
 * Shows an FsBaseObject in a presenter and lets the user edit it in one of two modes. When a
 * service is passed, the editor works on a clone. It takes the service lock on the original's
 * Index, or disables OK if the index is already locked. On OK it checks the name and hands the
 * clone to ReplaceElement. Without a service, the caller's own object is edited in place, a clone
 * keeps the pre-edit values, and the outcome is reported through DialogResult. The drag, key and
 * button handlers of the presenter all change the edited object, or an object shown in the
 * presenter, directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Welvaza.Base.Helpers;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Welvaza.WpfUI;
using System.Windows.Media;
using Microsoft.Win32;

namespace Welvaza.MiroZa.FSControls
{
    /// <summary>
    /// Interaction logic for ObjectEditor.xaml
    /// </summary>
    public partial class ObjectEditor : Window
    {
        /// <summary>
        /// Objekt das bearbeitet werden soll
        /// </summary>
        private FsBaseObject oldObject = null;

        /// <summary>
        /// tmp Objekt für Besonderen Daten
        /// </summary>
        private FsBaseObject tmpEditObject = null;

        /// <summary>
        /// Service mode: the original stays untouched while the user edits a clone, and only a
        /// successful OK passes that clone back to the service as the replacement element.
        /// </summary>
        public ObjectEditor(FsBaseObject Object, Interfaces.IEinsatzService Model)
        {
            // Window initialisieren
            InitializeComponent();
            Topmost = true;
            oldObject = Object;
            tmpEditObject = (FsBaseObject)Object.Clone();
            
            // A locked object still opens, but only for viewing: the copy is flagged IsLocked and
            // OK is disabled. Otherwise LockObject claims the index, and OK, Cancel or OnClosing
            // releases it.
            if (Model.CheckLocked(Object.Index))
            {
                MessageBox.Show("Objekt wird gerade bearbeitet oder ist gesperrt!", "elrinia");
                tmpEditObject.IsLocked = true;
                ButtonOK.IsEnabled = false;
            }
            else
                Model.LockObject(Object.Index);
            // A non-null model is what selects the service path in OK, Cancel and OnClosing.
            model = Model;

            // Daten festmachen
            this.DataContext = tmpEditObject;

            // Daten im Presenter setzen
            ObjectPresenter.Items.Add(tmpEditObject);
        }

        /// <summary>
        /// Without a model the object is edited in place with no lock or name check; the caller
        /// reads DialogResult. An unedited copy keeps the original values, as for the handover.
        /// </summary>
        public ObjectEditor(FsBaseObject Object)
        {
            // Window initialisieren
            InitializeComponent();
            // A null model selects the in-place path, so no lock is taken and no name check runs.
            model = null;
            // Here the roles swap: oldObject is the untouched clone, and the Uebergabe button
            // reads the previous leader from it, while tmpEditObject is the caller's object
            // itself.
            oldObject = (FsBaseObject)Object.Clone();
            tmpEditObject = Object;

            // Daten festmachen
            this.DataContext = tmpEditObject;

            // Daten im Presenter setzen
            ObjectPresenter.Items.Add(Object);
        }


        /// <summary>
        /// Releases the lock on any close route while a copy is still held. After OK both fields
        /// are already null, so no unlock happens here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (tmpEditObject != null && model != null)
                model.UnlockObject(tmpEditObject.Index);
            base.OnClosing(e);
        }

        private Interfaces.IEinsatzService model;

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (model != null)
            {      
                // The uniqueness check runs only when the name changed, so an object that keeps
                // its name never collides with itself. A false result from CheckName on the root
                // keeps the window open for correction.
                if (oldObject.Name != tmpEditObject.Name && !model.GetRoot().CheckName(tmpEditObject.Name, true))
                {
                    MessageBox.Show("Dieser Name wird bereits verwendet", "elrinia", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                oldObject = null;
                // The lock is released before the clone replaces the stored element.
                model.UnlockObject(tmpEditObject.Index);
                model.ReplaceElement(tmpEditObject);
            }
            else
            {
                // In-place mode: the edits already sit on the caller's object, so only IsLocked is
                // cleared and DialogResult true reports acceptance.
                oldObject = tmpEditObject;
                if (tmpEditObject != null)
                    tmpEditObject.IsLocked = false;
                this.DialogResult = true;
            }
            // Nulling both fields here makes OnClosing skip its unlock.
            oldObject = null;
            tmpEditObject = null;
            Close();
        }
        /// <summary>
        /// In in-place mode, any edits made are already on the caller's object, so false only
        /// signals the cancel. In service mode the clone is simply dropped after unlocking.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            if (model == null)
            {
                this.DialogResult = false;
            }
            else if (tmpEditObject != null)
                model.UnlockObject(tmpEditObject.Index);
            Close();
        }

        /// <summary>
        /// The target is the DataContext of the element under the drop point, so it can be any
        /// FsBaseObject shown in the presenter. Image data wins over a unit. A dropped unit is
        /// added as recipient only when the target is an Auftrag; any other target ignores it.
        /// </summary>
        private void ObjectPresenter_Drop(object sender, DragEventArgs e)
        {                       
            // wenn Bilddaten zur Verfügung stehen diese in das
            // Zielobjekt einfügen
            FileExtendedData fed = (FileExtendedData)e.Data.GetData(typeof(FileExtendedData));
            FsBaseObject targ = (e.OriginalSource as FrameworkElement).DataContext as FsBaseObject;
            TaktischesElement einheit = (TaktischesElement)e.Data.GetData(typeof(TaktischesElement));
            if (fed != null)
            {             
                targ.Image = fed.Image;
                targ.Bitmap = (System.Drawing.Bitmap)fed.Tag;               
            }
            else if (einheit != null)
            {
                Auftrag auftrag = targ as Auftrag;
                if (auftrag != null)
                {
                    auftrag.AddEmpfaenger(einheit);
                }
            }
        }
        /// <summary>
        /// Image data or a TaktischesElement accepts whatever effects the source allows. Marking
        /// the event handled keeps the chosen effect, including None for anything else.
        /// </summary>
        private void ObjectPresenter_DragOver(object sender, DragEventArgs e)
        {
            FileExtendedData fed = (FileExtendedData)e.Data.GetData(typeof(FileExtendedData));
            TaktischesElement einheit = (TaktischesElement)e.Data.GetData(typeof(TaktischesElement));
            if (fed != null)
            {
                // Wenn Bilddaten gegeben sind kopieren
                e.Effects = e.AllowedEffects;
            }
            else if (einheit != null)
            {
                    e.Effects = e.AllowedEffects;               
            }
            else
                // Sonst erlauben wir keine Aktion
                e.Effects = DragDropEffects.None;
            e.Handled = true;
        }
        private void ObjectPresenter_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete only applies to orders, and only a key from a ListViewItem removes a recipient.
            if (e.Key == Key.Delete && tmpEditObject.GetType() == typeof(Auftrag) && e.OriginalSource is ListViewItem)
            {
                // Only a list item whose DataContext is a TaktischesElement is removed. The exact
                // type check above also excludes subclasses of Auftrag.
                TaktischesElement targ = (e.OriginalSource as ListViewItem).DataContext as TaktischesElement;
                if (targ != null)
                {
                    ((Auftrag)tmpEditObject).Empfaenger.Remove(targ);
                }
            }
        }
        /// <summary>
        /// Presenter buttons are told apart by their Content text and checkboxes by their Name, so
        /// a changed caption or name in the XAML silently disables that action.
        /// </summary>
        private void ObjectPresenterButton_Click(object sender, RoutedEventArgs e)
        {                     
            Button src = e.OriginalSource as Button;
            if (src != null && src.Content != null)
            {
                String buttonname = src.Content.ToString();
                if (buttonname == "Bild")
                {
                    // Bild aus Datei laden
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                    dlg.Filter = "Bilder |*.jpg;*.png";
                    dlg.FilterIndex = 1;
                    dlg.Multiselect = false;
                    if (dlg.ShowDialog() == true && dlg.FileName != "")
                    {
                        ((Einsatzdaten)tmpEditObject).EinsatzBitmap = (System.Drawing.Bitmap)Welvaza.Base.Helpers.ImageTools.ImageFromFile(dlg.FileName);
                    }
                }
                else if (buttonname == "+")
                {
                    //Kontakt Hinzufügen
                    ((TaktischesElement)tmpEditObject).Erreichbarkeit.Add(new Kontakt());                   
                }
                else if (buttonname == "x")
                {
                    // Kontakt Entfernen
                    Expander exp = src.FindName("KontaktExpander") as Expander;
                    // FindName searches the button's name scope. The expander's DataContext is the
                    // contact to remove, and no expander means nothing is removed.
                    if (exp == null)
                        return;
                    ((TaktischesElement)tmpEditObject).Erreichbarkeit.Remove(exp.DataContext as Kontakt);
                }
                else if (buttonname == "Uebergabe")
                {
                    // Appends a numbered handover line from the old to the new leader. For
                    // example, with 2 entries, a pre-edit Leiter X and a current Leiter Y, the
                    // line is "Uebergabe 3: Uebergebender: X, Uebernehmender: Y.".
                    Einsatzdaten ted = tmpEditObject as Einsatzdaten;
                    if (ted == null)
                        return;
                    String uebergabe = "Uebergabe ";
                    uebergabe += (ted.Uebergabe.Count+1).ToString()+": ";
                    uebergabe += "Uebergebender: "+((Einsatzdaten)oldObject).Leiter+", ";
                    uebergabe += "Uebernehmender: "+ted.Leiter+".";
                    ted.Uebergabe.Add(uebergabe);
                }
                else if (buttonname == "<--")
                {
                    // Adds each selected entry of TaktRoles to the message's Sichter through its
                    // ToString text.
                    Meldung m = tmpEditObject as Meldung;
                    ListBox lb = src.FindName("TaktRoles") as ListBox;
                    if (m != null && lb != null)
                    {
                        foreach(Object element in lb.SelectedItems)
                        {
                            m.AddSichter(element.ToString());
                        }
                    }
                }
                else if (buttonname == "-->")
                {
                    Meldung m = tmpEditObject as Meldung;
                    ListBox lb = src.FindName("SelectedRoles") as ListBox;
                    if (m != null && lb != null)
                    {
                        // The selection is copied before removing, so the loop does not depend on
                        // SelectedItems if removal updates the list it is bound to.
                        List<String> l = new List<String>();
                        foreach (Object element in lb.SelectedItems)
                        {
                            l.Add(element.ToString());
                        }
                        foreach (String element in l)
                        {
                            m.RemoveSichter(element);
                        }
                    }
                }
            }
            else if (e.OriginalSource is CheckBox)
            {
                CheckBox src2 = e.OriginalSource as CheckBox;
                String buttonname = src2.Name;
                if (buttonname == "cBMeldungSperren")
                {
                    // Wenn Meldung gesperrt werden soll, muss ein valider Sperrgrund vorliegen.
                    // Wenn kein Grund angeben wird, dann wird Markierung von check gelöscht
                    Meldung m = tmpEditObject as Meldung;
                    // Sperren decides whether locking succeeds; on false the checkbox is reset.
                    if (m != null && !m.Sperren())
                        src2.IsChecked = false;
                }
            }
        }
    }
}
