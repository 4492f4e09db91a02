using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how easy it is to implement a weapon system.
/// Attach this script to a FPS Example's FPSPlayer.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Only the first database list is drawn from. If it is empty, the click does nothing.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityCount = 12;
		// The upper bound is exclusive, so the index always falls inside the list.
		int baseItemIndex = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[baseItemIndex];
		// The list index is used as the item's ID.
		InvGameItem item = new InvGameItem(baseItemIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
