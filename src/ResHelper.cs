/*
 * Loads card and mahjong textures from Resources on first use and caches them in static
 * collections shared by all callers. The cached textures are returned by index or by key. Each
 * Init method runs its loading loop once, guarded by a flag. Lookups outside the cached set return
 * null. A text asset with the string list is loaded on each request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源加载  存储
/// </summary>
public class ResHelper : MonoBehaviour {

    static List<Texture> PukeRes = new List<Texture>();
    static bool pkInited = false;
    static readonly int[] val = new int[] { 9, 10, 10, 10, 8 };
    static void InitPKRes() {
        if (!pkInited) {
            // Loads pk0 to pk55, so valid indexes are 0 to 55. A missing file adds a null entry,
            // which keeps later indexes aligned.
            int size = 56;
            for (int i = 0; i < size; i++) {
                PukeRes.Add((Texture)Resources.Load("pukeTexture/pk" + i));
            }
        }
        // The flag is set after loading, so later calls skip the loop. This also keeps
        // Dictionary.Add in InitMjRes from throwing on keys it has already added.
        pkInited = true;
    }

    /// <summary>
    /// 按索引获取扑克牌纹理
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Texture GetPukeRes(int index) {
        InitPKRes();
        if (index > -1 && index < PukeRes.Count) {
            return PukeRes[index];
        }
        return null;
    }

    static Dictionary<string, Texture> MjRes = new Dictionary<string, Texture>();
    static bool mjInited = false;
    /// <summary>
    /// Keys are two digits, a group then an index, each with an "n" variant such as "05" and "05n".
    /// Groups 0 to 2 have 9 indexes and groups 3 and 4 have 4, giving (27 + 8) × 2 = 70 entries.
    /// </summary>
    static void InitMjRes() {
        if (!mjInited) {
            string key = string.Empty;
            for (int i = 0; i < 9; i++) {
                key = "0" + i;
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
                key = key + "n";
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
            }

            for (int i = 0; i < 9; i++) {
                key = "1" + i;
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
                key = key + "n";
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
            }

            for (int i = 0; i < 9; i++) {
                key = "2" + i;
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
                key = key + "n";
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
            }

            for (int i = 0; i < 4; i++) {
                key = "3" + i;
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
                key = key + "n";
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
            }

            for (int i = 0; i < 4; i++) {
                key = "4" + i;
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
                key = key + "n";
                MjRes.Add(key, (Texture)Resources.Load("mjTexture/" + key));
            }
        }
        mjInited = true;
    }
    /// <summary>
    /// Keys outside the loaded set, such as "39", return null instead of throwing.
    /// </summary>
    public static Texture GetMJRes(string key) {
        InitMjRes();
        if (MjRes.ContainsKey(key)) {
            return MjRes[key];
        }
        return null;
    }

    /// <summary>
    ///获取Chinese/chineseString中的文字列表
    /// </summary>
    /// <returns></returns>
    public static TextAsset ChinestString() {
        // Not cached: each call loads again, logs an error and returns null if the asset is
        // missing.
        TextAsset chineseString = (TextAsset)Resources.Load("Chinese/chineseString");
        if (chineseString == null) {
            Debug.LogError(" load Chinese/chineseString  false");
        }
        return chineseString;
    }
}
