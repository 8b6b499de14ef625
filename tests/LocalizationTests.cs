/*
 * With the language set to Chinese, a missile name is expected to come from the data, and an
 * unknown key to come back unchanged.
 */
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void TextsComeFromTheDataFileAndAnUnknownKeyComesBackAsItself( )
    {
        Localization.language = "Chinese";

        Assert.Equal( "Taepodong 3", CMissileDataManager.msr_aMissileDatas[ 0 ].strGetName( ) );
        Assert.Equal( "cons_Rocket_name", new CConsumableData( "cons_Rocket_name", "", "", 0, 0f ).strGetName( ) );
    }
}
