namespace PeldaVio.JzdClient
{
    /// <summary>
    /// The table of this game. It adds nothing to the common table.
    /// </summary>
    public class TableWin : PeldaVio.Comm.TableWin
    {
        public TableWin(PeldaVio.Comm.GameClient app, int tablenum)
            : base(app, tablenum)
        {
        }
    }
}
