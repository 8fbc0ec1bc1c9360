using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// Doppelt gepuffertes Panel der Lagekarte, das den Fokus annimmt, damit es Tasten erhält
	/// (Entf, Pfeiltasten, Esc, Strg+V).
	/// </summary>
	public class doubleBufferedPanel : Panel
	{
		public doubleBufferedPanel()
		{
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.Selectable, true);
			this.TabStop = true;
		}
	}
}
