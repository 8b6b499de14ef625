/*
 * Builds the two game scenes and the HUD and ad prefabs in code, handing EngineHost a builder
 * delegate for each name or path. Both scene names share vBuildGame and differ only in the missile
 * override given to the gameplay screen. vBuildGame makes a scaled root, then the curse generator,
 * the environment, the obstacle manager and five dictators, and stores each in a CGameplayScreen
 * field. The curse generator is built before the dictators because their explosion animators bind
 * its show and hide methods. The HUD and ad prefabs come from goHUD and goAdRoot, and vBuildGame
 * reaches them through Resources.Load under the same paths.
 */
using System.Collections.Generic;
using UnityEngine;
using static CBuild;

/// <summary>
/// The game scenes, scn_Game and scn_Game_Unicorn, and the HUD and ad prefabs they instantiate,
/// with the objects their scripts look up or bind.
/// </summary>
public static class CGameScenes
{
    /// <summary>
    /// World units per pixel: NGUI's root scales the screen's pixels down to the world, where the
    /// 2D bodies move and the sliders and obstacles translate.
    /// </summary>
    private const float PIXEL = 0.01f;

    public static void vRegister( )
    {
        // These paths must match the Resources.Load calls in vBuildGame; renaming one means
        // renaming the other.
        EngineHost.goRegisterPrefab( "Game/AdRoot", goAdRoot );
        EngineHost.goRegisterPrefab( "Game/UIRoot", goHUD );

        // Both scenes run the same builder, and only the value stored in
        // CGameplayScreen.MissileOverride tells them apart.
        EngineHost.vRegisterScene( "scn_Game", ( ) => vBuildGame( EMissileType.Nil ) );
        EngineHost.vRegisterScene( "scn_Game_Unicorn", ( ) => vBuildGame( EMissileType.Unicorn ) );
    }

    private static void vBuildGame( EMissileType p_eMissileOverride )
    {
        GameObject t_Root = goNew( "UI Root" );
        // Every child's local position is in pixels and shrinks by this scale, so a dictator at
        // local x 250 sits at world x 2.5 (250 × 0.01).
        t_Root.transform.localScale = new Vector3( PIXEL, PIXEL, PIXEL );

        GameObject t_Rainbow = goNew( "DoubleRainbow", t_Root );
        // Built before the dictators, since dicNew binds this generator's vShowCurse and
        // vHideCurse to each explosion animator.
        CCurseGenerator t_Curses = tCurses( t_Root );

        GameObject t_Screen = goNew( "Gameplay", t_Root );
        t_Screen.AddComponent<AudioSource>( );
        CGameplayScreen t_Gameplay = t_Screen.AddComponent<CGameplayScreen>( );
        t_Gameplay.MissileOverride = p_eMissileOverride;
        // These hold the loaded prefab assets, cast from the Object that Resources.Load returns.
        t_Gameplay.AdRoot = (GameObject)Resources.Load( "Game/AdRoot" );
        t_Gameplay.UIRoot = (GameObject)Resources.Load( "Game/UIRoot" );
        t_Gameplay.BoostSFX = clipNew( "BoostSFX" );
        // Clips get the default length of 0.5 seconds unless one is given, as here and for
        // LaunchingVO.
        t_Gameplay.CrashSFX = clipNew( "CrashSFX", 1f );
        t_Gameplay.ScoreSFX = clipNew( "ScoreSFX" );
        t_Gameplay.EndCognacSFX = clipNew( "EndCognacSFX" );
        t_Gameplay.EndDoubleRainbowSFX = clipNew( "EndDoubleRainbowSFX" );
        t_Gameplay.EndBasketBallSFX = clipNew( "EndBasketBallSFX" );
        t_Gameplay.LaunchingVO = clipNew( "LaunchingVO", 3.5f );
        // twFadeIn sets the rainbow's UIWidget alpha to 0, so the rainbow is hidden until this
        // tween plays forward.
        t_Gameplay.DoubleRainbowTweener = twFadeIn( t_Rainbow, 0.5f );
        t_Gameplay.EnvironmentManager = envNew( t_Root );
        t_Gameplay.ObstacleManager = obmNew( t_Root );

        // The cast makes the slot index equal the type's integer value, so slot 0 holds the
        // dictator of (EMissileType)0, and the Dictators array needs at least five slots.
        for( int i = 0; i < 5; i++ )
            t_Gameplay.Dictators[ i ] = dicNew( (EMissileType)i, t_Root, t_Curses );
    }

