// Stand-in for NGUI's Localization: texts by key from Resources/Localization.csv beside the
// program, a KEY column followed by one column per language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    private static Dictionary<string, List<string>> ms_dictRows;
    private static List<string> ms_lstHeader;

    public static string language { get; set; }

    /// <summary>
    /// The text for the key in the chosen language, or in the first language when the chosen one
    /// is not in the file; the key itself when there is no text.
    /// </summary>
    public static string Get( string p_strKey )
    {
        if( ms_dictRows == null )
            vLoad( );

        int t_nColumn = language != null ? ms_lstHeader.IndexOf( language ) : -1;
        if( t_nColumn < 1 )
            t_nColumn = 1;

        List<string> t_lstRow;
        if( p_strKey != null && ms_dictRows.TryGetValue( p_strKey, out t_lstRow ) && t_nColumn < t_lstRow.Count && t_lstRow[ t_nColumn ].Length > 0 )
            return t_lstRow[ t_nColumn ];
        return p_strKey;
    }

    private static void vLoad( )
    {
        ms_dictRows = new Dictionary<string, List<string>>( );
        ms_lstHeader = new List<string>( );
        string t_strFile = Path.Combine( AppContext.BaseDirectory, "Resources", "Localization.csv" );
        if( !File.Exists( t_strFile ) )
            return;

        foreach( string t_strLine in File.ReadAllLines( t_strFile ) )
        {
            List<string> t_lstFields = lstSplit( t_strLine );
            if( ms_lstHeader.Count == 0 )
                ms_lstHeader = t_lstFields;
            else if( t_lstFields[ 0 ].Length > 0 )
                ms_dictRows[ t_lstFields[ 0 ] ] = t_lstFields;
        }
    }

    /// <summary>
    /// The comma-separated fields of one line; a field in double quotes may hold commas, and a
    /// doubled quote inside it stands for one.
    /// </summary>
    private static List<string> lstSplit( string p_strLine )
    {
        List<string> t_lstFields = new List<string>( );
        StringBuilder t_Field = new StringBuilder( );
        bool t_fQuoted = false;
        for( int i = 0; i < p_strLine.Length; i++ )
        {
            char t_c = p_strLine[ i ];
            if( t_fQuoted && t_c == '"' && i + 1 < p_strLine.Length && p_strLine[ i + 1 ] == '"' )
            {
                t_Field.Append( '"' );
                i++;
            }
            else if( t_c == '"' )
                t_fQuoted = !t_fQuoted;
            else if( t_c == ',' && !t_fQuoted )
            {
                t_lstFields.Add( t_Field.ToString( ) );
                t_Field.Clear( );
            }
            else
                t_Field.Append( t_c );
        }
        t_lstFields.Add( t_Field.ToString( ) );
        return t_lstFields;
    }
}
