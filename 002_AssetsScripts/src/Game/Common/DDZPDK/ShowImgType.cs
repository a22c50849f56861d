/*
 * Lists the hint images that ShowEffectItem.Show_img can show. The values are implicit, so
 * DoNot_img is 0 and each later member is one higher.
 */
namespace Assets.Scripts.Game.Common.DDZPDK
{
    /// <summary>
    /// Hint shown by ShowEffectItem.Show_img.
    /// </summary>
    public enum ShowImgType
    {
        DoNot_img,
        NotDoubling_img,
        Double_img,
        Branch_1_img,
        Branch_2_img,
        Branch_3_img,
        NotToCall_img,
        ShowNoCard_img,
        BaoJing,
        Tuoguan,
        OtherTuoguan,
        Laofang,
    }
}
