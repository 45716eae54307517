/*
 * Static C# wrappers over a Java singleton reached through Unity's AndroidJavaClass bridge, each
 * forwarding one call by method name and returning its result. GetJavaIns fetches the instance
 * with getInstance once and caches it for the login and user calls. The channel and app ID getters
 * fetch an instance afresh on every call, and GetChannelType does so from a different Java class.
 * GetDeviceID alone reads Unity's SystemInfo instead of Java.
 */
using UnityEngine;

using TorleLia.Data.Json;

public class SDKManager
{
    static AndroidJavaObject jIns = null;
    /// <summary>
    /// jIns is static, so every caller shares the first instance fetched.
    /// </summary>
    static AndroidJavaObject GetJavaIns()
    {
        if (jIns == null)
        {
            AndroidJavaClass jclass = new AndroidJavaClass("com.cyvezo.SDKManager");  //具体jar包名称
            jIns = jclass.CallStatic<AndroidJavaObject>("getInstance");
        }
        return jIns;
    }

    public static string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
    
    public static string GetTDAppID()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.cyvezo.SDKManager");  //具体jar包名称
        AndroidJavaObject jo = jclass.CallStatic<AndroidJavaObject>("getInstance");
        return jo.Call<string>("getTDAppID");
    }

    public static int GetChannelType()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.cyvezo.SDKManagerImpl");  //具体jar包名称
        AndroidJavaObject jo = jclass.CallStatic<AndroidJavaObject>("getInstance");
        return jo.Call<int>("getChannelType"); 
    }

    public static string GetChannelID()
    {
        AndroidJavaClass jclass = new AndroidJavaClass("com.cyvezo.SDKManager");  //具体jar包名称
        AndroidJavaObject jo = jclass.CallStatic<AndroidJavaObject>("getInstance");
        return jo.Call<string>("getChannelID"); 
    }

    public static string GetChannelName()
    {
        string str = string.Empty;
        AndroidJavaClass jclass = new AndroidJavaClass("com.cyvezo.SDKManager");  //具体jar包名称
        AndroidJavaObject jo = jclass.CallStatic<AndroidJavaObject>("getInstance");
        str = jo.Call<string>("getChannelName"); 

        return str;
    }

    /// <summary>
    /// Only the GameObject's name and the method name cross to Java as strings, not the component
    /// itself.
    /// </summary>
    public static void SetUserCallback(MonoBehaviour gameObject, string method)
    {
        GetJavaIns().Call("setUserCallback", gameObject.name, method);
    }

    public static bool IsSupport(string method)
    {
        return GetJavaIns().Call<bool>("isSupport", method);
    }

    public static bool IsLogined()
    {
        return GetJavaIns().Call<bool>("isLogined");
    }

    public static void Login()
    {
        GetJavaIns().Call("login");
    }

    public static void Logout()
    {
        GetJavaIns().Call("logout");
    }

    /// <summary>
    /// The JSON object is sent in its string form from ToString.
    /// </summary>
    public static void OnLoginServer(JObject payInfo)
    {
        string value = payInfo.ToString();
        GetJavaIns().Call("onLoginServer", value);
    }

    public static void ChangeUser()
    {
        GetJavaIns().Call("changeUser");
    }

    public static void OpenUserCenter()
    {
        GetJavaIns().Call("openUserCenter");
    }

    public static void Quit()
    {
        GetJavaIns().Call("quit");
    }

}
