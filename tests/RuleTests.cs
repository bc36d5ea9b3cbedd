using System.Linq;
using Xunit;

// The engine's state is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	static HighScoreTable Table (params int[] theScores)
	{
		var theTable = new HighScoreTable(4);
		foreach (int theScore in theScores) theTable.TestScore(theScore);
		return theTable;
	}

	static int[] Rows (HighScoreTable theTable) => Enumerable.Range(0, 4).Select(i => theTable[i]).ToArray();

	[Fact]
	public void HighScoreTableRanksScores ()
	{
		HighScoreTable theTable = Table(50, 30, 10);
		// A better score shifts the rows below it down.
		Assert.True(theTable.TestScore(40));
		Assert.Equal((1, false), theTable.GetUpdate());
		Assert.Equal(new[] { 50, 40, 30, 10 }, Rows(theTable));
		// An equal one reports its row and changes nothing.
		Assert.True(theTable.TestScore(30));
		Assert.Equal((2, true), theTable.GetUpdate());
		Assert.Equal(new[] { 50, 40, 30, 10 }, Rows(theTable));
		// One below all of a full table is refused; the last row drops off for a better one.
		Assert.False(theTable.TestScore(5));
		Assert.Equal((-1, false), theTable.GetUpdate());
		Assert.True(theTable.TestScore(60));
		Assert.Equal(new[] { 60, 50, 40, 30 }, Rows(theTable));
	}

	[Fact]
	public void HighScoreTableBytesRoundTripAndLoadKeepsTheOrder ()
	{
		byte[] theBytes = Table(31990, 31700, 200).MakeByteArrey(15);
		Assert.Equal(8, theBytes.Length);
		var theLoaded = new HighScoreTable(4);
		theLoaded.LoadByteArrey(theBytes, 15);
		Assert.Equal(new[] { 31990, 31700, 200, 0 }, Rows(theLoaded));

		// An entry not below the one before it is zeroed.
		BitArreyUtil.SetInt(theBytes, 30, 15, 31800);
		theLoaded.LoadByteArrey(theBytes, 15);
		Assert.Equal(new[] { 31990, 31700, 0, 0 }, Rows(theLoaded));

		theLoaded.LoadByteArrey(null, 15);
		Assert.Equal(new[] { 0, 0, 0, 0 }, Rows(theLoaded));
	}

	[Fact]
	public void RandomOrderGivesEveryCellOnce ()
	{
		UnityEngine.Random.InitState(3);
		var theOrder = new RandomOrder(100);
		theOrder.ShuffleOrder();
		int[] theCells = Enumerable.Range(0, 100).Select(i => theOrder[i]).ToArray();
		Assert.Equal(Enumerable.Range(0, 100), theCells.OrderBy(i => i));
		Assert.NotEqual(Enumerable.Range(0, 100), theCells);
	}
}
