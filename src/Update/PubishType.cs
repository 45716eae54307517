/*
 * Enumerates publish environments, numbered in declaration order from UpdateDebug at zero, so
 * reordering members changes their values.
 */
using TorleLia.Update;
using TorleLia.Data.Json;
using UnityEngine;
using TorleLia;

namespace Update
{
    public enum PubishType
    {
        UpdateDebug,//更新调试环境
        Debug,//调试环境内部使用
        ResUpdate,//研运环境，更新
        SamllEditor,//小编上包环境
        BigEditor,//管理员上包环境
    }
}
