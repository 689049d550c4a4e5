using System;

namespace PeldaVio.Comm
{
    /// <summary>
    /// The open table of a game client. The table's messages pass through it to the client's
    /// dealMessageFromClient.
    /// </summary>
    public class TableWin
    {
        public GameClient app;
        public int tablenum;

        public TableWin(GameClient app, int tablenum)
        {
            this.app = app;
            this.tablenum = tablenum;
        }

        public void dealMessage(String msg)
        {
            app.dealMessageFromClient(msg);
        }
    }
}
