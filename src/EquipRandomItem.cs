using UnityEngine;

/// <summary>
/// When clicked, this script will equip a random item to the specified equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Items are drawn only from the first database in the list.
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;
		const int maxQuality = 12;

		// The upper bound is excluded, so the index is always valid for the non-empty list.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)(Random.Range(0, maxQuality));
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
