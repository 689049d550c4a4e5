using UnityEngine;

/// <summary>
/// This class is meant to be script-generated. The slot redirects everything to the storage's Inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// With no storage set, the slot shows nothing and Replace returns the given item unchanged.
	/// </summary>
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Observed item is always the storage.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Retrieve the item from the storage slot.
	/// </summary>
	protected override InvGameItem Replace(InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
