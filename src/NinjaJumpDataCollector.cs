/*
 * Static jump-position store. Writing discards its input and reading returns null, which callers
 * must handle.
 */
using UnityEngine;
using System.Collections;

public static class NinjaJumpDataCollector
{
    private static string fileName = "MyFile.txt";
    public static void WritePositions(ArrayList positions)
    {
    }

    public static ArrayList ReadPositions()
    {
		return null;
    }
}
