using UnityEngine;
using static CBuild;

/// <summary>
/// The splash and main menu scenes, and the popup and shop prefabs, with the objects their scripts
/// look up or bind.
/// </summary>
public static class CMenuScenes
{
    public static void vRegister( )
    {
        EngineHost.goRegisterPrefab( "Popup/Info", ( ) => tPopup<CPopup>( "PopupInfo" ).gameObject );
        EngineHost.goRegisterPrefab( "Popup/One", ( ) => goButtons( tPopup<CPopupOne>( "PopupOne" ), 1 ) );
        EngineHost.goRegisterPrefab( "Popup/Two", ( ) => goButtons( tPopup<CPopupTwo>( "PopupTwo" ), 2 ) );
        EngineHost.goRegisterPrefab( "Popup/Three", ( ) => goButtons( tPopup<CPopupThree>( "PopupThree" ), 3 ) );
        EngineHost.goRegisterPrefab( "Popup/Missions", goMissions );
        EngineHost.goRegisterPrefab( "Popup/Settings", goSettings );
        EngineHost.goRegisterPrefab( "Popup/Facebook", goFacebook );
        EngineHost.goRegisterPrefab( "Popup/Twitter", goTwitter );
        EngineHost.goRegisterPrefab( "Popup/Shop", goShop );

        EngineHost.vRegisterScene( "scn_Splash", vBuildSplash );
        EngineHost.vRegisterScene( "scn_MainMenu", vBuildMainMenu );
    }

    ////////////
    // Scenes //
    ////////////

    private static void vBuildSplash( )
    {
        GameObject t_Globals = goNew( "Globals" );
        t_Globals.AddComponent<CGlobals>( );
        AudioSource t_Music = t_Globals.AddComponent<AudioSource>( );
        t_Music.clip = clipNew( "Music", 90f );
        t_Music.loop = true;
        t_Music.volume = 0f;
        twAdd<TweenVolume>( t_Globals, 1f );
        t_Globals.AddComponent<CMusicBox>( );

        goNew( "SceneManager" ).AddComponent<SMSceneManager>( );
        Object.Instantiate( Resources.Load( "Popup/Shop" ) );
        goNew( "Splash" ).AddComponent<CSplashScreen>( );
    }

    private static void vBuildMainMenu( )
    {
        GameObject t_Root = goNew( "MainMenu" );
        CMainMenuScreen t_Menu = t_Root.AddComponent<CMainMenuScreen>( );
        t_Menu.ThisWidget = t_Root.AddComponent<UIWidget>( );
        t_Menu.BackButtonSFX = clipNew( "BackButtonSFX" );
        t_Menu.PlayButton = btnNew( "PlayButton", t_Root, t_Menu.vOnPlayPressed );
        t_Menu.ShopButton = btnNew( "ShopButton", t_Root, t_Menu.vOnShopPressed );
        t_Menu.OptionsButton = btnNew( "OptionsButton", t_Root, t_Menu.vOnOptionsPressed );
        t_Menu.AchievementsButton = btnNew( "AchievementsButton", t_Root, t_Menu.vOnAchievementsPressed );
        t_Menu.LeaderboardsButton = btnNew( "LeaderboardsButton", t_Root, t_Menu.vOnLeaderboardsPressed );
        t_Menu.RateButton = btnNew( "RateButton", t_Root, t_Menu.vOnRatePressed );

        t_Menu.SocialWidget = tNew<UIWidget>( "SocialWidget", t_Root );
        GameObject t_Social = t_Menu.SocialWidget.gameObject;
        t_Menu.FacebookButton = btnNew( "FacebookButton", t_Social, t_Menu.vOnFacebookPressed );
        t_Menu.TwitterButton = btnNew( "TwitterButton", t_Social, t_Menu.vOnTwitterPressed );
        t_Menu.EveryplayButton = btnNew( "EveryplayButton", t_Social, t_Menu.vOnEveryplayPressed );
    }

    ////////////
    // Popups //
    ////////////

    private static T tPopup<T>( string p_strName ) where T : CPopup
    {
        GameObject t_Root = goNew( p_strName );
        T t_Popup = t_Root.AddComponent<T>( );
        t_Popup.Tweener = twFadeIn( t_Root, 0.25f );
        t_Popup.HeaderLabel = lblNew( "HeaderLabel", t_Root );
        t_Popup.BodyLabel = lblNew( "BodyLabel", t_Root );
        t_Popup.BackButton = btnNew( "BackButton", t_Root, t_Popup.vCancel );
        t_Popup.BackButtonSFX = clipNew( "BackButtonSFX" );
        return t_Popup;
    }

