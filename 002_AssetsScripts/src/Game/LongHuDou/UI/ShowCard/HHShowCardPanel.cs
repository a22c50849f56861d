/*
 * Shows the Red/Black settlement cards: two rows of three cards each, their hand-type badges,
 * particle effects and sounds. When the panel starts it builds the six cards and subscribes to two
 * LHDManger events. "RefreshStartTexiao" hides both badges and slides face-down cards from the
 * dealing point to their slots. "RefreshHHSettlement" reveals the Red row, then the Black row, on
 * a single running timeline. It then asks ShowCardManger to signal "RefreshCardAmt" four seconds
 * later.
 */
using foundation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Common;
using UnityEngine.UI;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;

namespace Assets.Scripts.Game.LongHuDou.UI.ShowCard
{
public class HHShowCardPanel : NBasePanel
{
    /// <summary>
    /// World position that every card starts from when dealt face down.
    /// </summary>
    public GameObject LicensingPos;
    /// <summary>
    /// Slot positions for the Red row, indexed like LongCardItems.
    /// </summary>
    public GameObject[] LongPoss;
    public GameObject[] HuPoss;
    public GameObject CardPrent;
    public Image HongBrand;
    public ParticleSystem HongParticleSystem;
    public Image HeiBrand;
    public ParticleSystem HeiParticleSystem;

    /// <summary>
    /// LHDCar预制地址
    /// </summary>
    private string CardPath = "Common/Chip/Prefab/LHDCard";

    /// <summary>
    /// Created once in InstancePrefabs; each handler skips a row while its array is still null.
    /// </summary>
    private LHDCard[] LongCardItems;
    private LHDCard[] HuCardItems;

    /// <summary>
    /// 结算
    /// </summary>
    /// 
    private PBRedBlackResult _PBRedBlackResult;

    /// <summary>
    /// Cards are built before the listeners are added, so a settlement event reaching this panel
    /// finds the card arrays ready.
    /// </summary>
    protected override void OnStart()
    {
        InstancePrefabs();
        LHDManger.Instance.addEventListener("RefreshStartTexiao", OnRefreshStartTexiao);
        LHDManger.Instance.addEventListener("RefreshHHSettlement", OnRefreshHHSettlement);
    }

    protected override void OnInit()
    {
    }
    /// <summary>
    /// Removes the same two handlers OnStart added, so LHDManger holds no references to a removed
    /// panel.
    /// </summary>
    protected override void OnRemove()
    {
        LHDManger.Instance.removeEventListener("RefreshStartTexiao", OnRefreshStartTexiao);
        LHDManger.Instance.removeEventListener("RefreshHHSettlement", OnRefreshHHSettlement);
    }

    /// <summary>
    /// 实例化預製體
    /// </summary>
    public void InstancePrefabs()
    {
        // The null checks stop a second call from adding another six cards under CardPrent.
        if (LongCardItems == null)
        {
            LongCardItems = new LHDCard[3];
            for (int i = 0; i < 3; i++)
            {
                var obj = NuiTool.InstanceNormalPrefabs(CardPath, CardPrent.transform);
                NuiTool.InitPrefabs(obj);
                LongCardItems[i] = obj.GetComponent<LHDCard>();
            }
        }
        if (HuCardItems == null)
        {
            HuCardItems = new LHDCard[3];
            for (int i = 0; i < 3; i++)
            {
                var obj = NuiTool.InstanceNormalPrefabs(CardPath, CardPrent.transform);
                NuiTool.InitPrefabs(obj);
                HuCardItems[i] = obj.GetComponent<LHDCard>();
            }
        }
    }

    /// <summary>
    /// 开始展示结算发牌
    /// </summary>
    public void OnRefreshHHSettlement(EventX obj)
    {
        // Entry 0 of result_list feeds the Red row and entry 1 the Black row; both are read
        // without a length check.
        _PBRedBlackResult = (PBRedBlackResult)obj.mData;
        // One delay is shared across both rows, so Black flips only after Red. With three cards a
        // row, Red flips at 0.5, 1.0 and 1.5 s and its badge starts at 2.5 s. Black flips at 2.0,
        // 2.5 and 3.0 s and its badge starts at 4.0 s.
        float white = 0;

        if (LongCardItems != null)
        {
            var data = _PBRedBlackResult.result_list[0];
            white = SetCards(LongCardItems, data.poker_value, data.niu_card.key, HongBrand, white, LongPoss);
            StartCoroutine(PlayABrand(HongBrand, white + 1f, HongParticleSystem, data.niu_card.key));
            StartCoroutine(PlaySound(data.niu_card.key, white + 1f));
        }
        if (HuCardItems != null)
        {
            var data = _PBRedBlackResult.result_list[1];
            white = SetCards(HuCardItems, data.poker_value, data.niu_card.key, HeiBrand, white, HuPoss);
            StartCoroutine(PlayABrand(HeiBrand, white + 1f, HeiParticleSystem, data.niu_card.key));
            StartCoroutine(PlaySound(data.niu_card.key, white + 1f));
        }
        // The four-second wait is counted from this call, not from the end of the flips.
        if (LongCardItems != null && HuCardItems != null)
        {
            ShowCardManger.Instance.AnimationPlayCompleted(4);
        }
    } 

