namespace Game
{
    /// <summary>
    /// 置换表项。A class, so ChessSearch.recordHash writes into the table entry itself; a new
    /// entry (all 0) is empty.
    /// </summary>
    public class HashData
    {
        public int zobristLock;
        public int mv;
        public int vl;
        public int depth;
        public int flag;
    }
}
