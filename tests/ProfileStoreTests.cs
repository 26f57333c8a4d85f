using System.Collections.Generic;
using Xunit;

public class ProfileStoreTests : GameTest
{
    [Fact]
    public void ValuesSurviveARestart()
    {
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.COIN, 1234);
        PlayerPrefManager.SetDataUserSimpleString(USER_DATA_SIMPLE.NAME, "Rider");
        PlayerPrefManager.SetLevelArmorVehicle(12, 4);
        Restart();
        Assert.Equal(1234, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.COIN));
        Assert.Equal("Rider", PlayerPrefManager.GetDataUserSimpleString(USER_DATA_SIMPLE.NAME));
        Assert.Equal(4, PlayerPrefManager.GetLevelArmorVehicle(12));
        Assert.Equal(1, PlayerPrefManager.GetLevelArmorVehicle(13));
    }

    [Fact]
    public void LayoutSkipsHeaderAndBlankLines()
    {
        List<int> cells = CSVReader.SplitCsvGrid("id,a,b,c,d\r\n1,2,3,4,5\n\n6,7,8,9,10\n");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, cells);
    }
}
