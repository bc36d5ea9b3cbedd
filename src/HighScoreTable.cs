/*
 * Keeps a fixed-length score table in descending order and stores it as packed bits. TestScore
 * places a new score, and GetUpdate then reports the index it reached and whether it tied an
 * entry. The byte array methods go through BitArreyUtil with a fixed bit width per entry.
 */
using UnityEngine;


//	降順ハイスコアテーブル示
public class HighScoreTable
{
	int[] itsTable;
	int itsLength;
	int itsUpdateIndex;

	bool itsUpdateFlag;
	bool itsDuplicateFlag;

	public HighScoreTable ( int theLength ) {
		itsLength = theLength;
		itsTable = new int[theLength];

		itsUpdateIndex = -1;
	}

	public int this [int theIndex] {
		get { return itsTable[theIndex]; }
	}

	public bool TestScore ( int theValue ) {
		itsUpdateIndex = -1;
		itsUpdateFlag = false;
		itsDuplicateFlag = false;

		//	圏内判定（降順）
		for ( int i=0; i<itsLength; i++ ) {
			// Finds the first entry not above the value. With 90, 70, 50, a score of 70 ties at
			// index 1 and changes nothing. A score of 60 lands at index 2 and 50 drops off. A
			// score of 40 returns false with index -1.
			if ( itsTable[i] <= theValue ) {
				itsUpdateIndex = i;
				itsUpdateFlag = true;
				itsDuplicateFlag = (itsTable[i] == theValue);
				break;
			}
		}

		if ( itsUpdateFlag && !itsDuplicateFlag ) {
			if ( itsUpdateIndex < (itsLength-1) )
			{
				// Shifts lower entries down one place from the end, discarding the last.
				for ( int i=itsLength-1; itsUpdateIndex<i; i-- ) {
					itsTable[i] = itsTable[i-1];
				}
			}
			itsTable[itsUpdateIndex] = theValue;
		}

		return itsUpdateFlag;
	}

	public (int, bool) GetUpdate () {
		return (itsUpdateIndex, itsDuplicateFlag);
	}

	//--------
	public int GetRecord ( int theIndex ) {
		return itsTable[theIndex];
	}

//--------------------------------
//	I/O
//--------------------------------

	public void ClearTable ()
	{
		for (int i=0; i<itsLength; i++) {
			itsTable[i] = 0;
		}
	}

	public void LoadByteArrey (byte[] theByteArrey, int theUnitLength)
	{
		if (theByteArrey is null) {
			ClearTable();
			return;
		}

		// Entries beyond the array's bits read as 0. Any entry not strictly below the one before
		// is zeroed, so a loaded table stays descending.
		int theUnitLimit = theByteArrey.Length*8 / theUnitLength;
		for (int i=0; i<itsLength; i++) {
			if (i < theUnitLimit) {
				itsTable[i] = BitArreyUtil.GetInt(theByteArrey, i*theUnitLength, theUnitLength);
				if (0 < i) {
					if (itsTable[i-1] <= itsTable[i]) {
						itsTable[i] = 0;
					}
				}
			} else {
				itsTable[i] = 0;
			}
		}
	}

	public byte[] MakeByteArrey (int theUnitLength)
	{
		// Rounds the bit count up to whole bytes: 5 entries of 20 bits need 100 bits, so 13 bytes.
		byte[] theByteArrey = new byte[(itsLength * theUnitLength + 7)/8];
		for (int i=0; i<itsLength; i++) {
			BitArreyUtil.SetInt(theByteArrey, i*theUnitLength, theUnitLength, itsTable[i]);
		}
		return theByteArrey;
	}
}
