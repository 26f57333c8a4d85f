/*
 * CSVReader.SplitCsvGrid must drop the header row and blank lines, returning the remaining cells
 * as ints in order.
 */
using System.Collections.Generic;
using Xunit;

public class ProfileStoreTests : GameTest
{
    [Fact]
    public void LayoutSkipsHeaderAndBlankLines()
    {
        List<int> cells = CSVReader.SplitCsvGrid("id,a,b,c,d\r\n1,2,3,4,5\n\n6,7,8,9,10\n");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, cells);
    }
}
