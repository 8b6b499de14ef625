// Stand-in for the JSONObject plug-in: a JSON object of named fields, parsed and written by
// System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    /// <summary>
    /// Only OBJECT is defined here; the JSONObject plug-in also has types such as arrays, strings,
    /// numbers and null.
    /// </summary>
    public enum Type
    {
        OBJECT
    }

    private readonly List<string> m_lstKeys = new List<string>( );
    private readonly Dictionary<string, object> m_dictFields = new Dictionary<string, object>( );

    public JSONObject( )
    {
    }

    /// <summary>
    /// The type argument is ignored; every instance here is an object.
    /// </summary>
    public JSONObject( Type p_eType )
    {
    }

    /// <summary>
    /// Parses JSON text whose root is an object; malformed text throws.
    /// </summary>
    public JSONObject( string p_strText, bool p_fStrict )
    {
        using( JsonDocument t_Document = JsonDocument.Parse( p_strText ) )
            vRead( t_Document.RootElement );
    }

    private void vRead( JsonElement p_Element )
    {
        // EnumerateObject throws when the root is not an object, so JSON with an array at its root
        // cannot be parsed here, unlike in the plug-in.
        foreach( JsonProperty t_Property in p_Element.EnumerateObject( ) )
            vSet( t_Property.Name, objRead( t_Property.Value ) );
    }

    private static object objRead( JsonElement p_Element )
    {
        switch( p_Element.ValueKind )
        {
            case JsonValueKind.Object:
                JSONObject t_Object = new JSONObject( );
                t_Object.vRead( p_Element );
                return t_Object;
            case JsonValueKind.Number:
                long t_nValue;
                return p_Element.TryGetInt64( out t_nValue ) ? (object)t_nValue : p_Element.GetDouble( );
            case JsonValueKind.String:
                return p_Element.GetString( );
            case JsonValueKind.True:
            case JsonValueKind.False:
                return p_Element.GetBoolean( );
            // Arrays and nulls are both read as null here, so an array's contents are lost; the
            // plug-in keeps arrays as lists of JSONObject.
            default:
                return null;
        }
    }

    private void vSet( string p_strKey, object p_Value )
    {
        if( !m_dictFields.ContainsKey( p_strKey ) )
            m_lstKeys.Add( p_strKey );
        m_dictFields[ p_strKey ] = p_Value;
    }

    public void SetField( string p_strKey, int p_nValue ) { vSet( p_strKey, p_nValue ); }
    public void SetField( string p_strKey, float p_rValue ) { vSet( p_strKey, p_rValue ); }
    public void SetField( string p_strKey, bool p_fValue ) { vSet( p_strKey, p_fValue ); }
    public void SetField( string p_strKey, string p_strValue ) { vSet( p_strKey, p_strValue ); }
    public void SetField( string p_strKey, JSONObject p_Value ) { vSet( p_strKey, p_Value ); }

    private bool fNumber( string p_strKey, out double p_dValue )
    {
        object t_Value;
        p_dValue = 0.0;
        if( !m_dictFields.TryGetValue( p_strKey, out t_Value ) || !( t_Value is int || t_Value is long || t_Value is float || t_Value is double ) )
            return false;
        p_dValue = Convert.ToDouble( t_Value );
        return true;
    }

    private T tGet<T>( string p_strKey, T p_Default )
    {
        object t_Value;
        return m_dictFields.TryGetValue( p_strKey, out t_Value ) && t_Value is T t_Found ? t_Found : p_Default;
    }

    /// <summary>
    /// A number field as a whole number, its fraction cut off; the default when absent.
    /// </summary>
    public int Get( string p_strKey, int p_nDefault )
    {
        double t_dValue;
        return fNumber( p_strKey, out t_dValue ) ? (int)t_dValue : p_nDefault;
    }

    public float Get( string p_strKey, float p_rDefault )
    {
        double t_dValue;
        return fNumber( p_strKey, out t_dValue ) ? (float)t_dValue : p_rDefault;
    }

    public bool Get( string p_strKey, bool p_fDefault ) { return tGet( p_strKey, p_fDefault ); }
    public string Get( string p_strKey, string p_strDefault ) { return tGet( p_strKey, p_strDefault ); }
    public JSONObject Get( string p_strKey, JSONObject p_Default ) { return tGet( p_strKey, p_Default ); }

    /// <summary>
    /// A string field read as the enum member of that name; the default when absent or unknown.
    /// </summary>
    public T GetEnum<T>( string p_strKey, T p_Default ) where T : struct
    {
        T t_Value;
        string t_strName = tGet<string>( p_strKey, null );
        return t_strName != null && Enum.TryParse( t_strName, out t_Value ) && Enum.IsDefined( typeof( T ), t_Value ) ? t_Value : p_Default;
    }

    public override string ToString( )
    {
        return ToString( false );
    }

    public string ToString( bool p_fPretty )
    {
        using( MemoryStream t_Stream = new MemoryStream( ) )
        {
            using( Utf8JsonWriter t_Writer = new Utf8JsonWriter( t_Stream, new JsonWriterOptions { Indented = p_fPretty } ) )
                vWrite( t_Writer );
            return Encoding.UTF8.GetString( t_Stream.ToArray( ) );
        }
    }

    private void vWrite( Utf8JsonWriter p_Writer )
    {
        p_Writer.WriteStartObject( );
        foreach( string t_strKey in m_lstKeys )
        {
            object t_Value = m_dictFields[ t_strKey ];
            p_Writer.WritePropertyName( t_strKey );
            if( t_Value is JSONObject t_Object )
                t_Object.vWrite( p_Writer );
            else if( t_Value is int t_n )
                p_Writer.WriteNumberValue( t_n );
            else if( t_Value is long t_l )
                p_Writer.WriteNumberValue( t_l );
            else if( t_Value is float t_r )
                p_Writer.WriteNumberValue( t_r );
            else if( t_Value is double t_d )
                p_Writer.WriteNumberValue( t_d );
            else if( t_Value is bool t_f )
                p_Writer.WriteBooleanValue( t_f );
            else if( t_Value is string t_str )
                p_Writer.WriteStringValue( t_str );
            else
                p_Writer.WriteNullValue( );
        }
        p_Writer.WriteEndObject( );
    }
}