    /// <summary>
    /// One missile with its rider: a body, the particles and animators it plays, and the
    /// basket-ball effect. The explosion's "OnDeath" and "OnReset" stand for the animation events
    /// that show and hide a curse.
    /// </summary>
    private static CLilDic dicNew( EMissileType p_eType, GameObject p_Parent, CCurseGenerator p_Curses )
    {
        // The name appends the enum's name, so the type Unicorn gives "DictatorUnicorn".
        GameObject t_Object = goNew( "Dictator" + p_eType, p_Parent );
        // Local x 250 is world x 2.5 under the root's scale.
        t_Object.transform.localPosition = new Vector3( 250f, 0f, 0f );
        // Built inactive, so FindObjectOfType in CHost.dicFlying does not see a dictator until it
        // is activated.
        t_Object.SetActive( false );
        t_Object.AddComponent<Rigidbody2D>( );
        CLilDic t_Dictator = t_Object.AddComponent<CLilDic>( );
        t_Dictator.Type = p_eType;
        t_Dictator.IdleParticles = tNew<ParticleSystem>( "IdleParticles", t_Object );
        t_Dictator.BoostParticles = tNew<ParticleSystem>( "BoostParticles", t_Object );
        t_Dictator.CognacParticles = tNew<ParticleSystem>( "CognacParticles", t_Object );
        t_Dictator.CognacHitParticles = tNew<ParticleSystem>( "CognacHitParticles", t_Object );
        t_Dictator.RainbowHitParticles = tNew<ParticleSystem>( "RainbowHitParticles", t_Object );
        t_Dictator.AnimatorKJU = tNew<Animator>( "AnimatorKJU", t_Object );
        t_Dictator.AnimatorExplosion = tNew<Animator>( "AnimatorExplosion", t_Object );
        // All five dictators bind the same CCurseGenerator, so any dictator's explosion shows and
        // hides the same pair of curse panels.
        t_Dictator.AnimatorExplosion.vAddTriggerListener( "OnDeath", p_Curses.vShowCurse );
        t_Dictator.AnimatorExplosion.vAddTriggerListener( "OnReset", p_Curses.vHideCurse );
        // The basket-ball child starts at alpha 0 and fades in over 0.25 seconds, faster than the
        // rainbow's 0.5.
        t_Dictator.BasketBallTweener = twFadeIn( goNew( "BasketBall", t_Object ), 0.25f );
        return t_Dictator;
    }

    private static CCurseGenerator tCurses( GameObject p_Parent )
    {
        CCurseGenerator t_Curses = tNew<CCurseGenerator>( "CurseGenerator", p_Parent );
        // The upper and lower panels each get their own fade, so each can be shown apart from the
        // other, and the two labels in a panel fade with it.
        GameObject t_Upper = goNew( "Curse", t_Curses.gameObject );
        t_Curses.CurseTweener = twFadeIn( t_Upper, 0.25f );
        t_Curses.CurseLabelK = lblNew( "CurseLabelK", t_Upper );
        t_Curses.CurseLabel = lblNew( "CurseLabel", t_Upper );
        GameObject t_Lower = goNew( "CurseLower", t_Curses.gameObject );
        t_Curses.CurseTweenerLower = twFadeIn( t_Lower, 0.25f );
        t_Curses.CurseLabelLowerK = lblNew( "CurseLabelLowerK", t_Lower );
        t_Curses.CurseLabelLower = lblNew( "CurseLabelLower", t_Lower );
        return t_Curses;
    }

