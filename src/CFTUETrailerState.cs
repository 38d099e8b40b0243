/*
 * A specialised CFTUEState that adds no behaviour of its own.
 */
using UnityEngine;
using LORROTEC;

public class CFTUETrailerState : CFTUEState
{
    public CFTUETrailerState()
        : base()
    {
        
    }
}
