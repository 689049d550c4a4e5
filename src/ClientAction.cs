/// <summary>
/// Table actions sent for the player outside the table's own buttons: auto-play on and off,
/// through the client that GameManage.InitHhmjGameClient makes.
/// </summary>
public static class ClientAction
{
    private static PeldaVio.Comm.GameClient gameClient = null;

    public static void InitGameClient(PeldaVio.Comm.GameClient client)
    {
        gameClient = client;
    }

    //托管
    public static void TuoGuan()
    {
        gameClient.sendDataToGameClient("T");
    }

    //取消托管
    public static void QuitTuoGuan()
    {
        gameClient.sendDataToGameClient("Q");
    }
}
