using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds. Each SoundType has its own AudioSource on an object that SoundHelper
/// makes when first needed; clips load from Resources by path. Voices follow the seat's sex
/// (PlayerSex, 1 is a woman's voice, any other value a man's) and play on the seat's channels:
/// usite1_n for what seat n says, usite2_n for its cards-left warning.
/// </summary>
public static class SoundHelper
{
    public const string E_AlertDaojishi = "Sound/daojishi"; //倒计时
    public const string E_Fapai_1 = "Sound/fapai";          //发牌
    public const string E_Zhunbei = "Sound/zhunbei";        //准备
    public const string E_chuaiDizhu = "Sound/chuaidizhu";  //踹地主
    public const string E_win = "Sound/win";                //赢
    public const string E_lose = "Sound/lose";              //输
    private const string E_BackMusic = "Sound/back";         //背景音乐
    private const string E_Bomb = "Sound/bomb";              //炸弹

    /// <summary>
    /// Sex of each display seat, as the seat's player info gives it.
    /// </summary>
    public static int[] PlayerSex = new int[3];

    /// <summary>
    /// Bid words by value: 0 pass, 1 to 3 points, 4 kick, 5 counter-kick.
    /// </summary>
    private static string[] jfenWords = new string[] { "bujiao", "yifen", "erfen", "sanfen", "chuai", "fanchuai" };

    /// <summary>
    /// Quick-chat phrases: five panels of six "id=text" entries. The id is what the table sends and
    /// names the voice clip.
    /// </summary>
    public static string[][] funnysnd_item = new string[][]
    {
        new string[] { "100=快点出牌吧，别磨蹭了", "101=想好了没有？该你了", "102=等你出牌，茶都凉了",
            "103=别睡着了，轮到你啦", "104=手快一点，大家都等着呢", "105=再不出牌天都黑了" },
        new string[] { "200=打得漂亮！", "201=这手牌出得真妙", "202=高手啊，佩服佩服",
            "203=今天手气真不错", "204=好牌，学到了", "205=配合得好，再来一把" },
        new string[] { "300=别得意，下把看我的", "301=这牌也敢出？", "302=你是来送豆子的吧",
            "303=炸弹留着过年吗？", "304=地主今天要倒霉了", "305=我就静静看你表演" },
        new string[] { "400=大家好，很高兴认识你们", "401=又见面了，老朋友", "402=交个朋友吧",
            "403=祝大家好运", "404=今天谁是大赢家？", "405=慢慢来，不着急" },
        new string[] { "500=不好意思，我先走了", "501=谢谢大家，下次再玩", "502=输光了，明天再来",
            "503=见好就收，拜拜啦", "504=网络不好，多多包涵", "505=再玩最后一把" },
    };

    private static GameObject soundObject = null;
    private static AudioSource[] sources = null;
    private static bool backSoundOn = false;   //游戏要求播放背景音乐
    private static bool backSoundUser = true;  //玩家的声音开关
    private static bool otherSoundOn = true;

    /// <summary>
    /// The AudioSource of a sound type; the object holding them is made on first use and kept
    /// across scene loads.
    /// </summary>
    private static AudioSource GetSource(SoundType type)
    {
        if (soundObject == null)
        {
            soundObject = new GameObject("SoundHelper");
            GameObject.DontDestroyOnLoad(soundObject);
            int count = Enum.GetValues(typeof(SoundType)).Length;
            sources = new AudioSource[count];
            for (int i = 0; i < count; i++)
            {
                sources[i] = soundObject.AddComponent<AudioSource>();
            }
        }
        return sources[(int)type];
    }

    /// <summary>
    /// Loads a clip by its resource path. The art is not shipped, so a missing clip is replaced by a
    /// blank one named after the path, and what plays still shows.
    /// </summary>
    private static AudioClip LoadClip(string path)
    {
        AudioClip clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
        if (clip == null)
        {
            clip = AudioClip.Create(path, 1, 1, 44100, false);
        }
        return clip;
    }

    private static string GetSexPath(int pos)
    {
        if (PlayerSex[pos] == 1)
        {
            return "Sound/woman/";
        }
        return "Sound/man/";
    }

