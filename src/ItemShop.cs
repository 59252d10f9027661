/*
 * Turns store product IDs into inventory grants. buyItem strips the bundle prefix, matches a
 * keyword, and passes the leftover text as a count to a buy method. That method adds food to Data,
 * equipment through addEquip, or fever candy and speakers to PurchasedItemState.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour
{

    public void buyItem(string productId)
    {

        // Keywords are tested in this order and the first match wins. The keyword is then removed,
        // so "fish10" becomes buyFishFood("10") and adds 10. IDs that match no keyword do nothing.
        string vals = productId.Replace(Property.BundleIdentifier + ".", string.Empty);
        if (vals.IndexOf("fish") >= 0)
        {
            buyFishFood(vals.Replace("fish", ""));
        }
        else if (vals.IndexOf("honey") >= 0)
        {
            buyInsectFood(vals.Replace("honey", ""));
        }
        else if (vals.IndexOf("drink") >= 0)
        {
            buyDrinkFood(vals.Replace("drink", ""));
        }
        else if (vals.IndexOf("shovel") >= 0)
        {
            buyShovel(vals.Replace("shovel", ""));
        }
        else if (vals.IndexOf("pickax") >= 0)
        {
            buyPickax(vals.Replace("pickax", ""));
        }
        else if (vals.IndexOf("drill") >= 0)
        {
            buyDrill(vals.Replace("drill", ""));
        }

    }

    public void buyFishFood(string num)
    {
        // int.Parse throws FormatException if the leftover text is not a plain integer, such as an
        // empty string.
        int iNum = int.Parse(num);
        Data.AddFishFoodCount(iNum);
    }
    public void buyInsectFood(string num)
    {
        int iNum = int.Parse(num);
        Data.AddInsectFoodCount(iNum);
    }
    public void buyDrinkFood(string num)
    {
        int iNum = int.Parse(num);
        Data.AddDrinkFoodCount(iNum);
    }
    public void buyShovel(string num)
    {
        int iNum = int.Parse(num);
        addEquip(EquipmentParam.ID.SHOVEL_HIGH, iNum);

    }

    public void buyPickax(string num)
    {
        int iNum = int.Parse(num);
        addEquip(EquipmentParam.ID.PICKAX_HIGH, iNum);
    }

    public void buyDrill(string num)
    {
        int iNum = int.Parse(num);
        addEquip(EquipmentParam.ID.DRILL, iNum);
    }
    public void addEquip(EquipmentParam.ID id, int num)
    {
        // A first piece of equipment starts at full durability from its parameter. Equipment
        // already owned keeps its current hit points and only the count grows.
        if (Data.GetEquipCount(id) == 0)
        {
            Data.SetEquipHitPoint(id, ParamMan.Get().GetEquipParam((int)id).DurablePoint);
        }

        Data.AddEquipCount(id, num);
    }
    public void buyFeverCandy(string num)
    {
        int iNum = int.Parse(num);
        PurchasedItemState.addFeverCandyNum(iNum);
    }

    public void buySpeaker(string spType) // spType == FR,FL,BR,BL
    {



        // Any code other than these four changes nothing.
        switch (spType)
        {
            case "FR":
                PurchasedItemState.setSpeakerState(PurchasedItemState.Speaker.FR, 1);
                break;

            case "FL":
                PurchasedItemState.setSpeakerState(PurchasedItemState.Speaker.FL, 1);
                break;

            case "BR":
                PurchasedItemState.setSpeakerState(PurchasedItemState.Speaker.BR, 1);
                break;

            case "BL":
                PurchasedItemState.setSpeakerState(PurchasedItemState.Speaker.BL, 1);
                break;
        }

    }
    private void showSpeaker()
    {

    }


}
