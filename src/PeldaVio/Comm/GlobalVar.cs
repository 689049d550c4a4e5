using System;

namespace PeldaVio.Comm
{
    /// <summary>
    /// Values shared by the game client and the scripts. GAME_ID is set by the game's own
    /// GlobalVar.InitGameID before a client is made.
    /// </summary>
    public class GlobalVar
    {
        public static String GAME_ID = null;
        // Fields of one message are separated by character 2.
        public static readonly char[] A_SEPARAT_CHAR = { '\x02' };
        // Entries of a list inside one field are separated by character 3.
        public static readonly char[] A_SEPARAT_CHAR2 = { '\x03' };
        // Where a player comes from, shown in place of hidden names; no entries are configured.
        public static String USER_COMFROM_STR = String.Empty;
    }
}
