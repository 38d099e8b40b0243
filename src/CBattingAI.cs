/*
 * Stateless batting helpers: a threshold test for when to swing and a random horizontal shot
 * direction.
 */
using UnityEngine;

public class CBattingAI
{
    /// <summary>
    /// Returns true only for values strictly above 95; 95 itself gives false.
    /// </summary>
    public static bool CheckWhenToHitTheBall(float aValue)
    {
        bool l_bHit = false;

        if (aValue > 95)
        {
            l_bHit = true;
        }

        return l_bHit;
    }

    public static Vector3 GetRandomShotDirection()
    {
        Vector3 l_ShotDirection = new Vector3(0, 0, 0);

        for (int i = 0; i < 2; i++)
        {
            // The integer Random.Range excludes its max, so x and z fall in -1.00 to 0.99 in steps
            // of 0.01, y stays 0 and the vector is not normalized.
            int l_randomRange = Random.Range(-100, 100);
            float l_actualRandomRange = l_randomRange/100.0f; 

            if (i == 0)
            {
                l_ShotDirection.x = l_actualRandomRange;
            }
            else
            {
                l_ShotDirection.z = l_actualRandomRange;
            }
        }
        
        return l_ShotDirection;
    }
}
