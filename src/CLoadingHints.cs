/*
 * Chooses a hint list by the "loadingRms" PlayerPrefs integer and shows a random hint from it in
 * the label every three seconds. Only the values 1 and 2 fill the list. Any other value, including
 * the 0 that GetInt returns when the key is absent, leaves the list empty and the label unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class CLoadingHints : MonoBehaviour {
    public UILabel text;
    List<string> hint;
	// Use this for initialization
	void Start ()
    {
        hint = new List<string>();
        hint.Clear();
       int temp = PlayerPrefs.GetInt("loadingRms");
       if (temp == 1)
       {
           hint.Add("While bowling, swipe your finger fast for a quicker delivery");
           hint.Add(" While bowling, swipe your finger slowly for more accurate spin / swing ");
           hint.Add(" Train players to improve their performance");
           hint.Add(" Running between the wickets cannot be cancelled once the players have crossed each other");
           hint.Add(" It is easier to hit shots in any direction with Legendary players");
           hint.Add(" Train and Upgrade Players to Build a stronger team");
           hint.Add(" Play the official ICC World Cup");
           hint.Add(" Batting Star is a batting only tournament");
           hint.Add("  You need 2 same players to upgrade to the next tier");
           hint.Add(" Earn Silver in World Tour");
           hint.Add(" Earn Silver in World Cup");
           hint.Add(" Earn Silver in Batting Star");
       }
       else
           if (temp == 2)
           {
               hint.Add(" Get rewards for winning matches in World Tour");
               hint.Add(" Use silver to buy and train cards");
               hint.Add(" Sync and save to avoid data loss");
               hint.Add(" Ground shots are easier to hit than lofted");
               hint.Add(" Switch camera angles in pause menu");
               hint.Add(" Buy slots to increase inventory size");
               hint.Add(" Merge 2 cards of the highest level in a tier to upgrade ");
               hint.Add(" Play quick play matches when offline");
               hint.Add(" Problems? Contact: support@gamehelp.example");
               hint.Add(" Follow 'Pro Cricket 2015' on Facebook or Twitter");
               hint.Add(" Complete daily objectives to earn Silver");
               hint.Add(" Complete achievements to earn Silver");
           }
        
        // A zero delay shows the first hint at once, then one every three seconds until the object
        // is destroyed or the invoke is cancelled; the string must match ChangeHint.
        InvokeRepeating("ChangeHint", 0f, 3f);
	}

    private void ChangeHint()
    {
        // Random.Range with integers excludes the upper bound, so the index runs from 0 to Count -
        // 1, and the same hint can appear twice in a row.
        if (hint.Count != 0)
            text.text = hint[Random.Range(0, hint.Count)];
    }
}
