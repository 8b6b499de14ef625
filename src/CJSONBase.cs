/// <summary>
/// Base of the data kept as one JSON object, such as the player's profile.
/// </summary>
public class CJSONBase
{
    /////////////////
    // Member Data //
    /////////////////

    protected JSONObject m_JSON;

    //////////////////
    // Constructors //
    //////////////////

    public CJSONBase( )
    {
        m_JSON = new JSONObject( JSONObject.Type.OBJECT );
    }

    public CJSONBase( CJSONBase p_Other )
    {
        // A copy of the other's data, so later changes to either side stay apart.
        m_JSON = new JSONObject( p_Other.ToString( ), false );
    }

    public CJSONBase( JSONObject p_JSON )
    {
        m_JSON = p_JSON;
    }

    ////////////////
    // Properties //
    ////////////////

    /// <summary>
    /// The name stored with the data, empty when none was given
    /// </summary>
    public string strName
    {
        get
        {
            return m_JSON.Get( "name", string.Empty );
        }
    }

    /////////////
    // Methods //
    /////////////

    public virtual JSONObject ToJSON( )
    {
        return m_JSON;
    }

    public override string ToString( )
    {
        return ToJSON( ).ToString( );
    }
}
