// Test of the inventory example (examples/Inventory): the listed items are equipped, a click adds a random
// item, clicking the bag slot, the weapon slot and the bag slot swaps the bag's axe with the worn weapon, and
// the attachment point holds a copy of the model.
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class InventoryExampleTests
    {
        [Fact]
        public void EquipsClicksSwapsAndAttaches()
        {
            StringWriter output = new StringWriter();
            InventoryExample.Program.Run(output);
            string text = output.ToString();

            Assert.Contains("removed itself: True", text);
            Assert.Matches(@"equipped Weapon: \w+ Sword \(level \d+\)", text);
            Assert.Matches(@"equipped Shield: \w+ Shield", text);
            Assert.Matches(@"equipped Head: \w+ Helmet", text);
            Assert.Matches(@"random item equipped: \w+ \w+ \(level \d+\) \((Weapon|Shield|Head|Feet)\)", text);
            Assert.Matches(@"clicked BagSlot0: held Plain Axe \(level 1\)", text);
            Assert.Matches(@"clicked WeaponSlot: held \w+ \w+ \(level \d+\); weapon slot shows ""Plain Axe \(level 1\)"" \(icon axe\)", text);
            Assert.Matches(@"clicked BagSlot0: held nothing; weapon slot shows ""Plain Axe \(level 1\)"" \(icon axe\); bag slot shows ""\w+ \w+ \(level \d+\)""", text);
            Assert.Contains("attached: Sword(Clone) under RightHand at (0.5, 1.0, 0.0), same prefab again keeps it: True", text);
        }
    }
}
