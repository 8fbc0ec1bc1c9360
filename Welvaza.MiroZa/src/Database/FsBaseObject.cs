using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;
using Welvaza.Base.Helpers;
using Welvaza.MiroZa.Events;
using Welvaza.MiroZa.FSControls;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using Welvaza.MiroZa.Interfaces;
using Welvaza.WpfUI.PropertyGrid;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Basisklasse für alle serialisierten Elemente der existierenden Objektstrukturen
    /// </summary>
    [DataContract, KnownType(typeof(StructureObject)), KnownType(typeof(Einsatzdaten)), KnownType(typeof(EtbEintrag)), KnownType(typeof(LogEintrag)), KnownType(typeof(TbbEintrag)), KnownType(typeof(Meldung)), KnownType(typeof(Auftrag)), KnownType(typeof(TaktischesElement)), KnownType(typeof(Staerke)), KnownType(typeof(Kontakt)), KnownType(typeof(TactDataObject)), KnownType(typeof(DrawingObject)), KnownType(typeof(ViewDrawingObject)), KnownType(typeof(DrawingObjects.MapInk))]
    [Serializable]
    public abstract class FsBaseObject : ICloneable, INotifyPropertyChanged, IComparable
    {
        private int index;
        private string name;
        private bool changed;
        private FsBaseObject parent;
        [NonSerialized]
        protected BitmapSource image;
        [NonSerialized]
        private bool selected;
        [NonSerialized]
        private bool locked;
        protected Bitmap bitmap;
        [NonSerialized]
        private ICommand editCommand;
        private ObservableCollection<FsBaseObject> childs = new ObservableCollection<FsBaseObject>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        public event ChildChangedEventHandler ChildChanged;

        protected FsBaseObject()
        {
        }

        #region Serialisierte Eigenschaften

        /// <summary>
        /// Laufender Index für die interne Identifizierung
        /// </summary>
        [DataMember]
        public int Index
        {
            get { return index; }
            set
            {
                if (value == index) return;
                index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Name des Elementes
        /// </summary>
        [DataMember]
        public virtual string Name
        {
            get { return name; }
            set
            {
                if (value == name) return;
                name = value; OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Bitmapdarstellung des Objektes
        /// </summary>
        [DataMember]
        public Bitmap Bitmap
        {
            get { return bitmap; }
            set
            {
                // There is no equality check. The cached image is dropped so the next read of
                // Image rebuilds it, and the notification is raised for "Image", not "Bitmap".
                bitmap = value;
                image = null;
                OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// Flag, das angibt ob Änderungen am Element vorgenommen wurden
        /// </summary>
        [DataMember]
        public bool Changed
        {
            get { return changed; }
            set
            {
                // There is no equality check, so every assignment raises a notification.
                changed = value;
                OnPropertyChanged("Changed");
            }
        }





        #endregion
        #region Nichtserialisierte Eigenschaften

        /// <summary>
        /// Virtuelle Eigenschaft. Wird in abgeleiteten Klassen bei schreibgeschützen Objekten true liefern. Grund
        /// Ist die Einsatzeinheit, die für spezielle Lageobjekte diese Eigenschaft überschreibt.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Virtuelle Eigenschaft. Wird in abgeleiteten Objekten, die eine Stärkeverteilung besitzen true liefern
        /// </summary>
        public virtual bool HasStaerke
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Bildliche Repräsentation als BitmapSource
        /// </summary>
        public virtual BitmapSource Image
        {
            get
            {
                if (image != null) return image;
                if (bitmap != null)
                {
                    image = ImageTools.BitmapSourceFromBitmap(bitmap);
                    return image;
                }

                // Without a bitmap a placeholder resource is loaded and cached. Setting Bitmap
                // later clears it.
                var imgsrc = new System.Windows.Media.ImageSourceConverter();
                image = (BitmapSource)imgsrc.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/missing.png");
                return image;
            }
            set
            {
                if (image == value) return;
                image = value;
                OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// Repräsentiert das selektierte Element in der Baumstruktur
        /// </summary>
        public virtual bool IsSelected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Blockiert von der Bearbeitung betroffene Elemente (zB ETB, sobald Vorstufe existiert)
        /// </summary>
        public virtual bool IsLocked
        {
            get { return locked; }
            set
            {
                if (locked == value) return;
                locked = value;
                OnPropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// Übergeordnetes Element in der Objekthierarchie
        /// </summary>
        public FsBaseObject Parent
        {
            get { return parent; }
            set
            {
                if (value == parent) return;
                parent = value;
                OnPropertyChanged("Parent");
            }
        }


        /// <summary>
        /// Observablecollection mit untergeordneten Elementen
        /// </summary>
        [DataMember()]
        public ObservableCollection<FsBaseObject> Childs
        {
            // BubbleSort is called on every read of Childs. The internal tree walks use the field
            // childs instead, so they iterate without that call.
            get { childs.BubbleSort(); return childs; }
            // Setting each child's Parent here also rebuilds the parent links after data-contract
            // deserialization, because Parent is not a data member. Each assignment raises a
            // change on the child, which marks it changed.
            set
            {
                childs = value;
                foreach (FsBaseObject o in childs)
                {
                    o.Parent = this;
                }
                OnPropertyChanged("Childs");
                OnPropertyChanged("GesamtStaerke");
            }
        }

        /// <summary>
        /// Virtuelle Eigenschaft, die die Gesamtstärke enthalten muss
        /// </summary>
        public virtual Staerke GesamtStaerke
        {
            get
            {
                return SubStaerke;
            }
        }

        /// <summary>
        /// Berechnet die Stärken aller Childknoten
        /// </summary>
        public Staerke SubStaerke
        {
            get
            {
                // Sums GesamtStaerke over the children. In the base class this recurses down to
                // the leaves, and a leaf yields an empty Staerke.
                var staerke = new Staerke();
                foreach (var item in Childs)
                {
                    staerke += item.GesamtStaerke;
                }
                return staerke;
            }
        }

        #endregion

        /// <summary>
        /// Gibt die Einsatzdaten als Stammelement einer Objekthierarchie zurück
        /// </summary>
        public FsBaseObject EinsatzRoot
        {
            get
            {
                // Matches the exact type only, so a subclass of Einsatzdaten is not treated as the
                // root. Returns null if no ancestor is an Einsatzdaten.
                if (GetType() == typeof(Einsatzdaten)) return this;
 
                if (parent != null) return parent.EinsatzRoot;

                return null;
            }
        }

        /// <summary>
        /// ICommand-Element, das dynamisch erzeugt wird
        /// </summary>
        [Browsable(false)]
        public ICommand Edit
        {
            // Created lazily. The field is not serialized, so clones build their own command.
            get { return editCommand ?? (editCommand = new EditCommand(this)); }
        }

        /// <summary>
        /// Prüft anhand des Flags "changed", ob Änderungen am jeweiligen Element oder am ganzen Baum vorgenommen wurden
        /// </summary>
        /// <param name="checkchilds">Flag, wird die Eigenschaft auch in den untergeordneten Elementen überprüft</param>
        public bool CheckChanged(bool checkchilds)
        {
            if (changed) return true;

            if (checkchilds)
            {
                foreach (var item in childs)
                {
                    if (item.CheckChanged(true)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prüft anhand des entsprechenden Namens, ob dieser im jeweiligen Element oder im ganzen Objektbaum existiert
        /// </summary>
        /// <param name="name">Zu prüfender Namen</param>
        /// <param name="checkchilds">Flag, wird die Eigenschaft auch in den untergeordneten Elementen überprüft</param>
        public bool CheckName(string name, bool checkchilds)
        {
            // The result is inverted: false means the name is already used here (or below, with
            // checkchilds), and true means it is free.
            if (Name == name) return false;

            if (checkchilds)
            {
                foreach (var item in childs)
                {
                    if (!item.CheckName(name, true)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sucht das Element mit dem zu übergebenden Index im jeweiligen Element oder im ganzen Objektbaum
        /// </summary>
        /// <param name="index">Zu suchender Elementindex</param>
        public FsBaseObject GetElementByIndex(int index)
        {
            // Depth-first search, self first. If indices repeat, the first match in that order
            // wins, and null is returned if none matches.
            if (Index == index) return this;

            foreach (var item in childs)
            {
                var found = item.GetElementByIndex(index);
                if (found != null) return found;
            }

            return null;
        }

        /// <summary>
        /// Setzt rekursiv, inklusive aller untergeordneter Elemente, das Flag changed
        /// </summary>
        /// <param name="resetchilds">Flag, wird die Eigenschaft auch in den untergeordneten Elementen resettet</param>
        public void ResetChanged(bool resetchilds)
        {
            Changed = false;
            if (resetchilds)
            {
                foreach (var item in childs)
                {
                    item.ResetChanged(true);
                }
            }
        }

        /// <summary>
        /// Prüft ob ein spezifisches Element in der Childs-Collection vorhanden ist
        /// </summary>
        /// <param name="possibleChild">Zu prüfendes Element</param>
        /// <param name="checkchilds">Flag, wird die Eigenschaft auch in den untergeordneten Elementen überprüft</param>
        public bool IsParent(FsBaseObject possibleChild, bool checkchilds)
        {
            // Despite the name, this checks whether possibleChild is a direct child or, with
            // checkchilds, any descendant.
            if (childs.Contains(possibleChild)) return true;

            if (checkchilds)
            {
                foreach (var item in childs)
                {
                    if (item.IsParent(possibleChild, true)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fügt ein neues Element in die Childs-Collection ein
        /// </summary>
        /// <param name="child">Einzufügendes Element</param>
        public void AddChild(FsBaseObject child)
        {
            // Adding the same instance twice throws. The Parent is set before the collection
            // changes.
            if (!childs.Contains(child))
            {
                child.Parent = this;
                childs.Add(child);
                OnPropertyChanged("Childs");
            }
            else throw new ArgumentException("The child object was already in the childs collection");
        }

        /// <summary>
        /// Entfernt ein Element aus der Childs-Collection
        /// </summary>
        /// <param name="child">Zu löschendes Element</param>
        public void RemoveChild(FsBaseObject child)
        {
            // Removing an object that is not a direct child throws.
            if (childs.Contains(child))
            {
                childs.Remove(child);
                child.Parent = null;
                OnPropertyChanged("Childs");
            }
            else throw new ArgumentException("The child object was not in the childs collection");
        }

        /// <summary>
        /// Ersetzt ein Element in der Childs-Collection
        /// </summary>
        /// <param name="newObject">Einzufügendes Element</param>
        public void ReplaceChild(FsBaseObject newObject)
        {
            FsBaseObject toReplace = null;

            // Only the first child with a matching Index is replaced. If none matches, nothing
            // happens and no exception is thrown.
            foreach (var item in Childs)
            {
                if (item.Index == newObject.Index)
                {
                    toReplace = item;
                    break;
                }
            }

            if (toReplace != null)
            {
                // Removing first clears the old child's Parent. The new object is then appended
                // and gets this as its Parent.
                RemoveChild(toReplace);
                AddChild(newObject);
                OnPropertyChanged("Childs");
            }
        }

        #region ChildRelated

        /// <summary>
        /// Walks up the Parent chain, and only the root object (no parent) raises ChildChanged.
        /// Subscribers on inner nodes never receive it. A change of Childs or Staerke raises
        /// GesamtStaerke on every object along the way, so the shown totals follow.
        /// </summary>
        private void NotifyChildChanged(int index, string propertyname)
        {
            if ((propertyname == "Childs" || propertyname == "Staerke") && PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("GesamtStaerke"));
            if (parent != null) parent.NotifyChildChanged(index, propertyname);
            else
            {
                ChildChangedEventHandler handler = ChildChanged;
                if (handler != null)
                {
                    var e = new ChildChangedEventArgs(index, propertyname);
                    handler(this, e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Event, das aufgerufen wird, wenn der Wert einer Eigenschaft geändert wurde
        /// </summary>
        /// <param name="propertyName">Name der geänderten Eigenschaft</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Every property change except Changed, IsLocked and IsSelected marks the object as
            // changed, so moving a node or setting its Index or Image also counts as an edit, but
            // selecting it does not. Changed is excluded so that ResetChanged can clear the flag
            // without setting it again.
            if (propertyName != "Changed" && propertyName != "IsLocked" && propertyName != "IsSelected") changed = true;

            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }

            // The index passed on is this object's own, so the root handler learns which element
            // changed, not which one raised the event.
            NotifyChildChanged(index, propertyName);
        }

        /// <summary>
        /// Benötigt für die Deep-Copy mittels Serialisierung
        /// </summary>
        public object Clone()
        {
            var stream = new MemoryStream();
            var formatter = new BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Position = 0;
            var clone = (FsBaseObject)formatter.Deserialize(stream);
            stream.Close();
            return clone;
        }

        public int CompareTo(object obj)
        {
            var p = obj as FsBaseObject;
            // A null argument or a non-FsBaseObject throws as well.
            if (p == null) throw new System.ArgumentException("Object is not FsBaseObject");

            var alphaComparator = new AlphanumComparatorFast();

            // Log entries sort in descending name order and all other types in ascending order.
            // The alphanumeric comparison orders "A2" before "A10".
            if (GetType() == typeof(LogEintrag))
            {
                return alphaComparator.Compare(p.Name, Name);
            }

            return alphaComparator.Compare(Name, p.Name);
        }


        /// <summary>
        /// Interne Klasse für die Definition des editcommands
        /// </summary>
        private class EditCommand : ICommand
        {
            private FsBaseObject editobject;

            public EditCommand(FsBaseObject Object)
            {
                editobject = Object;
            }

            public bool CanExecute(object parameter)
            {
                // Locked objects cannot be edited through this command.
                if (editobject == null || editobject.IsLocked) return false;

                return true;
            }

            /// <summary>
            /// Tied to the requery of WPF, so a bound button follows a change of IsLocked.
            /// </summary>
            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public void Execute(object parameter)
            {
                if (editobject == null) return;

                // A main window title starting with "god" opens the modal property editor.
                // Otherwise the non-modal object editor opens.
                if (!Application.Current.MainWindow.Title.StartsWith("god"))
                {
                    // A non-null parameter that is not an IEinsatzService reaches the editor as a
                    // null service.
                    var editor = parameter == null ? new ObjectEditor(editobject) : new ObjectEditor(editobject, parameter as IEinsatzService);
                    editor.Show();
                }
                else
                {
                    var editor2 = new PropertyEditor(editobject);
                    editor2.ShowDialog();
                }
            }
        }
    }
}
