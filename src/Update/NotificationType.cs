using UnityEngine;

namespace Update
{
    /// <summary>
    /// The first four are fixed daily times; the rest are event reminders.
    /// </summary>
    public enum NotificationType
    {
        Nine_Clock = 0, //早上9点
        Twelve_Clock = 1,//中午12
        Eighteen_Clock = 2, //晚上18点
        Twenty_one_Clock = 3, //晚上21
        PowerFull = 4,//体力值怒满
        SkillFull = 5, //主动技能槽满
        ResFull = 6, //资源满
        Attacked = 7, //被攻击
        Chat = 8, //聊天信息
    }
}