    /// <summary>
    /// Two scrolling rows of two sprites, and a landmark shown while the far row's first sprite
    /// crosses the middle.
    /// </summary>
    private static CEnvironment envNew( GameObject p_Parent )
    {
        CEnvironment t_Environment = tNew<CEnvironment>( "Environment", p_Parent );
        // Sliders[0] is the 0.5-speed row and Sliders[1] the 1.0-speed row, and the landmark
        // trigger below depends on that order.
        foreach( float t_rSpeed in new[] { 0.5f, 1f } )
        {
            // The float is converted with the current culture, giving "Slider0.5" under the en-US
            // culture that CHost.vStart sets before any scene is built.
            CEnvironmentSlider t_Slider = tNew<CEnvironmentSlider>( "Slider" + t_rSpeed, t_Environment.gameObject );
            t_Slider.Speed = t_rSpeed;
            for( int i = 0; i < 2; i++ )
            {
                UI2DSprite t_Sprite = tNew<UI2DSprite>( "Sprite" + i, t_Slider.gameObject );
                t_Sprite.sprite2D = new Sprite( "Background" );
                // Each row holds two sprites, each 1024 pixels wide.
                t_Sprite.width = 1024;
                t_Slider.Sprites.Add( t_Sprite );
            }
            t_Environment.Sliders.Add( t_Slider );
        }

        CEnvironmentTrigger t_Trigger = tNew<CEnvironmentTrigger>( "LandmarkTrigger", t_Environment.gameObject );
        // The trigger watches the first sprite of the half-speed row.
        t_Trigger.TransformToCheck = t_Environment.Sliders[ 0 ].Sprites[ 0 ].cachedTransform;
        t_Trigger.TriggerInX = 0f;
        t_Trigger.TriggerOutX = 900f;
        t_Trigger.TriggerIn = tNew<UIPlayTween>( "TriggerIn", t_Trigger.gameObject );
        t_Trigger.TriggerIn.tweenTarget = goNew( "LandmarkIn", t_Trigger.gameObject );
        // The returned tween is not kept, because UIPlayTween plays the tweeners it finds on its
        // tweenTarget.
        twFadeIn( t_Trigger.TriggerIn.tweenTarget, 0.5f );
        t_Trigger.TriggerOut = tNew<UIPlayTween>( "TriggerOut", t_Trigger.gameObject );
        t_Trigger.TriggerOut.tweenTarget = goNew( "LandmarkOut", t_Trigger.gameObject );
        TweenAlpha t_FadeOut = twFadeIn( t_Trigger.TriggerOut.tweenTarget, 0.5f );
        // Swapping from and to turns the fade-in into a fade from 1 to 0 for the landmark's exit.
        t_FadeOut.from = 1f;
        t_FadeOut.to = 0f;
        return t_Environment;
    }

