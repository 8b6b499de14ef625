// Stand-in for the scene-manager asset's SMSceneManager: it keeps itself across scene loads and
// loads a screen without drawing the transition.
using UnityEngine;

public class SMSceneManager : MonoBehaviour
{
    private void Awake( )
    {
        DontDestroyOnLoad( this );
    }

    public void LoadScreen( string p_strScreen, string p_strTransition )
    {
        Application.LoadLevel( p_strScreen );
    }
}
