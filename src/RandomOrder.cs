using UnityEngine;

/// <summary>
/// A shuffled order of 0 to n-1; each ShuffleOrder gives a new permutation, so the first k entries
/// are k distinct values.
/// </summary>
public class RandomOrder
{
	int[] itsOrder;

	public RandomOrder ( int theLength ) {
		itsOrder = new int[theLength];
		for ( int i=0; i<theLength; i++ ) {
			itsOrder[i] = i;
		}
	}

	public int this [int theIndex] {
		get { return itsOrder[theIndex]; }
	}

	public void ShuffleOrder () {
		//	Fisher-Yates
		for ( int i=itsOrder.Length-1; 0<i; i-- ) {
			int theSwap = Random.Range(0, i+1);
			(itsOrder[i], itsOrder[theSwap]) = (itsOrder[theSwap], itsOrder[i]);
		}
	}
}
