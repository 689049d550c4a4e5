// Plain stand-in of the Unity player: its settings (server and web addresses, prefs file, platform,
// device values, screen), taken from the command line; every default points at this machine.
using System;

namespace Player
{
    public class PlayerSettings
    {
        public string ServerHost = "127.0.0.1";
        public int ServerPort = 8587;
        public string WebUrl = "http://127.0.0.1:8588/";
        public string PrefsFile = "player.prefs";
        public string Platform = "LinuxPlayer";
        public string DeviceId;
        public string Battery;
        public string Wifi;
        public int Width = 1280;
        public int Height = 720;

        /// <summary>
        /// --server host:port --web url --prefs file --platform P --device-id X --battery N --wifi N --screen WxH
        /// </summary>
        public static PlayerSettings Parse(string[] args)
        {
            PlayerSettings s = new PlayerSettings();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string val = args[i + 1];
                switch (args[i])
                {
                    case "--server":
                        int colon = val.LastIndexOf(':');
                        s.ServerHost = val.Substring(0, colon);
                        s.ServerPort = int.Parse(val.Substring(colon + 1));
                        break;
                    case "--web":
                        s.WebUrl = val;
                        break;
                    case "--prefs":
                        s.PrefsFile = val;
                        break;
                    case "--platform":
                        s.Platform = val;
                        break;
                    case "--device-id":
                        s.DeviceId = val;
                        break;
                    case "--battery":
                        s.Battery = val;
                        break;
                    case "--wifi":
                        s.Wifi = val;
                        break;
                    case "--screen":
                        string[] wh = val.Split('x');
                        s.Width = int.Parse(wh[0]);
                        s.Height = int.Parse(wh[1]);
                        break;
                    default:
                        throw new ArgumentException("unknown setting " + args[i]);
                }
            }
            return s;
        }
    }
}
