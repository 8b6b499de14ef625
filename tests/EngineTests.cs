/*
 * Each test resets the engine host in the constructor, then drives time by running whole frames of
 * 0.1 seconds each, so ten frames make one second of game time. Scenes and prefabs are registered
 * with the host as lambdas before they are loaded or cloned. Lifetimes are checked through the
 * stub Object's null rule: a destroyed object compares equal to null and converts to false, while
 * a live one converts to true. The two nested components give the tests a counter of slow updates
 * and a script whose Awake reads the pool singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// First-commit components that rest on the engine's lifecycle, scenes, coroutines and Destroy.
/// </summary>
public class EngineTests
{
    /// <summary>
    /// Start launches the slow update with 4f, and every slow update adds one to m_nCalls so the
    /// test can count how often it ran.
    /// </summary>
    private class CSlowCounter : CBaseComponent
    {
        public int m_nCalls;

        private void Start( )
        {
            StartCoroutine( coUpdate( 4f ) );
        }

        protected override void vSlowUpdate( )
        {
            m_nCalls++;
        }
    }

    /// <summary>
    /// This reader is built before the manager in its scene, yet its Awake asserts that
    /// CPoolManager.Instance is already non-null.
    /// </summary>
    private class CEarlyReader : MonoBehaviour
    {
        private void Awake( )
        {
            Assert.NotNull( CPoolManager.Instance );
        }
    }

    public EngineTests( )
    {
        // The host is reset before anything else, and the data path variable then gets a fresh
        // folder under the temp directory, named with a 32-digit hex GUID, so each test has a path
        // no other test has used.
        EngineHost.vReset( );
        string t_strData = Path.Combine( Path.GetTempPath( ), "engine-tests-" + Guid.NewGuid( ).ToString( "N" ) );
        Environment.SetEnvironmentVariable( "UNITY_PERSISTENT_DATA_PATH", t_strData );
    }

    private static void vFrames( int p_nFrames )
    {
        // Every call passes 0.1 seconds, so vFrames( 10 ) stands for one second.
        for( int i = 0; i < p_nFrames; i++ )
            EngineHost.vRunFrame( 0.1f );
    }

    [Fact]
    public void SingletonFindsItsObjectAndOnlyTheFirstSurvivesASceneLoad( )
    {
        EngineHost.vRegisterScene( "scn_First", ( ) =>
        {
            new GameObject( "Reader" ).AddComponent<CEarlyReader>( );
            new GameObject( "First" ).AddComponent<CPoolManager>( );
        } );
        EngineHost.vRegisterScene( "scn_Next", ( ) => new GameObject( "Scenery" ) );
        EngineHost.vLoadLevel( "scn_First" );
        CPoolManager t_First = GameObject.Find( "First" ).GetComponent<CPoolManager>( );
        Assert.Same( t_First, CPoolManager.Instance );

        CPoolManager t_Second = new GameObject( "Second" ).AddComponent<CPoolManager>( );
        vFrames( 1 );
        Assert.True( t_Second == null );

        // After the next scene loads, the first manager is still alive and still Instance, the
        // rejected object cannot be found, and the new scene's object can.
        EngineHost.vLoadLevel( "scn_Next" );
        Assert.True( t_First );
        Assert.Same( t_First, CPoolManager.Instance );
        Assert.Null( GameObject.Find( "Second" ) );
        Assert.NotNull( GameObject.Find( "Scenery" ) );
    }

    [Fact]
    public void PoolReusesReturnedObjectsOldestFirstAndDestroysPastItsMax( )
    {
        GameObject t_Prefab = EngineHost.goRegisterPrefab( "Bullet", ( ) => new GameObject( "Bullet" ) );
        CPoolManager t_Pools = new GameObject( "Pools" ).AddComponent<CPoolManager>( );
        // With MaxCount 2 and three objects returned, A and B are kept in that order and C, the
        // third, is destroyed by the next frame. The next two requests then give A and then B,
        // active again and with no parent.
        t_Pools.PooledObjects.Add( new CPoolManager.CPooledObject { Prefab = t_Prefab, MaxCount = 2 } );
        vFrames( 1 );

        GameObject t_A = CPoolManager.goInstantiate( t_Prefab );
        GameObject t_B = CPoolManager.goInstantiate( t_Prefab );
        GameObject t_C = CPoolManager.goInstantiate( t_Prefab );
        CPoolManager.vDestroy( t_A );
        CPoolManager.vDestroy( t_B );
        CPoolManager.vDestroy( t_C );
        vFrames( 1 );

        Assert.True( t_C == null );
        Assert.Same( t_A, CPoolManager.goInstantiate( t_Prefab ) );
        Assert.Same( t_B, CPoolManager.goInstantiate( t_Prefab ) );
        Assert.True( t_A.activeSelf );
        Assert.Null( t_A.transform.parent );
    }

    [Fact]
    public void UnknownObjectReturnedToThePoolGetsAPoolOfItsOwn( )
    {
        CPoolManager t_Pools = new GameObject( "Pools" ).AddComponent<CPoolManager>( );
        vFrames( 1 );
        GameObject t_Rock = new GameObject( "Rock(Clone)" );

        // The object belongs to no pool, yet it is kept rather than destroyed. It is deactivated
        // and parented under +Rock Pool, with the (Clone) suffix dropped from the pool name, and
        // it comes back when asked for by the name Rock.
        CPoolManager.vDestroy( t_Rock );
        vFrames( 1 );

        Assert.True( t_Rock );
        Assert.False( t_Rock.activeSelf );
        Assert.Equal( "+Rock Pool", t_Rock.transform.parent.name );
        Assert.Same( t_Rock, CPoolManager.goInstantiate( "Rock" ) );
        // Using the pooled object itself as the original still yields an object.
        Assert.NotNull( CPoolManager.goInstantiate( t_Rock, Vector3.zero, Quaternion.identity ) );
    }

    [Fact]
    public void SliderLaysItsSpritesOutOneWidthApart( )
    {
        CEnvironmentSlider t_Slider = new GameObject( "Slider" ).AddComponent<CEnvironmentSlider>( );
        for( int i = 0; i < 3; i++ )
        {
            UI2DSprite t_Sprite = new GameObject( "Sprite" + i ).AddComponent<UI2DSprite>( );
            t_Sprite.width = 100;
            t_Slider.Sprites.Add( t_Sprite );
        }

        // With each sprite 100 wide, one update with zero elapsed time places the third sprite
        // (index 2) at -200, two widths to the left.
        t_Slider.vUpdate( 0f );
        Assert.Equal( -200f, t_Slider.Sprites[ 2 ].cachedTransform.localPosition.x );
    }

    [Fact]
    public void SlowUpdateRunsAtOnceThenAtTheFrequencyGiven( )
    {
        CSlowCounter t_Counter = new GameObject( "Counter" ).AddComponent<CSlowCounter>( );

        // The first frame already gives one call. After ten frames, one second in all, the count
        // is 4.
        vFrames( 1 );
        Assert.Equal( 1, t_Counter.m_nCalls );

        vFrames( 9 );
        Assert.Equal( 4, t_Counter.m_nCalls );

        // Deactivating and reactivating leaves the count at 4 through ten more frames, so nothing
        // restarts the slow update.
        t_Counter.gameObject.SetActive( false );
        t_Counter.gameObject.SetActive( true );
        vFrames( 10 );
        Assert.Equal( 4, t_Counter.m_nCalls );
    }

    [Fact]
    public void ParticleObjectIsGoneTheFrameAfterItsParticlesStop( )
    {
        GameObject t_Effect = new GameObject( "Sparks" );
        t_Effect.AddComponent<CParticleSystemSelfDestruct>( );
        // After the self-destruct script is added, the object also carries a ParticleSystem, which
        // GetComponent finds here.
        ParticleSystem t_Particles = t_Effect.GetComponent<ParticleSystem>( );
        t_Particles.duration = 0.5f;
        t_Particles.Play( );

        vFrames( 2 );
        t_Particles.Stop( );
        // Two frames after Stop the object is still alive, and two frames after that it has been
        // destroyed.
        vFrames( 2 );
        Assert.True( t_Effect );

        vFrames( 2 );
        Assert.True( t_Effect == null );
    }
}