    /// <summary>
    /// Adds Button1 up to ButtonN, each with its label, wired to vButton1 up to vButtonN.
    /// </summary>
    private static GameObject goButtons( CPopupOne p_Popup, int p_nButtons )
    {
        GameObject t_Root = p_Popup.gameObject;
        p_Popup.ButtonLabel1 = lblNew( "ButtonLabel1", btnNew( "Button1", t_Root, p_Popup.vButton1 ).gameObject );
        if( p_nButtons > 1 )
        {
            CPopupTwo t_Two = (CPopupTwo)p_Popup;
            t_Two.ButtonLabel2 = lblNew( "ButtonLabel2", btnNew( "Button2", t_Root, t_Two.vButton2 ).gameObject );
        }
        if( p_nButtons > 2 )
        {
            CPopupThree t_Three = (CPopupThree)p_Popup;
            t_Three.ButtonLabel3 = lblNew( "ButtonLabel3", btnNew( "Button3", t_Root, t_Three.vButton3 ).gameObject );
        }
        return t_Root;
    }

    private static GameObject goMissions( )
    {
        CPopupMissions t_Missions = tPopup<CPopupMissions>( "PopupMissions" );
        goButtons( t_Missions, 2 );
        t_Missions.ButtonLabel1.text = "Classic";
        t_Missions.ButtonLabel2.text = "Unicorn";
        return t_Missions.gameObject;
    }

    private static GameObject goSettings( )
    {
        GameObject t_Root = goNew( "PopupSettings" );
        CPopupOptions t_Options = t_Root.AddComponent<CPopupOptions>( );
        t_Options.Tweener = twFadeIn( t_Root, 0.25f );
        t_Options.BackButtonSFX = clipNew( "BackButtonSFX" );
        btnNew( "RestoreButton", t_Root, t_Options.vOnRestorePressed );
        btnNew( "SupportButton", t_Root, t_Options.vOnSupportPressed );
        btnNew( "TermsButton", t_Root, t_Options.vOnTermsPressed );
        btnNew( "PrivacyButton", t_Root, t_Options.vOnPrivacyPressed );
        btnNew( "EulaButton", t_Root, t_Options.vOnEulaPressed );
        btnNew( "BackButton", t_Root, t_Options.vCancel );
        return t_Root;
    }

    private static GameObject goFacebook( )
    {
        GameObject t_Root = goNew( "PopupFacebook" );
        CPopupFacebook t_Popup = t_Root.AddComponent<CPopupFacebook>( );
        t_Popup.Tweener = twFadeIn( t_Root, 0.25f );
        t_Popup.BackButton = btnNew( "BackButton", t_Root, t_Popup.vCancel );
        t_Popup.ProfileTexture = tNew<UITexture>( "ProfileTexture", t_Root );

        t_Popup.WidgetSettings = tNew<UIWidget>( "WidgetSettings", t_Root );
        GameObject t_Settings = t_Popup.WidgetSettings.gameObject;
        t_Popup.SettingsHeaderLabel = lblNew( "SettingsHeaderLabel", t_Settings );
        t_Popup.SettingsBodyLabel = lblNew( "SettingsBodyLabel", t_Settings );
        t_Popup.ButtonConnect = btnNew( "ButtonConnect", t_Settings, t_Popup.vOnLoginPressed );

        t_Popup.WidgetPost = tNew<UIWidget>( "WidgetPost", t_Root );
        GameObject t_Post = t_Popup.WidgetPost.gameObject;
        t_Popup.InputPost = tNew<UIInput>( "InputPost", t_Post );
        t_Popup.InputPost.onChange.Add( new EventDelegate( t_Popup.vOnPostChanged ) );
        t_Popup.ButtonPost = btnNew( "ButtonPost", t_Post, t_Popup.vOnPostPressed );
        return t_Root;
    }

    private static GameObject goTwitter( )
    {
        GameObject t_Root = goNew( "PopupTwitter" );
        CPopupTwitter t_Popup = t_Root.AddComponent<CPopupTwitter>( );
        t_Popup.Tweener = twFadeIn( t_Root, 0.25f );
        t_Popup.BackButton = btnNew( "BackButton", t_Root, t_Popup.vCancel );

        t_Popup.WidgetSettings = tNew<UIWidget>( "WidgetSettings", t_Root );
        GameObject t_Settings = t_Popup.WidgetSettings.gameObject;
        t_Popup.SettingsHeaderLabel = lblNew( "SettingsHeaderLabel", t_Settings );
        t_Popup.SettingsBodyLabel = lblNew( "SettingsBodyLabel", t_Settings );
        t_Popup.ButtonConnect = btnNew( "ButtonConnect", t_Settings, t_Popup.vOnLoginPressed );

        t_Popup.WidgetPost = tNew<UIWidget>( "WidgetPost", t_Root );
        GameObject t_Post = t_Popup.WidgetPost.gameObject;
        t_Popup.PostLengthLabel = lblNew( "PostLengthLabel", t_Post );
        t_Popup.InputPost = tNew<UIInput>( "InputPost", t_Post );
        t_Popup.InputPost.onChange.Add( new EventDelegate( t_Popup.vOnTweetChanged ) );
        t_Popup.ButtonPost = btnNew( "ButtonPost", t_Post, t_Popup.vOnTweetPressed );
        return t_Root;
    }

