/*
 * Holds the release channel and state on a scene component. Ins finds it with FindObjectOfType on
 * first use and caches it, and Platform always reports Android.
 */
using UnityEngine;

public class ReleaseMgr : MonoBehaviour
{
    public ReleaseChannel Channel = ReleaseChannel.Internal;
    public ReleaseState State;
    private static ReleaseMgr ins;
    public static ReleaseMgr Ins
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<ReleaseMgr>();
            }
            return ins;
        }
    }

    public void Awake()
    {
 
    }
    
    public PlatformCode Platform
    {
        get { return PlatformCode.Android; }
    }
}
