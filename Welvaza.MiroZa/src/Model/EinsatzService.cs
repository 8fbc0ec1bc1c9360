/*
 * Holds one operations project as a tree of FsBaseObject nodes and serves it both to the local UI
 * and to remote WCF clients. The root's first child is the Einsatzdaten node, and under it sit
 * named sections such as Einsatztagebuch, Meldungen or Lagekarte. Every change goes through
 * AddElement, MoveInTree, DeleteElement, ReplaceElement or the map methods. Nodes are found again
 * by their numeric Index, which GetNextIndex hands out from one shared counter. Each change logs
 * itself, may write an automatic Einsatztagebuch entry, and then calls OnProjectChanged, which
 * notifies local listeners and every open client callback. Loading and saving go through
 * FileHandler, and the copy read from disk replaces this instance.
 */
using Microsoft.Win32;
using Welvaza.Base.FileSystem;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Events;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.Timers;
using System.Windows;

namespace Welvaza.MiroZa.Model
{
    /// <summary>
    /// Reentrant concurrency lets an operation call out to client callbacks, as
    /// raiseModelChangedClient does, while that operation is still being handled.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Reentrant)]
    [Serializable()]
    public class EinsatzService : IEinsatzService, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so all instances share it and it is never written to the project file. The
        /// constructor clears it, so creating a new service drops every connection made to an
        /// earlier one.
        /// </summary>
        private static readonly List<IEinsatzServiceCallback> subscribers
                               = new List<IEinsatzServiceCallback>();
        /// <summary>
        /// Static ticker of recent message lines, capped at five by AddMessage. Each line has the
        /// form "text;color;kind".
        /// </summary>
        private static readonly List<string> messages = new List<string>();
        /// <summary>
        /// Last index handed out by GetNextIndex. Indexes start at 1, and every node in the tree is
        /// looked up by this number.
        /// </summary>
        private int index;
        /// <summary>
        /// Running numbers for Einsatztagebuch, Auftrag, Log, Techn. Betriebsbuch and Meldung
        /// entries. The Clear methods do not reset them, so numbering carries on after a section is
        /// emptied.
        /// </summary>
        private int etbindex;
        private int auftrindex;
        private int logindex;
        private int tbbindex;
        private int meldindex;
        private FsBaseObject root;
        /// <summary>
        /// NonSerialized, so the connection password is never written to the project file.
        /// </summary>
        [NonSerialized]
        private string password = string.Empty;
        [NonSerialized]
        private string ownname;
        private string filename = string.Empty;

        /// <summary>
        /// While set, OnPropertyChanged and OnProjectChanged return at once. That also stops client
        /// notification. ClientsChanged and MessagesChanged still fire.
        /// </summary>
        [NonSerialized]
        private bool lockupdates;
        /// <summary>
        /// These count timer ticks that arrive while the project has unsaved changes.
        /// AutoTimerElapsed compares them with ASaveIntv and ABackupIntv.
        /// </summary>
        [NonSerialized]
        private int autoSaveElapsedCounter;
        [NonSerialized]
        private int autoBackupElapsedCounter;

        #region Konstruktor
        
        /// <summary>
        /// Builds a fresh project. The root's Index is never set. The Einsatzdaten node gets index
        /// 1, and addBaseStructure gives its nine sections indexes 2 to 10, from Personal to
        /// Vorlage.
        /// </summary>
        public EinsatzService()
        {
            index = 0;
            etbindex = 0;
            logindex = 0;
            tbbindex = 0;
            meldindex = 0;
            auftrindex = 0;

            // These lists are static, so clearing them here also wipes the state of any earlier
            // instance.
            messages.Clear();
            subscribers.Clear();

            //Projektstruktur aufbauen
            this.root = new StructureObject();
            root.Name = "neues Projekt";

            var einsatz = new Einsatzdaten();
            einsatz.Name = "neuer Einsatz";

            // The user name must be set before anything is logged, because GetCallingClientName
            // falls back to ownname for local calls.
            ownname = Environment.UserName;
            einsatz.Index = GetNextIndex();

            addBaseStructure(einsatz);

            root.AddChild(einsatz);

            // The tree is reset to unchanged after it is built, so a new empty project does not
            // count as unsaved and CheckSave does not ask.
            root.ResetChanged(true);

            // Hooks any change in the tree to raise PropertyChanged("Changed"). Event handlers are
            // not serialized, so LoadFile has to hook this again on a loaded copy.
            root.ChildChanged += new ChildChangedEventHandler(root_ChildChanged);
        }

        #endregion Konstruktor

        #region Eigenschaften
        public string Filename
        {
            get 
            { 
                return filename; 
            }
            set 
            { 
                filename = value;
                OnPropertyChanged("Filename");
            }
        }

        /// <summary>
        /// Nothing stores this value. Each read asks the root tree whether any node changed since
        /// the last ResetChanged.
        /// </summary>
        public bool Changed
        {
            get { return this.root.CheckChanged(true); }
        }

