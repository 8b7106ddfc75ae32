/*
 * Equips the listed item IDs once at Start with random quality and level, then removes itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();
			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem gameItem = new InvGameItem(id, item);
					// The integer Range excludes max, so quality is drawn from 0 to 11.
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, max);
					gameItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					equipment.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs whether or not anything was equipped, removing only this component.
		Destroy(this);
	}
}
