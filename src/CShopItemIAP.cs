using System;
using UnityEngine;

/// <summary>
/// One in-app purchase in the shop: shows it with its price, and buys it through the store when
/// pressed; only a paid purchase is redeemed.
/// </summary>
public class CShopItemIAP : CBaseComponent
{
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UISprite IconSprite;
    public UILabel CostLabel;
    public UIButton BuyButton;

    private CIAPData m_Data;

    public void vInitialize(EIAPType p_eIAP)
    {
        m_Data = CIAPDataManager.msr_aIAPData[(int)p_eIAP];

        NameLabel.text = m_Data.strGetName();
        DescLabel.text = m_Data.strGetDesc();
        IconSprite.spriteName = m_Data.strIconID;

        vRefresh();
    }

    public void vRefresh()
    {
        CostLabel.text = m_Data.strCost;
    }

    public void vOnPressed()
    {
        if (m_Data.fConsumableIAP)
            IAP.purchaseConsumableProduct(m_Data.strSKU, vOnPurchased);
        else
            IAP.purchaseNonconsumableProduct(m_Data.strSKU, vOnPurchased);
    }

    private void vOnPurchased(bool p_fPaid, string p_strMessage)
    {
        Debug.Log("vOnPurchased( " + m_Data.strSKU + " ) -> Paid: " + p_fPaid + ", " + p_strMessage);

        if (!p_fPaid)
            return;

        m_Data.vRedeem();
        CShop.Instance.vPlayVFX();
        CShop.Instance.vRefreshAll();
    }
}
