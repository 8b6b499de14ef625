/*
 * Builds the splash and main menu scenes and the popup and shop prefabs in code, registering them
 * with EngineHost. Most popups start from tPopup, which gives them a fade, header, body and back
 * button; goButtons adds numbered buttons, and its casts need the popup's type to provide as many
 * buttons as it is asked for. The Facebook and Twitter popups share vSocialViews and vPostView,
 * which hand the objects they create back through out parameters straight into the popup's fields.
 * goShop registers its three item prefabs through tItemPrefab and keeps the component found on
 * each registered prefab.
 */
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
        // The info popup has no numbered buttons, only the header, the body and the back button.
        EngineHost.goRegisterPrefab( "Popup/Info", ( ) => tPopup<CPopup>( "PopupInfo" ).gameObject );
        // The count must suit the popup type: goButtons casts to CPopupTwo when the count is above
        // 1 and to CPopupThree when it is above 2.
        EngineHost.goRegisterPrefab( "Popup/One", ( ) => goButtons( tPopup<CPopupOne>( "PopupOne" ), 1 ) );
        EngineHost.goRegisterPrefab( "Popup/Two", ( ) => goButtons( tPopup<CPopupTwo>( "PopupTwo" ), 2 ) );
        EngineHost.goRegisterPrefab( "Popup/Three", ( ) => goButtons( tPopup<CPopupThree>( "PopupThree" ), 3 ) );
        EngineHost.goRegisterPrefab( "Popup/Missions", goMissions );
        EngineHost.goRegisterPrefab( "Popup/Settings", goSettings );
        EngineHost.goRegisterPrefab( "Popup/Facebook", goFacebook );
        EngineHost.goRegisterPrefab( "Popup/Twitter", goTwitter );
        EngineHost.goRegisterPrefab( "Popup/Shop", goShop );

        // CHost.vStart loads scn_Splash first, so the objects built there exist from the start.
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
        // The music is a 90-second clip that loops and starts at volume 0.
        t_Music.clip = clipNew( "Music", 90f );
        t_Music.loop = true;
        t_Music.volume = 0f;
        // The volume tween lasts one second and stays disabled; from and to are not set here.
        twAdd<TweenVolume>( t_Globals, 1f );
        t_Globals.AddComponent<CMusicBox>( );

        goNew( "SceneManager" ).AddComponent<SMSceneManager>( );
        // The shop is instantiated in the splash scene, and its panel alpha of 0 keeps it hidden.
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

        // The social buttons are children of this widget, so its alpha hides all three from
        // CHost's show and click.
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
        // The concrete popup type is added first, and its CPopup fields are then filled the same
        // way for every type.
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
        // Each label is a child of its own button.
        p_Popup.ButtonLabel1 = lblNew( "ButtonLabel1", btnNew( "Button1", t_Root, p_Popup.vButton1 ).gameObject );
        if( p_nButtons > 1 )
        {
            // The cast throws InvalidCastException when the popup is not a CPopupTwo.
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
        // The popup is given two buttons, so CPopupMissions must be castable to CPopupTwo; the
        // button labels get their text after they are made.
        goButtons( t_Missions, 2 );
        t_Missions.ButtonLabel1.text = "Classic";
        t_Missions.ButtonLabel2.text = "Unicorn";
        return t_Missions.gameObject;
    }

    private static GameObject goSettings( )
    {
        // The settings popup is built without tPopup, so it has no header or body label, and its
        // back button is kept in no field.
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
        // The out arguments write the created objects straight into the popup's fields.
        vSocialViews( t_Popup, t_Popup.vOnLoginPressed, out t_Popup.WidgetSettings, out t_Popup.SettingsHeaderLabel, out t_Popup.SettingsBodyLabel, out t_Popup.ButtonConnect );
        vPostView( t_Popup, t_Popup.vOnPostChanged, t_Popup.vOnPostPressed, out t_Popup.WidgetPost, out t_Popup.InputPost, out t_Popup.ButtonPost );
        return t_Root;
    }

    private static GameObject goTwitter( )
    {
        GameObject t_Root = goNew( "PopupTwitter" );
        CPopupTwitter t_Popup = t_Root.AddComponent<CPopupTwitter>( );
        t_Popup.Tweener = twFadeIn( t_Root, 0.25f );
        t_Popup.BackButton = btnNew( "BackButton", t_Root, t_Popup.vCancel );
        vSocialViews( t_Popup, t_Popup.vOnLoginPressed, out t_Popup.WidgetSettings, out t_Popup.SettingsHeaderLabel, out t_Popup.SettingsBodyLabel, out t_Popup.ButtonConnect );
        vPostView( t_Popup, t_Popup.vOnTweetChanged, t_Popup.vOnTweetPressed, out t_Popup.WidgetPost, out t_Popup.InputPost, out t_Popup.ButtonPost );
        // The length label is a child of WidgetPost, and only the Twitter popup has one.
        t_Popup.PostLengthLabel = lblNew( "PostLengthLabel", t_Popup.WidgetPost.gameObject );
        return t_Root;
    }

    /// <summary>
    /// The settings view of a social popup: its connection state and the connect button.
    /// </summary>
    private static void vSocialViews( CPopup p_Popup, EventDelegate.Callback p_cbConnect, out UIWidget p_Settings, out UILabel p_Header, out UILabel p_Body, out UIButton p_Connect )
    {
        // Both social popups use the same child names, so CHost's "click ButtonConnect" presses
        // whichever of them is active.
        p_Settings = tNew<UIWidget>( "WidgetSettings", p_Popup.gameObject );
        p_Header = lblNew( "SettingsHeaderLabel", p_Settings.gameObject );
        p_Body = lblNew( "SettingsBodyLabel", p_Settings.gameObject );
        p_Connect = btnNew( "ButtonConnect", p_Settings.gameObject, p_cbConnect );
    }

    /// <summary>
    /// The post view of a social popup: the text to post and the post button.
    /// </summary>
    private static void vPostView( CPopup p_Popup, EventDelegate.Callback p_cbChanged, EventDelegate.Callback p_cbPost, out UIWidget p_Post, out UIInput p_Input, out UIButton p_Send )
    {
        p_Post = tNew<UIWidget>( "WidgetPost", p_Popup.gameObject );
        // CHost's type command finds this field by the name "InputPost".
        p_Input = tNew<UIInput>( "InputPost", p_Post.gameObject );
        p_Input.onChange.Add( new EventDelegate( p_cbChanged ) );
        p_Send = btnNew( "ButtonPost", p_Post.gameObject, p_cbPost );
    }

    //////////
    // Shop //
    //////////

    private static GameObject goShop( )
    {
        GameObject t_Root = goNew( "Shop" );
        CShop t_Shop = t_Root.AddComponent<CShop>( );
        t_Shop.ThisWidget = t_Root.AddComponent<UIPanel>( );
        // A panel alpha of 0 hides the shop from CHost.fVisible until something raises it.
        t_Shop.ThisWidget.alpha = 0f;
        t_Shop.CoinLabel = lblNew( "CoinLabel", t_Root );
        t_Shop.PurchaseSFX = clipNew( "PurchaseSFX" );

        // Each item prefab is registered under "Shop/" plus its name, such as "Shop/MissileItem".
        t_Shop.MissilePrefab = tItemPrefab<CShopItemMissile>( "MissileItem", t_Item =>
            t_Item.BuyButton = btnItem( t_Item, t_Item.vOnPressed, out t_Item.NameLabel, out t_Item.DescLabel, out t_Item.IconSprite, out t_Item.CostLabel ) );
        t_Shop.ConsumablePrefab = tItemPrefab<CShopItemConsumable>( "ConsumableItem", t_Item =>
        {
            t_Item.BuyButton = btnItem( t_Item, t_Item.vOnPressed, out t_Item.NameLabel, out t_Item.DescLabel, out t_Item.IconSprite, out t_Item.CostLabel );
            t_Item.CountLabel = lblNew( "CountLabel", t_Item.gameObject );
        } );
        t_Shop.IapPrefab = tItemPrefab<CShopItemIAP>( "IAPItem", t_Item =>
            t_Item.BuyButton = btnItem( t_Item, t_Item.vOnPressed, out t_Item.NameLabel, out t_Item.DescLabel, out t_Item.IconSprite, out t_Item.CostLabel ) );
        t_Shop.MissileGrid = tNew<UIGrid>( "MissileGrid", t_Root );
        t_Shop.ConsumableGrid = tNew<UIGrid>( "ConsumableGrid", t_Root );
        t_Shop.IapGrid = tNew<UIGrid>( "IapGrid", t_Root );

        EventDelegate.Callback[] t_acbPanes = { t_Shop.vMissilesPressed, t_Shop.vConsumablesPressed, t_Shop.vIAPPressed };
        UIGrid[] t_aGrids = { t_Shop.MissileGrid, t_Shop.ConsumableGrid, t_Shop.IapGrid };
        for( int i = 0; i < 3; i++ )
        {
            UIToggle t_Toggle = tNew<UIToggle>( "PaneToggle" + ( i + 1 ), t_Root );
            // All three toggles share group 1 and only the first starts on, so the missile pane
            // shows first.
            t_Toggle.group = 1;
            t_Toggle.value = i == 0;
            t_Toggle.onChange.Add( new EventDelegate( t_acbPanes[ i ] ) );
            // Each toggle activates its own grid, taken from the same index of t_aGrids, which
            // must stay in the same order as t_acbPanes.
            t_Toggle.gameObject.AddComponent<UIToggledObjects>( ).activate.Add( t_aGrids[ i ].gameObject );
            t_Shop.PaneToggles[ i ] = t_Toggle;
            // PurchaseVFX uses the same index as the pane: 0 missiles, 1 consumables, 2 in-app
            // purchases.
            t_Shop.PurchaseVFX[ i ] = tNew<ParticleSystem>( "PurchaseVFX" + ( i + 1 ), t_Root );
        }

        btnNew( "BackButton", t_Root, t_Shop.vOnBackPressed );
        return t_Root;
    }

    private static T tItemPrefab<T>( string p_strName, System.Action<T> p_Bind ) where T : Component
    {
        // The binding runs inside the builder delegate after T is added, so the fields it sets
        // point to children of that same object.
        return EngineHost.goRegisterPrefab( "Shop/" + p_strName, ( ) =>
        {
            T t_Item = goNew( p_strName ).AddComponent<T>( );
            p_Bind( t_Item );
            return t_Item.gameObject;
        } ).GetComponent<T>( );
    }

    /// <summary>
    /// A shop item's name, description, icon and cost, and its buy button, which is returned.
    /// </summary>
    private static UIButton btnItem( Component p_Item, EventDelegate.Callback p_cbBuy, out UILabel p_Name, out UILabel p_Desc, out UISprite p_Icon, out UILabel p_Cost )
    {
        GameObject t_Root = p_Item.gameObject;
        // All four parts are direct children of the item, and the buy button is returned so the
        // caller can store it.
        p_Name = lblNew( "NameLabel", t_Root );
        p_Desc = lblNew( "DescLabel", t_Root );
        p_Icon = tNew<UISprite>( "IconSprite", t_Root );
        p_Cost = lblNew( "CostLabel", t_Root );
        return btnNew( "BuyButton", t_Root, p_cbBuy );
    }
}
