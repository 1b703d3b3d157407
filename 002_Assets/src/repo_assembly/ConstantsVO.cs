/// <summary>
/// Picks a random reward voice-over from a fixed list, using the shared random source with bounds 0
/// and the last index; the recipe variant adds VO_175 as an extra choice.
/// </summary>
public static class ConstantsVO {
    public static SOUND getRewardListVO() {
        SOUND[] rewardList = new SOUND[] { SOUND.VO_170, SOUND.VO_171, SOUND.VO_172, SOUND.VO_173, SOUND.VO_174, SOUND.VO_294, SOUND.VO_295 };
        return rewardList[SoltaRa.instance.random.getRandomInt(0, rewardList.Length - 1, string.Empty)];
    }

    public static SOUND getRecipeRewardListVO() {
        SOUND[] rewardList = new SOUND[] { SOUND.VO_170, SOUND.VO_171, SOUND.VO_172, SOUND.VO_173, SOUND.VO_174, SOUND.VO_294, SOUND.VO_295, SOUND.VO_175 };
        return rewardList[SoltaRa.instance.random.getRandomInt(0, rewardList.Length - 1, string.Empty)];
    }
}