        public string OwnName
        {
            get { return ownname; }
            set 
            { 
                ownname = value;
            }
        }

        public string PassWord
        {
            set { this.password = value; }
        }

        /// <summary>
        /// Reading this property has a side effect: it removes every callback whose channel is no
        /// longer Opened. Closed connections stay in the list until they are pruned like this.
        /// </summary>
        public bool HasClients
        {
            get
            {
                // The closed callbacks are gathered first and removed afterwards, because a List
                // cannot be changed while ForEach is still walking it.
                var getrennt = new ArrayList();
                subscribers.ForEach(callback =>
                {
                    //Client verbunden und Verbindung gültig?
                    if(((ICommunicationObject) callback).State != CommunicationState.Opened)
                    {
                        getrennt.Add(callback);
                    }
                });
                //wenn die Verbindung geschlossen ist wird Sie trotzdem nicht gleich removed
                //so müssen die nicht gültigen verbindugen tatsächlich entfernt werden
                foreach (IEinsatzServiceCallback callback in getrennt)
                {
                    subscribers.Remove(callback);
                }
                return (subscribers.Count != 0);
            }
        }

        /// <summary>
        /// Prunes closed channels through HasClients first. It then asks each remaining client for
        /// its name with a remote call.
        /// </summary>
        public List<string> Clients
        {
            get
            {
                var result = new List<string>();
                if (HasClients)
                {
                    foreach(IEinsatzServiceCallback con in subscribers)
                    {
                        result.Add(con.GetName());
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Assumes the root's first child is the Einsatzdaten node, as the constructor builds it.
        /// The cast throws if that child is of another type.
        /// </summary>
        public Einsatzdaten Daten 
        {
            get
            {
                return (Einsatzdaten)GetRoot().Childs[0];
            }
        }

        #endregion Eigenschaften

        #region genereller / persistenter Teil

        #region File
        /// <summary>
        /// With no file name yet, this defers to SaveAsFile. That call sets the file name and saves
        /// when it succeeds, so a true result returns here without a second save. Either way,
        /// "Changed" is raised so bound views refresh.
        /// </summary>
        public bool SaveFile()
        {
            if (filename == string.Empty)
            {
                if (!SaveAsFile(""))
                {
                    return false;
                }
                if (filename != string.Empty)
                {
                    return true;
                }
            }
            // The change flags are reset only after a successful write. A failed save leaves the
            // project marked as changed.
            if (FileHandler.Save(this, this.filename, "elrinia"))
            {
                this.root.ResetChanged(true);
                OnPropertyChanged("Changed");
                return true;
            }
            else
            {
                OnPropertyChanged("Changed");
                return false;
            }
        } 
        
        /// <summary>
        /// Shows a save dialog limited to .spp files. The chosen path becomes Filename, and the
        /// root is renamed to the bare file name, for example "Einsatz1" for "C:\p\Einsatz1.spp".
        /// </summary>
        public bool SaveAsFile(string inidirectory)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            if (!string.IsNullOrEmpty(inidirectory))
            {
                sfd.InitialDirectory = inidirectory;
            }
            sfd.Filter = "elrinia Projekt (*.spp)|*.spp";

            bool? save = sfd.ShowDialog();
            if (save == true)
            {
                this.Filename = sfd.FileName;
                this.root.Name = Path.GetFileNameWithoutExtension(this.filename);
                if (FileHandler.Save(this, this.Filename, "elrinia"))
                {
                    this.root.ResetChanged(true);
                    OnPropertyChanged("Changed");
                    return true;
                }
            }

            OnPropertyChanged("Changed");
            return false;
        }

        /// <summary>
        /// Returns a new EinsatzService read from disk and leaves this instance untouched. The
        /// caller must swap in the returned object. A null result means the dialog was cancelled or
        /// the file could not be opened.
        /// </summary>
        public EinsatzService LoadFile(string fullfilename, string inidirectory)
        {
            if (string.IsNullOrEmpty(fullfilename))
            {
                OpenFileDialog ofd = new OpenFileDialog();
                if (!string.IsNullOrEmpty(inidirectory))
                {
                    ofd.InitialDirectory = inidirectory;
                }
                ofd.Filter = "elrinia Projekt (*.spp)|*.spp";
                ofd.FilterIndex = 1;
                ofd.Multiselect = false;

                bool? open = ofd.ShowDialog();
                if (open == true)
                {
                    // If the dialog returns true with an empty name, fullfilename stays empty and
                    // is still passed to FileHandler.Open.
                    if (ofd.FileName != "")
                        fullfilename = ofd.FileName;
                }
                else
                {
                    OnPropertyChanged("Changed");
                    return null;
                }
            }

            EinsatzService temp = (EinsatzService)FileHandler.Open(fullfilename, "elrinia");
            if (temp != null)
            {
                // The loaded copy gets the current user and path, is marked unchanged, and has its
                // change handler hooked again. Serialization does not carry event subscriptions.
                temp.OwnName = Environment.UserName;
                temp.Filename = fullfilename;
                temp.root.Name = Path.GetFileNameWithoutExtension(fullfilename);
                temp.root.ResetChanged(true);
                temp.root.ChildChanged += new ChildChangedEventHandler(temp.root_ChildChanged);
                // Raised on this old instance, not on temp, because listeners are only attached to
                // this one so far.
                OnPropertyChanged("Changed");
                return temp;
            }
            else
            {
                OnPropertyChanged("Changed");
                return null;
            }
        }

        public bool CloseFile()
        {
            return FileHandler.Close();
        }

        /// <summary>
        /// Returns true when the caller may go on, for example to close or load. On Yes, it
        /// succeeds only if the save succeeds. On No, it returns what FileHandler.Close returns. On
        /// Cancel, it always returns false.
        /// </summary>
        public bool CheckSave()
        {
            if (this.Changed)
            {
                MessageBoxResult result = MessageBox.Show("Projekt nicht gespeichert, jetzt speichern?", this.Filename, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    return SaveFile();
                }
                else
                {
                    return CloseFile();
                }
            }
            else
            {
                return true;
            }
        }

        #endregion File

        #region internal Methoden
        /// <summary>
        /// The author is the calling WCF client, or the local user. The entry goes through
        /// AddElement with a null parent, so it lands in Logbuch and gets a "LogN" name.
        /// </summary>
        public void AddLogEntry(string action)
        {
            LogEintrag logentry = new LogEintrag();
            logentry.Autor = GetCallingClientName();
            logentry.Eintrag = action;
            this.AddElement(logentry, null);
        }

        /// <summary>
        /// When the root rejects the name, the new element's index is appended. For example,
        /// "Pumpe" with index 42 becomes "Pumpe42".
        /// </summary>
        private void CheckName(FsBaseObject newElement, int i)
        {
            if (!root.CheckName(newElement.Name, true))
            {
                newElement.Name = newElement.Name + i.ToString();
            }
        }

        /// <summary>
        /// Each section takes the next index in this order. The Get* methods find these sections
        /// again by their exact names.
        /// </summary>
        private void addBaseStructure(FsBaseObject einsatz)
        {
            var temp = new StructureObject();
            temp.Name = "Personal";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Lagekarte";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Auftraege";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Einsatztagebuch";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Techn. Betriebsbuch";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Meldungen";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Logbuch";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Unzugeordnet";
            temp.Index = GetNextIndex();
            einsatz.AddChild(temp);

            temp = new StructureObject();
            temp.Name = "Vorlage";
            temp.Index = this.GetNextIndex();
            einsatz.AddChild(temp);
        }

        /// <summary>
        /// Adds a missing section under the current Einsatzdaten node with a new index. The Get*
        /// methods use it when a section is not found.
        /// </summary>
        private StructureObject addStructureObject(string Name)
        {
            var temp = new StructureObject();
            temp.Name = Name;
            temp.Index = GetNextIndex();
            this.GetActEinsatz().AddChild(temp);
            return temp;
        }

        private Einsatzdaten GetActEinsatz()
        {
            return root.Childs[0] as Einsatzdaten;
        }

        /// <summary>
        /// Keeps at most five lines. Adding a sixth drops the oldest one first.
        /// </summary>
        private void AddMessage(string message)
        {
            if (messages.Count >= 5)
            {
                messages.RemoveAt(0);
            }
            messages.Add(message);
        }

        /// <summary>
        /// Searches the Einsatzdaten children by exact name. A renamed or missing section is
        /// created again, empty, and returned, so this never returns null. The same pattern holds
        /// for the other Get* methods below.
        /// </summary>
        public FsBaseObject GetPersonal()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Personal")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Personal");
        }

        public FsBaseObject GetVorlage()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Vorlage")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Vorlage");
        }

        public FsBaseObject GetUnzugeordnet()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Unzugeordnet")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Unzugeordnet");
        }

        public FsBaseObject GetEtb()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Einsatztagebuch")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Einsatztagebuch");
        }

        public FsBaseObject GetTbb()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Techn. Betriebsbuch")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Techn. Betriebsbuch");
        }

        public FsBaseObject GetMeldungen()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Meldungen")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Meldungen");
        }

        public FsBaseObject GetLog()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Logbuch")
                {
                    return temp;
                }
            }
            return this.addStructureObject("Logbuch");
        }

        public FsBaseObject GetAuftraege()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Auftraege")
                {
                    return (temp);
                }
            }
            return this.addStructureObject("Auftraege");
        }

        public FsBaseObject GetKarte()
        {
            foreach (FsBaseObject temp in root.Childs[0].Childs)
            {
                if (temp.Name == "Lagekarte")
                {
                    return (temp);
                }
            }
            return this.addStructureObject("Lagekarte");
        }

        public FsBaseObject GetRoot()
        {
            return this.root;
        }


        public bool HasMessages()
        {
            return (messages.Count != 0);
        }

        /// <summary>
        /// Returns a copy, so callers can't change the shared ticker list.
        /// </summary>
        public List<string> GetMessages()
        {
            var result = new List<string>();
            if (HasMessages())
            {
                foreach (string temp in messages)
                {
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps only the display text before the first ';'. For example, "10:15 ETB - Art:
        /// text;4;ETB" becomes "10:15 ETB - Art: text". Lines built by AddElement always contain
        /// ';'.
        /// </summary>
        public List<string> GetShortMessages()
        {
            var result = new List<string>();
            if (HasMessages())
            {
                foreach (string temp in messages)
                {
                    result.Add(temp.Substring(0, temp.IndexOf(';')));
                }
            }
            return result;
        }
        #endregion internal Methoden

        #region IEinsatzService
        /// <summary>
        /// Central insert path. The element gets a new index, a name that the root accepts, and a
        /// parent. Without a given parent, the exact runtime type picks the section and the running
        /// number. Then come any ticker message and automatic Einsatztagebuch entry, the attach
        /// step, and finally a log entry and notification.
        /// </summary>
        public void AddElement(FsBaseObject newElement, FsBaseObject parentElement)
        {
            if (newElement != null)
            {
                // The index is drawn before the name check, so any suffix CheckName adds equals
                // the element's own index.
                int newIndex = this.GetNextIndex();
                this.CheckName(newElement, newIndex);
                newElement.Index = newIndex;
                if (parentElement == null)
                {
                    // Exact type comparison, so a subclass of these entry types does not match
                    // here. It falls through to the drawable or Unzugeordnet branches.
                    if (newElement.GetType() == typeof(EtbEintrag))
                    {
                        EtbEintrag ETBentry = newElement as EtbEintrag;
                        ETBentry.Nummer = ++etbindex;
                        parentElement = GetEtb();

                        string message = DateTime.Now.ToShortTimeString() + " ETB - ";
                        message += ETBentry.Art + ": ";
                        // The ticker shows at most the first 100 characters of the content. Line
                        // breaks are turned into spaces after the cut, so a 250-character text
                        // yields 100 characters on one line.
                        if (ETBentry.Inhalt.Length > 0)
                        {
                            int length = ETBentry.Inhalt.Length;
                            if (length > 100)
                            {
                                length = 100;
                            }
                            message += ETBentry.Inhalt.Substring(0, length);
                            message = message.Replace("\r\n", " ");
                        }
                        // Fixed color field 4 and kind "ETB". Meldung lines use the priority's
                        // enum value as the color instead.
                        message += ";4;ETB";
                        this.AddMessage(message);
                        this.OnMessagesChanged(message);
                    }
                    else if (newElement.GetType() == typeof(LogEintrag))
                    {
                        LogEintrag LOGentry = newElement as LogEintrag;
                        LOGentry.Name = "Log" + (++logindex).ToString();
                        parentElement = GetLog();
                    }
                    else if (newElement.GetType() == typeof(TbbEintrag))
                    {
                        TbbEintrag TBBentry = newElement as TbbEintrag;
                        TBBentry.Nummer = ++tbbindex;
                        parentElement = GetTbb();
                    }
                    else if (newElement.GetType() == typeof(Meldung))
                    {
                        Meldung MELDentry = newElement as Meldung;
                        MELDentry.Nummer = ++meldindex;
                        parentElement = GetMeldungen();

                        string message = DateTime.Now.ToShortTimeString() + " Meldung - ";
                        // The priority is written only when it is not "ohne". The color field
                        // always comes from Enum.Parse of that string, which throws for a name
                        // that BosVorrangstufen does not define.
                        if (MELDentry.Vorrangstufe != FsEnums.BosVorrangstufen.ohne.ToString())
                        {
                            message += MELDentry.Vorrangstufe + ": ";
                        }
                        if (MELDentry.Inhalt.Length > 0)
                        {
                            int length = MELDentry.Inhalt.Length;
                            if (length > 100)
                            {
                                length = 100;
                            }
                            message += MELDentry.Inhalt.Substring(0, length);
                            message = message.Replace("\r\n", " ");
                        }
                        int color = (int)Enum.Parse(typeof(FsEnums.BosVorrangstufen), MELDentry.Vorrangstufe);
                        message += ";" + color.ToString() + ";Meldung";
                        this.AddMessage(message);
                        this.OnMessagesChanged(message);

                        // With AEtbM on, each Meldung is also written to the Einsatztagebuch. That
                        // goes through AddAutoEtbEntry, which takes a further index and number.
                        if (this.Daten.AEtbM)
                        {
                            this.AddAutoEtbEntry(MELDentry.Inhalt,
                                "Neue Meldung Nr. " + MELDentry.Nummer.ToString() + "(" + MELDentry.Vorrangstufe + ")");
                        }
                    }
                    else if (newElement.GetType() == typeof(Auftrag))
                    {
                        Auftrag AUFTRentry = newElement as Auftrag;
                        AUFTRentry.Nummer = ++auftrindex;
                        parentElement = GetAuftraege();

                        if (this.Daten.AEtbA)
                        {
                            this.AddAutoEtbEntry(AUFTRentry.Inhalt,
                                "Neuer Autrag Nr. " + AUFTRentry.Nummer.ToString());
                        }
                    }
                    else
                        if (newElement is IDrawableObject
                            && !(newElement is TaktischesElement))
                        {
                            parentElement = GetKarte();
                            // The map element's name is cleared before the automatic entry, so
                            // that entry's content is empty. Its title carries the element's
                            // index.
                            newElement.Name = string.Empty;

                            if (this.Daten.AEtbL)
                            {
                                this.AddAutoEtbEntry(newElement.Name,
                                    "Neues Lagekartenelement Nr. " + newElement.Index.ToString());
                            }
                        }
                        else
                        {
                            parentElement = GetUnzugeordnet();
                        }
                }
                else
                {
                    // The given parent is replaced by the node with the same index inside this
                    // tree, so the child is attached to the tree's own instance and not to the
                    // object the caller passed.
                    parentElement = root.GetElementByIndex(parentElement.Index);
                }

                // Unit entries are built after the parent is resolved, because the text names the
                // parent unit.
                if (Daten.AEtbP &&
                    newElement.GetType() == typeof(TaktischesElement))
                {
                    TaktischesElement eintrag = newElement as TaktischesElement;
                    string text = string.Empty;
                    text = text + "Rufname: " + eintrag.Name + ", Status: " + eintrag.Status + ", Stärke: " + eintrag.Staerke.ToString() + "\r\n";
                    text = text + "Organisation: " + eintrag.Organisation + ", Art: " + eintrag.Art + "\r\n";
                    text = text + "übergeordnete Einheit: " + parentElement.Name;
                    AddAutoEtbEntry(text, "Neue Einheit (" + eintrag.Name + ")");
                }

                parentElement.AddChild(newElement);
                
                // Log entries are not logged again. If they were, AddLogEntry would call
                // AddElement without end. They also raise no project notification.
                if (newElement.GetType() != typeof(LogEintrag))
                {
                    this.AddLogEntry(newElement.Name + " zu " + parentElement.Name + " hinzugefügt.");
                    OnProjectChanged(parentElement.ToString());
                }
            }
        }

        /// <summary>
        /// Both nodes are first resolved to this tree's instances by index. The move happens only
        /// if the dragged node has a parent, so the root can't move. It must also differ from the
        /// target, must not already sit under it, and the target must not lie beneath it, so a node
        /// cannot be moved into its own subtree.
        /// </summary>
        public void MoveInTree(FsBaseObject dragnode, FsBaseObject targetnode)
        {
            string message = string.Empty;
            if ((targetnode != null) &&
                (dragnode != null))
            {
                dragnode = root.GetElementByIndex(dragnode.Index);
                targetnode = root.GetElementByIndex(targetnode.Index);
                if ((dragnode != null) &&
                    (dragnode.Parent != null) &&
                    (targetnode != null) &&
                    (dragnode != targetnode) &&
                    (dragnode.GetElementByIndex(targetnode.Index) == null) &&
                    (dragnode.Parent != targetnode))
                {
                    // The old parent's name is saved before the node is detached, for the
                    // automatic Einsatztagebuch text.
                    message = dragnode.Parent.Name;
                    dragnode.Parent.RemoveChild(dragnode);
                    targetnode.AddChild(dragnode);
                    this.AddLogEntry(dragnode.Name + " zu " + targetnode.Name + " untergeordnet");

                    if (Daten.AEtbP &&
                        dragnode.GetType() == typeof(TaktischesElement))
                    {
                        string text = dragnode.Name + " von " + message + " zu " + targetnode.Name + " untergeordnet";
                        AddAutoEtbEntry(text, "Einheit verschoben (" + dragnode.Name + ")");
                    }

                    OnProjectChanged(targetnode.ToString());
                }
            }
        }

        /// <summary>
        /// Resolves the element by index and removes it from its parent. It notifies before writing
        /// the log entry, and adds an automatic entry for removed units when AEtbP is set.
        /// </summary>
        public void DeleteElement(FsBaseObject delElement)
        {
            GetCallingClientName();
            if (delElement != null)
            {
                delElement = root.GetElementByIndex(delElement.Index);
                FsBaseObject parent = delElement.Parent;
                parent.RemoveChild(delElement);
                OnProjectChanged(parent.ToString());
                this.AddLogEntry(delElement.Name + " gelöscht");

                if (Daten.AEtbP &&
                    delElement.GetType() == typeof(TaktischesElement))
                {
                    string text = delElement.Name + " von " + parent.Name + " entfernt.";
                    AddAutoEtbEntry(text, "Einheit gelöscht (" + delElement.Name + ")");
                }
            }
        }

        /// <summary>
        /// Finds the node that now holds the same index and lets its parent swap in the new object.
        /// The index therefore decides which node is replaced.
        /// </summary>
        public void ReplaceElement(FsBaseObject newElement)
        {
            if (newElement != null)
            {
                FsBaseObject parent = root.GetElementByIndex(newElement.Index).Parent;
                if (parent != null)
                {
                    parent.ReplaceChild(newElement);
                    this.AddLogEntry(newElement.Name + " geändert");
                    OnProjectChanged(parent.ToString());
                }
            }
        }

        /// <summary>
        /// Empties the section's child list directly, without deleting each entry, so there is no
        /// per-entry log. The running numbers keep counting.
        /// </summary>
        public void ClearEtb()
        {
            GetEtb().Childs.Clear();
            this.AddLogEntry("Einsatztagebuch geloescht !");
            OnProjectChanged(GetTbb().ToString());
        }

        public void ClearTbb()
        {
            GetTbb().Childs.Clear();
            this.AddLogEntry("Techn. Betriebsbuch geloescht !");
            OnProjectChanged(GetTbb().ToString());
        }

        public void ClearMeldungen()
        {
            GetMeldungen().Childs.Clear();
            this.AddLogEntry("Meldungen geloescht !");
            OnProjectChanged(GetMeldungen().ToString());
        }

        /// <summary>
        /// Writes straight into the Einsatztagebuch section and skips AddElement. It does no name
        /// check, adds no ticker message and no log entry, and raises no notification of its own.
        /// The caller's notification covers it.
        /// </summary>
        private void AddAutoEtbEntry(string inhalt, string entryname)
        {
            EtbEintrag ETBentry = new EtbEintrag();
            ETBentry.Index = this.GetNextIndex();
            ETBentry.Nummer = ++etbindex;
            ETBentry.Art = FsEnums.EtbTyp.Automatisch;
            ETBentry.Status = FsEnums.EtbEntryState.erstellt.ToString();
            ETBentry.Bemerkung = "Automatisch erstellter Eintrag.";
            ETBentry.Name = entryname;
            ETBentry.Inhalt = inhalt;
            this.GetEtb().AddChild(ETBentry);
        }

        /// <summary>
        /// Timer callback. Ticks count only while there are unsaved changes. With ASaveIntv 5, the
        /// fifth such tick saves and sets the counter back to zero.
        /// </summary>
        public void AutoTimerElapsed(Object source, ElapsedEventArgs e)
        {
            if (this.Changed)
            {
                if (this.Daten.ASave)
                {
                    if (++autoSaveElapsedCounter >= this.Daten.ASaveIntv)
                    {
                        autoSaveElapsedCounter = 0;
                        SaveFile();
                    }
                }
                if (this.Daten.ABackup)
                {
                    if (++autoBackupElapsedCounter >= this.Daten.ABackupIntv)
                    {
                        // The counter is reset before the copy is tried, so a failed backup waits
                        // a full interval before the next try.
                        autoBackupElapsedCounter = 0;
                        try
                        {
                            // Copies the saved file into the same folder, with a
                            // year-month-day_hour-minute stamp in front of its name. A second
                            // backup in the same minute makes File.Copy throw, because the target
                            // exists. The catch below reports that in a message box.
                            File.Copy(
                                        this.Filename,
                                        Path.Combine(Path.GetDirectoryName(this.Filename), DateTime.Now.ToString("yyyyMMdd_HH-mm") + "_" + Path.GetFileName(this.Filename)));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Backup konnte nicht erstellt werden:\r\n" + ex.Message, "elrinia", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                }
            }
        }

        public bool isAutoEnabled()
        {
            return (this.Daten.ABackup || this.Daten.ASave);
        }

        public int GetActualIndex()
        {
            return index;
        }

        /// <summary>
        /// Pre-increment, so the first index issued is 1 and none is used twice within one
        /// instance. The counter is serialized with the project, so numbering continues after a
        /// load.
        /// </summary>
        public int GetNextIndex()
        {
            return ++index;
        }

        /// <summary>
        /// The lock is only a flag on the node, read and set by index. The edit methods here do not
        /// check it. The lookup result is used without a null check, so the index must exist.
        /// </summary>
        public bool CheckLocked(int Index)
        {
            return root.GetElementByIndex(Index).IsLocked;
        }

        public void LockObject(int Index)
        {
            root.GetElementByIndex(Index).IsLocked = true;
        }

        public void UnlockObject(int Index)
        {
            root.GetElementByIndex(Index).IsLocked = false;
        }

        public void LockUpdate() { lockupdates = true; }

        /// <summary>
        /// Turns notifications back on and sends one catch-up ProjectChanged for everything changed
        /// while they were locked.
        /// </summary>
        public void UnLockUpdate() { lockupdates = false; OnProjectChanged("Changed"); }

        /// <summary>
        /// Stores the coordinates on the node found by index, logs the move with latitude first,
        /// and sends a "Map" notification.
        /// </summary>
        public void MoveObjectOnMap(int Index, double longitude, double latitude)
        {
            IDrawableObject MapObject = (IDrawableObject)root.GetElementByIndex(Index);
            if (MapObject != null)
            {
                MapObject.Longitude = longitude;
                MapObject.Latitude = latitude;
                this.AddLogEntry(MapObject.Name + " verschoben (Lat: " + latitude.ToString() + " / Long: " + longitude.ToString());
                OnProjectChanged("Map");
            }
        }

        /// <summary>
        /// Takes a batch of edited map objects. For drawing objects, only the drawable payload is
        /// copied onto the tree's instance. A unit node is replaced whole in its parent. One "Map"
        /// notification follows the whole batch.
        /// </summary>
        public void ViewObjectsChanged(ArrayList elements)
        {
            foreach (FsBaseObject fsbo in elements)
            {
                if (fsbo is ViewDrawingObject)
                {
                    var drawingObject = fsbo as ViewDrawingObject;
                    var delFsbo = root.GetElementByIndex(fsbo.Index) as ViewDrawingObject;
                    if (delFsbo != null)
                    {
                        delFsbo.MirozaDrawable = drawingObject.MirozaDrawable;
                    }
                }

                if (fsbo is TaktischesElement)
                {
                    var drawingEinheit = fsbo as TaktischesElement;
                    var delFsbo = root.GetElementByIndex(fsbo.Index) as TaktischesElement;
                    if (delFsbo != null)
                    {
                        delFsbo.Parent.ReplaceChild(drawingEinheit);
                    }
                }
            }
            this.OnProjectChanged("Map");
        }

        /// <summary>
        /// MapNumber 0 takes an object off its map. Objects that live under Lagekarte are deleted
        /// from the tree. Units and other nodes stay where they are and are only unplaced.
        /// </summary>
        public void RemoveViewObjects(ArrayList elements)
        {
            foreach (FsBaseObject fsbo in elements)
            {
                FsBaseObject delFsbo = root.GetElementByIndex(fsbo.Index);

                IDrawableObject delFsboDrawable = (IDrawableObject)delFsbo;
                if (delFsboDrawable != null)
                {
                    int karte = delFsboDrawable.MapNumber;
                    delFsboDrawable.MapNumber = 0;
                    if (delFsbo.Parent == GetKarte())
                    {
                        this.DeleteElement(delFsbo);
                    }
                    this.AddLogEntry(delFsboDrawable.Name + " von Karte " + karte.ToString() + " gelöscht");
                    // This notifies once per element, and the line after the loop sends one more.
                    OnProjectChanged("Map");
                }
            }
            this.OnProjectChanged("Map");
        }

        /// <summary>
        /// The point is stored as map coordinates, with X as longitude and Y as latitude, together
        /// with the target map number.
        /// </summary>
        public void AddObjectToMap(int Index, int Map, Point location)
        {
            IDrawableObject MapObject = (IDrawableObject)root.GetElementByIndex(Index);
            TaktischesElement MapProject = (TaktischesElement)root.GetElementByIndex(Index);
            if (MapObject != null)
            {
                MapObject.MapNumber = Map;
                MapObject.Longitude = location.X;
                MapObject.Latitude = location.Y;
                this.AddLogEntry(MapObject.Name + " auf Karte " + Map.ToString() + " geschoben");
                OnProjectChanged("Map");
            }
        }

        /// <summary>
        /// Single-object form of RemoveViewObjects. The object is taken off its map, and it is
        /// deleted only when its parent is the Lagekarte section.
        /// </summary>
        public void RemoveObjectFromMap(int Index)
        {
            FsBaseObject FBObject = root.GetElementByIndex(Index);
            IDrawableObject MapObject = (IDrawableObject)FBObject;

            if (MapObject != null)
            {
                int karte = MapObject.MapNumber;
                MapObject.MapNumber = 0;
                if (FBObject.Parent == GetKarte())
                {
                    this.DeleteElement(FBObject);
                }

                this.AddLogEntry(MapObject.Name + " von Karte " + karte.ToString() + " gelöscht");
                OnProjectChanged("Map");
            }
        } 
        #endregion IEinsatzService

        #region IEinsatzService Subscription
        /// <summary>
        /// Rejects a new connection once two clients are subscribed. Otherwise the password must
        /// match, the name must not be connected already or equal the host's own name, and the host
        /// user must accept in a dialog. Only then is the caller's callback channel added. Any
        /// exception yields false.
        /// </summary>
        public bool Subscribe(string password, string name)
        {
            try
            {
                if (subscribers.Count >= 2)
                {
                    MessageBox.Show("Neue Verbindung: " + name + "\r\nwird abgewiesen. Leider derzeit auf drei begrenzt", "elrinia", MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }
                    // Reading Clients also prunes closed channels and makes a remote GetName call
                    // to each remaining client.
                    if ((password == this.password)
                    && (!this.Clients.Contains(name))
                    && (name != this.OwnName))
                {
                    if (MessageBox.Show("Verbindung zulassen: \r\n" + name, "elrinia", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        var callback = OperationContext.Current.GetCallbackChannel<IEinsatzServiceCallback>();
                        if (!subscribers.Contains(callback))
                        {
                       
                            subscribers.Add(callback);
                            this.OnClientsChanged();
                            this.AddLogEntry("Neue Verbindung mit: " + name);
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Works only inside a WCF call, where OperationContext supplies the caller's channel. A
        /// local call, or a channel that was never subscribed, returns false.
        /// </summary>
        public bool Unsubscribe()
        {
            if (OperationContext.Current != null)
            {
                var callback = OperationContext.Current.GetCallbackChannel<IEinsatzServiceCallback>();
                if (subscribers.Contains(callback))
                {
                    subscribers.Remove(callback);
                    this.AddLogEntry("Verbindung mit: " + callback.GetName() + " getrennt");
                    this.OnClientsChanged();
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }
        #endregion IEinsatzService

        #region Interne Events und Eventlogik

        #region EventHandler
        private void root_ChildChanged(object sender, ChildChangedEventArgs e)
        {
            OnPropertyChanged("Changed");
        }
        #endregion EventHandler

        #region EventInterface()
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public event ModelChangedEventHandler ProjectChanged;
        [field: NonSerialized]
        public event MessagesChangedEventHandler MessagesChanged;
        [field: NonSerialized]
        public event EventHandler ClientsChanged;

        /// <summary>
        /// Does nothing while updates are locked, and nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.lockupdates) return;

            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Raises the local ProjectChanged with the project name and pushes a change to every open
        /// client. It then raises PropertyChanged for "Changed" and "Daten". The argument is not
        /// used.
        /// </summary>
        protected virtual void OnProjectChanged(string propertyName)
        {
            if (this.lockupdates) return;

            ModelChangedEventHandler handler = ProjectChanged;
            if (handler != null)
            {
                var e = new ProjectChangedEventArgs();
                e.ProjectName = this.GetRoot().Name;
                handler(this, e);
            }
            this.raiseModelChangedClient(null);
            this.OnPropertyChanged("Changed");
            this.OnPropertyChanged("Daten");
        }

        protected virtual void OnClientsChanged()
        {
            EventHandler handler = ClientsChanged;
            if (handler != null)
            {
                var e = new EventArgs();
                handler(this, e);
            }
        }

        protected virtual void OnMessagesChanged(string message)
        {
            MessagesChangedEventHandler handler = MessagesChanged;
            if (handler != null)
            {
                var e = new MessagesChangedEventArgs(message);
                handler(this, e);
            }
        }
        #endregion EventInterface()

        #region Calling Client
        /// <summary>
        /// Gives the author of log entries. Inside a WCF call, this is the caller's own name. A
        /// caller whose channel is no longer open is dropped from subscribers and gets an empty
        /// name. A local call gets ownname.
        /// </summary>
        private string GetCallingClientName()
        {
            if (OperationContext.Current != null)
            {
                var callback = OperationContext.Current.GetCallbackChannel<IEinsatzServiceCallback>();
                if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                {
                    return callback.GetName();
                }
                else
                {
                    subscribers.Remove(callback);
                    return string.Empty;
                }
            }
            else
            {
                return ownname;
            }
        }
        #endregion Calling Client

        #region Service Notification
        /// <summary>
        /// Calls ModelChanged on each open client in turn. Closed ones are removed and logged.
        /// Logging a LogEintrag raises no further notification, so this does not recurse.
        /// </summary>
        public void raiseModelChangedClient(FsBaseObject fsbo)
        {
            int wait = 0;
            // Über eine Kopie, weil getrennte Verbindungen währenddessen aus subscribers entfernt werden.
            new List<IEinsatzServiceCallback>(subscribers).ForEach(callback =>
            {
                if (((ICommunicationObject) callback).State == CommunicationState.Opened)
                {
                    callback.ModelChanged(fsbo);
                }
                else
                {
                    subscribers.Remove(callback);
                    this.AddLogEntry("Verbindung mit einem Client getrennt");
                }
                // The pause grows by 500 ms per client: 0 ms after the first, 500 after the
                // second, and so on. The calling thread stays blocked until every client has had
                // its turn.
                System.Threading.Thread.Sleep(wait);
                wait += 500;
            });
        } 
        #endregion Service Notification

        #endregion Interne Events und Eventlogik

        #endregion
    }
}
