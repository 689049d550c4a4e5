namespace PeldaVio.Comm
{
    /// <summary>
    /// State of the game board kept outside the table scripts.
    /// </summary>
    public class GameBoard
    {
        // The jackpot value, the optional last field of a room's settings.
        public static int caichiJiangjin = 0;
    }
}
