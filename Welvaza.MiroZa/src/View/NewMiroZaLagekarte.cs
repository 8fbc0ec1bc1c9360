using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using Welvaza.MiroZa.ViewModel;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;

namespace Welvaza.MiroZa.View
{
	/// <summary>
	/// Beschreibung für MiroZaLagekarte.
	/// </summary>
	public class NewMiroZaLagekarte : System.Windows.Forms.UserControl
	{

		#region Felder
		private System.Collections.ArrayList tmpShapeList = new System.Collections.ArrayList();
		// int for sorting order
		private int nextOrderNo = 1;
		// arraylist for all project items
		private ArrayList project;
		// map id
		private int id;
		// factor for zooming
		float zoom = 0;
		// act. fontvalue for graphic editing
		private Font actFont;
		// act. font color for graphic editing
		private Color actColor;
		// act. linewidth for graphic editing
		private float actPenWidth;
		// act. image size for graphic editing
		private float actImgSize;
		// act. size of map pane
		private Size actMapSize;
		// act. draw mode for graphic editing
		private int actDrawMode;
		// act. color for painting map area
		private bool actBckgrWhite;
		private bool showInfo;
		// flag indicates drawing mode
		private bool bDrawEdit;
		private bool bShapeEdit;
		private bool bDrawMouseRect;
		private bool bstrPoint;
		// indicates printing area mode
		private bool bPrint;
		// act. shapetype
		private MiroZaClassLibrary.MiroZaEnumGraphObjType drawnShapeType;
		// point for mouse input
		private Point startPoint;
		private Point endPoint;
		private Point targetPoint;
		private Point actPoint;
		private Point resizePoint;
		private Point LagekarteAutoScroll;
		private int editShape;
		// act. cursor
		private Cursor lastCursor;
		// rectangle for printing
		private Rectangle tmpRect;
		// for user inputs
		private string userText;
		// view model
		private LagekarteViewModel lvm;
		
		#endregion

		#region Designer-Felder
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStripLagekarte;
		private System.Windows.Forms.ToolStripButton toolStripButtonLine;
		private System.Windows.Forms.ToolStripButton toolStripButtonRectangle;
		private System.Windows.Forms.ToolStripButton toolStripButtonText;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButtonMap;
		private System.Windows.Forms.ToolStripButton toolStripButtonKonto;
		private System.Windows.Forms.ToolStripButton toolStripButtonEmptysheet;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRotate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButtonFont;
		private System.Windows.Forms.ToolStripButton toolStripButtonColor;
		private System.Windows.Forms.ToolStripLabel toolStripLabelLinewidth;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxLinewidth;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripLabel toolStripLabelZoom;
		private System.Windows.Forms.ToolStripButton toolStripButtonRandinfo;
		private MiroZaClassLibrary.doubleBufferedPanel panelMap;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelScrollforMap;
		private System.Windows.Forms.ToolStripButton tSBAddImage;
		private System.Windows.Forms.ToolStripButton tSBImportTaktElem;
		private MiroZaClassLibrary.MiroZaToolStripZoomBox fTSZBZoom;
		private System.Windows.Forms.ToolStripButton tSBOrdFront;
		private System.Windows.Forms.ToolStripButton tSBOrdBack;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripComboBox tSCBElemSize;
		private System.Windows.Forms.ToolStripButton tSBPrintSel;
		private System.Windows.Forms.ToolStripButton toolStripButtonCircle;
		#endregion

		#region Konstruktor/Destruktor

		#region Konstruktor
		public NewMiroZaLagekarte( int MapId, LagekarteViewModel LVM )
		{
			this.baseKonstruktor();
			id = MapId;
			lvm = LVM;
		}
		#endregion

		public void baseKonstruktor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.standardInit();

			// für AutoScroll:
			this.flowLayoutPanelScrollforMap.Scroll += new ScrollEventHandler(this.flowLayoutPanelScrollforMap_Scroll);
			this.panelMap.GotFocus += new System.EventHandler(this.panelMap_GotFocus);
			this.flowLayoutPanelScrollforMap.MouseWheel += new MouseEventHandler(this.flowLayoutPanelScrollforMap_MouseWheel);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Bildlaufleisten

		private void panelMap_GotFocus(object sender, EventArgs e)
		{
			// Focusing the panel can scroll the container, so the last scroll position is
			// restored.
			this.flowLayoutPanelScrollforMap.AutoScrollPosition = this.LagekarteAutoScroll;
		}

