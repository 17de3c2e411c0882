/*
 * Applies an item by its table ID. It reads the item's type and its two values from BF_Table, then
 * changes BF_DataManager's player data or raises EventManager events. Random boxes and packages
 * look up a box table through the item's value1 and pass each resulting item ID back into ItemUse,
 * so one box can grant hints, levels or further boxes. Random rolls are weighted: each entry's
 * prob becomes a contiguous range, and a roll in 0 to sum-1 picks the entry whose range holds it.
 * GetRandomBoxItemID makes the same roll but only reports the item ID without granting it.
 */
using UnityEngine;
using EVVONEX;

public class ItemManager : MonoBehaviour 
{
    private static int _lang = 0;
    private static double _duration;

    private void Awake()
    {
        _lang = BF_App.Instance.LoadLanguage();
    }

    /// <summary>
    /// Every call reports its item ID through SetUsedItemID first, including the nested calls made
    /// for box contents, so listeners see each granted item in turn.
    /// </summary>
    public static void ItemUse(int itemID)
    {                
        // 사용한 아이템 ID를 이벤트로 전달
        EventManager.SetUsedItemID(itemID);

        // 아이템 종류에 따른 운용
        switch ((ItemType)BF_Table.Instance.GetTblItem(itemID).itemType)
        {
            case ItemType.Hint:
                // The hint amount is drawn between the item's value1 and value2, added to the
                // stored count, and announced with SetChangedHint so hint displays refresh.
                int hint = Random.RandomRange(BF_Table.Instance.GetTblItem(itemID).value1, BF_Table.Instance.GetTblItem(itemID).value2);
                BF_DataManager.Instance.playerData._hintsNum += hint;
                EventManager.SetChangedHint();
                break;

            case ItemType.Level:
                // For level items, value1 is used directly as the index into _levelInfo. The data
                // is saved before SetLevelUnlocked fires, so Level buttons redraw from the
                // unlocked state.
                int levelID = BF_Table.Instance.GetTblItem(itemID).value1;
                BF_DataManager.Instance.playerData._levelInfo[levelID].islock = false;
                BF_DataManager.Instance.SavePlayerLocalData();
                EventManager.SetLevelUnlocked();
                break;

            case ItemType.RandomBox:              
                // For random boxes, value2 is the number of rolls and value1 selects the box table
                // inside OpenRandomBox.
                int dropnum = BF_Table.Instance.GetTblItem(itemID).value2;
                OpenRandomBox(itemID,dropnum);
                break;

            case ItemType.Pakage:
                OpenPackageBox(itemID);
                break;
  
            case ItemType.ADREMOVE:
                // Sets the no-ads flag, hides the banner at once and persists the flag.
                BF_DataManager.Instance.playerData._noADs = true;
                AdMobManager.instance.HideBannerAd();
                BF_DataManager.Instance.SavePlayerLocalData();
                break;
            case ItemType.Life:
                int AddLife = Random.RandomRange(BF_Table.Instance.GetTblItem(itemID).value1, BF_Table.Instance.GetTblItem(itemID).value2);                
                // The life amount is not stored in player data; it is only passed on through the
                // event.
                EventManager.SetSudoku_AddLife(AddLife);
                break;
            default:
                break;
                
        }


    }

    /// <summary>
    /// A zero-weight entry gets an empty range: with weights 10 and 0 the second range is 10..9, so
    /// it can never be chosen. Each roll calls ItemUse for the entry it lands on.
    /// </summary>
    private static  void OpenRandomBox(int itemID,int dropnum)
    {
        int _drops = BF_Table.Instance.GetTblRandomBox( BF_Table.Instance.GetTblItem(itemID).value1).RandomItem.Length;
        int probSumMax = 0;
        RandomItem[] randomItems = BF_Table.Instance.GetTblRandomBox(BF_Table.Instance.GetTblItem(itemID).value1).RandomItem;
        probTable[] prob = new probTable[_drops];

        for (int i = 0; i < _drops; i++)
        {
            // Entry ranges are built end to end: weights 10 and 20 give 0..9 and 10..29 while
            // probSumMax is 30.
            if (i == 0)
            {
                prob[i].probMin = 0;
                prob[i].probMax = randomItems[i].prob - 1;
            }
            else
            {
                prob[i].probMin = prob[i - 1].probMax + 1;
                prob[i].probMax = prob[i - 1].probMax + randomItems[i].prob;
            }

            prob[i].itemID = randomItems[i].itemID;
            probSumMax += randomItems[i].prob;
        }

        for (int j = 0; j < dropnum; j++)
        {
            // Range(0, probSumMax) excludes probSumMax, so with weights 10 and 20 the roll is
            // 0..29 and the first entry gets 10 of 30 values.
            int ran = UnityEngine.Random.Range(0, probSumMax);

            for (int i = 0; i < _drops; i++)
            {
                if (ran >= prob[i].probMin && ran <= prob[i].probMax)
                {
                    ItemUse(prob[i].itemID);               
                }
            }      
        }
    }

    /// <summary>
    /// Only the last roll's result is kept. With dropnum 3, the item of the third roll is returned;
    /// with dropnum 0 the method returns 0.
    /// </summary>
    public static int GetRandomBoxItemID(int itemID, int dropnum)
    {
        int _drops = BF_Table.Instance.GetTblRandomBox(BF_Table.Instance.GetTblItem(itemID).value1).RandomItem.Length;
        int probSumMax = 0;
        int _itemId = 0;
        RandomItem[] randomItems = BF_Table.Instance.GetTblRandomBox(BF_Table.Instance.GetTblItem(itemID).value1).RandomItem;
        probTable[] prob = new probTable[_drops];

        for (int i = 0; i < _drops; i++)
        {
            if (i == 0)
            {
                prob[i].probMin = 0;
                prob[i].probMax = randomItems[i].prob - 1;
            }
            else
            {
                prob[i].probMin = prob[i - 1].probMax + 1;
                prob[i].probMax = prob[i - 1].probMax + randomItems[i].prob;
            }

            prob[i].itemID = randomItems[i].itemID;
            probSumMax += randomItems[i].prob;
        }

        for (int j = 0; j < dropnum; j++)
        {
            int ran = UnityEngine.Random.Range(0, probSumMax);

            for (int i = 0; i < _drops; i++)
            {
                if (ran >= prob[i].probMin && ran <= prob[i].probMax)
                {
                    _itemId = prob[i].itemID;
                }
            }
        }
        return _itemId;
    }

    /// <summary>
    /// Package boxes do not roll. Every listed entry is granted once through ItemUse, in table
    /// order, whatever its weight.
    /// </summary>
    private static void OpenPackageBox(int itemID)
    {      
        int _drops = BF_Table.Instance.GetTblRandomBox(BF_Table.Instance.GetTblItem(itemID).value1).RandomItem.Length;
        int probSumMax = 0;      
        RandomItem[] randomItems = BF_Table.Instance.GetTblRandomBox(BF_Table.Instance.GetTblItem(itemID).value1).RandomItem;
        probTable[] prob = new probTable[_drops];

        for (int i = 0; i < _drops; i++)
        {
            if (i == 0)
            {
                prob[i].probMin = 0;
                prob[i].probMax = randomItems[i].prob;
            }
            else
            {
                prob[i].probMin = prob[i - 1].probMax + 1;
                prob[i].probMax = prob[i - 1].probMax + randomItems[i].prob;
            }

            prob[i].itemID = randomItems[i].itemID;
            probSumMax += randomItems[i].prob;
        }

        for (int i = 0; i < _drops; i++)
         {
             ItemUse(prob[i].itemID);   
         }

        
    }
  
}
