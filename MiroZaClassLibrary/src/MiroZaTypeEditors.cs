using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MiroZaClassLibrary
{
	#region Linienart ------------------------------------

	/// <summary>
	/// Editor im PropertyGrid, mit dem der Benutzer eine der DashStyle-Linienarten aus einer Liste wählt.
	/// </summary>
	public class DashStyleTypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Zeigt die Linienarten als Liste; ein Klick wählt und schließt. Ohne Editordienst bleibt der Wert.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null)
			{
				return value;
			}
			ListBox list = new ListBox();
			foreach (DashStyle style in Enum.GetValues(typeof(DashStyle)))
			{
				list.Items.Add(style);
			}
			list.SelectedItem = value;
			list.Click += delegate { edSvc.CloseDropDown(); };
			edSvc.DropDownControl(list);
			object result = list.SelectedItem ?? value;
			list.Dispose();
			return result;
		}
	}

	#endregion //Linienart

	#region Texteingabe ----------------------------------

	/// <summary>
	/// Editor im PropertyGrid, der den Text in MiroZaTextEingabe bearbeiten lässt.
	/// </summary>
	public class MiroZaTextEingabeUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Öffnet den Dialog mit dem aktuellen Text; nur OK übernimmt den neuen Text.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			using (MiroZaTextEingabe dialog = new MiroZaTextEingabe())
			{
				dialog.textBoxUserText.Text = value as string;
				DialogResult result = edSvc != null ? edSvc.ShowDialog(dialog) : dialog.ShowDialog();
				return result == DialogResult.OK ? dialog.textBoxUserText.Text : value;
			}
		}
	}

	#endregion //Texteingabe
}
