/// <summary>
/// Sound categories; backSound is zero and each later member counts up by one.
/// </summary>
public enum SoundType
{
    backSound = 0,
    deskSound,
    majiangSound,
    effectSound,
    uiSound,
    playerSound,
    chatSound,
    usite1_0,
    usite1_1,
    usite1_2,
    usite2_0,
    usite2_1,
    usite2_2,
}
