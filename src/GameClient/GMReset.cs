/*
 * Declares an empty GMReset class with no fields or methods.
 */
using GameClient;

using UI;


namespace GameClient
{
    public class GMReset
    {
    }
}