    /// <summary>
    /// Three idle obstacles and five idle pickups (points, a multiplier bonus and one for each
    /// power-up), scrolling across 1500 pixels in five seconds, one obstacle every 3 to 4 seconds.
    /// </summary>
    private static CObstacleManager obmNew( GameObject p_Parent )
    {
        CObstacleManager t_Manager = tNew<CObstacleManager>( "ObstacleManager", p_Parent );
        t_Manager.ObstacleTimeMin = 3f;
        t_Manager.ObstacleTimeMax = 4f;
        t_Manager.PickupMinDistance = 10f;
        t_Manager.PickupProbability = 50f;

        // Counts from 1, so the obstacles are named Obstacle1 to Obstacle3 and held in Obstacles
        // in that order.
        for( int i = 1; i <= 3; i++ )
        {
            GameObject t_Object = goNew( "Obstacle" + i, t_Manager.gameObject );
            t_Object.SetActive( false );
            CObstacle t_Obstacle = t_Object.AddComponent<CObstacle>( );
            // Three world units divided by PIXEL is 300 pixels a second, which is how 1500 pixels
            // take five seconds.
            t_Obstacle.Speed = 3f;
            foreach( string t_strPiece in new[] { "Top", "Bottom" } )
            {
                // The "Obstacle" tag is how CHost's "touch Obstacle" finds these pieces by their
                // colliders.
                GameObject t_Piece = goNew( t_strPiece, t_Object, "Obstacle" );
                t_Piece.AddComponent<UIWidget>( );
                t_Piece.AddComponent<BoxCollider2D>( );
                // Each piece's height tween grows it from 0 to 600 in 0.25 seconds, but it stays
                // disabled and is kept in no field here.
                TweenHeight t_Grow = twAdd<TweenHeight>( t_Piece, 0.25f );
                t_Grow.from = 0;
                t_Grow.to = 600;
            }
            // The "Score" tag is how CHost's "touch Score" reaches this zone's collider.
            GameObject t_Zone = goNew( "ScoreZone", t_Object, "Score" );
            t_Obstacle.ScoreZone = t_Zone.AddComponent<UIWidget>( );
            t_Zone.AddComponent<BoxCollider2D>( );
            t_Zone.AddComponent<CScoreZone>( );
            // Unlike the pieces' tweens, the score zone's height tween is stored as the obstacle's
            // own Tweener.
            t_Obstacle.Tweener = twAdd<TweenHeight>( t_Zone, 0.25f );
            t_Obstacle.Tweener.from = 0;
            t_Manager.Obstacles.Add( t_Obstacle );
        }

        // The points pickup is worth 5 points and no multiplier, and the multiplier pickup adds
        // 0.5 and no points.
        vAddPickup( t_Manager, "PointsPickup", 5, 0f, EConsumable.Nil );
        vAddPickup( t_Manager, "MultiplierPickup", 0, 0.5f, EConsumable.Nil );
        // One pickup is made for each value from Cognac up to Max, not counting Max, and each is
        // named by its enum name, such as "CognacPickup".
        for( EConsumable e = EConsumable.Cognac; e < EConsumable.Max; e++ )
            vAddPickup( t_Manager, e + "Pickup", 0, 0f, e );
        return t_Manager;
    }

    private static void vAddPickup( CObstacleManager p_Manager, string p_strName, int p_nPoints, float p_rMultiplier, EConsumable p_eConsumable )
    {
        // The "Pickup" tag is what CHost's "touch Pickup" looks for, and building the pickup
        // inactive keeps it out of FindObjectsOfType in CHost.vShow until it is activated.
        GameObject t_Object = goNew( p_strName, p_Manager.gameObject, "Pickup" );
        t_Object.SetActive( false );
        t_Object.AddComponent<BoxCollider2D>( );
        CPickupZone t_Pickup = t_Object.AddComponent<CPickupZone>( );
        t_Pickup.Speed = 3f;
        t_Pickup.Obstacle = false;
        t_Pickup.Points = p_nPoints;
        t_Pickup.MultiplierBonus = p_rMultiplier;
        t_Pickup.Consumable = p_eConsumable;
        t_Pickup.Label = lblNew( "Label", t_Object );
        t_Pickup.Sprite = tNew<UISprite>( "Sprite", t_Object );
        p_Manager.Pickups.Add( t_Pickup );
    }

    /////////////
    // Prefabs //
    /////////////

    private static GameObject goAdRoot( )
    {
        // The object's tag is "AdRoot", the same as its name.
        GameObject t_Root = goNew( "AdRoot", null, "AdRoot" );
        // Only from is set, 100 pixels below the start, and the slide stays disabled until it is
        // played.
        TweenPosition t_Slide = twAdd<TweenPosition>( t_Root, 0.25f );
        t_Slide.from = new Vector3( 0f, -100f, 0f );
        tNew<UIWidget>( "BannerAd", t_Root );
        return t_Root;
    }

