using System;
using System.IO;

/// <summary>
/// Writes values into a growing byte array; a string is its UTF-8 byte count followed by its bytes.
/// </summary>
public class CByteStreamWriter
{
    private MemoryStream m_Stream = new MemoryStream( );

    public void vWriteStr( string p_strValue )
    {
        byte[] t_aBytes = CTools.m_Encoding.GetBytes( p_strValue );

        m_Stream.Write( BitConverter.GetBytes( t_aBytes.Length ), 0, sizeof( int ) );
        m_Stream.Write( t_aBytes, 0, t_aBytes.Length );
    }

    public byte[] ToArray( )
    {
        return m_Stream.ToArray( );
    }

    public int nArrayLength( )
    {
        return (int)m_Stream.Length;
    }
}