    /// <summary>
    /// 发牌方法
    /// </summary>
    /// <param name="_CardItems">牌物体</param>
    /// <param name="_data1">牌数据</param>
    /// <param name="_data2">牌类型</param>
    /// <param name="_Img">种类图标</param>
    /// <param name="_time">开始延迟时间</param>
    /// <param name="_parent">位置</param>
    /// <returns></returns>
    float SetCards(LHDCard[] _CardItems, int[] _data1, int _data2, Image _Img, float _time, GameObject[] _parent) 
    {
        for (int i = 0; i < _data1.Length; i++)
        {
            _time += 0.5f;
            _CardItems[i].transform.position = _parent[i].transform.position;
            // On reconnect the face is set at once with no flip animation. The delay still grows,
            // so badges and sounds keep the same timing.
            if (LHDManger.Instance.IsReconnect)
            {
                _CardItems[i].SetRotationZero();
                _CardItems[i].SetValue(_data1[i]);
            }
            else
            {
                // The last argument is true only for the third card.
                _CardItems[i].SetFlipping(_data1[i], _time, (i == 2 ? true : false));
            }
        }
        // The badge sprite name comes from the hand key via SpecialCardEffect. The badge stays
        // transparent until PlayABrand fades it in.
        _Img.sprite = ResourceManager.LoadABSprite("Common/Chip/HH/" + LHDManger.Instance.SpecialCardEffect(_data2));

        return _time;
    }

    /// <summary>
    /// 将牌背移动到位置上
    /// </summary>
    /// <param name="x"></param>
    public void OnRefreshStartTexiao(EventX x)
    {
        // Hides both badges so the last round's result is not visible while new cards are dealt.
        HongBrand.color = new Color(1, 1, 1, 0);
        HeiBrand.color = new Color(1, 1, 1, 0);
        if (LongCardItems != null)
        {
            for (int i = 0; i < LongCardItems.Length; i++)
            {
                LongCardItems[i].ShowBackGround();
                // Each card moves from LicensingPos to its own slot over 1 s, showing its back.
                LongCardItems[i].Move(LicensingPos.transform.position, LongPoss[i].transform.position, 1f);
            }
        }
        if (HuCardItems != null)
        {
            for (int i = 0; i < HuCardItems.Length; i++)
            {
                HuCardItems[i].ShowBackGround();
                HuCardItems[i].Move(LicensingPos.transform.position, HuPoss[i].transform.position, 1f);
            }
        }
    }

    /// <summary>
    /// 种类出现，并播放粒子特效
    /// </summary>
    /// <param name="_img"></param>
    /// <param name="_time"></param>
    /// <param name="_ParticleSystem"></param>
    /// <param name="_value"></param>
    /// <returns></returns>
    private IEnumerator PlayABrand(Image _img,float _time, ParticleSystem _ParticleSystem, int _value)
    {
        yield return new WaitForSeconds(_time);
        // Resets alpha so the fade always starts fully transparent, whatever color the badge had.
        _img.color = new Color(1, 1, 1, 0);
        while (_img.color.a < 1)
        {
            _img.color = new Color(1, 1, 1, _img.color.a + 0.05f);
            yield return new WaitForFixedUpdate();
        }
        if (LHDManger.Instance.GetAudioType(_value) != HHAudioType.single)
        {
           _ParticleSystem.Play();
        }
    }

    /// <summary>
    /// 结算动画音效
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator PlaySound(int type, float time)
    {
        yield return new WaitForSeconds(time);
        AudioManager.Instance.PlayAloneSound(LHDManger.Instance.AudioPath + LHDManger.Instance.GetAudioType(type));
    }
}
}
