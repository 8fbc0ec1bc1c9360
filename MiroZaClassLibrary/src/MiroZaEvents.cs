using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// A changed element is reported together with its new and old value as strings.
	/// </summary>
	public delegate void ProjectChangedEventHandler(Object sender, MiroZaTaktischesElement element, String newValue, String oldValue);
	public delegate void MainProjectChangedEventHandler(Object sender, String NameFileOpened);
	public delegate void MainProjectROChangedEventHandler(Object sender, Boolean projectReadOnly);
	public delegate void MainProjectSavingEventHandler(Object sender, Boolean saving);
	public delegate void MapUpdate(object sender, Bitmap theMap);
	public delegate void AuftragEditedEventHandler(Object sender, AuftragEventArgs e);
	/// <summary>
	/// A deleted order is passed only by its number, not as an object.
	/// </summary>
	public delegate void AuftragDeletedEventHandler(Object sender, int number);
	public delegate void EinsDatenEditedEventHandler(Object sender, bool uebergabe);
	public delegate void AuftragAddedEventHandler(Object sender, MiroZaAuftrag addedAuftrag);
	public delegate void AuftragChangedEventHandler(Object sender, AuftragEventArgs e);
	public delegate void EtbClear(Object sender);
	public delegate void EtbEntryAdded(Object sender, Object addedEntry);
	public delegate void EtbAutoEntries(Object sender, Boolean active);
	public delegate void NotizbuchClear(Object sender);

	//--------- Delegates und EventHandler für den LageKarte-Teil -----------
	public delegate void ObjectSelectedEventHandler(Object sender, object selectedObject);
	/// <summary>
	/// The drag arguments are passed on unchanged, so the handler reads the dropped data itself.
	/// </summary>
	public delegate void ObjectDroppedEventHandler(Object sender, DragEventArgs e);
	public delegate void GraphicalObjectAddedEventHandler(Object sender, Object addedGraphObject);
	/// <summary>
	/// The sign is sent together with its map id and image size.
	/// </summary>
	public delegate void TacticalObjectAddedEventHandler(Object sender, MiroZaClassLibrary.MiroZaZeichen theZeichen, int mapId, float imgSize);
	public delegate void ObjectDeletedEventHandler(Object sender, Object deletedobject);
	/// <summary>
	/// ArrayList is untyped, so handlers must cast each element.
	/// </summary>
	public delegate void LkObjectDeletedEventHandler(Object sender, ArrayList elements);
	public delegate void LkProjectChangedEventHandler(Object sender, ArrayList elements);
}

namespace MiroZaClassLibrary
{
	#region Ereignistypen --------------------------------

	/// <summary>
	/// Taktisches Zeichen, wie es TacticalObjectAddedEventHandler weiterreicht. Kein Aufrufer liest ein Mitglied.
	/// </summary>
	public class MiroZaZeichen
	{
	}

	/// <summary>
	/// Taktisches Element, wie es ProjectChangedEventHandler weiterreicht. Kein Aufrufer liest ein Mitglied.
	/// </summary>
	public class MiroZaTaktischesElement
	{
	}

	/// <summary>
	/// Auftrag, wie ihn AuftragAddedEventHandler weiterreicht. Kein Aufrufer liest ein Mitglied.
	/// </summary>
	public class MiroZaAuftrag
	{
	}

	/// <summary>
	/// Ereignisdaten zu einem bearbeiteten oder geänderten Auftrag.
	/// </summary>
	public class AuftragEventArgs : EventArgs
	{
	}

	#endregion //Ereignistypen
}
