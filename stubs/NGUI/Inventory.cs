// Small working replacement of NGUI's inventory example classes: item kinds (InvBaseItem) in databases
// (InvDatabase), items (InvGameItem), a character's equipment (InvEquipment), a storage (UIItemStorage) and
// the slot widget (UIItemSlot) that shows an item and swaps it with the held one on click. Written from the
// calls of EquipItems, EquipRandomItem, InvAttachmentPoint, UIEquipmentSlot and UIStorageSlot only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A kind of item, as a database lists it.
/// </summary>
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Head,
        Body,
        Hands,
        Feet,
        Ring,
    }

    public int id;
    public string name = string.Empty;
    public string iconName = string.Empty;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

/// <summary>
/// One item: a kind with its own quality and level.
/// </summary>
public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Worn,
        Plain,
        Sturdy,
        Fine,
        Keen,
        Superior,
        Rare,
        Masterwork,
        Heroic,
        Epic,
        Legendary,
    }

    public Quality quality = Quality.Plain;
    public int itemLevel = 1;

    InvBaseItem mBaseItem;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        mBaseItem = baseItem;
    }

    public InvBaseItem baseItem
    {
        get { return mBaseItem; }
    }

    public string name
    {
        get { return quality + " " + mBaseItem.name + " (level " + itemLevel + ")"; }
    }
}

/// <summary>
/// A database of item kinds. Every enabled database is in InvDatabase.list.
/// </summary>
public class InvDatabase : MonoBehaviour
{
    static List<InvDatabase> mList = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static List<InvDatabase> list
    {
        get { return mList; }
    }

    void OnEnable()
    {
        mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }

    /// <summary>
    /// The item kind of that id in any database; null when none has it.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in mList)
        {
            foreach (InvBaseItem item in db.items)
            {
                if (item.id == id) return item;
            }
        }
        return null;
    }
}

/// <summary>
/// What a character wears: one item a slot.
/// </summary>
public class InvEquipment : MonoBehaviour
{
    Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>
    /// Puts the item in its slot; returns the item it replaced (null when the slot was empty).
    /// </summary>
    public InvGameItem Equip(InvGameItem item)
    {
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>
    /// Puts the item (or nothing) in the slot and hands back the old one. An item made for another slot does
    /// not go in: it is handed back and the slot keeps its item.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
        InvGameItem old = GetItem(slot);
        mItems[slot] = item;
        return old;
    }

    /// <summary>
    /// The item in the slot, or null.
    /// </summary>
    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        mItems.TryGetValue(slot, out item);
        return item;
    }
}

/// <summary>
/// A storage of maxItemCount places.
/// </summary>
public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;

    List<InvGameItem> mItems = new List<InvGameItem>();

    /// <summary>
    /// The item at the place, or null.
    /// </summary>
    public InvGameItem GetItem(int slot)
    {
        return (slot < mItems.Count) ? mItems[slot] : null;
    }

    /// <summary>
    /// Puts the item (or nothing) at the place and hands back the old one; past maxItemCount the item is
    /// handed back.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot >= maxItemCount) return item;
        while (mItems.Count <= slot) mItems.Add(null);
        InvGameItem old = mItems[slot];
        mItems[slot] = item;
        return old;
    }
}

/// <summary>
/// A slot widget: its icon and label show the observed item; a click swaps that item with the held one
/// (picks it up when nothing is held).
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public UISprite icon;
    public UILabel label;

    static InvGameItem mHeld;

    /// <summary>
    /// The item picked up and not yet put down (one for all slots).
    /// </summary>
    public static InvGameItem heldItem
    {
        get { return mHeld; }
        set { mHeld = value; }
    }

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick()
    {
        if (mHeld != null) mHeld = Replace(mHeld);
        else if (observedItem != null) mHeld = Replace(null);
    }

    void Update()
    {
        InvGameItem item = observedItem;
        icon.spriteName = (item != null) ? item.baseItem.iconName : string.Empty;
        label.text = (item != null) ? item.name : string.Empty;
    }
}
