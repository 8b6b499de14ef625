/*
 * Runs a shop popup as one persistent instance. vOpenShop either reuses Instance or instantiates
 * the prefab from Resources, and the new object's Awake registers itself as Instance. The shop is
 * shown and hidden only through the panel alpha, so closing hides it and never destroys it. Start
 * fills the missile, consumable and IAP grids once, and vSlowUpdate copies the profile's coin
 * count into the label. A close callback is stored statically per open and fired at most once by
 * vCloseShop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class CShop : CBaseComponent
{
    public enum EShopPane
    {
        Missiles,
        Consumables,
        IAP,

        /// <summary>
        /// Sentinel value that sizes PaneToggles and, in vOpenShop, means "leave the selected tab
        /// as it is".
        /// </summary>
        Max
    }

    private const string RESOURCE_NAME = "Popup/Shop";
    private const string OBJECT_NAME = "+ SHOP";
    /// <summary>
    /// Only one callback is held, so a second open before closing replaces the first callback
    /// without calling it.
    /// </summary>
    private static Callback ms_cbClosed = null;

    public UIPanel ThisWidget;
    public UILabel CoinLabel;

    public CShopItemMissile MissilePrefab;
    public UIGrid MissileGrid;
    public CShopItemConsumable ConsumablePrefab;
    public UIGrid ConsumableGrid;
    public CShopItemIAP IapPrefab;
    public UIGrid IapGrid;

    public AudioClip PurchaseSFX;
    public ParticleSystem[] PurchaseVFX = new ParticleSystem[3];
    public UIToggle[] PaneToggles = new UIToggle[(int)EShopPane.Max];

    private List<CShopItemMissile> m_lstMissiles = new List<CShopItemMissile>();
    private List<CShopItemConsumable> m_lstConsumables = new List<CShopItemConsumable>();
    private List<CShopItemIAP> m_lstIAP = new List<CShopItemIAP>();

    public static bool fVisible
    {
        get
        {
            // Unity's bool conversion treats a destroyed object as absent as well as a null one,
            // so fVisible is then false.
            if (Instance == false)
                return false;

            else
                return !(Instance.ThisWidget.alpha == 0.0f);
        }
    }

    public static CShop Instance
    {
        get;
        private set;
    }

    public static void vOpenShop(CShop.EShopPane p_eShopPane = EShopPane.Max, Callback p_cbClosed = null)
    {
		ms_cbClosed = p_cbClosed;
	
        if (Instance)
            Instance.vOpen();
        else
        {
            // Awake on the new CShop runs during Instantiate and already sets Instance, so the
            // next assignment stores the same object.
            GameObject newShopGameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(RESOURCE_NAME), Vector3.zero, Quaternion.identity);
            CShop newShop = newShopGameObject.GetComponent<CShop>();

            Instance = newShop;
            Instance.vOpen();

        }

        if (p_eShopPane != EShopPane.Max)
        {
            // The enum values index PaneToggles directly, so the toggle array order must match
            // EShopPane.
            Instance.PaneToggles[(int)p_eShopPane].value = true;
        }
    }

    public static void vCloseShop()
    {
        // The callback runs before the panel hides and is cleared at once, so repeated closes fire
        // it only once.
        if(ms_cbClosed != null)
		{
			ms_cbClosed();
			ms_cbClosed = null;
		}
		
		if (Instance)
            Instance.vClose();
    }

    void Awake()
    {
        // The shop survives scene loads, which is why later opens reuse Instance and create no
        // duplicate.
        DontDestroyOnLoad(this);
        Instance = this;
    }

    void Start()
    {
        // The grids are built once per instance; reopening does not rebuild them, so rows change
        // only through vRefreshAll.
        vSetupMissiles();
        vSetupConsumables();
        vSetupIAP();

        StartCoroutine(coUpdate(4f));
    }

    protected override void vSlowUpdate()
    {
        CoinLabel.text = CGlobals.Profile.unCoins.ToString();
    }

    void vSetupMissiles()
    {
        // Setup Grid
        for (Int32 i = 0; i < (int)EMissileType.Max; i++)
        {
            // Missiles flagged as hidden get no row, so m_lstMissiles can hold fewer items than
            // EMissileType has values.
            if (CMissileDataManager.msr_aMissileDatas[i].fShowInShop == false)
                continue;

            GameObject newMissile = NGUITools.AddChild(MissileGrid.gameObject, MissilePrefab._gameobject);
            CShopItemMissile shopMissileComponent = newMissile.GetComponent<CShopItemMissile>();
            shopMissileComponent.vInitialize((EMissileType)i);

            // Store it
            m_lstMissiles.Add(shopMissileComponent);
        }
        MissileGrid.Reposition();
    }

    void vSetupConsumables()
    {
        // Setup Grid
        for (Int32 i = 0; i < (int)EConsumable.Max; i++)
        {
            GameObject newConsumable = NGUITools.AddChild(ConsumableGrid.gameObject, ConsumablePrefab._gameobject);
            CShopItemConsumable shopConsumableComponent = newConsumable.GetComponent<CShopItemConsumable>();
            shopConsumableComponent.vInitialize((EConsumable)i);

            // Store it
            m_lstConsumables.Add(shopConsumableComponent);
        }
        ConsumableGrid.Reposition();
    }

    void vSetupIAP()
    {
        // Setup Grid
        for (Int32 i = 0; i < 9; i++)
        {
            GameObject newIAP = NGUITools.AddChild(IapGrid.gameObject, IapPrefab._gameobject);
            CShopItemIAP shopIAPComponent = newIAP.GetComponent<CShopItemIAP>();
            shopIAPComponent.vInitialize((EIAPType)i);

            // Store it
            m_lstIAP.Add(shopIAPComponent);
        }
        IapGrid.Reposition();
    }

    public void vMissilesPressed()
    {
        // Toggles report both selecting and deselecting, so this check logs only the tab that
        // became active.
        if (UIToggle.current.value == true)
        {
            FlurryCombo.vLogEvent("menu_store_rockettab");
        }
    }

    public void vConsumablesPressed()
    {
        if (UIToggle.current.value == true)
        {
            FlurryCombo.vLogEvent("menu_store_poweruptab");
        }
    }

    public void vIAPPressed()
    {
        if (UIToggle.current.value == true)
        {
            FlurryCombo.vLogEvent("menu_store_iaptab");
        }
    }

    public void vRefreshAll()
    {
        // Missiles
        for (Int32 i = 0; i < m_lstMissiles.Count; i++)
            m_lstMissiles[i].vRefresh();

        // Consumables
        for (Int32 i = 0; i < m_lstConsumables.Count; i++)
            m_lstConsumables[i].vRefresh();

        // IAP
        for (Int32 i = 0; i < m_lstIAP.Count; i++)
            m_lstIAP[i].vRefresh();
    }

    public void vOnBackPressed()
    {
        // The profile is saved before the close callback runs.
        CSingletonComponent<CGlobals>.Instance.vSaveActiveProfile();
        vCloseShop();
        FlurryCombo.vLogEvent("menu_store_back");
    }

    public void vOpen()
    {
        ThisWidget.alpha = 1.0f;   
    }

    public void vClose()
    {
        ThisWidget.alpha = 0.0f;
    }

    public void vPlayVFX()
    {
        if (PurchaseSFX != null)
        {
            NGUITools.PlaySound(PurchaseSFX);
        }

        for (int i = 0; i < PurchaseVFX.Length; i++)
        {
            if (PurchaseVFX[i] != null)
            {
                PurchaseVFX[i].Play();
            }
        }

        // Saves the profile after each purchase effect, in addition to the save done on back.
        CSingletonComponent<CGlobals>.Instance.vSaveActiveProfile();
    }
}
