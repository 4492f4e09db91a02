using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a weapon system.
/// Attach this script to a FPS Example's FPSPlayer.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		// With no item IDs it equips nothing, but the component is still removed below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();
		
			// Random.Range excludes its int upper bound, so quality indices run 0..11.
			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);
	
				if (bi != null)
				{
					// Unknown IDs are logged and skipped, so the other items are still equipped.
					InvGameItem gi = new InvGameItem(itemID, bi);
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Removing the component means the equipping happens only once per object.
		Destroy(this);
	}
}
