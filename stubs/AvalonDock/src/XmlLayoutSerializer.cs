// Stand-in for AvalonDock's XmlLayoutSerializer (the real library is not served here): it writes
// the panes and their contents as XML and restores that arrangement, matching contents by ContentId.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Xceed.Wpf.AvalonDock.Layout.Serialization
{
    /// <summary>
    /// Raised for every content read back, with the content currently shown under its ContentId;
    /// the handler may set another one. A content left null is not restored.
    /// </summary>
    public class LayoutSerializationCallbackEventArgs : EventArgs
    {
        public LayoutSerializationCallbackEventArgs(LayoutContent model, object content)
        {
            Model = model;
            Content = content;
        }

        public LayoutContent Model { get; private set; }

        public object Content { get; set; }
    }

    /// <summary>
    /// Writes and reads the arrangement of a DockingManager's layout.
    /// </summary>
    public class XmlLayoutSerializer
    {
        private readonly DockingManager manager;

        public XmlLayoutSerializer(DockingManager manager)
        {
            this.manager = manager;
        }

        public event EventHandler<LayoutSerializationCallbackEventArgs> LayoutSerializationCallback;

        public void Serialize(TextWriter writer)
        {
            LayoutPanel panel = manager.Layout.RootPanel;
            XElement root = new XElement("LayoutPanel", new XAttribute("Orientation", panel.Orientation));
            foreach (ILayoutPane pane in panel.Children)
            {
                XElement paneElement = new XElement(pane.GetType().Name);
                LayoutAnchorablePane anchorablePane = pane as LayoutAnchorablePane;
                if (anchorablePane != null)
                {
                    paneElement.Add(new XAttribute("DockWidth", anchorablePane.DockWidth.Value));
                }
                foreach (LayoutContent content in pane.Contents)
                {
                    paneElement.Add(new XElement(content.GetType().Name, new XAttribute("Title", content.Title ?? string.Empty), new XAttribute("ContentId", content.ContentId ?? string.Empty)));
                }
                root.Add(paneElement);
            }
            new XElement("LayoutRoot", root).Save(writer);
        }

        /// <summary>
        /// Builds the layout that was written and shows it. Contents are taken from the current
        /// layout by ContentId; panes left empty are dropped.
        /// </summary>
        public void Deserialize(TextReader reader)
        {
            Dictionary<string, LayoutContent> current = manager.Layout.Contents.Where(c => c.ContentId != null).ToDictionary(c => c.ContentId);
            XElement panelElement = XElement.Load(reader).Element("LayoutPanel");
            LayoutPanel panel = new LayoutPanel { Orientation = (Orientation)Enum.Parse(typeof(Orientation), (string)panelElement.Attribute("Orientation")) };
            foreach (XElement paneElement in panelElement.Elements())
            {
                bool documents = paneElement.Name == "LayoutDocumentPane";
                LayoutDocumentPane documentPane = new LayoutDocumentPane();
                LayoutAnchorablePane anchorablePane = new LayoutAnchorablePane();
                if (paneElement.Attribute("DockWidth") != null)
                {
                    anchorablePane.DockWidth = new GridLength((double)paneElement.Attribute("DockWidth"));
                }
                foreach (XElement contentElement in paneElement.Elements())
                {
                    LayoutContent content = documents ? (LayoutContent)new LayoutDocument() : new LayoutAnchorable();
                    content.Title = (string)contentElement.Attribute("Title");
                    content.ContentId = (string)contentElement.Attribute("ContentId");
                    LayoutContent shown;
                    LayoutSerializationCallbackEventArgs args = new LayoutSerializationCallbackEventArgs(content, current.TryGetValue(content.ContentId, out shown) ? shown.Content : null);
                    if (LayoutSerializationCallback != null)
                    {
                        LayoutSerializationCallback(this, args);
                    }
                    content.Content = args.Content;
                    if (content.Content == null) continue;
                    if (documents) documentPane.Children.Add((LayoutDocument)content);
                    else anchorablePane.Children.Add((LayoutAnchorable)content);
                }
                if (documents && documentPane.Children.Count > 0) panel.Children.Add(documentPane);
                if (!documents && anchorablePane.Children.Count > 0) panel.Children.Add(anchorablePane);
            }
            manager.Layout = new LayoutRoot { RootPanel = panel };
        }
    }
}
