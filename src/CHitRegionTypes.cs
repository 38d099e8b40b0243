/*
 * Enums for difficulty levels L0 to L4, a nine-cell grid lettered A to C by rows 1 to 3, and
 * twelve regions r0 to r11.
 */
using UnityEngine;

public class CHitRegionTypes
{
    public enum DifficultyLevel
    {
        L0 = 0,
        L1,
        L2,
        L3,
        L4,
    }

    /// <summary>
    /// Values run row by row: A1 to C1 are 0 to 2, A2 to C2 are 3 to 5, A3 to C3 are 6 to 8.
    /// </summary>
    public enum GridType
    {
        A1 = 0,
        B1,
        C1,
        A2,
        B2,
        C2,
        A3,
        B3,
        C3,
    }

    public enum RegionType
    {
        r0=0,
        r1,
        r2,
        r3,
        r4,
        r5,
        r6,
        r7,
        r8,
        r9,
        r10,
        r11
    }
}
