/*
 * Shows one power-up for sale and buys it with coins from the shared profile in CGlobals.
 * vInitialize must run first, because Data indexes the consumable table by the stored power-up,
 * and Nil is -1. A purchase takes the cost, adds one to the held count, then has CShop refresh
 * every item.
 */
using System;
using UnityEngine;

/// <summary>
/// One power-up in the shop: shows it with the count held, and buys one with coins when pressed.
/// </summary>
public class CShopItemConsumable : CBaseComponent
{
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UISprite IconSprite;
    public UILabel CostLabel;
    public UILabel CountLabel;
    public UIButton BuyButton;

    private EConsumable m_eConsumable = EConsumable.Nil;

    private CConsumableData Data
    {
        get { return CConsumableDataManager.msr_aConsumableDatas[(int)m_eConsumable]; }
    }

    public void vInitialize(EConsumable p_eConsumable)
    {
        m_eConsumable = p_eConsumable;

        NameLabel.text = Data.strGetName();
        DescLabel.text = Data.strGetDesc();
        IconSprite.spriteName = Data.strIconID;
        CostLabel.text = Data.unCost.ToString();

        vRefresh();
    }

    public void vRefresh()
    {
        CountLabel.text = "X " + CGlobals.Profile.unConsumableCount(m_eConsumable).ToString();
        BuyButton.isEnabled = CGlobals.Profile.unCoins >= Data.unCost;
    }

    public void vOnPressed()
    {
        // This is the same test vRefresh uses for the button, so a press with too few coins leaves
        // the profile unchanged.
        if (CGlobals.Profile.unCoins < Data.unCost)
            return;

        CGlobals.Profile.unCoins -= Data.unCost;
        CGlobals.Profile.vIncrementConsumable(m_eConsumable, 1);
        CShop.Instance.vPlayVFX();

        CShop.Instance.vRefreshAll();
    }
}
