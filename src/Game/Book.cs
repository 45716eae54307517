namespace Game
{
    public partial class Book
    {
    }
}
