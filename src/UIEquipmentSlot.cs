using UnityEngine;

/// <summary>
/// This script defines a single equipment slot. Responsible for keeping track of slot data, tooltips, and handling drag & drop.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the observed item -- the item currently equipped in this slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned, the slot reads as empty.
			return equipment != null ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Retrieve an item from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment, the incoming item is handed back unchanged, so nothing is lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
