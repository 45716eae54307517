using UnityEngine;

public enum ReleaseChannel
{
    Internal = 0,   // 内部
    Alpha = 1,      // 内测
    Beta = 2,       // 公测
    Release = 3,    // 正式
}

public enum PlatformCode
{
    Android = 0,    // 安卓
    iPhone = 1,     // IOS
}

public enum ReleaseState
{
    None = 0,
    Unity = 1,  // 纯Unity单机
    SDK = 2,    // 带SDK
    AB = 3,     // AB热更方式
    Script = 4, // 脚本热更方式
    Security = 5,// 安全版
}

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