		private void flowLayoutPanelScrollforMap_Scroll(object sender, ScrollEventArgs e)
		{
			// AutoScrollPosition reads back negative offsets but must be set with positive ones,
			// so the stored value is made positive.
			LagekarteAutoScroll.X = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.X);
			LagekarteAutoScroll.Y = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.Y);
		}

		private void flowLayoutPanelScrollforMap_MouseWheel(object sender, MouseEventArgs e)
		{
			LagekarteAutoScroll.X = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.X);
			LagekarteAutoScroll.Y = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.Y);
		}
		
		#endregion

		#endregion

		#region Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewMiroZaLagekarte));
			this.toolStripLagekarte = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonLine = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRectangle = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonCircle = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonText = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonMap = new System.Windows.Forms.ToolStripButton();
			this.tSBAddImage = new System.Windows.Forms.ToolStripButton();
			this.tSBImportTaktElem = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonKonto = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonEmptysheet = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
			this.tSBOrdFront = new System.Windows.Forms.ToolStripButton();
			this.tSBOrdBack = new System.Windows.Forms.ToolStripButton();
			this.tSBPrintSel = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonFont = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonColor = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabelLinewidth = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBoxLinewidth = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabelZoom = new System.Windows.Forms.ToolStripLabel();
			this.fTSZBZoom = new MiroZaClassLibrary.MiroZaToolStripZoomBox();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tSCBElemSize = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripButtonRandinfo = new System.Windows.Forms.ToolStripButton();
			this.flowLayoutPanelScrollforMap = new System.Windows.Forms.FlowLayoutPanel();
			this.panelMap = new MiroZaClassLibrary.doubleBufferedPanel();
			this.toolStripLagekarte.SuspendLayout();
			this.flowLayoutPanelScrollforMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripLagekarte
			// 
			this.toolStripLagekarte.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripButtonLine,
				this.toolStripButtonRectangle,
				this.toolStripButtonCircle,
				this.toolStripButtonText,
				this.toolStripSeparator1,
				this.toolStripButtonMap,
				this.tSBAddImage,
				this.tSBImportTaktElem,
				this.toolStripButtonKonto,
				this.toolStripButtonEmptysheet,
				this.toolStripSeparator2,
				this.toolStripButtonRotate,
				this.tSBOrdFront,
				this.tSBOrdBack,
				this.tSBPrintSel,
				this.toolStripSeparator3,
				this.toolStripButtonFont,
				this.toolStripButtonColor,
				this.toolStripLabelLinewidth,
				this.toolStripComboBoxLinewidth,
				this.toolStripSeparator4,
				this.toolStripLabelZoom,
				this.fTSZBZoom,
				this.toolStripLabel1,
				this.tSCBElemSize,
				this.toolStripButtonRandinfo});
			this.toolStripLagekarte.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStripLagekarte.Location = new System.Drawing.Point(0, 0);
			this.toolStripLagekarte.Name = "toolStripLagekarte";
			this.toolStripLagekarte.Size = new System.Drawing.Size(751, 27);
			this.toolStripLagekarte.TabIndex = 0;
			this.toolStripLagekarte.Text = "toolStrip1";
			// 
			// toolStripButtonLine
			// 
			this.toolStripButtonLine.CheckOnClick = true;
			this.toolStripButtonLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonLine.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Linie;
			this.toolStripButtonLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonLine.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLine.Name = "toolStripButtonLine";
			this.toolStripButtonLine.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonLine.Text = "toolStripButton1";
			this.toolStripButtonLine.ToolTipText = "Linie zeichnen";
			this.toolStripButtonLine.Click += new System.EventHandler(this.toolStripButtonLine_Click);
			// 
			// toolStripButtonRectangle
			// 
			this.toolStripButtonRectangle.CheckOnClick = true;
			this.toolStripButtonRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRectangle.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Rechteck;
			this.toolStripButtonRectangle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRectangle.Name = "toolStripButtonRectangle";
			this.toolStripButtonRectangle.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonRectangle.Text = "toolStripButton2";
			this.toolStripButtonRectangle.ToolTipText = "Rechteck zeichnen";
			this.toolStripButtonRectangle.Click += new System.EventHandler(this.toolStripButtonRectangle_Click);
			// 
			// toolStripButtonCircle
			// 
			this.toolStripButtonCircle.CheckOnClick = true;
			this.toolStripButtonCircle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCircle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCircle.Image")));
			this.toolStripButtonCircle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonCircle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCircle.Name = "toolStripButtonCircle";
			this.toolStripButtonCircle.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonCircle.Text = "toolStripButton1";
			this.toolStripButtonCircle.Click += new System.EventHandler(this.toolStripButtonCircle_Click);
			// 
			// toolStripButtonText
			// 
			this.toolStripButtonText.CheckOnClick = true;
			this.toolStripButtonText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonText.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Text;
			this.toolStripButtonText.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonText.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonText.Name = "toolStripButtonText";
			this.toolStripButtonText.Size = new System.Drawing.Size(31, 23);
			this.toolStripButtonText.Text = "toolStripButton3";
			this.toolStripButtonText.ToolTipText = "Text einfügen";
			this.toolStripButtonText.Click += new System.EventHandler(this.toolStripButtonText_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripButtonMap
			// 
			this.toolStripButtonMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMap.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Karte;
			this.toolStripButtonMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonMap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonMap.Name = "toolStripButtonMap";
			this.toolStripButtonMap.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonMap.Text = "toolStripButton4";
			this.toolStripButtonMap.ToolTipText = "Karte (Bild im Hintergund) einfügen (aus Datei)";
			this.toolStripButtonMap.Click += new System.EventHandler(this.toolStripButtonMap_Click);
			// 
			// tSBAddImage
			// 
			this.tSBAddImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tSBAddImage.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Bild;
			this.tSBAddImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tSBAddImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tSBAddImage.Name = "tSBAddImage";
			this.tSBAddImage.Size = new System.Drawing.Size(24, 24);
			this.tSBAddImage.Text = "AddImage";
			this.tSBAddImage.ToolTipText = "Fügt der Karte ein Bild (im Vordergund, aus Datei) hinzu";
			this.tSBAddImage.Click += new System.EventHandler(this.tSBAddImage_Click);
			// 
			// tSBImportTaktElem
			// 
			this.tSBImportTaktElem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tSBImportTaktElem.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_TaktElemLaden;
			this.tSBImportTaktElem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tSBImportTaktElem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tSBImportTaktElem.Name = "tSBImportTaktElem";
			this.tSBImportTaktElem.Size = new System.Drawing.Size(24, 24);
			this.tSBImportTaktElem.Text = "ImportTaktElem";
			this.tSBImportTaktElem.ToolTipText = "Erstellt ein Taktisches Element aus einer Grafikdatei";
			this.tSBImportTaktElem.Visible = false;
			this.tSBImportTaktElem.Click += new System.EventHandler(this.tSBImportTaktElem_Click);
			// 
			// toolStripButtonKonto
			// 
			this.toolStripButtonKonto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonKonto.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Schadenkonto;
			this.toolStripButtonKonto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonKonto.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonKonto.Name = "toolStripButtonKonto";
			this.toolStripButtonKonto.Size = new System.Drawing.Size(23, 24);
			this.toolStripButtonKonto.Text = "toolStripButton5";
			this.toolStripButtonKonto.ToolTipText = "Schadenkonto einfügen";
			this.toolStripButtonKonto.Click += new System.EventHandler(this.toolStripButtonKonto_Click);
			// 
			// toolStripButtonEmptysheet
			// 
			this.toolStripButtonEmptysheet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonEmptysheet.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Notiz;
			this.toolStripButtonEmptysheet.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonEmptysheet.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonEmptysheet.Name = "toolStripButtonEmptysheet";
			this.toolStripButtonEmptysheet.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonEmptysheet.Text = "toolStripButton6";
			this.toolStripButtonEmptysheet.ToolTipText = "leere Notiz einfügen";
			this.toolStripButtonEmptysheet.Click += new System.EventHandler(this.toolStripButtonEmptysheet_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripButtonRotate
			// 
			this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRotate.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Drehen;
			this.toolStripButtonRotate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonRotate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRotate.Name = "toolStripButtonRotate";
			this.toolStripButtonRotate.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonRotate.Text = "toolStripButton7";
			this.toolStripButtonRotate.ToolTipText = "90 Grad drehen";
			this.toolStripButtonRotate.Click += new System.EventHandler(this.toolStripButtonRotate_Click);
			// 
			// tSBOrdFront
			// 
			this.tSBOrdFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tSBOrdFront.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_NachVorn;
			this.tSBOrdFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tSBOrdFront.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tSBOrdFront.Name = "tSBOrdFront";
			this.tSBOrdFront.Size = new System.Drawing.Size(24, 24);
			this.tSBOrdFront.Text = "toolStripButton1";
			this.tSBOrdFront.ToolTipText = "Zeichen nach vorne";
			this.tSBOrdFront.Click += new System.EventHandler(this.tSBOrdFront_Click);
			// 
			// tSBOrdBack
			// 
			this.tSBOrdBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tSBOrdBack.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_NachHinten;
			this.tSBOrdBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tSBOrdBack.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tSBOrdBack.Name = "tSBOrdBack";
			this.tSBOrdBack.Size = new System.Drawing.Size(24, 24);
			this.tSBOrdBack.Text = "toolStripButton2";
			this.tSBOrdBack.ToolTipText = "Zeichen nach hinten";
			this.tSBOrdBack.Click += new System.EventHandler(this.tSBOrdBack_Click);
			// 
			// tSBPrintSel
			// 
			this.tSBPrintSel.CheckOnClick = true;
			this.tSBPrintSel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tSBPrintSel.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Druckrahmen;
			this.tSBPrintSel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tSBPrintSel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tSBPrintSel.Name = "tSBPrintSel";
			this.tSBPrintSel.Size = new System.Drawing.Size(24, 24);
			this.tSBPrintSel.Text = "Ausschnitt drucken";
			this.tSBPrintSel.Click += new System.EventHandler(this.tSBPrintSel_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripButtonFont
			// 
			this.toolStripButtonFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFont.Image = MiroZaClassLibrary.MiroZaResources.tSB_Schriftart;
			this.toolStripButtonFont.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonFont.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFont.Name = "toolStripButtonFont";
			this.toolStripButtonFont.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonFont.Text = "toolStripButton8";
			this.toolStripButtonFont.ToolTipText = "Schriftart wählen";
			this.toolStripButtonFont.Click += new System.EventHandler(this.toolStripButtonFont_Click);
			// 
			// toolStripButtonColor
			// 
			this.toolStripButtonColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonColor.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Farbe;
			this.toolStripButtonColor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonColor.Name = "toolStripButtonColor";
			this.toolStripButtonColor.Size = new System.Drawing.Size(24, 24);
			this.toolStripButtonColor.Text = "toolStripButton9";
			this.toolStripButtonColor.ToolTipText = "Farbe wählen";
			this.toolStripButtonColor.Click += new System.EventHandler(this.toolStripButtonColor_Click);
			// 
			// toolStripLabelLinewidth
			// 
			this.toolStripLabelLinewidth.Name = "toolStripLabelLinewidth";
			this.toolStripLabelLinewidth.Size = new System.Drawing.Size(64, 13);
			this.toolStripLabelLinewidth.Text = "Linienstärke";
			// 
			// toolStripComboBoxLinewidth
			// 
			this.toolStripComboBoxLinewidth.AutoSize = false;
			this.toolStripComboBoxLinewidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBoxLinewidth.Items.AddRange(new object[] {
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				"10"});
			this.toolStripComboBoxLinewidth.Name = "toolStripComboBoxLinewidth";
			this.toolStripComboBoxLinewidth.Size = new System.Drawing.Size(30, 21);
			this.toolStripComboBoxLinewidth.ToolTipText = "Linienbreite auswählen";
			this.toolStripComboBoxLinewidth.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLinewidth_SelectedIndexChanged);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
			// 
			// toolStripLabelZoom
			// 
			this.toolStripLabelZoom.Name = "toolStripLabelZoom";
			this.toolStripLabelZoom.Size = new System.Drawing.Size(33, 13);
			this.toolStripLabelZoom.Text = "Zoom";
			// 
			// fTSZBZoom
			// 
			this.fTSZBZoom.Name = "fTSZBZoom";
			this.fTSZBZoom.Size = new System.Drawing.Size(50, 21);
			this.fTSZBZoom.Text = "100%";
			this.fTSZBZoom.ZoomChanged += new System.EventHandler<MiroZaClassLibrary.ZoomEventArgs>(this.fTSZBZoom_ZoomChanged);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(44, 13);
			this.toolStripLabel1.Text = "Zeichen";
			// 
			// tSCBElemSize
			// 
			this.tSCBElemSize.AutoSize = false;
			this.tSCBElemSize.Items.AddRange(new object[] {
				"500%",
				"250%",
				"200%",
				"150%",
				"125%",
				"110%",
				"100%",
				"90%",
				"80%",
				"70%",
				"60%",
				"50%",
				"40%",
				"30%",
				"20%",
				"10%"});
			this.tSCBElemSize.Name = "tSCBElemSize";
			this.tSCBElemSize.Size = new System.Drawing.Size(55, 21);
			this.tSCBElemSize.SelectedIndexChanged += new System.EventHandler(this.tSCBElemSize_SelectedIndexChanged);
			// 
			// toolStripButtonRandinfo
			// 
			this.toolStripButtonRandinfo.CheckOnClick = true;
			this.toolStripButtonRandinfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRandinfo.Image = MiroZaClassLibrary.MiroZaResources.tSB_Map_Zusatzinfos;
			this.toolStripButtonRandinfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonRandinfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRandinfo.Name = "toolStripButtonRandinfo";
			this.toolStripButtonRandinfo.Size = new System.Drawing.Size(29, 24);
			this.toolStripButtonRandinfo.Text = "toolStripButton1";
			this.toolStripButtonRandinfo.ToolTipText = "Zeigt Informationen um das Zeichen an";
			this.toolStripButtonRandinfo.Click += new System.EventHandler(this.toolStripButtonRandinfo_Click);
			// 
			// flowLayoutPanelScrollforMap
			// 
			this.flowLayoutPanelScrollforMap.AutoScroll = true;
			this.flowLayoutPanelScrollforMap.Controls.Add(this.panelMap);
			this.flowLayoutPanelScrollforMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanelScrollforMap.Location = new System.Drawing.Point(0, 27);
			this.flowLayoutPanelScrollforMap.Name = "flowLayoutPanelScrollforMap";
			this.flowLayoutPanelScrollforMap.Size = new System.Drawing.Size(751, 123);
			this.flowLayoutPanelScrollforMap.TabIndex = 2;
			// 
			// panelMap
			// 
			this.panelMap.AllowDrop = true;
			this.panelMap.BackColor = System.Drawing.SystemColors.Control;
			this.panelMap.Location = new System.Drawing.Point(3, 3);
			this.panelMap.Name = "panelMap";
			this.panelMap.Size = new System.Drawing.Size(122, 95);
			this.panelMap.TabIndex = 1;
			this.panelMap.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMap_Paint);
			this.panelMap.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.panelMap_PreviewKeyDown);
			this.panelMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelMap_MouseMove);
			this.panelMap.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelMap_DragDrop);
			this.panelMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelMap_MouseDown);
			this.panelMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelMap_MouseUp);
			this.panelMap.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelMap_DragEnter);
			this.panelMap.MouseEnter += new System.EventHandler(this.panelMap_MouseEnter);
			// 
			// NewMiroZaLagekarte
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanelScrollforMap);
			this.Controls.Add(this.toolStripLagekarte);
			this.Name = "MiroZaLagekarte";
			this.Size = new System.Drawing.Size(751, 150);
			this.Resize += new System.EventHandler(this.MiroZaLagekarte_Resize);
			this.toolStripLagekarte.ResumeLayout(false);
			this.toolStripLagekarte.PerformLayout();
			this.flowLayoutPanelScrollforMap.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties
		// property for project arraylist
		[System.ComponentModel.Browsable(false)]
		public ArrayList Project 
		{
			get 
			{
				return project;
			}
			set
			{
				// The assigned list itself is kept and sorted in place by setOrderNo.
				project = value;
				this.setOrderNo();
				panelMap.Invalidate();
			}
		}
		// property for map id
		[System.ComponentModel.Browsable(false)]
		public int MapId
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		// property for image size
		[System.ComponentModel.Browsable(false)]
		public float ImgSize
		{
			get
			{
				return actImgSize;
			}
		}

		#endregion

		#region Benutzersteuerung

		#region Ereignisse
		
		// event for drag divice objects over the map
		public event MiroZaClassLibrary.ObjectDroppedEventHandler ObjectDropped;
		// event for selecting divice objects in the map
		public event MiroZaClassLibrary.ObjectSelectedEventHandler ObjectSelected;
		// event for deleting divice objects from map
		public event MiroZaClassLibrary.LkObjectDeletedEventHandler ObjectDeleted;
		// event for graphical project items
		public event MiroZaClassLibrary.GraphicalObjectAddedEventHandler  GraphObjectAdded;
		// event for tactical project items
		public event MiroZaClassLibrary.TacticalObjectAddedEventHandler TactObjectAdded;
		// event for user changes
		public event MiroZaClassLibrary.LkProjectChangedEventHandler ProjectChanged;
		// event for map image changes
		public event MiroZaClassLibrary.MapUpdate MapUpdated;
		#endregion
		
		#region Zeichenfläche
		/// <summary>
		/// Reagiert auf das Paint - Event der Zeichenfläche
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// background color
			if (actDrawMode == 0 && actBckgrWhite)
			{
				// White is used only in draw mode 0 with the white flag set. standardInit sets
				// mode 1, so the default is Gainsboro.
				panelMap.BackColor = Color.White;
			}
			else 
			{
				panelMap.BackColor = Color.Gainsboro;
			}

			// flag for showing additional element infos
			this.showInfo = toolStripButtonRandinfo.Checked;

			// local vars
			Size size = new Size(1, 1);
			Size psize = new Size(0, 0);
			Graphics g = e.Graphics;

			// scale mapsize with zoom factor
			g.ScaleTransform(zoom, zoom);
				
			// if project with drawn items exists
			if (project.Count != 0)
			{
				// enumerator for items of project
				IEnumerator enumerator = project.GetEnumerator();
				
				psize = new Size(0,0);

				while (enumerator.MoveNext())
				{
					// cast object in project to IGraphics object 
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
						
					System.Drawing.Rectangle rect;
					rect = item.getRect();
					// Background images keep the rectangle from getRect as it is. A line's
					// rectangle can have negative width or height when it was drawn right-to-left
					// or bottom-to-top, so it is normalised before its extent is measured.
					if (enumerator.Current.ToString() != "MiroZaClassLibrary.MiroZaBackImage")
					{
						rect.Width = item.getRect().Width;
						rect.Height = item.getRect().Height;
						if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine")
						{
							rect = Rect(rect.Location, new Point(rect.Right, rect.Bottom));
						}
					}

					// The extent is in panel pixels. An item at x 400 with width 200 at zoom 1.5
					// reaches 900.
					size.Width = (int)((rect.X + rect.Width) * zoom);
					size.Height = (int)((rect.Y + rect.Height) * zoom);
						
					if (size.Width > psize.Width) psize.Width = size.Width;
					if (size.Height > psize.Height) psize.Height = size.Height;
				}

				// The panel is the larger of the zoomed default map size and the furthest item
				// edge. Only when items reach beyond the map is a 10 px margin added. At zoom 2
				// with a 500 map (1000) and an item edge at 1200, the width becomes 1210.
				if (actMapSize.Width * zoom > psize.Width) psize.Width = (int)(actMapSize.Width * zoom);
					else psize.Width = psize.Width + 10;
				if (actMapSize.Height * zoom > psize.Height) psize.Height = (int)(actMapSize.Height * zoom);
					else psize.Height = psize.Height + 10;
				panelMap.Size = psize;
				// repeat enumeration of project and paint items to map panel
				enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// cast object in project to IGraphics object object 
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				
					// check if item is on act. map and call draw methode
					if (item.getMapId() == this.id && item.ShapeSelected() == false)
					{
						item.Draw(g, this.id, this.showInfo);
					}
				}
				enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// cast object in project to IGraphics object object 
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				
					// check if item is on act. map and call draw methode
					if (item.getMapId() == this.id && item.ShapeSelected() == true)
					{
						item.Draw(g, this.id, this.showInfo);
					}
				}
			} 
			else 
			{
				panelMap.Width = (int)(actMapSize.Width * zoom);
				panelMap.Height = (int)(actMapSize.Height * zoom);
			}

			// Drawing rectangle for maus inputs
			if (this.bDrawMouseRect)
			{
				// Paint recomputes actPoint from the current cursor position. The rubber band
				// therefore follows the mouse even when the repaint was not caused by MouseMove.
				Point mousePos = panelMap.PointToClient(Cursor.Position);
				actPoint.X = (int)(mousePos.X / zoom);
				actPoint.Y = (int)(mousePos.Y / zoom);
				this.drawMouseHelper(g);
			}
			// Every repaint builds a fresh overview bitmap and passes it to MapUpdated.
			this.MapUpdated(this, this.getImage());
		}
		
		/// <summary>
		/// Methode für Tastenevent der Zeichnen - Pane
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// local arraylist for deleted items
			ArrayList delItems = new ArrayList();

			// del and backspace key for deleting selected project items
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				// enumerator for project
				IEnumerator enumerator = project.GetEnumerator();
				MiroZaClassLibrary.IFSoftGraphics item;
				while (enumerator.MoveNext())
				{
					// cast project object to IGraphicsObject
					item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
					// check if gObj is selected and on same map
					if (item.ShapeSelected() && item.getMapId() == this.id)
					{
						// add item to local arraylist
						delItems.Add(enumerator.Current);
					}
				}
				// remove deleted project items from project
				foreach (object o in delItems)
				{
					project.Remove(o);
				}

				// call delete event for deleted items
				this.ObjectDeleted(this,delItems);

				// Properties : nix selektiert
				resetProperties();

				// redraw map
				this.panelMap.Invalidate();
			}

			// esc key for deselect all items
			if (e.KeyCode == Keys.Escape)
			{
				// stopp drawing
				if (this.bDrawEdit)
				{
					if (this.panelMap.Cursor == Cursors.Cross || this.panelMap.Cursor == Cursors.IBeam)
					{
						// reset buttons
						toolStripButtonLine.Checked = false;
						toolStripButtonRectangle.Checked = false;
						toolStripButtonCircle.Checked = false;
						toolStripButtonText.Checked = false;
                        this.panelMap.Cursor = Cursors.Default;
						this.bDrawEdit = false;
						drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;

						// redraw map
						this.panelMap.Invalidate();
						this.bDrawMouseRect = false;
					}
				}

				// deselect all items
				this.deselAllShapes();
				// redraw drawing area
				this.panelMap.Invalidate();
			}

			// pfeilkeys for moving of items
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				// moving speedup
				Point moving;
				int increase = 1;
				bool shapesMoved = false;

				switch (e.KeyCode)
				{
					case Keys.Down: moving = new Point(0, increase);
						break;
					case Keys.Left: moving = new Point(-increase, 0);
						break;
					case Keys.Right: moving = new Point(increase, 0);
						break;
					case Keys.Up: moving = new Point(0, -increase);
						break;
					default: moving = new Point(0, 0);
						break;
				}

				IEnumerator enumerator = project.GetEnumerator();
				tmpShapeList.Clear();
				while (enumerator.MoveNext())
				{
					// cast project to IFSoftGraphics object
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
					
					// if item is selected then call item.setPoint
					if (item.ShapeSelected())
					{
						// Arrow keys move every selected item by one map unit without checking its
						// map id.
						item.setPoint(moving);
						// add shape to local arraylist for move history
						tmpShapeList.Add(item);
						shapesMoved = true;
					}
				}
				// if moving detected:
				if (shapesMoved)
				{
					// call move event
					this.ProjectChanged(this, tmpShapeList);
				}
			}

			// Ctrl+V only reacts to a bitmap on the clipboard. The crop dialog's choice decides
			// whether the picture becomes a background or a foreground image.
			if (e.KeyCode == Keys.V && e.Modifiers ==Keys.Control && System.Windows.Forms.Clipboard.ContainsData(DataFormats.Bitmap))
			{
				MiroZaClassLibrary.MiroZaImageCrop form = new MiroZaClassLibrary.MiroZaImageCrop();
				form.OriginalImage = System.Windows.Forms.Clipboard.GetImage();
				if (form.ShowDialog() == DialogResult.OK)
				{
					if (form.rBKarte.Checked)
					{
						this.panelAddBackgrImg(form.CropImage);
					}
					else if (form.rBBild.Checked)
					{
						this.panelAddImg(form.CropImage);
					}
				}
			}

			// Marking every key as an input key keeps arrow keys from moving the focus away from
			// the panel. The panel then sees them.
			e.IsInputKey = true;
		}

		private void MiroZaLagekarte_Resize(object sender, EventArgs e)
		{
			// After a resize the zoom is recomputed. With the zoom box at 0 this refits the map to
			// the new client size.
			this.panelMap.Location = new Point(this.panelMap.Location.X, this.toolStripLagekarte.Bottom + 3);
			this.LagekarteAutoScroll.X = Math.Abs(this.flowLayoutPanelScrollforMap.AutoScrollPosition.X);
			this.LagekarteAutoScroll.Y = Math.Abs(this.flowLayoutPanelScrollforMap.AutoScrollPosition.Y);
			this.setZoom(fTSZBZoom.Zoomfactor);
		}

		/// <summary>
		/// Methode mit der Mausdown auf der Zeichnen - Pane verarbeitet werden
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.panelMap.Focus();
			// Mouse positions are converted to map units by dividing by zoom. A click at 100 px
			// with zoom 0.5 gives map x 200.
			int x = (int)(e.X / zoom);
			int y = (int)(e.Y / zoom);
			this.startPoint = new Point(x, y);

			// if left mousekey pressed
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.bDrawMouseRect = true;
				// cursor is drawing graphic primitives
				// flag for shape editing
				if (panelMap.Cursor == System.Windows.Forms.Cursors.SizeAll) 
				{
					bShapeEdit = true;
					toolStripButtonRectangle.Checked = false;
					toolStripButtonCircle.Checked = false;
					toolStripButtonText.Checked = false;
					toolStripButtonLine.Checked = false;
				}
				// flag for resizing of shape
				if (panelMap.Cursor == System.Windows.Forms.Cursors.SizeNWSE)
				{	
					bShapeEdit = true;
					toolStripButtonRectangle.Checked = false;
					toolStripButtonCircle.Checked = false;
					toolStripButtonText.Checked = false;
					toolStripButtonLine.Checked = false;
						
					// cast project to iGraphics object
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)project[editShape];
					// test if pointer close to origin => change origin; else change end
					if (this.drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.line)
					{
						Point dynPoint;
						dynPoint = item.getRect().Location;
						// A click strictly within 5 map units of the line's start point anchors
						// the opposite end, so the start point is the one that moves. Any other
						// click anchors the start point and moves the end.
						if (this.startPoint.X > dynPoint.X - 5 && startPoint.X < dynPoint.X + 5 &&
							this.startPoint.Y > dynPoint.Y - 5 && this.startPoint.Y < dynPoint.Y + 5)
						{
							this.resizePoint.X = item.getRect().Right;
							this.resizePoint.Y = item.getRect().Bottom;
						}
						else
						{
							this.resizePoint = item.getRect().Location;
						}
					}
					else if (drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.rectangle ||
						drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.circle ||
						drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.image ||
						drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.tactelement ||
						drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.backimage)
					{
						// For boxes, resizing always keeps the top-left corner fixed and moves the
						// bottom-right one.
						this.resizePoint = item.getRect().Location;
					}
				}
			}
		}

		private void panelMap_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.actPoint.X = (int)(e.Location.X / zoom);
			this.actPoint.Y = (int)(e.Location.Y / zoom);

			// enumerator for project
			IEnumerator enumerator = project.GetEnumerator();
			// Cursor-editing
			// Cursor is default
			if (this.bDrawEdit == false && this.bShapeEdit == false && this.bPrint == false)
			{
				this.panelMap.Cursor = Cursors.Default;

				// Is anybody creating something?
				if (e.Button != System.Windows.Forms.MouseButtons.Left)
				{
					enumerator = project.GetEnumerator();
					// Every item under the pointer overwrites editShape and the cursor, so the
					// last hit in list order wins. The list is sorted by order number and drawn in
					// that order, so this is the topmost item.
					while (enumerator.MoveNext())
					{
						// Test on Classname of project items
						if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine" ||
							enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaRect" ||
							enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaCirc" ||
							enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaImage" ||
							enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaText" ||
							enumerator.Current.ToString() == "Welvaza.MiroZa.Database.TaktischesElement" ||
							(enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaBackImage" && Control.ModifierKeys == Keys.Control))
						{
							// cast project arraylist to item arraylist
							switch (((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).checkShape(this.actPoint, this.id))
							{
								// check shape method returned "startrect" for changing shape startpoint
								case "startrect":
									this.panelMap.Cursor = Cursors.SizeAll;
									if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine")
									{
										this.panelMap.Cursor = Cursors.SizeNWSE;
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.line;
									}
									this.editShape = this.project.IndexOf(enumerator.Current);
									this.bstrPoint = true;
									break;
								// check shape method returned "endrect" for changing shape endpoint
								case "endrect":
									this.panelMap.Cursor = Cursors.SizeNWSE;
									this.editShape = this.project.IndexOf(enumerator.Current);
									if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.line;
									else if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaRect")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.rectangle;
									else if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaCirc")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.circle;
									else if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaImage")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.image;
									else if (enumerator.Current.ToString() == "Welvaza.MiroZa.Database.TaktischesElement")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.tactelement;
									else if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaBackImage")
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.backimage;
									else
										this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;
									this.bstrPoint = false;
									break;
								case "shapeSel":
									this.panelMap.Cursor = Cursors.SizeAll;
									this.editShape = this.project.IndexOf(enumerator.Current);
									break;
								case "shape":
									// change cursor for selecting
									this.panelMap.Cursor = Cursors.Hand;
									this.editShape = this.project.IndexOf(enumerator.Current);
									break;
							}
						}
					}
				}
			}

			// test if user select drawing area
			if (this.bDrawEdit == true || this.bShapeEdit == true || this.bPrint == true)
			{
				// mouse cursor becomes later default
				if (panelMap.Cursor != Cursors.Default) this.lastCursor = panelMap.Cursor;
				// mousemove outside the drawing area = Cursor is Default
				if (this.actPoint.X < 0 || this.actPoint.Y < 0 ||
					this.actPoint.X > (this.Right + this.flowLayoutPanelScrollforMap.HorizontalScroll.Value) / this.zoom - 10 ||
					this.actPoint.Y > (this.Bottom + this.flowLayoutPanelScrollforMap.VerticalScroll.Value) / this.zoom - 40)
				{
					this.panelMap.Cursor = Cursors.Default;
				}
				// mousemove inside the drawing area = restore cursor
				else
				{
					this.panelMap.Cursor = this.lastCursor;
				}
			}
			
			// Drawing rectangle for maus inputs
			if (this.bDrawMouseRect)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left ||
					panelMap.Cursor == Cursors.IBeam)
				{
					// surpress a scale translaton
					Graphics g = panelMap.CreateGraphics();
					g.ScaleTransform(zoom, zoom);
					this.drawMouseHelper(g);
					g.Dispose();
					// reset values for using graphic without scale
					this.actPoint.Y = (int)(this.actPoint.Y * zoom);
					this.actPoint.X = (int)(this.actPoint.X * zoom);

					if (panelMap.Cursor == Cursors.SizeNWSE)
					{
						// While resizing, the mouse pointer is snapped onto the constrained corner
						// so it follows the preview. It only moves when it is more than 2 px away,
						// so small rounding differences do not keep moving it.
						float dX = Math.Abs(System.Windows.Forms.Cursor.Position.X - panelMap.PointToScreen(actPoint).X);
						float dY = Math.Abs(System.Windows.Forms.Cursor.Position.Y - panelMap.PointToScreen(actPoint).Y);
						if (dX > 2 || dY > 2)
							System.Windows.Forms.Cursor.Position = panelMap.PointToScreen(actPoint);
					}
					this.panelMap.Refresh();

				}
			}
			// Selecting the panel on every move keeps keyboard input (Delete, arrows, Esc) going
			// to the map.
			this.panelMap.Select();
		}

		private void panelMap_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// flag to detect, if somebody moving an object
			Boolean shapesMoved = false;

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				int x = (int)(e.X / zoom);
				int y = (int)(e.Y / zoom);
				this.endPoint = new Point(x,y);
				// A release outside the visible map area cancels a running move or resize without
				// applying it.
				if ( x<0 || y<0 ||
					x > (this.Right + this.flowLayoutPanelScrollforMap.HorizontalScroll.Value) / this.zoom - 10 ||
					y > (this.Bottom + this.flowLayoutPanelScrollforMap.VerticalScroll.Value) / this.zoom - 40)
				{
					this.bShapeEdit = false;
				}
				else
				{
					// user want to draw something
					if (bDrawEdit == true)
					{
						if (panelMap.Cursor == Cursors.Cross || panelMap.Cursor == Cursors.IBeam)
						{
							// user want to draw a line
							if (drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.line)
							{
								MiroZaClassLibrary.MiroZaLine line = new MiroZaClassLibrary.MiroZaLine(this.startPoint, this.endPoint, this.actColor, this.actPenWidth, this.id);
								this.project.Add(line);
								this.GraphObjectAdded(this, line);
							}
							// user want to draw a rectangle
							else if (drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.rectangle)
							{
								MiroZaClassLibrary.MiroZaRect rect = new MiroZaClassLibrary.MiroZaRect(this.Rect(this.startPoint, this.endPoint), this.actColor, this.actPenWidth, this.id);
								this.project.Add(rect);
								this.GraphObjectAdded(this,rect);
							}
								// user want to draw a circle
							else if (drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.circle)
							{
								MiroZaClassLibrary.MiroZaCirc circ = new MiroZaClassLibrary.MiroZaCirc(this.Rect(this.startPoint, this.endPoint), this.actColor, this.actPenWidth, this.id);
								this.project.Add(circ);
								this.GraphObjectAdded(this,circ);
							}
								// user want to write text
							else if (drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.text)
							{
								// Text mode places one text per click and then ends. The text was
								// chosen in textDialog before the click.
								MiroZaClassLibrary.MiroZaText text = new MiroZaClassLibrary.MiroZaText(this.userText, this.startPoint, this.actFont, this.actColor, this.id);
								this.project.Add(text);
								this.GraphObjectAdded(this,text);
								bDrawEdit = false;
								toolStripButtonText.Checked = false;
								drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;
							}
						}
					}
					// user want to move shape
					if (bShapeEdit == true && panelMap.Cursor == Cursors.SizeAll)
					{
						shapesMoved = false;
						// The move delta is in map units, taken from press to release, and applied
						// to every selected item.
						this.targetPoint = new Point(this.endPoint.X - this.startPoint.X, this.endPoint.Y - this.startPoint.Y);
						IEnumerator enumerator = project.GetEnumerator();
						this.tmpShapeList.Clear();
						while (enumerator.MoveNext())
						{
							// cast project to iGraphics object
							MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
							// it this shape is an actual shape => change origin of this object
							if (item.ShapeSelected())
							{
								item.setPoint(this.targetPoint);
								// add shape to local arraylist for move history
								this.tmpShapeList.Add(item);
								shapesMoved = true;
							}
						}
						// if somebody has moved an object then do ...
						if (shapesMoved)
						{
							// raise mapproject changed event
							this.ProjectChanged(this, tmpShapeList);
						}
						this.bShapeEdit = false;
						this.panelMap.Cursor = Cursors.Default;
					}
					//Resizing
					else if (bShapeEdit == true && panelMap.Cursor == Cursors.SizeNWSE)
					{
						shapesMoved = false;

						this.targetPoint = new Point(this.endPoint.X - this.startPoint.X, this.endPoint.Y - this.startPoint.Y);
						IEnumerator enumerator = project.GetEnumerator();
						this.tmpShapeList.Clear();
						while (enumerator.MoveNext())
						{
							// cast project to IGraphics object
							MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;

							if (item.ShapeSelected())
							{
								// The drag delta is divided by the item's image size before
								// resize. For example, a 30 unit drag on an item at 1.5 becomes
								// 20. Each item divides the shared delta for itself.
								Point itemPoint = new Point((int)(targetPoint.X / item.getImgSize()), (int)(targetPoint.Y / item.getImgSize()));
								item.resize(itemPoint, this.bstrPoint);
								// add shape to local arraylist for resize history
								this.tmpShapeList.Add(item);
								shapesMoved = true;
							}
						}
						// if somebody has moved an object then do ...
						if (shapesMoved)
						{
							// raise mapproject changed event
							this.ProjectChanged(this, tmpShapeList);
						}
						this.bShapeEdit = false;
						this.panelMap.Cursor = Cursors.Default;
					}
					else if (this.bShapeEdit == false && this.bDrawEdit == false && panelMap.Cursor == Cursors.Hand)
					{
						IEnumerator ienum = project.GetEnumerator();
						// change property of shape items
						while (ienum.MoveNext())
						{
							MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)ienum.Current;
							// Clicking an item selects it. Other items are deselected unless Shift
							// is held, so Shift-click adds to the selection.
							if (item.Equals(project[editShape]))
							{
								// select editShape for change properties
								item.SelectShape(true);
								// raise object selected event
								this.ObjectSelected(this,ienum.Current);
							}
							// reset selection
                            else if (Control.ModifierKeys != Keys.Shift) item.SelectShape(false);
						}
					}
					else if (this.bShapeEdit == false && this.bDrawEdit == false)
					{
						// test for mouserect > zero-areas
						if (this.bDrawMouseRect)
						{
							Rectangle rect = this.Rect(this.startPoint,this.endPoint);
							if (this.bPrint == true)
							{
								// A print area smaller than 10x10 map units is ignored and the
								// print mode stays active.
								if (rect.Width >= 10 && rect.Height >= 10)
								{
									this.tmpRect = rect;
									this.bDrawMouseRect = false;
									this.printArea();
								}
							}
							else
							{
								// A rubber-band selection only happens with the Default cursor. It
								// selects items whose rectangle lies completely inside the band
								// and deselects all others.
								if (panelMap.Cursor == Cursors.Default)
								{
									// mouse want to mark more then 1 shapes => enumeration list
									IEnumerator ienum = project.GetEnumerator();
									// if rectangle contains project item rectangle
									while (ienum.MoveNext())
									{
										MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)ienum.Current;
										if (rect.Contains(item.getRect()))
										{
											item.SelectShape(true);
										}
										else 
										{
											item.SelectShape(false);
										}
									}
								}
							}
							this.resetProperties();
						}
						else
						{
							// deselect all shapes
							this.deselAllShapes();
						}
					}
				}
				this.bDrawMouseRect = false;
				this.panelMap.Invalidate();
				// Refits the zoom after each edit when the zoom box asks for fit (0). Otherwise
				// this just reapplies the chosen factor.
				this.setZoom(this.fTSZBZoom.Zoomfactor);
			}
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// A right click cancels an active drawing tool and clears the selection, the same
				// as Esc.
				if (this.bDrawEdit == true)
				{
					if (panelMap.Cursor == Cursors.Cross || panelMap.Cursor == Cursors.IBeam)
					{
						// reset buttons
						toolStripButtonLine.Checked = false;
						toolStripButtonRectangle.Checked = false;
						toolStripButtonCircle.Checked = false;
						toolStripButtonText.Checked = false;
                        this.panelMap.Cursor = Cursors.Default;
						this.bDrawEdit = false;
						drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;

						// redraw map
						this.panelMap.Invalidate();
						this.bDrawMouseRect = false;
					}
				}
				// deselect all items
				this.deselAllShapes();
				// redraw drawing area
				this.panelMap.Invalidate();
			}
		}

		/// <summary>
		/// Methode fur auftauchen der Zeichnen - Pane
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_MouseEnter(object sender, System.EventArgs e)
		{
			// get focus
			this.panelMap.Focus();
		}

		/// <summary>
		/// Methode für DragEnter - Event der Zeichnen - Pane
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Any drag over the map switches off the drawing tools and print mode. Only tactical
			// elements and file data get a drop effect; everything else keeps the effect None.
			this.SetButtonStates(false);
			if (e.Data.GetDataPresent(typeof(Welvaza.MiroZa.Database.TaktischesElement)) ||
				e.Data.GetDataPresent(typeof(Welvaza.WpfUI.FileExtendedData)))
			{
				e.Effect = e.AllowedEffect;
			}
		}

		/// <summary>
		/// Methode für DragDrop - Event der Zeichnen - Pane
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void panelMap_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// drop position in map coordinates
			Point clientPos = this.panelMap.PointToClient(new Point(e.X, e.Y));
			int x = (int)(clientPos.X / zoom);
			int y = (int)(clientPos.Y / zoom);
			Point dropPoint = new Point(x, y);

			IDrawableObject drawable = (IDrawableObject)e.Data.GetData(typeof(Welvaza.MiroZa.Database.TaktischesElement));
			if (drawable != null)
			{
				// element is already placed on a map
				if (drawable.MapNumber != 0)
				{
					if (drawable.MapNumber == this.MapId)
					{
						System.Windows.MessageBox.Show("Element befindet sich bereits auf dieser Karte !", "elrinia", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
						return;
					}
					if (System.Windows.MessageBox.Show("Element befindet sich auf Karte " + drawable.MapNumber.ToString() + " ! \r\n Fortfahren?", "elrinia", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
					{
						return;
					}
				}
				Welvaza.MiroZa.Database.TaktischesElement element = (Welvaza.MiroZa.Database.TaktischesElement)e.Data.GetData(typeof(Welvaza.MiroZa.Database.TaktischesElement));
				// The dropped element is a copy: the model places it on this map, then the copy
				// with the drop point replaces it, as a move on this map does.
				element.Position = dropPoint;
				element.MapNumber = this.MapId;
				this.lvm.AddObjectToMap(drawable.Index, this.MapId, new System.Windows.Point(element.Longitude, element.Latitude));
				this.ProjectChanged(this, new ArrayList { element });
			}
			else
			{
				// unwrap the wpf data object of a dropped file
				object innerData = e.Data.GetType().GetField("innerData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(e.Data);
				// A dropped file arrives as a WPF data object wrapped inside the WinForms one. It
				// is reached through a non-public field named innerData, first on e.Data and then
				// on the wrapper it holds, so both lookups depend on that field name.
				System.Windows.DataObject wpfData = innerData.GetType().GetField("innerData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(innerData) as System.Windows.DataObject;
				Welvaza.WpfUI.FileExtendedData fileData = wpfData.GetData("Welvaza.WpfUI.FileExtendedData") as Welvaza.WpfUI.FileExtendedData;
				if (fileData != null)
				{
					Welvaza.MiroZa.Database.TaktischesElement element = new Welvaza.MiroZa.Database.TaktischesElement();
					element.Image = fileData.Image;
					element.Bitmap = (Bitmap)fileData.Tag;
					element.Rufname = fileData.Name;
					// An element built from a file is tied to this map before the view model
					// receives it.
					element.MapNumber = this.MapId;
					element.setPoint(dropPoint);
					Functions.PathToInfo(fileData.FullName, element);
					this.lvm.AddEditObject(element, null);
				}
			}
			this.panelMap.Refresh();
		}

		#endregion
		

		
		#region Werkzeugleiste
		
		/// <summary>
		/// Methode für Click - Event des Linien - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonLine_Click(object sender, System.EventArgs e)
		{
			this.deselAllShapes();
			if (toolStripButtonLine.Checked)
			{
				this.panelMap.Cursor = Cursors.Cross;
				toolStripButtonRectangle.Checked = false;
				toolStripButtonCircle.Checked = false;
				toolStripButtonText.Checked = false;
				this.tSBPrintSel.Checked = false;
				this.bPrint = false;
				this.bDrawEdit = true;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.line;
				this.panelMap.Select();
			}
			if (!toolStripButtonLine.Checked)
			{
				this.panelMap.Cursor = Cursors.Default;
				this.bDrawEdit = false;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.line;
			}
		}

		/// <summary>
		/// Methode für Click - Event des Rechteck - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonRectangle_Click(object sender, System.EventArgs e)
		{
			this.deselAllShapes();
			if (toolStripButtonRectangle.Checked)
			{
				this.panelMap.Cursor = Cursors.Cross;
				toolStripButtonCircle.Checked = false;
				toolStripButtonLine.Checked = false;
				toolStripButtonText.Checked = false;
				this.tSBPrintSel.Checked = false;
				this.bPrint = false;
				this.bDrawEdit = true;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.rectangle;
			}
			if (!toolStripButtonRectangle.Checked)
			{
				this.panelMap.Cursor = Cursors.Default;
				this.bDrawEdit = false;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;
			}
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des Kreis - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonCircle_Click(object sender, System.EventArgs e)
		{
			this.deselAllShapes();
			if (toolStripButtonCircle.Checked)
			{
				this.panelMap.Cursor = Cursors.Cross;
				toolStripButtonRectangle.Checked = false;
				toolStripButtonLine.Checked = false;
				toolStripButtonText.Checked = false;
				this.tSBPrintSel.Checked = false;
				this.bPrint = false;
				this.bDrawEdit = true;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.circle;
			}
			if (!toolStripButtonCircle.Checked)
			{
				this.panelMap.Cursor = Cursors.Default;
				this.bDrawEdit = false;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;
			}
			this.panelMap.Select();
		}
		
		/// <summary>
		/// Methode für Click - Event des Text - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonText_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			if (toolStripButtonText.Checked)
			{
				this.panelMap.Cursor = Cursors.IBeam;
				
				// call textdialog for user inputs
				this.textDialog();

				// set vars for text editing
				toolStripButtonLine.Checked = false;
				toolStripButtonRectangle.Checked = false;
				toolStripButtonCircle.Checked = false;
				this.tSBPrintSel.Checked = false;
				this.bPrint = false;
			}
			if (!toolStripButtonText.Checked)
			{
				this.panelMap.Cursor = Cursors.Default;
				this.bDrawEdit = false;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.none;
			}
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des Map - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonMap_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			toolStripButtonLine.Checked = false;
			toolStripButtonRectangle.Checked = false;
			toolStripButtonCircle.Checked = false;
			toolStripButtonText.Checked = false;
			this.tSBPrintSel.Checked = false;
			this.bPrint = false;
			// call method for add background
			this.panelAddBackgrImg();
			this.panelMap.Cursor = Cursors.Default;
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des Bild einladen - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void tSBAddImage_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			toolStripButtonLine.Checked = false;
			toolStripButtonRectangle.Checked = false;
			toolStripButtonCircle.Checked = false;
			toolStripButtonText.Checked = false;
			this.tSBPrintSel.Checked = false;
			this.bPrint = false;
			// call method for add image
			this.panelAddImg(sender);
			this.panelMap.Cursor = Cursors.Default;
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des ImportTaktElement - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void tSBImportTaktElem_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Methode für Click - Event des Schadenkontos - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonKonto_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			toolStripButtonLine.Checked = false;
			toolStripButtonRectangle.Checked = false;
			toolStripButtonCircle.Checked = false;
			toolStripButtonText.Checked = false;
			this.tSBPrintSel.Checked = false;
			this.bPrint = false;
			this.panelMap.Cursor = Cursors.Default;
			// call method for add background
			this.panelAddBackgrImg(MiroZaClassLibrary.MiroZaResources.Schadenkonto);
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des leeres Blatt - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonEmptysheet_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			toolStripButtonLine.Checked = false;
			toolStripButtonRectangle.Checked = false;
			toolStripButtonCircle.Checked = false;
			toolStripButtonText.Checked = false;
			this.tSBPrintSel.Checked = false;
			this.bPrint = false;
			this.panelMap.Cursor = Cursors.Default;
			// call method for add background
			this.panelAddBackgrImg(MiroZaClassLibrary.MiroZaResources.leer);
			this.panelMap.Select();
		}

		/// <summary>
		/// Methode für Click - Event des Drehem - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonRotate_Click(object sender, System.EventArgs e)
		{
			MiroZaClassLibrary.IFSoftGraphics item;
			IEnumerator enumerator = project.GetEnumerator();
			this.tmpShapeList.Clear();
			while (enumerator.MoveNext())
			{
				item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				if (item.ShapeSelected())
				{
					item.rotateShape();
					this.tmpShapeList.Add(item);
					// ProjectChanged is raised once per rotated item, each time with the list
					// collected so far.
					this.ProjectChanged(this, this.tmpShapeList);
				}
			}
			this.panelMap.Invalidate();
		}

		private void tSBOrdFront_Click(object sender, EventArgs e)
		{
			IEnumerator enumerator = project.GetEnumerator();
			MiroZaClassLibrary.IFSoftGraphics item;
			while (enumerator.MoveNext())
			{
				item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				if (item.ShapeSelected())
				{
					// nextOrderNo is above every existing order number, so selected items move to
					// the end of the sort and are drawn last.
					item.setOrderNo(this.nextOrderNo);
				}
			}
			this.sortProject();
		}
		private void tSBOrdBack_Click(object sender, EventArgs e)
		{
			IEnumerator enumerator = project.GetEnumerator();
			MiroZaClassLibrary.IFSoftGraphics item;
			while (enumerator.MoveNext())
			{
				item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				if (item.ShapeSelected())
				{
					// Order number 1 puts selected items at the front of the sort, which is drawn
					// first and lies beneath the rest. It ties with the item already numbered 1.
					item.setOrderNo(1);
				}
			}
			this.sortProject();
		}


		/// <summary>
		/// Methode für Click - Event des Schriftart - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonFont_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.FontDialog fontDlg = new FontDialog();
			fontDlg.Font = this.actFont;
			if (fontDlg.ShowDialog() == DialogResult.OK)
			{
				this.actFont = fontDlg.Font;
			}
			fontDlg.Dispose();
		}

		/// <summary>
		/// Methode für Click - Event des Colorpicker - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonColor_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog colorDlg = new ColorDialog();
			colorDlg.Color = this.actColor;
			if (colorDlg.ShowDialog() == DialogResult.OK)
			{
				this.actColor = colorDlg.Color;
			}
			colorDlg.Dispose();
		}

		#endregion

		#region Auswahllisten
		private void toolStripComboBoxLinewidth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list only holds the strings 1 to 10, so the parse always succeeds.
			this.actPenWidth = float.Parse(this.toolStripComboBoxLinewidth.SelectedItem.ToString());
		}

		private void fTSZBZoom_ZoomChanged(object sender, MiroZaClassLibrary.ZoomEventArgs e)
		{
			this.setZoom(e.Zoom);
			this.panelMap.Invalidate();
		}

		/// <summary>
		/// event for combobox imagesie selecition changed
		/// </summary>
		private void tSCBElemSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool shapesMoved = false;
			string text = this.tSCBElemSize.SelectedItem.ToString();
			// get int percentage value from combobox item:
			text = text.TrimEnd(new char[]{'%'});
			// "150%" becomes 1.5.
			this.actImgSize = int.Parse(text) / 100f;
			IEnumerator enumerator = project.GetEnumerator();
			this.tmpShapeList.Clear();
			while (enumerator.MoveNext())
			{
				// cast project to iGraphics object
				MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
				
				// Only tactical elements whose size differs are changed and reported through
				// ProjectChanged.
				if (enumerator.Current.GetType() == typeof(Welvaza.MiroZa.Database.TaktischesElement) && item.getImgSize() != actImgSize) 
				{
					item.setImgSize(this.actImgSize);
					// add shape to local arraylist for move history
					this.tmpShapeList.Add(item);
					shapesMoved = true;
				}
			}
			// if somebody has changed ImgSize of any taktischesElement 
			if (shapesMoved)
			{
				// raise mapproject changed event
				this.ProjectChanged(this, tmpShapeList);
			}
			this.panelMap.Invalidate();
		}

		#endregion

		#region Randinfo und Druckausschnitt
		/// <summary>
		/// Methode für das Anzeigen von Entfernungssektoren
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void toolStripButtonRandinfo_Click(object sender, System.EventArgs e)
		{
			if (toolStripButtonRandinfo.Checked)
			{
				this.showInfo = true;
			}
			else
			{
				this.showInfo = false;
			}
			this.panelMap.Invalidate();
		}

		/// <summary>
		/// Methode für Click - Event des tSBPrintTo - Buttons
		/// </summary>
		/// <param name="sender">Das Objekt welches das Event ausgelöst hat.</param>
		/// <param name="e">Weitere Informationen zum Event.</param>
		private void tSBPrintSel_Click(object sender, System.EventArgs e)
		{
			// reset vars
			this.deselAllShapes();
			toolStripButtonLine.Checked = false;
			toolStripButtonRectangle.Checked = false;
			toolStripButtonCircle.Checked = false;
			toolStripButtonText.Checked = false;
			this.bDrawEdit = false;
			this.panelMap.Cursor = Cursors.Cross;
			// The print area is drawn with the Cross cursor and the rubber band. MouseUp then
			// prints it and ends print mode.
			this.bPrint = tSBPrintSel.Checked;
		}
		
		#endregion

		#region Initialisierung und Steuerung
		
		/// <summary>
		/// Methode zur Initalisierung der Zeichnen - Pane
		/// </summary>
		public void standardInit()
		{
			// The project must exist before the combo boxes are set below, because their
			// SelectedIndexChanged handlers run, and the size handler enumerates the project.
			this.project = new ArrayList();
			// droplist for linewidth
			this.toolStripComboBoxLinewidth.SelectedItem = "3";
			// init act. linewidth = 3
			this.actPenWidth = 3;
			// init act. font = Microsoft Sans Serif 10
			this.actFont = new Font("Microsoft Sans Serif",10);
			// init act. color = black
			this.actColor = Color.Black;
			// init act. imagesize = 1
			this.actImgSize = 1;
			// droplist for imgsize
			this.tSCBElemSize.SelectedItem = "100%";
			// init standard mapsize
			this.actMapSize = new Size(500,500);
			// init standard drawmode
			this.actDrawMode = 1;
			this.actBckgrWhite = false;
            // Zoom starts from the zoom box, where 0 means fit.
            this.zoom = this.fTSZBZoom.Zoomfactor;
		}

		/// <summary>
		/// Methode zum Abwählen der selektierten Grafikelemente
		/// </summary>
		public void extDeselAllShapes()
		{
			// Unlike deselAllShapes, this only touches the listed types and raises no
			// ObjectSelected event.
			IEnumerator enumerator = project.GetEnumerator();
			
			// enumerate items of project
			while (enumerator.MoveNext())
			{
				// if project item is line or rect or circ
				if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine" ||
					enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaRect" ||
					enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaCirc" ||
					enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaImage" ||
					enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaBackImage" || 
					enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaText" ||
					enumerator.Current.ToString() == "Welvaza.MiroZa.Database.TaktischesElement")
				{
					// cast project item to iGraphics object and call SelectShape(false)
					((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).SelectShape(false);
				}
			}
		}

		/// <summary>
		/// Methode zur Steuerung der Buttons
		/// </summary>
		/// <param name="sLine">Boolean für Linie</param>
		/// <param name="sRect">Boolean für Rechteck</param>
		/// <param name="sCirc">Boolean für Kreis</param>
		/// <param name="sText">Boolean für Text</param>
		public void SetButtonStates(bool sLine, bool sRect, bool sCirc, bool sText, bool sRandinfo, bool sPrintSel)
		{
			toolStripButtonLine.Checked = sLine;
			toolStripButtonRectangle.Checked = sRect;
			toolStripButtonCircle.Checked = sCirc;
			toolStripButtonText.Checked = sText;
			toolStripButtonRandinfo.Checked = sRandinfo;
			this.tSBPrintSel.Checked = sPrintSel;
			this.panelMap.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Methode zur Steuerung der Buttons
		/// </summary>
		/// <param name="sAll">Boolean für alle drast Butons</param>
		public void SetButtonStates(bool sAll)
		{
			toolStripButtonLine.Checked = sAll;
			toolStripButtonRectangle.Checked = sAll;
			toolStripButtonCircle.Checked = sAll;
			toolStripButtonText.Checked = sAll;
			this.tSBPrintSel.Checked = sAll;
			this.panelMap.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Methode zum Export der Lagekarte in ein Grafikdatei
		/// </summary>
		public void ExportMap()
		{
			// save bitmap
			System.Windows.Forms.SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			saveDlg.FileName = "Lagekarte";
			saveDlg.Filter = "Bilddatei (*.jgp)|*.jpg";
			if (saveDlg.ShowDialog() == DialogResult.OK)
			{
				// The export is drawn at zoom 1 on white, so its size is the panel size divided by
				// zoom.
				Bitmap image = new Bitmap((int)(this.panelMap.Width / this.zoom), (int)(this.panelMap.Height / this.zoom));
				Graphics IBckGr = Graphics.FromImage(image);
				IBckGr.FillRectangle(new SolidBrush(Color.White), 0, 0, image.Width, image.Height);
				MiroZaClassLibrary.IFSoftGraphics item;
				IEnumerator enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
					item.Draw(IBckGr, this.id, this.showInfo);
				}
				image.Save(saveDlg.FileName, ImageFormat.Jpeg);
			}
			saveDlg.Dispose();
		}

		#endregion

		#region Hilfsmethoden

		/// <summary>
		/// Methode für Textdialog
		/// </summary>
		private void textDialog()
		{
			System.Windows.Forms.DialogResult tmpRes;
			MiroZaClassLibrary.MiroZaTextEingabe dedit = new MiroZaClassLibrary.MiroZaTextEingabe();
			tmpRes = dedit.ShowDialog();
			if (tmpRes == System.Windows.Forms.DialogResult.OK)
			{
				// Only OK arms text mode. Cancel unchecks the text button and restores the default
				// cursor.
				this.userText = dedit.textBoxUserText.Text;
				this.bDrawEdit = true;
				this.bDrawMouseRect = true;
				this.drawnShapeType = MiroZaClassLibrary.MiroZaEnumGraphObjType.text;
			}
			else
			{
				this.panelMap.Cursor = Cursors.Default;
				this.toolStripButtonText.Checked = false;
			}
			dedit.Dispose();
		}


		/// <summary>
		/// Methode zum Abwählen der selektierten Grafikelemente
		/// </summary>
		public void deselAllShapes()
		{
			IEnumerator enumerator = project.GetEnumerator();
			
			// enumerate items of project
			while (enumerator.MoveNext())
			{
				// cast project item to iGraphics object and call SelectShape(false)
				((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).SelectShape(false);
			}

			// reset properties windows
			this.resetProperties();
		}

		/// <summary>
		/// Funktion für zeichnen des Hilfsrectangles
		/// </summary>
		/// <param name="ptBeg">Startpoint</param>
		/// <param name="ptEnd">Endpoint</param>
		/// <returns>geordnetes Rectangle</returns>
		private Rectangle Rect(Point ptBeg, Point ptEnd)
		{
			// local parameters for value assignement
			int x, y, w, h;

			// Mathods for value calculation
			x = Math.Min(ptBeg.X, ptEnd.X);
			// Normalises two corners in any order. (50,80) and (20,30) give x 20, y 30, width 30,
			// height 50.
			y = Math.Min(ptBeg.Y, ptEnd.Y);
			w = Math.Abs(ptEnd.X - ptBeg.X);
			h = Math.Abs(ptEnd.Y - ptBeg.Y);

			// return rectangle
			return new Rectangle(x, y, w, h);
		}
	
		/// <summary>
		/// Methode mit der Hilfslinien gezeichnet werden
		/// </summary>
		/// <param name="g">Grafik auf die gezeichnet wird</param>
		private void drawMouseHelper(Graphics g)
		{
			Pen fPen;

			// user moves shapes
			if (panelMap.Cursor == Cursors.SizeAll && this.bShapeEdit == true)
			{
				// The pen width is divided by zoom because the Graphics has been scaled by zoom.
				// Helper lines therefore stay one device pixel wide at any zoom.
				fPen = new Pen(Color.Black,1/this.zoom);
				IEnumerator enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					MiroZaClassLibrary.IFSoftGraphics actShape = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
					if (actShape.ShapeSelected())
					{
						Rectangle hilfsrect;
						hilfsrect = actShape.getRect();
						hilfsrect.Width = actShape.getRect().Width;
						hilfsrect.Height = actShape.getRect().Height;
						// The move preview shifts each selected item's rectangle by the current
						// drag offset. The items themselves only move on MouseUp.
						hilfsrect.Offset(this.actPoint.X - this.startPoint.X, this.actPoint.Y - this.startPoint.Y);
						if (enumerator.Current.GetType() == typeof(MiroZaClassLibrary.MiroZaLine))
						{
							g.DrawLine(fPen, hilfsrect.Left, hilfsrect.Top, hilfsrect.Right, hilfsrect.Bottom);
						}
						else if (enumerator.Current.GetType() == typeof(MiroZaClassLibrary.MiroZaCirc))
						{
							g.DrawEllipse(fPen, hilfsrect);
						}
						else
						{
							g.DrawRectangle(fPen, hilfsrect);
						}
					}
				}
			}
			// user creates line
			if (panelMap.Cursor == Cursors.Cross && this.bDrawEdit == true)
			{
				fPen = new Pen(Color.Black,1/this.zoom);
				if (this.drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.line)
				{
					g.DrawLine(fPen, this.startPoint, this.actPoint);
				}
				else if (this.drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.circle)
				{
					g.DrawEllipse(fPen, this.Rect(this.startPoint, this.actPoint));
				}
				else
				{
					g.DrawRectangle(fPen, this.Rect(this.startPoint, this.actPoint));
				}
			}
			// user creates text
			if (panelMap.Cursor == Cursors.IBeam && this.bDrawEdit == true)
			{
				g.DrawString(this.userText, this.actFont, new SolidBrush(this.actColor), this.actPoint);
			}
			// user resize shape
			if (panelMap.Cursor == Cursors.SizeNWSE && this.bShapeEdit == true)
			{
				fPen = new Pen(Color.Black,1/zoom);
				if (this.drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.line)
				{
					g.DrawLine(fPen, this.resizePoint, this.actPoint);
				}
				else if (this.drawnShapeType == MiroZaClassLibrary.MiroZaEnumGraphObjType.circle)
				{
					// keep circle round unless ctrl is pressed
					if(Control.ModifierKeys != Keys.Control) 
					{
						// Without Ctrl the circle stays round. The height is forced to the
						// horizontal drag length, so dragging 80 right gives an 80x80 ellipse.
						int LenEdge= this.actPoint.X - resizePoint.X;
						this.actPoint = new Point(this.actPoint.X, this.resizePoint.Y + LenEdge);
					}
					g.DrawEllipse(fPen, this.Rect(this.resizePoint, this.actPoint));
				}
				else // Bild, Rect, TaktischesElement
				{
					// free resizing (ctrl)
					if(Control.ModifierKeys == Keys.Control) 
					{
						g.DrawRectangle(fPen, this.Rect(this.resizePoint, this.actPoint));
					}
					// original size (shift)
					else if(Control.ModifierKeys == Keys.Shift) 
					{
						MiroZaClassLibrary.IFSoftGraphics shape = (MiroZaClassLibrary.IFSoftGraphics)project[editShape];
						// With Shift the preview snaps to the original size scaled by the image
						// size. An original size of 80x60 at 1.5 gives 120x90. If either side is
						// zero it falls back to a free rectangle.
						Rectangle rect = new Rectangle(shape.getRect().Location, shape.getOrigSize());
						rect.Height = (int)(shape.getImgSize() * rect.Height);
						rect.Width = (int)(shape.getImgSize() * rect.Width);
						Point calcMarking = new Point();

						if (rect.Size.Height != 0)
						{
							if(rect.Size.Width != 0)
							{
								calcMarking.X = rect.Right;
								calcMarking.Y = rect.Bottom;
								this.actPoint = calcMarking;
								g.DrawRectangle(fPen, this.Rect(this.resizePoint, calcMarking));
							}
							else g.DrawRectangle(fPen, this.Rect(this.resizePoint, this.actPoint));
						}
						else g.DrawRectangle(fPen, this.Rect(this.resizePoint, this.actPoint));
									
					}
					// maintain ratio
					else
					{
						MiroZaClassLibrary.IFSoftGraphics shape = (MiroZaClassLibrary.IFSoftGraphics)project[editShape];
						float Height = shape.getRect().Height;
						float Width = shape.getRect().Width;
						// This keeps the current height/width ratio. For a 200x100 item the ratio
						// is 0.5, so dragging 300 units to the right puts the corner 150 units
						// below resizePoint.
						float Convert1_to_X = Height / Width;
						Point calcMarking = this.actPoint;
						int xExpansion = this.actPoint.X - this.resizePoint.X;
						calcMarking.Y = (int)(resizePoint.Y + xExpansion * Convert1_to_X);
						this.actPoint = calcMarking;
						g.DrawRectangle(fPen, this.Rect(this.resizePoint, calcMarking));
					}
				}
			}
			// draw helpshape
			if (this.bShapeEdit == false && this.bDrawEdit == false)
			{
				fPen = new Pen(Color.Blue, 1/this.zoom);
				if (this.bPrint == true)
				{
					// A dotted band marks a print area and a dashed band marks a multi-selection.
					fPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				}
				else
				{
					fPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				}
				g.DrawRectangle(fPen, this.Rect(this.startPoint, this.actPoint));
			}
		}

		/// <summary>
		/// Methode für einladen des Hintergrundes
		/// </summary>
		private void panelAddBackgrImg()
		{
			System.Drawing.Image actImage = MiroZaClassLibrary.MiroZaFunctions.ImageFromFile();
			if (actImage != null) addBackground(actImage);
		}
		private void panelAddBackgrImg(System.Drawing.Image addImage)
		{
			if (addImage != null) addBackground(addImage);
		}
		private void addBackground(System.Drawing.Image addImage)
		{
			if (addImage != null)
			{
				// When the first item is already a background, the new one is placed at 100,100
				// instead of 10,10.
				if (project.Count > 0 && project[0].GetType() == typeof(MiroZaClassLibrary.MiroZaBackImage))
				{
					targetPoint = new Point(100, 100);
				}
				else 
				{
					targetPoint = new Point(10, 10);
				}
				MiroZaClassLibrary.MiroZaBackImage item = new MiroZaClassLibrary.MiroZaBackImage(addImage, targetPoint, id);
				project.Add(item);
				this.GraphObjectAdded(this,item);

				this.panelMap.Invalidate();
			}
		}

		/// <summary>
		/// Methode für einladen des Bildes
		/// </summary>
		private void panelAddImg(object sender)
		{
			System.Drawing.Image actImage = MiroZaClassLibrary.MiroZaFunctions.ImageFromFile();
			if (actImage != null)
			{
				targetPoint = new Point(100, 100);
				MiroZaClassLibrary.MiroZaImage item = new MiroZaClassLibrary.MiroZaImage(actImage, targetPoint, id);
				project.Add(item);
				this.GraphObjectAdded(this,item);

				this.panelMap.Invalidate();
			}
		}
		private void panelAddImg(System.Drawing.Image addImage)
		{
			if (addImage != null)
			{
				targetPoint = new Point(100, 100);
				MiroZaClassLibrary.MiroZaImage item = new MiroZaClassLibrary.MiroZaImage(addImage, targetPoint, id);
				project.Add(item);
				this.GraphObjectAdded(this,item);

				this.panelMap.Invalidate();
			}
		}

		/// <summary>
		/// Methode zum resetten der Formularoberfläche
		/// </summary>
		private void resetProperties()
		{
			// A null selection tells listeners that nothing is selected.
			this.ObjectSelected(this,null);
		}

		/// <summary>
		/// Methode zur Berechnung des Bitmapzooms
		/// </summary>
		private void setZoom(float setZoom)
		{
			// test if zoom value must be calculated
			if (setZoom==0 && project.Count != 0)
			{
				Size size = new Size(1, 1);
				Size psize = new Size(0, 0);
				// get minimal area for drawing area
				IEnumerator enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					MiroZaClassLibrary.IFSoftGraphics item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;

					// Rect des Items
					System.Drawing.Rectangle itemrect = item.getRect();
					if (enumerator.Current.ToString() != "MiroZaClassLibrary.MiroZaBackImage")
					{
						itemrect.Width = item.getRect().Width;
						itemrect.Height = item.getRect().Height;
						if (enumerator.Current.ToString() == "MiroZaClassLibrary.MiroZaLine")
						{
							itemrect = Rect(itemrect.Location, new Point(itemrect.Right, itemrect.Bottom));
						}
					}

					size.Width = (int)(itemrect.X + itemrect.Width);
					size.Height = (int)(itemrect.Y + itemrect.Height);

					if (size.Width > psize.Width) psize.Width = size.Width;
					if (size.Height > psize.Height) psize.Height = size.Height;
				}
				if (actMapSize.Width > psize.Width) psize.Width = actMapSize.Width;
					else psize.Width = psize.Width + 10;
				if (actMapSize.Height > psize.Height) psize.Height = actMapSize.Height;
					else psize.Height = psize.Height + 10;
				
				// calculate zoomfactor for width and height
				float zoomX, zoomY;
				// With a 760 px wide client and content 1000 wide, zoomX is (760-10)/1000 = 0.75.
				zoomX = (float)(this.ClientRectangle.Width - 10) / (float)psize.Width;
				zoomY = (float)(this.ClientRectangle.Height - this.toolStripLagekarte.Height - 10) / (float)psize.Height;

				// get smaller zoomfactor
				if (zoomX <= zoomY)
				{
					zoom = zoomX;
				}
				else
				{
					zoom = zoomY;
				}
				// to small zoom
				if (zoom <= 0) zoom = 0.01f;

			}
			else if (setZoom==0)
			{
				// An empty project fits the default map size along the side with less room. With a
				// 751x150 client, a 27 px toolbar and a 500x500 map, dX is 241 and dY is -387, so
				// zoom is 113/500 = 0.226.
				int dX = this.ClientRectangle.Width - actMapSize.Width - 10;
				int dY = this.ClientRectangle.Height - this.toolStripLagekarte.Height - 10 - actMapSize.Height;
				// get smaller zoomfactor
				if (dX <= dY)
				{
					zoom = (float)(this.ClientRectangle.Width - 10) / (float)actMapSize.Width;
				}
				else
				{
					zoom = (float)(this.ClientRectangle.Height - this.toolStripLagekarte.Height - 10) / (float)actMapSize.Height;
				}
			}
			else
			{
				zoom = setZoom;
			}

			if (zoom <= 0) zoom = 0.1f;
		}

		/// <summary>
		/// Methode zum Erstellen eines Images aus dem aktuellen Kartenabschnitt
		/// </summary>
		public Bitmap getImage()
		{
			Pen pen1 = new Pen(Color.Blue, 10);
			Point point1 = new Point();
			Size size1 = new Size();
			// bitmap for saving
			Graphics graph = panelMap.CreateGraphics();
			// The overview is drawn at zoom 1 on light gray. It carries a 10 px blue frame around
			// the part of the map visible in the scroll panel.
			Bitmap image = new Bitmap((int)(panelMap.Width / this.zoom), (int)(panelMap.Height / this.zoom));
			Graphics IBckGr = Graphics.FromImage(image);
			// sets background light gray
			IBckGr.FillRectangle(Brushes.LightGray, 0, 0, image.Width, image.Height);
			//print project to bitmap
			IEnumerator enumerator = project.GetEnumerator();
			while (enumerator.MoveNext())
			{
				((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).Draw(IBckGr, this.id, this.showInfo);
			}

			// Side effect: the remembered scroll position is refreshed here on every paint.
			LagekarteAutoScroll.X = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.X);
			LagekarteAutoScroll.Y = Math.Abs(flowLayoutPanelScrollforMap.AutoScrollPosition.Y);

			// When the panel fits inside the scroll container, the whole panel is the viewport.
			// Otherwise the viewport is the control size in map units, starting at the scroll
			// offset.
			if (panelMap.Height < flowLayoutPanelScrollforMap.Height)
			{
				size1.Height = (int)(panelMap.Height / zoom - 10);
				point1.Y = panelMap.Location.Y;
			}
			else
			{
				size1.Height = (int)((this.Height - toolStripLagekarte.Height - 5) / zoom);
				// Scroll offsets are in pixels. A vertical offset of 400 at zoom 2 starts the
				// frame at map y 200.
				point1.Y = (int)(LagekarteAutoScroll.Y / zoom);
			}

			if (panelMap.Width < flowLayoutPanelScrollforMap.Width)
			{
				size1.Width = (int)(panelMap.Width / zoom - 10);
				point1.X = panelMap.Location.X;
			}
			else
			{				
				size1.Width = (int)((this.Width - 25) / zoom);
				point1.X = (int)(LagekarteAutoScroll.X / zoom);
			}

			Rectangle rect1 = new Rectangle(point1, size1);
			IBckGr.DrawRectangle(pen1, rect1);
			// Called on every paint, so pen and graphics are released at once.
			pen1.Dispose();
			IBckGr.Dispose();
			graph.Dispose();

			return image;
		}

		private void printArea()
		{
			PrintDocument printDocument1 = new PrintDocument();
			printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
			printDocument1.QueryPageSettings += new QueryPageSettingsEventHandler(this.printDocument1_QueryPageSettings);
			PrintDialog printDialog1 = new PrintDialog();
			printDialog1.Document = printDocument1;
			if (printDialog1.ShowDialog() == DialogResult.OK)
			{
				printDocument1.DocumentName = "Lagekarte (Ausschnitt)";
				printDocument1.Print();

			}
			this.bPrint = false;
			this.tSBPrintSel.Checked = false;
		}

		private void printDocument1_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			// Areas wider than tall print in landscape.
			if (this.tmpRect.Width > this.tmpRect.Height)
			{
				e.PageSettings.Landscape = true;
			}
		}

		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// left and top margins
			Point printpos = new Point(5, 5);
			
			if (this.tmpRect != null)
			{
				// create temp graphics for drawing
				Graphics g = e.Graphics;
				
				// print all new
				Bitmap image = new Bitmap((int)(panelMap.Width / this.zoom), (int)(panelMap.Height / this.zoom));
				Graphics IBckGr = Graphics.FromImage(image);
				// sets background white
				IBckGr.FillRectangle(Brushes.White, 0, 0, image.Width, image.Height);
				//print project to bitmap
				IEnumerator enumerator = project.GetEnumerator();
				while (enumerator.MoveNext())
				{
					((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).Draw(IBckGr, this.id, this.showInfo);
				}

				// cut the printarea
				System.Drawing.Imaging.PixelFormat format = image.PixelFormat;
				// Bitmap.Clone needs tmpRect to lie inside the rendered bitmap.
				Bitmap partofmap = image.Clone(this.tmpRect, format);
				IBckGr.Dispose();
				image.Dispose();

				// print the image
				Rectangle printAreaRect = Rectangle.Round(e.PageSettings.PrintableArea);

				// manipulate printarea
				printAreaRect.Width = printAreaRect.Width - printpos.X;
				printAreaRect.Height = printAreaRect.Height - printpos.Y;

				// reverse high and width for landscape
				if (e.PageSettings.Landscape)
				{
					// PrintableArea does not follow the Landscape setting, so width and height are
					// swapped here.
					int width = printAreaRect.Width;
					printAreaRect.Width = printAreaRect.Height;
					printAreaRect.Height = width;
				}
				
				// calculate faktor
				float dHeight = (float)printAreaRect.Height / (float)(partofmap.Height + 50);
				float dWidth = (float)printAreaRect.Width / (float)(partofmap.Width + 50);

				// printout info
				Point infopos = new Point(0,0);
				infopos.X = printAreaRect.Left + 5;
				infopos.Y = printAreaRect.Height - 10;
				string infoText = System.Windows.Application.Current.MainWindow.Title + ": Ausschnitt der Lagekarte";
				Font infoFont = new Font("Microsoft Sans Serif",8);
				Brush infoBrush = new SolidBrush(Color.Black);
				// The caption is drawn before ScaleTransform so it keeps its size. It uses the
				// title of the main window.
				g.DrawString(infoText, infoFont, infoBrush, infopos);

				// smaller zomfactor is enought
				if (dHeight < 1 || dWidth < 1)
				{
					if (dHeight <= dWidth)
					{
						g.ScaleTransform(dHeight, dHeight);
					}
					else
					{
						g.ScaleTransform(dWidth, dWidth);
					}
				}
				
				g.DrawImage(partofmap, printpos);
				partofmap.Dispose();
				infoFont.Dispose();
				infoBrush.Dispose();
			}
		}

		#endregion

		#region Sortierung

		private void setOrderNo()
		{
			if (this.project.Count != 0)
			{
				// enumerator for items of project
				IEnumerator enumerator = project.GetEnumerator();
				MiroZaClassLibrary.IFSoftGraphics item;
				int nextBackGrNo = 1;
				while (enumerator.MoveNext())
				{
					item = (MiroZaClassLibrary.IFSoftGraphics)enumerator.Current;
					
					// for initial callings
					if (item.getImgSize() == 0) item.setImgSize(1);
					else if (enumerator.Current.GetType() == typeof(Welvaza.MiroZa.Database.TaktischesElement)) 
					{
						this.actImgSize = item.getImgSize();
						this.tSCBElemSize.SelectedItem = (this.actImgSize * 100).ToString()+"%";
					}
					
					// for initial callings
					if (item.getOrderNo() == 0)
					{
						if (item.GetType() == typeof(MiroZaClassLibrary.MiroZaBackImage)) 
						{
							item.setOrderNo(nextBackGrNo);
							nextBackGrNo++;
							this.nextOrderNo++;
						}
						else
						{
							item.setOrderNo(this.nextOrderNo);
							this.nextOrderNo++;
						}
					}
					else
					{
						int test;
						if (item.GetType() == typeof(MiroZaClassLibrary.MiroZaBackImage)) 
						{
							// Existing numbers push both counters past the highest number seen, so
							// new items never reuse one.
							test = item.getOrderNo()+1;
							if (test > nextBackGrNo) 
								nextBackGrNo = test;
						}
						else
						{
							test = item.getOrderNo()+1;
							if (test > this.nextOrderNo) 
								this.nextOrderNo = test;
						}
					}
				}
				this.sortProject();
				return;
			}
			// With an empty project, numbering restarts at 1.
			this.nextOrderNo = 1;
		}

		private void sortProject()
		{
            // After sorting, order numbers are rewritten as 1..n so they stay dense. nextOrderNo
            // stays above n.
            project.Sort(new MiroZaClassLibrary.MapOrderComparer());
            IEnumerator enumerator = project.GetEnumerator();
            int i = 1;
            while (enumerator.MoveNext())
            {
                ((MiroZaClassLibrary.IFSoftGraphics)enumerator.Current).setOrderNo(i);
                i++;
            }
            this.panelMap.Invalidate();
		}
        
        #endregion

		#endregion
    }
} 
