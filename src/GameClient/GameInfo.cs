/*
 * Holds one game's settings, plus the FEN position, name and number of a loaded puzzle.
 */
namespace GameClient
{
    public class GameInfo
    {
        public GAMEMODE gameMode;
        public AILEVEL aiLevel;
        public bool aiFirst;
        public bool chessTip;
        public string Fen;
        public string levelName;
        public int index;

        public GameInfo()
        {
        }

        public void SetFenInfo(string fen, string levelName, int index)
        {
            Fen = fen;
            this.levelName = levelName;
            // The number is stored 1-based: ModEndGame passes its 0-based selection, so puzzle 0
            // is stored as 1.
            this.index = index + 1;
        }
    }
}
