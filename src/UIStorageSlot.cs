using UnityEngine;

/// <summary>
/// Storage slot should know how to display the stored item, and how to replace it with another item.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Get the observed item -- the item currently equipped in this slot.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// With no storage assigned, the slot reads as empty.
			return storage != null ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Retrieve an item from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the incoming item is returned as is, so a drag that fails keeps it.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
