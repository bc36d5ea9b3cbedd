/*
 * Packs booleans and unsigned integers into a byte array bit by bit. Position p is bit p%8 of byte
 * p/8, counted from the least significant bit. Positions past the end are ignored on write and
 * read as false.
 */
using UnityEngine;

//  Bit arrey Util

public static class BitArreyUtil
{
	//* byte + Bool(Bit)
	static readonly byte[] theBitTableP = {   1,   2,   4,   8,  16,  32,  64, 128 };
	static readonly byte[] theBitTableN = { 254, 253, 251, 247, 239, 223, 191, 127 };

	public static void SetBit (byte[] theByteArrey, int thePosition, bool theValue)
	{
			int theByte = thePosition / 8, theBit = thePosition % 8;
			if (theByte < theByteArrey.Length) {
				if (theValue) {
					theByteArrey[theByte] |= theBitTableP[theBit];
				} else {
					theByteArrey[theByte] &= theBitTableN[theBit];
				}
			}
	}

	public static bool GetBit (byte[] theByteArrey, int thePosition)
	{
			bool theValue = false;
			int theByte = thePosition / 8, theBit = thePosition % 8;
			if (theByte < theByteArrey.Length) {
				theValue = 0 < (theByteArrey[theByte] & theBitTableP[theBit]);
			}
			return theValue;
	}

	//*  Int
	public static void SetInt (byte[] theByteArrey, int thePosition, int theLength, int theValue)
	{	int theHead = thePosition + theLength - 1, theRest = theValue;
		// Writes the lowest theLength bits, most significant first: SetInt(a, 0, 3, 5) sets bits 0
		// and 2 and clears bit 1. Higher bits of the value are dropped.
		for (int i = 0; i < theLength; i++) {
			SetBit(theByteArrey, theHead - i, (0 < (theRest % 2)));
			theRest /= 2;
		}
	}

	/// <summary>
	/// Reads back the big-endian layout that SetInt writes.
	/// </summary>
	public static int GetInt (byte[] theByteArrey, int thePosition, int theLength)
	{	int theValue = 0;
		for (int i = 0; i < theLength; i++) {
			// Each step shifts the value left and adds the next bit, so reading 3 bits at 0 from
			// the example gives 5 again.
			theValue *= 2;
			if (GetBit(theByteArrey, thePosition + i)) {
				theValue += 1;
			}
		}
		return theValue;
	}
}
