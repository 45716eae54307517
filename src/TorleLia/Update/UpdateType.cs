/*
 * Enumerates the kinds of update; NoUpdate is first, so it is the default zero value.
 */
using TorleLia.Data.Json;
using System.Security.Cryptography;
using UnityEngine;

namespace TorleLia.Update
{
    public enum UpdateType
    {
        NoUpdate,
        MainPak,//主包
        Patch,//补丁
    };
}
