/*
 * Builds HTML reports from template files and the model's data and shows each report in a browser
 * tab. The templates and a stylesheet are read once from the Resources\Reports folder beside the
 * executable. RefreshReports then fills a copy of each template: IterateNodes walks the HTML and
 * GetObjPropVal turns element ids into property values. CreateTabs puts the results into MainTabs.
 * UpdateViewData rebuilds nothing; it only flags that newer data exists and notes the time, so the
 * reports stay as they are until RefreshReports is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using System.Reflection;
using HtmlAgilityPack;
using System.Windows;
using System.Windows.Controls;

namespace Welvaza.MiroZa.ViewModel
{
    public class ReportsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by UpdateViewData and cleared by RefreshReports; it tells the UI that the shown
        /// reports are older than the data.
        /// </summary>
        bool newdata;
        /// <summary>
        /// Time the reports were last filled. lastchangetimestamp is the time of the latest data
        /// change, and the two are equal right after a refresh.
        /// </summary>
        DateTime datatimestamp;
        DateTime lastchangetimestamp;
        /// <summary>
        /// Text of the stylesheet file, put into every report's head; when there are several .css
        /// files, the last one read wins.
        /// </summary>
        private string csstext;
        /// <summary>
        /// Indent depth for nested rows, raised and lowered by iterateSubNodes, so rows of the
        /// first sub-level get twice the template's indent.
        /// </summary>
        private int level = 1;

        /// <summary>
        /// Template texts as read from disk, kept unchanged so each refresh starts from clean
        /// templates; reportsfilled holds the filled copies in the same order.
        /// </summary>
        private ObservableCollection<string> reportsraw = new ObservableCollection<string>();
        private ObservableCollection<string> reportsfilled = new ObservableCollection<string>();
        private ObservableCollection<TabItem> maintabs = new ObservableCollection<TabItem>();
        /// <summary>
        /// Nodes whose content is emptied after the current document has been walked; IterateNodes
        /// adds them when a list value is empty.
        /// </summary>
        private Collection<HtmlNode> deleteNodes = new Collection<HtmlNode>();

        public ReportsViewModel (IEinsatzService Model)
        {
            DisplayName = "Berichte";
            model = Model;
            // No report is built here; the reports first appear on the first RefreshReports call.
            dataroot = this.model.GetRoot();
            this.datatimestamp = this.lastchangetimestamp = DateTime.Now;
        }

        public bool NewData
        {
            get { return newdata; }

        }

        public string DataTime
        {
            get { return this.datatimestamp.ToShortTimeString(); }

        }

        public string DataDay
        {
            get { return this.datatimestamp.ToShortDateString(); }
        }

        public string DataStamp
        {
            // Time and date on separate lines, framed by line breaks.
            get { return string.Empty + Environment.NewLine + this.datatimestamp.ToShortTimeString() + Environment.NewLine + this.datatimestamp.ToShortDateString() + Environment.NewLine; }
        }

        public string LastChange
        {
            get { return string.Empty + Environment.NewLine + this.lastchangetimestamp.ToShortTimeString() + Environment.NewLine + this.lastchangetimestamp.ToShortDateString(); }
        }

        public ObservableCollection<TabItem> MainTabs
        {
            get { return maintabs; }
        }

        public void RefreshReports()
        {
            newdata = false;
            dataroot = model.GetRoot();
            this.datatimestamp = this.lastchangetimestamp = DateTime.Now;
            // Templates are read only while none are loaded, so edits to the files show only after
            // a restart; with no template files the folder is read again on every refresh.
            if (reportsraw.Count == 0)
            {
                GetReportsFromFile();
            }
            // The templates are filled first, because the tabs are built from the filled texts.
            FillReports();
            CreateTabs();
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("FlatData"); 	    //             -"-              
            OnPropertyChanged("NewData");       // neuen Datensatz kennzeichnen
            OnPropertyChanged("DataTime");
            OnPropertyChanged("DataDay");
            OnPropertyChanged("LastChange");
            OnPropertyChanged("MainTabs");
        }

        /// <summary>
        /// Called on data changes; it only marks the reports as stale and notes the time, leaving
        /// the tabs untouched.
        /// </summary>
        public override void UpdateViewData()
        {
            newdata = true;
            this.lastchangetimestamp = DateTime.Now;
            OnPropertyChanged("NewData");
            OnPropertyChanged("LastChange");
        }

        private void GetReportsFromFile()
        {
            string text = string.Empty;
            string path = System.Windows.Forms.Application.ExecutablePath;
            // The folder is found by cutting the executable path at its last backslash; GetFiles
            // returns files in no set order, and that order becomes the tab order.
            DirectoryInfo d = new DirectoryInfo(path.Remove(path.LastIndexOf('\\')) + "\\Resources\\Reports");

            foreach (FileInfo file in d.GetFiles())
            {
                // Extensions are compared case-sensitively, so a file ending in ".HTM" is not
                // read.
                if (file.Extension == ".htm" ||
                    file.Extension == ".html")
                {
                    text = File.ReadAllText(file.FullName);
                    reportsraw.Add(text);
                }
                else if (file.Extension == ".css")
                {
                    csstext = File.ReadAllText(file.FullName);
                }
            }
        }

        private void FillReports ()
        {
            // The filled texts are built fresh from the raw templates on each call.
            this.reportsfilled.Clear();
            HtmlNode style; 

            foreach (string vorlage in this.reportsraw)
            {
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(vorlage);
                
                // Each template needs /html/head and /html/body. The stylesheet is inlined into
                // the head, and the body's context menu is switched off.
                HtmlNode head = doc.DocumentNode.SelectSingleNode("/html/head");
                style = doc.CreateElement("style");
                style.InnerHtml = csstext;
                style.SetAttributeValue("type", "text/css");
                head.AppendChild(style);
                doc.DocumentNode.SelectSingleNode("/html/body").Attributes.Add("oncontextmenu", "return false;");

                // Starting without a data object means each id is resolved against the first
                // matching object in the model.
                IterateNodes(doc.DocumentNode, null);

                // Queued nodes are emptied only after the walk, so the walk never meets a node it
                // has already changed; the queue is then cleared for the next template.
                foreach (HtmlNode node in this.deleteNodes)
                {
                    node.InnerHtml = string.Empty;
                }
                this.deleteNodes.Clear();
                this.reportsfilled.Add(doc.DocumentNode.OuterHtml);
            }
        }

        private void CreateTabs()
        {
            // The browsers of the replaced tabs are released with their hosts.
            foreach (TabItem tab in this.maintabs)
                ((System.Windows.Forms.Integration.WindowsFormsHost)tab.Content).Dispose();
            this.maintabs.Clear();
            
            TabItem tempTabItem;
            System.Windows.Forms.WebBrowser tempWeb;

            foreach (string bericht in this.reportsfilled)
            {
                tempTabItem = new TabItem();

                // Each report gets its own WinForms browser inside a WindowsFormsHost so it can
                // sit in a WPF tab; DocumentText loads the filled HTML directly.
                tempWeb = new System.Windows.Forms.WebBrowser();
                tempWeb.DocumentText = bericht;
                System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
                host.Child = tempWeb;
                tempTabItem.Content = host;

                tempTabItem.Header = GetTitle(bericht);
                this.maintabs.Add(tempTabItem);
            }
        }

        private string GetTitle (string bericht)
        {
            // The lazy group takes the title without surrounding whitespace, e.g. "<title> Lage
            // </title>" gives "Lage". Because . does not match line breaks, a title spread over
            // several lines is not found, and the tab is named "ohne Titel".
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(bericht, @"<title>\s*(.+?)\s*</title>");
            if (m.Success)
            {
                return m.Groups[1].Value;
            }
            return "ohne Titel";
        }

        /// <summary>
        /// Walks the child nodes of one HTML node and fills them from the model. An id starting
        /// with "T:" marks a container: its template row is repeated for each child of the model
        /// element the id points to, and deeper children are added through iterateSubNodes. A leaf
        /// with any other id gets the value the id names: as src for img, as list items for ul, and
        /// as inner HTML otherwise. A node with children but no "T:" id is walked recursively with
        /// the same data object.
        /// </summary>
        private void IterateNodes(HtmlNode parentnode, FsBaseObject fso)
        {
            string value = string.Empty;

            foreach (HtmlNode node in parentnode.ChildNodes)
            {  
                value = node.GetAttributeValue("id", "none");

                if (node.HasChildNodes &&
                    value.StartsWith("T:"))
                {
                    // The row template is taken before the children are cleared. HtmlAgilityPack
                    // keeps whitespace between tags as text nodes, so index 1 is the first element
                    // when the container's content starts with whitespace.
                    var onenode = node.ChildNodes[1];
                    string id = string.Empty;
                    node.ChildNodes.Clear();
                    // The "T:" id yields the index of the model element whose children become the
                    // rows, or null when no object of the named type exists.
                    id = GetObjPropVal(value, null);

                    if (id != null)
                    {
                        int i;
                        // An id that doesn't parse leaves i at 0.
                        int.TryParse(id, out i);
                        foreach (FsBaseObject fsObj in model.GetRoot().GetElementByIndex(i).Childs)
                        {
                            // Each row is a fresh clone of the template, filled from one child
                            // object.
                            var clonenode = onenode.Clone();
                            IterateNodes(clonenode, fsObj);
                            node.ChildNodes.Add(clonenode);
                            if (fsObj.Childs.Count != 0)
                            {
                                // The child's descendants are appended after its row as further
                                // rows, using the unfilled template.
                                iterateSubNodes(onenode, node, fsObj);
                            }      
                        }
                    }
                    else
                    {
                        node.ChildNodes.Clear();
                    }
                }
                else if (!node.HasChildNodes)
                {
                    if (value != "none")
                    {
                        string myNode = node.Name;

                        switch (myNode)
                        {
                            case "img":
                                {
                                    node.SetAttributeValue("src", GetObjPropVal(value, fso));
                                    break;
                                }
                            case "ul":
                                {
                                    // The value is a ;-separated list, e.g. "A;B;" becomes
                                    // <li>A</li><li>B</li>; the empty part after the last
                                    // separator is skipped.
                                    var values = GetObjPropVal(value, fso).Split(';');
                                    string result = string.Empty;
                                    // An empty first part, as from an empty collection, queues the
                                    // whole parent for emptying instead of showing an empty list.
                                    if (values[0] == string.Empty)
                                    {
                                        if (!deleteNodes.Contains(parentnode))
                                        {
                                            deleteNodes.Add(parentnode);
                                        }
                                    }
                                    else
                                    {
                                        node.ChildNodes.Clear();
                                        foreach (string nodeValue in values)
                                        {
                                            if (nodeValue != "")
                                            {
                                                result = result + "<li>" + nodeValue + "</li>";
                                            }
                                        }
                                        node.InnerHtml = result;
                                    }
                                    break;
                                }
                            default:
                                {
                                    node.InnerHtml = GetObjPropVal(value, fso);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    IterateNodes(node, fso);
                }
            }
        }

        /// <summary>
        /// Turns an element id into text. A "T:" id names a type, and the result is the Index of
        /// the parent of the first object of that type in FlatData, as text, or null if there is
        /// none. Any other id has a two-character prefix followed by a full class name and a
        /// property. The property is read from the given object or, when none is given, from the
        /// first object of exactly that class in FlatData.
        /// </summary>
        private string GetObjPropVal (string fsclass, FsBaseObject fso)
        {
            string classstr = string.Empty;
            string propstr = string.Empty;
            string returnvalue;
            object result = null;
            Type ReturnType;
            bool ReturnAsId;

            ReturnAsId = fsclass.StartsWith("T:");

            if (!ReturnAsId)
            {
                // The first two characters are taken as the prefix and dropped as they are.
                fsclass = fsclass.Remove(0, 2);
                propstr = fsclass.Substring(fsclass.LastIndexOf('.') + 1);
                // Class and property are split at the last dot, e.g.
                // "Welvaza.MiroZa.Database.Auftrag.Inhalt" gives class
                // "Welvaza.MiroZa.Database.Auftrag" and property "Inhalt".
                classstr = fsclass.Remove(fsclass.LastIndexOf('.'));

                try
                {
                    if (fso == null)
                    {
                        ReturnType = null;
                        foreach (FsBaseObject fsbaseobj in this.FlatData)
                        {
                            // Type.GetType with a name that has no assembly part finds only types
                            // of the calling assembly or mscorlib.
                            ReturnType = Type.GetType(classstr);
                            if (fsbaseobj.GetType() == ReturnType)
                            {
                                result = GetPropValue(fsbaseobj, propstr);
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = GetPropValue(fso, propstr);
                    }
                    // Null gives "leer". A collection gives its entries each followed by ";", as
                    // IterateNodes expects for lists. A Bitmap becomes a data URI for an img src,
                    // a bool becomes "ja" or "nein", and anything else goes through
                    // Convert.ToString. Any exception along the way gives "Verarbeitungsfehler".
                    if (result != null)
                    {
                        if (result is ICollection)
                        {
                            string str = string.Empty;
                            ICollection list = (ICollection)result;

                            // Recipients of an Auftrag are shown by their Name rather than by
                            // ToString.
                            if (fsclass == "Welvaza.MiroZa.Database.Auftrag.Empfaenger")   // Empfänger
                            {
                                foreach (Object entry in list)
                                {
                                    str = str + ((TaktischesElement)entry).Name + ";";
                                }
                            }
                            else
                            {
                                foreach (Object entry in list)
                                {
                                    str = str + entry.ToString() + ";";
                                }
                            }
                            returnvalue = str;
                        }
                        else
                        {
                            switch (result.GetType().ToString())
                            {
                                case "System.Drawing.Bitmap":
                                    returnvalue = MakeImageSrcData((Bitmap)result);
                                    break;
                                case "System.Boolean":
                                    if ((bool)result == true)
                                    {
                                        returnvalue = "ja";
                                    }
                                    else
                                    {
                                        returnvalue = "nein";
                                    }
                                    break;
                                default:
                                    returnvalue = Convert.ToString(result);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        returnvalue = "leer";
                    }
                }
                catch
                {
                    returnvalue = "Verarbeitungsfehler";
                }
                return returnvalue;
            }
            else if (ReturnAsId)
            {
                fsclass = fsclass.Remove(0, 2);
                ReturnType = Type.GetType(fsclass);
                returnvalue = null;

                // Stops at the first match; if no object has that type, the result stays null.
                foreach (FsBaseObject fsbaseobj in this.FlatData)
                {
                    if (fsbaseobj.GetType() == ReturnType)
                    {
                        returnvalue = fsbaseobj.Parent.Index.ToString();
                        break;
                    }
                }
                return returnvalue;
            }
            return "unbekannte ID, muss mit P: oder T: beginnen.";
        }

        /// <summary>
        /// Reads a public property by name through reflection; a missing property or a failing
        /// getter gives null, which GetObjPropVal shows as "leer".
        /// </summary>
        public static object GetPropValue(object src, string propName)
        {
            try
            {
                return src.GetType().GetProperty(propName).GetValue(src, null);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Turns the bitmap into bytes with ImageConverter and embeds them as a base64 data URI
        /// labelled image/png, so the report needs no separate image file.
        /// </summary>
        private string MakeImageSrcData(Bitmap image)
        {
            ImageConverter converter = new ImageConverter();
            byte[] arr = (byte[])converter.ConvertTo(image, typeof(byte[]));
            return "data:image/png;base64," + Convert.ToBase64String(arr, Base64FormattingOptions.None);
        }

        /// <summary>
        /// Scales the pixel value of a one-declaration style by i. Example: i = 2 and
        /// "margin-left:20px;" split into "margin-left:" and "20px;", the trim leaves 20, and the
        /// result is "margin-left:40px". A value that doesn't parse becomes 0, because TryParse
        /// overwrites the start value.
        /// </summary>
        private string ChangeIndent(int i, string attribute)
        {
            int colonIndex = attribute.IndexOf(':') + 1;
            string wert = attribute.Substring(colonIndex);
            string eigenschaft = attribute.Substring(0, colonIndex);
            int value = 1;
            int.TryParse(wert.TrimEnd(new char[] { 'p', 'x', ';' }), out value);
            value = i * value;
            return eigenschaft + value.ToString() + "px";
        }

        /// <summary>
        /// Adds the descendants of obj to rootNode as flat rows, depth-first, each directly after
        /// its parent. Each row is a filled clone of the template, with its style indent multiplied
        /// by the depth in level. Level is raised on entry and restored on exit, so siblings share
        /// one depth.
        /// </summary>
        private void iterateSubNodes(HtmlNode emptyNode, HtmlNode rootNode, FsBaseObject obj)
        {
            this.level++;
            string str = string.Empty;
            foreach (FsBaseObject fsObj in obj.Childs)
            {
                HtmlNode tempNode = emptyNode.Clone();
                IterateNodes(tempNode, fsObj);
                str = tempNode.GetAttributeValue("style", "none");
                if (str != "none")
                {
                    tempNode.SetAttributeValue("style", ChangeIndent(this.level, str));
                }
                rootNode.ChildNodes.Add(tempNode);
                if (fsObj.Childs.Count != 0)
                {
                    iterateSubNodes(emptyNode, rootNode, fsObj);
                }
            }
            this.level--;
        }
    }
}
