using UnityEngine;

/// <summary>
/// This class is meant to be script-generated. The slot redirects everything to the equipment's inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// With no equipment set, the slot shows nothing and Replace hands the item back unchanged, so
	/// nothing is stored.
	/// </summary>
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Observed item is always the equipment.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Retrieve the item from the storage slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
