/*
 * On click, equips a random item from the first database's list with random quality and level.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		int max = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem item = items[index];
		// The list index serves as the item id here.
		InvGameItem gameItem = new InvGameItem(index, item);
		// Quality ranges from 0 to 11.
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, max);
		gameItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

		equipment.Equip(gameItem);
	}
}
