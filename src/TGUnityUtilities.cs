/*
 * Gives a random integer between two bounds, both inclusive.
 */
using System;
using UnityEngine;

public class TGUnityUtilities : MonoBehaviour {

    public static int RandomNumber(int min, int max)
    {
        int result = min;
        while (true)
        {
            // Range with int arguments excludes its upper bound, so max + 1 lets max occur;
            // RandomNumber(1, 6) yields 1 to 6.
            result = UnityEngine.Random.Range(min, max + 1);
            if (result <= max)
                break;
        }

        return result;
    }
}
