/*
 * Declares an empty subclass, so all behavior comes from CIGGameManager.
 */
using UnityEngine;
using LORROTEC;


    public class CIGPluginManager : CIGGameManager
    {
    }
