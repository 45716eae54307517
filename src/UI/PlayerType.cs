/*
 * Distinguishes local from remote players, with LocalPlayer as the default zero value.
 */
namespace UI
{
    public enum PlayerType
    {
        LocalPlayer = 0,
        RemotePlayer = 1,
    }
}
