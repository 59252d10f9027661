// Purchases come back from the billing helper through ItemShop.buyItem, a message target.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// The message goes to the scene object named ItemShop, built by Scenes.Start inside the
        /// test process. Each call is one purchase callback.
        /// </summary>
        static void Deliver(string product)
        {
            GameObject.Find("ItemShop").SendMessage("buyItem", Property.BundleIdentifier + "." + product);
        }

        [Fact]
        public void FoodPurchasesAddTheirCountToTheSave()
        {
            Scenes.Start();
            Deliver("fish10");
            Deliver("fish10");
            Deliver("honey3");
            // Two fish10 deliveries add 10 each, making 20. The honey3 delivery adds 3 insect
            // food, and drink stays untouched.
            Assert.Equal(20, Data.GetFishFoodCount());
            Assert.Equal(3, Data.GetInsectFoodCount());
            Assert.Equal(0, Data.GetDrinkFoodCount());
        }

        [Fact]
        public void AToolBoughtFirstStartsAtFullDurabilityAndAnotherKeepsTheWear()
        {
            Scenes.Start();
            // Full durability is read from the equipment parameter table for SHOVEL_HIGH.
            int full = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_HIGH).DurablePoint;
            Deliver("shovel1");
            Assert.Equal(1, Data.GetEquipCount(EquipmentParam.ID.SHOVEL_HIGH));
            Assert.Equal(full, Data.GetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH));

            // Taking one point off marks wear that a second purchase must not reset.
            Data.SetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH, full - 1);
            Deliver("shovel1");
            Assert.Equal(2, Data.GetEquipCount(EquipmentParam.ID.SHOVEL_HIGH));
            // After the second purchase the count is 2, but the hit points keep the wear instead
            // of returning to full.
            Assert.Equal(full - 1, Data.GetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH));
        }
    }
}
