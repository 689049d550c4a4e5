// Inventory example: places NGUI's inventory example components of src/ (EquipItems, EquipRandomItem,
// UIEquipmentSlot, UIStorageSlot, InvAttachmentPoint) the way a scene would, runs frames on the engine
// stand-in (UnityEngine.Host) and prints what is equipped, held and attached.
// Run: dotnet run --project examples/Inventory
using System;
using System.IO;
using UnityEngine;

namespace InventoryExample
{
    public static class Program
    {
        static readonly InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Feet };

        public static void Main()
        {
            Run(Console.Out);
        }

        /// <summary>
        /// Builds the scene, clicks the random-item button and the two slots, attaches a model, and prints
        /// each step to output.
        /// </summary>
        public static void Run(TextWriter output)
        {
            TextWriter log = Host.Out;
            Host.Out = output;
            Host.Reset();
            UIItemSlot.heldItem = null;
            Host.BeginScene();

            // the item database
            InvDatabase db = new GameObject("Database").AddComponent<InvDatabase>();
            db.items.Add(Kind(1, "Sword", InvBaseItem.Slot.Weapon));
            db.items.Add(Kind(2, "Shield", InvBaseItem.Slot.Shield));
            db.items.Add(Kind(3, "Helmet", InvBaseItem.Slot.Head));
            db.items.Add(Kind(4, "Axe", InvBaseItem.Slot.Weapon));
            db.items.Add(Kind(5, "Boots", InvBaseItem.Slot.Feet));

            // the hero wears items 1, 2 and 3; his right hand shows the weapon's model
            GameObject hero = new GameObject("Hero");
            InvEquipment equipment = hero.AddComponent<InvEquipment>();
            hero.AddComponent<EquipItems>().itemIDs = new int[] { 1, 2, 3 };
            GameObject hand = new GameObject("RightHand");
            hand.transform.parent = hero.transform;
            hand.transform.localPosition = new Vector3(0.5f, 1f, 0f);
            InvAttachmentPoint point = hand.AddComponent<InvAttachmentPoint>();
            point.slot = InvBaseItem.Slot.Weapon;

            // the UI: a button that equips a random item, the weapon slot, and a bag of four places
            GameObject button = new GameObject("RandomItemButton");
            button.AddComponent<EquipRandomItem>().equipment = equipment;
            GameObject weaponSlot = new GameObject("WeaponSlot");
            UIEquipmentSlot equipSlot = weaponSlot.AddComponent<UIEquipmentSlot>();
            equipSlot.equipment = equipment;
            equipSlot.slot = InvBaseItem.Slot.Weapon;
            UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
            bag.maxItemCount = 4;
            GameObject bagSlot = new GameObject("BagSlot0");
            bagSlot.transform.parent = bag.transform;
            UIStorageSlot storageSlot = bagSlot.AddComponent<UIStorageSlot>();
            storageSlot.storage = bag;
            storageSlot.slot = 0;
            Host.EndScene();

            // the bag starts with an axe
            InvGameItem axe = new InvGameItem(4, db.items[3]);
            bag.Replace(0, axe);

            Host.Frame(0.02f);
            output.WriteLine("after the first frame (EquipItems equipped its ids and removed itself: "
                + (hero.GetComponent<EquipItems>() == null) + "):");
            PrintEquipment(output, equipment);

            InvGameItem[] before = Worn(equipment);
            button.SendMessage("OnClick");
            InvGameItem[] after = Worn(equipment);
            for (int i = 0; i < slots.Length; i++)
            {
                if (after[i] != before[i])
                {
                    output.WriteLine("clicked RandomItemButton: random item equipped: " + after[i].name + " (" + slots[i] + ")");
                }
            }

            output.WriteLine("bag place 0: " + Name(bag.GetItem(0)));
            Click(output, bagSlot, weaponSlot, bagSlot);
            Click(output, weaponSlot, weaponSlot, bagSlot);
            Click(output, bagSlot, weaponSlot, bagSlot);
            PrintEquipment(output, equipment);

            GameObject prefab = (GameObject)Resources.Load("Models/Sword");
            GameObject model = point.Attach(prefab);
            output.WriteLine("attached: " + model.name + " under " + model.transform.parent.name + " at " + model.transform.position
                + ", same prefab again keeps it: " + (point.Attach(prefab) == model));
            Host.Frame(0.02f);
            Host.Out = log;
        }

        static InvBaseItem Kind(int id, string name, InvBaseItem.Slot slot)
        {
            InvBaseItem kind = new InvBaseItem();
            kind.id = id;
            kind.name = name;
            kind.iconName = name.ToLowerInvariant();
            kind.slot = slot;
            kind.minItemLevel = 1;
            kind.maxItemLevel = 10;
            return kind;
        }

        static InvGameItem[] Worn(InvEquipment equipment)
        {
            InvGameItem[] worn = new InvGameItem[slots.Length];
            for (int i = 0; i < slots.Length; i++)
            {
                worn[i] = equipment.GetItem(slots[i]);
            }
            return worn;
        }

        static void PrintEquipment(TextWriter output, InvEquipment equipment)
        {
            foreach (InvBaseItem.Slot slot in slots)
            {
                output.WriteLine("  equipped " + slot + ": " + Name(equipment.GetItem(slot)));
            }
        }

        /// <summary>
        /// Clicks the slot, runs a frame (the slots show their items) and prints the slots and the held item.
        /// </summary>
        static void Click(TextWriter output, GameObject slot, GameObject weaponSlot, GameObject bagSlot)
        {
            slot.SendMessage("OnClick");
            Host.Frame(0.02f);
            output.WriteLine("clicked " + slot.name + ": held " + Name(UIItemSlot.heldItem)
                + "; weapon slot shows \"" + weaponSlot.GetComponent<UIEquipmentSlot>().label.text
                + "\" (icon " + weaponSlot.GetComponent<UIEquipmentSlot>().icon.spriteName + ")"
                + "; bag slot shows \"" + bagSlot.GetComponent<UIStorageSlot>().label.text + "\"");
        }

        static string Name(InvGameItem item)
        {
            return (item != null) ? item.name : "nothing";
        }
    }
}
