using GameClient;


using Frankfort.Threading;
namespace GameClient
{
    /// <summary>
    /// 制作游戏GM
    /// </summary>
    public class GMGame
    {
    }
}
