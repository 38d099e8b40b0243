/*
 * A specialised CFTUEState that adds no behaviour of its own.
 */
using UnityEngine;
using LORROTEC;

public class CFTUEBattingState : CFTUEState
{
    public CFTUEBattingState()
        : base()
    {
        
    }
}