    /// <summary>
    /// Plays a clip on the source of its type. Back music follows the player's switch, every other
    /// type SetOtherSoundEnable; a null clip is skipped.
    /// </summary>
    private static void PlayClip(AudioClip clip, SoundType type, bool loop)
    {
        if (type == SoundType.backSound)
        {
            if (!backSoundUser)
            {
                return;
            }
        }
        else if (!otherSoundOn)
        {
            return;
        }
        if (clip == null)
        {
            return;
        }
        AudioSource source = GetSource(type);
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public static void PlaySound(string id, SoundType type, bool loop)
    {
        PlayClip(LoadClip(id), type, loop);
    }

    public static void StopSound(SoundType type)
    {
        GetSource(type).Stop();
    }

    public static void SetBackSoundEnable(bool enable)
    {
        SetBackSoundEnable(enable, false);
    }

    /// <summary>
    /// byUser true is the player's sound switch, false the game asking for the music at the table.
    /// The music plays while both allow it; one already playing goes on.
    /// </summary>
    public static void SetBackSoundEnable(bool enable, bool byUser)
    {
        if (byUser)
        {
            backSoundUser = enable;
        }
        else
        {
            backSoundOn = enable;
        }
        if (backSoundOn && backSoundUser)
        {
            if (!GetSource(SoundType.backSound).isPlaying)
            {
                PlaySound(E_BackMusic, SoundType.backSound, true);
            }
        }
        else
        {
            StopSound(SoundType.backSound);
        }
    }

    public static void SetOtherSoundEnable(bool enable)
    {
        otherSoundOn = enable;
    }

    /// <summary>
    /// The bid word of a seat: 0 pass, 1 to 3 points, 4 kick, 5 counter-kick.
    /// </summary>
    public static void PlayJfenSound(int jfen, int pos)
    {
        PlaySound(GetSexPath(pos) + jfenWords[jfen], SoundType.usite1_0 + pos, false);
    }

    /// <summary>
    /// A seat's play: type 8 is a pass, any other type says the play ("card{type}_{cardType}").
    /// Types 4 to 7 are bombs and add the bomb effect; hasNext adds the play's follow-up effect
    /// ("effect{type}"). warning, when not null, is the cards-left warning of getBaojingSound.
    /// </summary>
    public static void PlayDDzCardSound(int type, int cardType, int pos, bool hasNext, AudioClip warning)
    {
        if (type == 8)
        {
            PlaySound(GetSexPath(pos) + "buyao", SoundType.usite1_0 + pos, false);
            return;
        }
        PlaySound(GetSexPath(pos) + "card" + type + "_" + cardType, SoundType.usite1_0 + pos, false);
        if (type >= 4 && type < 8)
        {
            PlaySound(E_Bomb, SoundType.effectSound, false);
        }
        if (hasNext)
        {
            PlaySound("Sound/effect" + type, SoundType.deskSound, false);
        }
        PlayClip(warning, SoundType.usite2_0 + pos, false);
    }

    /// <summary>
    /// The warning a seat says when one or two cards are left; null otherwise.
    /// </summary>
    public static AudioClip getBaojingSound(int count, int pos)
    {
        if (count == 1 || count == 2)
        {
            return LoadClip(GetSexPath(pos) + "baojing" + count);
        }
        return null;
    }

    public static void PlayFunnyTalkSound(string id, int pos)
    {
        PlaySound(GetSexPath(pos) + "talk" + id, SoundType.usite1_0 + pos, false);
    }

    /// <summary>
    /// The phrase of a quick-chat id, or null when no entry has that id.
    /// </summary>
    public static string GetFunnyText(string id)
    {
        string key = id + "=";
        for (int i = 0; i < funnysnd_item.Length; i++)
        {
            for (int j = 0; j < funnysnd_item[i].Length; j++)
            {
                if (funnysnd_item[i][j].StartsWith(key))
                {
                    return funnysnd_item[i][j].Substring(key.Length);
                }
            }
        }
        return null;
    }
}