    //////////
    // Shop //
    //////////

    private static GameObject goShop( )
    {
        GameObject t_Root = goNew( "Shop" );
        CShop t_Shop = t_Root.AddComponent<CShop>( );
        t_Shop.ThisWidget = t_Root.AddComponent<UIPanel>( );
        t_Shop.ThisWidget.alpha = 0f;
        t_Shop.CoinLabel = lblNew( "CoinLabel", t_Root );
        t_Shop.PurchaseSFX = clipNew( "PurchaseSFX" );

        t_Shop.MissilePrefab = shopMissilePrefab( );
        t_Shop.ConsumablePrefab = shopConsumablePrefab( );
        t_Shop.IapPrefab = shopIAPPrefab( );
        t_Shop.MissileGrid = tNew<UIGrid>( "MissileGrid", t_Root );
        t_Shop.ConsumableGrid = tNew<UIGrid>( "ConsumableGrid", t_Root );
        t_Shop.IapGrid = tNew<UIGrid>( "IapGrid", t_Root );

        EventDelegate.Callback[] t_acbPanes = { t_Shop.vMissilesPressed, t_Shop.vConsumablesPressed, t_Shop.vIAPPressed };
        UIGrid[] t_aGrids = { t_Shop.MissileGrid, t_Shop.ConsumableGrid, t_Shop.IapGrid };
        for( int i = 0; i < 3; i++ )
        {
            UIToggle t_Toggle = tNew<UIToggle>( "PaneToggle" + ( i + 1 ), t_Root );
            t_Toggle.group = 1;
            t_Toggle.value = i == 0;
            t_Toggle.onChange.Add( new EventDelegate( t_acbPanes[ i ] ) );
            t_Toggle.gameObject.AddComponent<UIToggledObjects>( ).activate.Add( t_aGrids[ i ].gameObject );
            t_Shop.PaneToggles[ i ] = t_Toggle;
            t_Shop.PurchaseVFX[ i ] = tNew<ParticleSystem>( "PurchaseVFX" + ( i + 1 ), t_Root );
        }

        btnNew( "BackButton", t_Root, t_Shop.vOnBackPressed );
        return t_Root;
    }

    private static CShopItemMissile shopMissilePrefab( )
    {
        return EngineHost.goRegisterPrefab( "Shop/MissileItem", ( ) =>
        {
            GameObject t_Root = goNew( "MissileItem" );
            CShopItemMissile t_Item = t_Root.AddComponent<CShopItemMissile>( );
            t_Item.NameLabel = lblNew( "NameLabel", t_Root );
            t_Item.DescLabel = lblNew( "DescLabel", t_Root );
            t_Item.IconSprite = tNew<UISprite>( "IconSprite", t_Root );
            t_Item.CostLabel = lblNew( "CostLabel", t_Root );
            t_Item.BuyButton = btnNew( "BuyButton", t_Root, t_Item.vOnPressed );
            return t_Root;
        } ).GetComponent<CShopItemMissile>( );
    }

    private static CShopItemConsumable shopConsumablePrefab( )
    {
        return EngineHost.goRegisterPrefab( "Shop/ConsumableItem", ( ) =>
        {
            GameObject t_Root = goNew( "ConsumableItem" );
            CShopItemConsumable t_Item = t_Root.AddComponent<CShopItemConsumable>( );
            t_Item.NameLabel = lblNew( "NameLabel", t_Root );
            t_Item.DescLabel = lblNew( "DescLabel", t_Root );
            t_Item.IconSprite = tNew<UISprite>( "IconSprite", t_Root );
            t_Item.CostLabel = lblNew( "CostLabel", t_Root );
            t_Item.CountLabel = lblNew( "CountLabel", t_Root );
            t_Item.BuyButton = btnNew( "BuyButton", t_Root, t_Item.vOnPressed );
            return t_Root;
        } ).GetComponent<CShopItemConsumable>( );
    }

    private static CShopItemIAP shopIAPPrefab( )
    {
        return EngineHost.goRegisterPrefab( "Shop/IAPItem", ( ) =>
        {
            GameObject t_Root = goNew( "IAPItem" );
            CShopItemIAP t_Item = t_Root.AddComponent<CShopItemIAP>( );
            t_Item.NameLabel = lblNew( "NameLabel", t_Root );
            t_Item.DescLabel = lblNew( "DescLabel", t_Root );
            t_Item.IconSprite = tNew<UISprite>( "IconSprite", t_Root );
            t_Item.CostLabel = lblNew( "CostLabel", t_Root );
            t_Item.BuyButton = btnNew( "BuyButton", t_Root, t_Item.vOnPressed );
            return t_Root;
        } ).GetComponent<CShopItemIAP>( );
    }
}