    /// <summary>
    /// The HUD: the pre-game panel with the power-ups, the in-game panel, the results panel, the
    /// countdown, the recording toggle, the input collider and the results effect.
    /// </summary>
    private static GameObject goHUD( )
    {
        GameObject t_Root = goNew( "UIRoot" );
        // The three panels below each start inactive, so nothing of the HUD shows until
        // CHUDControl activates one.
        CHUDControl t_HUD = t_Root.AddComponent<CHUDControl>( );

        t_HUD.InstructionsRoot = goNew( "InstructionsRoot", t_Root );
        t_HUD.InstructionsRoot.SetActive( false );
        t_HUD.InstructionsTweener = twFadeIn( t_HUD.InstructionsRoot, 0.25f );
        t_HUD.ConsumableCoinsLabel = lblNew( "ConsumableCoinsLabel", t_HUD.InstructionsRoot );
        // Slot indices run from 0 to 2 while names run from 1 to 3, so "click ConsumableButton2"
        // in CHost presses slot 1.
        for( int i = 0; i < 3; i++ )
        {
            string t_strSlot = ( i + 1 ).ToString( );
            // All three use buttons share one handler, and all three buy buttons share another.
            t_HUD.ConsumableButtons[ i ] = btnNew( "ConsumableButton" + t_strSlot, t_HUD.InstructionsRoot, t_HUD.vUseConsumableTapped );
            GameObject t_Button = t_HUD.ConsumableButtons[ i ].gameObject;
            // The sprite, count and cost are children of the use button, while the buy button is
            // its sibling under InstructionsRoot.
            t_HUD.ConsumableSprites[ i ] = tNew<UISprite>( "ConsumableSprite" + t_strSlot, t_Button );
            t_HUD.ConsumableCounts[ i ] = lblNew( "ConsumableCount" + t_strSlot, t_Button );
            t_HUD.ConsumableCosts[ i ] = lblNew( "ConsumableCost" + t_strSlot, t_Button );
            t_HUD.ConsumableBuyButtons[ i ] = btnNew( "ConsumableBuyButton" + t_strSlot, t_HUD.InstructionsRoot, t_HUD.vBuyConsumableIAPTapped );
        }

        t_HUD.InGameRoot = goNew( "InGameRoot", t_Root );
        t_HUD.InGameRoot.SetActive( false );
        t_HUD.InGameTweener = twAdd<TweenPosition>( t_HUD.InGameRoot, 0.25f );
        // The in-game panel slides from 100 pixels above its start.
        t_HUD.InGameTweener.from = new Vector3( 0f, 100f, 0f );
        t_HUD.DistanceLabel = lblNew( "DistanceLabel", t_HUD.InGameRoot );
        t_HUD.ScoreLabel = lblNew( "ScoreLabel", t_HUD.InGameRoot );
        t_HUD.MoneyLabel = lblNew( "MoneyLabel", t_HUD.InGameRoot );
        t_HUD.MultiplierLabel = lblNew( "MultiplierLabel", t_HUD.InGameRoot );

        t_HUD.ResultsRoot = goNew( "ResultsRoot", t_Root );
        t_HUD.ResultsRoot.SetActive( false );
        t_HUD.ResultsTweener = twFadeIn( t_HUD.ResultsRoot, 0.5f );
        // The whole results panel is a button, so CHost's "click ResultsRoot" calls
        // vOnResultsPanelPressed; the buttons inside it are separate objects.
        t_HUD.ResultsRoot.AddComponent<UIButton>( ).onClick.Add( new EventDelegate( t_HUD.vOnResultsPanelPressed ) );
        // The coins label starts as "0", and the number tween on it takes one second.
        t_HUD.ResultsCoinsLabel = lblNew( "ResultsCoinsLabel", t_HUD.ResultsRoot, "0" );
        t_HUD.ResultsCoinsTweener = twAdd<TweenLabelNumber>( t_HUD.ResultsCoinsLabel.gameObject, 1f );
        t_HUD.ResultsDistanceLabel = lblNew( "ResultsDistanceLabel", t_HUD.ResultsRoot );
        t_HUD.ResultsHighDistanceLabel = lblNew( "ResultsHighDistanceLabel", t_HUD.ResultsRoot );
        t_HUD.ResultsNewHighDistanceWidget = lblNew( "ResultsNewHighDistanceWidget", t_HUD.ResultsRoot, "New best distance!" );
        t_HUD.ResultsScoreLabel = lblNew( "ResultsScoreLabel", t_HUD.ResultsRoot );
        t_HUD.ResultsHighScoreLabel = lblNew( "ResultsHighScoreLabel", t_HUD.ResultsRoot );
        t_HUD.ResultsNewHighScoreWidget = lblNew( "ResultsNewHighScoreWidget", t_HUD.ResultsRoot, "New best score!" );
        t_HUD.ResultsCoinSFX = clipNew( "ResultsCoinSFX" );
        t_HUD.ResultsRetryButton = btnNew( "ResultsRetryButton", t_HUD.ResultsRoot, t_HUD.vOnRetryPressed );
        // These three buttons are in no field and can be reached only by name, as CHost's click
        // does.
        btnNew( "Back", t_HUD.ResultsRoot, t_HUD.vOnBackPressed );
        btnNew( "Facebook", t_HUD.ResultsRoot, t_HUD.vOnFacebookPressed );
        btnNew( "Twitter", t_HUD.ResultsRoot, t_HUD.vOnTwitterPressed );

        t_HUD.LaunchingAnimation = tNew<UI2DSpriteAnimation>( "LaunchingAnimation", t_Root );
        // UI2DSpriteAnimation draws through a UI2DSprite on its own object, so one is added.
        t_HUD.LaunchingAnimation.gameObject.AddComponent<UI2DSprite>( );
        List<Sprite> t_lstFrames = new List<Sprite>( );
        for( int i = 0; i < 30; i++ )
            t_lstFrames.Add( new Sprite( "Launch" + i ) );
        t_HUD.LaunchingAnimation.frames = t_lstFrames.ToArray( );
        // Thirty frames at 10 frames a second take 3 seconds, the same as the countdown tween
        // below, which runs from 3 to 0.
        t_HUD.LaunchingAnimation.framerate = 10;
        t_HUD.CountdownLabel = lblNew( "CountdownLabel", t_Root );
        t_HUD.LabelNumTweener = twAdd<TweenLabelNumber>( t_HUD.CountdownLabel.gameObject, 3f );
        t_HUD.LabelNumTweener.from = 3f;
        t_HUD.LabelNumTweener.to = 0f;
        t_HUD.LabelNumTweener.format = "( {0} )";

        t_HUD.EveryplayRecordingWidget = tNew<UIWidget>( "EveryplayRecordingWidget", t_Root );
        // The toggle is a child of the widget, so setting the widget's alpha to 0 hides the toggle
        // from CHost.fVisible.
        UIToggle t_Record = tNew<UIToggle>( "RecordToggle", t_HUD.EveryplayRecordingWidget.gameObject );
        t_Record.onChange.Add( new EventDelegate( t_HUD.vToggleRecordSession ) );

        // CHost.vTap finds this object by its "InputCollider" tag and sends it OnPress.
        GameObject t_Input = goNew( "InputCollider", t_Root, "InputCollider" );
        t_Input.AddComponent<UIWidget>( );
        t_Input.AddComponent<UIEventTrigger>( );
        // The results effect is kept in no field, so only its name and the "ResultsFX" tag
        // identify it.
        goNew( "ResultsFX", t_Root, "ResultsFX" ).AddComponent<ParticleSystem>( );
        return t_Root;
    }
}
