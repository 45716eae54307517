using UnityEngine;

namespace TorleLia.Http
{
    /// <summary>
    /// www进度回调。
    /// </summary>
    /// <param name="progress">当前进度</param>
    public delegate void OnProgress(float progress);

    /// <summary>
    /// http请求回调。
    /// </summary>
    /// <param name="error">返回的错误信息</param>
    /// <param name="www">请求的www实例</param>
    public delegate void OnHttpResponse(string error, WWW www);
}
