using UnityEngine;


namespace UI
{
    /// <summary>
    /// Explicit values keep each setting's number fixed if entries are reordered.
    /// </summary>
    public enum SettingType
    {
        Set_Music = 0,          //音乐
        Set_Sound = 1,          //音效
        Set_Tip = 2,            //提示
        Set_WhoFirst = 3,       //先手
        Set_AiLevel = 4,        //ai等级
        Set_OpenWaterWave = 5,  //水波画面
    }
}
