/*
 * Numbers the pieces of two sets, with NONE as zero.
 */
namespace UI
{
    public enum NewPieceType
    {
        NONE = 0,
        /// <summary>
        /// R_ values 8 to 14 and B_ values 16 to 22 share low three bits per piece, e.g. HORSE 11
        /// and 19 both end in 3.
        /// </summary>
        R_KING = 8,
        R_BISHOP = 9,
        R_ELEPHANT = 10,
        R_HORSE = 11,
        R_CAR = 12,
        R_CANNON = 13,
        R_PAWN = 14,
        B_KING = 16,
        B_BISHOP = 17,
        B_ELEPHANT = 18,
        B_HORSE = 19,
        B_CAR = 20,
        B_CANNON = 21,
        B_PAWN = 22,
    }
}
