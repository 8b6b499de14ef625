using System;

/// <summary>
/// Reads back, in order, the values a CByteStreamWriter wrote.
/// </summary>
public class CByteStreamReader
{
    private byte[] m_aData;
    private int m_nPosition;

    public CByteStreamReader( byte[] p_aData )
    {
        m_aData = p_aData;
    }

    public string strRead( )
    {
        int t_nLength = BitConverter.ToInt32( m_aData, m_nPosition );
        m_nPosition += sizeof( int );

        string t_strValue = CTools.m_Encoding.GetString( m_aData, m_nPosition, t_nLength );
        m_nPosition += t_nLength;

        return t_strValue;
    }
}
