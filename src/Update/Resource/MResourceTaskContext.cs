/*
 * Declares callback delegates for resource requests, progress and failure, plus enums for a
 * resource's load status and object kind.
 */
using UnityEngine;

namespace Update.Resource
{
    public delegate void OnDownloadingResCallback(float percent);
    public delegate void OnDownloadResCallback(byte[] bytes);
    /// <summary>
    /// Object here resolves to UnityEngine.Object, since UnityEngine is imported and System is not.
    /// </summary>
    public delegate void OnReqDataCallback(Object obj);
    public delegate void OnReqAudioCallback(AudioClip audioClip);
    public delegate void OnReqTextCallback(string text);
    public delegate void OnReqObjectCallback(Object obj);
    public delegate void OnReqFontCallback(float percent);
    public delegate void OnReqTextureCallback(Texture tex);
    public delegate void OnFailedCallback();

    /// <summary>
    /// Invalid is zero, so a default Status starts out invalid.
    /// </summary>
    internal enum Status
    {
        Invalid = 0,
        Loading = 1,
        Decompressing = 2,
        Valid = 3
    }

    internal enum TJResObjectType
    {
        Audio = 0,
        Text = 1,
        Script = 2,
        Scene = 3,
        ScenePackage = 4,
        Download = 5,
        Object = 6,
        Font = 7,
        Atlas = 8,
        Data = 9
    }
}
