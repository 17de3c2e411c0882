/*
 * Shop popup entry for one shop ID. ReFresh follows the shop table to the item, then to its
 * resource, to set the icon, title, description and price. It then sets up the buy button by the
 * item's priceType. Type 1 shows the store's local price for the product, and type 2 clears the
 * button texts; both disable the button when offline. BuyItem casts priceType to Currency and, for
 * the cash case, starts an IAP purchase of the shop's productID. Level sets _ShopID, _levelID and
 * _selectedLevel before showing the popup, and OnEnable redraws for the new ID.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;
using UnityEngine.Events;
using UnityEngine.Purchasing;


public class P3_Shop : MonoBehaviour
{
    

    public Image _Icon;
    public Text _Title;
    public Text _Desc;
    public GameObject _btn;
    public Image _btnIcon;
    public Text _btnTitle;
    public Text _btnText;
    public int _ShopID;
    public int _levelID;

    private Button btn;

    private int itemID;
    public GameObject _selectedLevel;
    private int _lang;

    void Awake()
    {
        // The listener is attached once in Awake, so enabling the popup again does not add a
        // second one.
        btn = _btn.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(BuyItem);
    }

    void Start()
    {
        // Start and OnEnable both wait until the tables are complete, because ReFresh reads them.
        if (BF_Table.Instance.IsTableComplete())
        {          
            ReFresh();
        }
    }

    void OnEnable()
    {
        if (BF_Table.Instance.IsTableComplete())
        {
            ReFresh();
        }
    }

    void OnDisable()
    {

    }

    public void ReFresh()
    {
        _lang = BF_App.Instance.LoadLanguage();
        itemID = BF_Table.Instance.GetTblShop(_ShopID).itemID; //상점에서 아이템 ID를 가져온다.
        int resourceID = BF_Table.Instance.GetTblItem(itemID).resourceID; //아이템에서 리소스ID를 가져온다.
        string ResourceName = BF_Table.Instance.GetTblResource(resourceID).resource.ToString();
        _Icon.sprite = Dradetix_Resource.GetSprite(ResourceName);
        _Title.text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblShop(_ShopID).stringID_Name).language[_lang].str;
        _Desc.text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblShop(_ShopID).stringID_Desc).language[_lang].str;
        // The table price is the default button text; priceType 1 replaces it with the store price
        // or clears it.
        _btnText.text = BF_Table.Instance.GetTblItem(itemID).price.ToString();

        if (BF_Table.Instance.GetTblItem(itemID).priceType == 1)
        {
            _btnIcon.gameObject.SetActive(false);

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Offline, the button is disabled and the price text cleared.
                this.btn.interactable = false;
                _btnText.text = string.Empty;
            }
            else
            {
                this.btn.interactable = true;
                _btnText.text = IAP_manager.GeLocalPrice(BF_Table.Instance.GetTblShop(_ShopID).productID);
            }

        }
        else if (BF_Table.Instance.GetTblItem(itemID).priceType == 2)
        {
            _btnIcon.gameObject.SetActive(false);
            _btnText.text = string.Empty;
            _btnTitle.text = string.Empty;

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                this.btn.interactable = false;
            }
            else
            {
                this.btn.interactable = true;
            }
        }
    }

    private void BuyItem()
    {      
        Currency priceType = (Currency)BF_Table.Instance.GetTblItem(itemID).priceType;
        int itemType = BF_Table.Instance.GetTblItem(itemID).itemType;
        bool _IsOpenRandomBox;
        bool _check = false;


        // Item types 21, 22 and 31 are the ones routed through the random box result popup below.
        if (itemType == 21 || itemType == 22 || itemType == 31)
            _IsOpenRandomBox = true;
        else
            _IsOpenRandomBox = false;


        switch (priceType)
        { 
            case Currency.ByCash:
                string productID = BF_Table.Instance.GetTblShop(_ShopID).productID;

                // A product is treated as missing if it is stored as the literal text "null" or is
                // a real null; either way no purchase starts.
                if (productID != "null" && productID != null)
                {                    
                    IAP_manager.BuyProductID(productID);
                }
                else
                {
                    _check = false;
                }
                break;
            
            case Currency.ByAD:

                break;
        }

        // When _check is set, random-box types open the result popup and then apply the item.
        // Other types are applied directly through ItemUse.
        if (_check == true)
        {
            if (_IsOpenRandomBox == true)
            {
                GameObject _Result = GameObject.Find("Shop_pop").transform.Find("RandomBoxResultpop").gameObject;
                

                if (_Result != null)
                {
                    Dradetix_Popup.instance.ShowSub(_Result);
                    ItemManager.ItemUse(itemID);
                    
                }
            }
            else
            {
                ItemManager.ItemUse(itemID);
            }
        }
    }
}
