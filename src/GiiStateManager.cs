/*
 * Holds per-character action flags, one shared instance per Animator, which GiiUI reads to decide
 * which play buttons to enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiiStateManager
{
    /// <summary>
    /// An entry is created the first time an Animator is requested, and the class offers no way to
    /// remove it.
    /// </summary>
    private static Dictionary<Animator, GiiStateManager> _instanceList = new Dictionary<Animator, GiiStateManager>();

    public static GiiStateManager getInstance(Animator animator)
    {
        if (_instanceList.ContainsKey(animator) == false)
        {
            _instanceList[animator] = new GiiStateManager();
        }

        return _instanceList[animator];
    }

    /// <summary>
    /// Private, so instances come only from getInstance.
    /// </summary>
    private GiiStateManager()
    {
        
    }

    public bool Drinking
    {
        set;
        get;
    }
    public bool SitChair
    {
        set;
        get;
    }

    public bool SitGrand
    {
        set;
        get;
    }

    public bool HoldingItem
    {
        set;
        get;
    }
}
