/*
 * A table window that passes its client and table number to its base type.
 */
using PeldaVio.Comm;

namespace DdzClient
{
	class TableWin : PeldaVio.JzdClient.TableWin
	{
		public TableWin(PeldaVio.Comm.GameClient app, int tablenum)
			: base(app, tablenum)
		{
		}
	}
}
