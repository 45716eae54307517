/*
 * Generic base for MonoBehaviour singletons: each instance stores itself in the shared static slot
 * on Awake and clears it on OnDestroy, so Ins is null before Awake runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 任何单例都应该继承此类
/// </summary>
public class Singleton<T>: MonoBehaviour where T:Singleton<T>
{
    private static T _instance;
    /// <summary>
    /// 方便外界访问单例类
    /// </summary>
    public static T Ins
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// 在Awake中记录实例，之前可能为null
    /// </summary>
    protected virtual void Awake()
    {
        _instance = (T)this;
    }
    protected virtual void OnDestroy()
    {
        _instance = null;
    }
}
