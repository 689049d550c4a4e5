namespace PeldaVio.JzdClient
{
    /// <summary>
    /// Values of this game. Derived from the common GlobalVar so the separators are reached
    /// through this name too.
    /// </summary>
    public class GlobalVar : PeldaVio.Comm.GlobalVar
    {
        // Same number as GameManage.GameID.
        public static void InitGameID()
        {
            GAME_ID = "2";
        }
    }
}
