using System;
using UnityEngine;

/// <summary>
/// One missile in the shop: shows it, and equips it when owned or buys it with coins when pressed.
/// </summary>
public class CShopItemMissile : CBaseComponent
{
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UISprite IconSprite;
    public UILabel CostLabel;
    public UIButton BuyButton;

    private EMissileType m_eMissile = EMissileType.Nil;

    private CMissileData Data
    {
        get { return CMissileDataManager.msr_aMissileDatas[(int)m_eMissile]; }
    }

    public void vInitialize(EMissileType p_eMissile)
    {
        m_eMissile = p_eMissile;

        NameLabel.text = Data.strGetName();
        DescLabel.text = Data.strGetDesc();
        IconSprite.spriteName = Data.strIconID;

        vRefresh();
    }

    public void vRefresh()
    {
        bool fOwned = CGlobals.Profile.fMissileHas(m_eMissile);

        if (CGlobals.Profile.eEquippedMissile == m_eMissile)
            CostLabel.text = "Equipped";
        else if (fOwned)
            CostLabel.text = "Owned";
        else
            CostLabel.text = Data.unCost.ToString();

        // An owned missile can be equipped; another one only bought when the coins cover it.
        BuyButton.isEnabled = fOwned || CGlobals.Profile.unCoins >= Data.unCost;
    }

    public void vOnPressed()
    {
        if (CGlobals.Profile.fMissileHas(m_eMissile))
        {
            CGlobals.Profile.eEquippedMissile = m_eMissile;
        }
        else if (CGlobals.Profile.unCoins >= Data.unCost)
        {
            CGlobals.Profile.unCoins -= Data.unCost;
            CGlobals.Profile.vUnlockMissile(m_eMissile);
            CGlobals.Profile.eEquippedMissile = m_eMissile;
            CShop.Instance.vPlayVFX();
        }
        else
        {
            return;
        }

        CShop.Instance.vRefreshAll();
    }
}
