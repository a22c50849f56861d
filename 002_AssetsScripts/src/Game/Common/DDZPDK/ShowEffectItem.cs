/*
 * Drives the prompt images and card-type effect animations for one seat of a card table. Callers
 * use Show_img to show or hide prompt images and status overlays, ShowAmt to pick an effect from
 * an integer card-type code, ShowChuntian directly, and Initialization to hide the prompt images.
 * Each effect method first resets its object's children by index, then chains DOTween tweens whose
 * OnComplete callbacks reveal later parts and, in most effects, deactivate the object at the end.
 * UGUISpriteAnimation playback is restarted through SetAmtdata, and a button under
 * ThisTuoguan_OBJ, wired in Awake, sends a cancel packet through NetWorkManager.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.NetWork.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Common.DDZPDK
{
    public class ShowEffectItem : MonoBehaviour
    {
        /// <summary>
        /// Scene references set in the inspector. The Show methods reach into their children by
        /// index (GetChild(0), GetChild(1)…), so the child order under each object is part of the
        /// contract, and reordering the hierarchy breaks the effects without any compile error.
        /// </summary>
        public GameObject DoNot_img;

        public GameObject NotToCall_img;

        public GameObject NotDoubling_img;

        public GameObject Double_img;

        public GameObject Branch_1_img;

        public GameObject Branch_2_img;

        public GameObject Branch_3_img;

        public GameObject ShowNoCard_img;

        public GameObject San_1;

        public GameObject San_2;

        public GameObject Si_1;

        public GameObject Si_2;

        public GameObject Baojing_OBJ;

        public GameObject Shunzi_OBJ;

        public GameObject Liandui_OBJ;

        public GameObject Feiji_OBJ;

        public GameObject Zhadan_OBJ;

        public GameObject Huojian_OBJ;

        public GameObject Chuntian_OBJ;

        public GameObject ThisTuoguan_OBJ;

        public GameObject OtherTuoguan_OBJ;

        public GameObject Laofang_OBJ;

        /// <summary>
        /// Looping yoyo scale tween shared by ShowTuoguan and ShowOtherTuoguan; it is created only
        /// while this field is null, so repeated calls don't stack extra loops.
        /// </summary>
        private Tweener tween;

        /// <summary>
        /// Local position of Zhadan_OBJ's first child, captured on the first ShowZhadan call. Later
        /// calls need it because the tween leaves that child at y = 0.
        /// </summary>
        private Vector3? zhadanStartPos;

        private void Awake()
        {
            // Assumes ThisTuoguan_OBJ has a child 0 whose child 1 carries a Button; a missing
            // child or Button throws here and the component fails to initialise.
            this.ThisTuoguan_OBJ.transform.GetChild(0).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(this.OnCancelTuoguan);
        }

        private void Start()
        {
        }

        /// <summary>
        /// Hides the prompt images and the Baojing and Laofang overlays, skipping any field left
        /// unassigned. The Tuoguan overlays and the card-type effect objects are not touched here.
        /// </summary>
        public void Initialization()
        {
            if (this.DoNot_img != null)
            {
                this.DoNot_img.SetActive(false);
            }
            if (this.NotDoubling_img != null)
            {
                this.NotDoubling_img.SetActive(false);
            }
            if (this.NotToCall_img != null)
            {
                this.NotToCall_img.SetActive(false);
            }
            if (this.Double_img != null)
            {
                this.Double_img.SetActive(false);
            }
            if (this.Branch_1_img != null)
            {
                this.Branch_1_img.SetActive(false);
            }
            if (this.Branch_2_img != null)
            {
                this.Branch_2_img.SetActive(false);
            }
            if (this.Branch_3_img != null)
            {
                this.Branch_3_img.SetActive(false);
            }
            if (this.ShowNoCard_img != null)
            {
                this.ShowNoCard_img.SetActive(false);
            }
            if (this.Baojing_OBJ != null)
            {
                this.Baojing_OBJ.SetActive(false);
            }
            if (this.Laofang_OBJ != null)
            {
                this.Laofang_OBJ.SetActive(false);
            }
        }

        /// <summary>
        /// Click handler for the button wired in Awake; it only sends the request and does not hide
        /// ThisTuoguan_OBJ itself, which happens through Show_img(ShowImgType.Tuoguan, false).
        /// </summary>
        private void OnCancelTuoguan()
        {
            // Command 853 with value 0 is the packet sent for this button; the false argument is
            // passed through to SendPacket unchanged.
            PBInt pBInt = new PBInt
            {
                cmd = 853,
                value = 0
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(pBInt, false);
            GameDebug.Log("请求取消托管");
        }

        /// <summary>
        /// 显示提示和动画
        /// </summary>
        public void Show_img(ShowImgType type, bool IsShow = true, Transform parent = null)
        {
            // Types outside the listed cases fall to default and return without doing anything.
            // Unlike Initialization, the cases below use their field without a null check, so
            // every object a caller asks for must be assigned.
            switch (type)
            {
                case ShowImgType.DoNot_img:
                    {
                        this.DoNot_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.NotDoubling_img:
                    {
                        this.NotDoubling_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.Double_img:
                    {
                        this.Double_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.Branch_1_img:
                    {
                        this.Branch_1_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.Branch_2_img:
                    {
                        this.Branch_2_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.Branch_3_img:
                    {
                        this.Branch_3_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.NotToCall_img:
                    {
                        this.NotToCall_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.ShowNoCard_img:
                    {
                        this.ShowNoCard_img.SetActive(IsShow);
                        break;
                    }
                case ShowImgType.BaoJing:
                    {
                        // Showing goes through ShowBaojing so the sprite animation restarts from
                        // its first frame; hiding only deactivates the object and leaves its
                        // animation state as is.
                        if (IsShow)
                        {
                            this.ShowBaojing();
                            break;
                        }
                        else
                        {
                            this.Baojing_OBJ.SetActive(IsShow);
                            break;
                        }
                    }
                case ShowImgType.Tuoguan:
                    {
                        // ShowTuoguan activates the object, resets its position and starts the
                        // pulse tween. Hiding only deactivates it, so the looping tween stays
                        // alive and resumes visibly on the next show.
                        if (IsShow)
                        {
                            this.ShowTuoguan();
                            break;
                        }
                        else
                        {
                            this.ThisTuoguan_OBJ.SetActive(IsShow);
                            break;
                        }
                    }
                case ShowImgType.OtherTuoguan:
                    {
                        if (IsShow)
                        {
                            // Activated here because ShowOtherTuoguan, unlike ShowTuoguan, does
                            // not activate its object.
                            this.OtherTuoguan_OBJ.SetActive(true);
                            this.ShowOtherTuoguan();
                            break;
                        }
                        else
                        {
                            this.OtherTuoguan_OBJ.SetActive(IsShow);
                            break;
                        }
                    }
                case ShowImgType.Laofang:
                    {
                        if (IsShow)
                        {
                            // ShowLaofang runs before activation; it restarts the sprite animation
                            // and starts the scale tween, and the object is then switched on so
                            // both are visible.
                            this.ShowLaofang();
                            this.Laofang_OBJ.SetActive(IsShow);
                            break;
                        }
                        else
                        {
                            this.Laofang_OBJ.SetActive(IsShow);
                            break;
                        }
                    }
                default:
                    {
                        return;
                    }
            }
        }

        // 显示牌型动画
        public void ShowAmt(int type)
        {
            // Several codes share one effect: 41 and 6 both play San_2, and 19, 20 and 21 all play
            // Feiji. Any other code, such as 7, only writes a debug log line.
            switch (type)
            {
                case 5:
                    this.ShowSan_1();
                    break;
                case 41:
                case 6:
                    this.ShowSan_2();
                    break;
                case 20:
                case 19:
                case 21:
                    this.ShowFeiji();
                    break;
                case 40:
                    this.ShowHuojian();
                    break;
                case 31:
                    this.ShowLiandui();
                    break;
                case 8:
                    this.ShowSi_1();
                    break;
                case 10:
                    this.ShowSi_2();
                    break;
                case 11:
                    this.ShowShunzi();
                    break;
                case 4:
                    this.ShowZhadan();
                    break;
                default:
                    GameDebug.Log("没有找到对应的牌型效果：" + type);
                    break;
            }
        }

        /// <summary>
        /// Activates the object and puts it back at its parent's origin, undoing any position a
        /// previous tween left behind.
        /// </summary>
        private void Setobjpos(GameObject obj)
        {
            obj.SetActive(true);
            obj.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Restarts a sprite animation: the Image is set to frame 0 so playback does not resume
        /// from the last shown frame, then FPS, Loop and IsPlaying are applied. Objects without a
        /// UGUISpriteAnimation are silently skipped; those with one need an Image and at least one
        /// entry in SpriteFrames.
        /// </summary>
        private void SetAmtdata(GameObject obj, int fps, bool isloop = true)
        {
            UGUISpriteAnimation component = obj.transform.GetComponent<UGUISpriteAnimation>();
            if (component != null)
            {
                obj.GetComponent<Image>().sprite = component.SpriteFrames[0];
                component.FPS = fps;
                component.Loop = isloop;
                component.IsPlaying = true;
            }
        }

        /// <summary>
        /// The position and colour reset below is needed because a finished run leaves the child at
        /// x = 100 and fully transparent. Timeline: it slides from x = -100 to 0 in 0.7 s, then
        /// moves to x = 100 while fading to clear over 0.5 s, and the whole object hides about 1.2
        /// s after the call.
        /// </summary>
        private void ShowSan_1()
        {
            Setobjpos(San_1);
            San_1.transform.GetChild(0).transform.localPosition = new Vector3(-100f, 0f, 0f);
            San_1.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            San_1.transform.GetChild(0).transform.DOLocalMoveX(0f, 0.7f).OnComplete(delegate
            {
                San_1.transform.GetChild(0).transform.DOLocalMoveX(100f, 0.5f);
                San_1.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    San_1.SetActive(false);
                });
            });
        }

        /// <summary>
        /// Same 1.2 s slide-and-fade sequence as ShowSan_1, applied to San_2.
        /// </summary>
        private void ShowSan_2()
        {
            Setobjpos(San_2);
            San_2.transform.GetChild(0).transform.localPosition = new Vector3(-100f, 0f, 0f);
            San_2.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            San_2.transform.GetChild(0).transform.DOLocalMoveX(0f, 0.7f).OnComplete(delegate
            {
                San_2.transform.GetChild(0).transform.DOLocalMoveX(100f, 0.5f);
                San_2.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    San_2.SetActive(false);
                });
            });
        }

        /// <summary>
        /// Same 1.2 s slide-and-fade sequence as ShowSan_1, applied to Si_1.
        /// </summary>
        private void ShowSi_1()
        {
            Setobjpos(Si_1);
            Si_1.transform.GetChild(0).transform.localPosition = new Vector3(-100f, 0f, 0f);
            Si_1.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Si_1.transform.GetChild(0).transform.DOLocalMoveX(0f, 0.7f).OnComplete(delegate
            {
                Si_1.transform.GetChild(0).transform.DOLocalMoveX(100f, 0.5f);
                Si_1.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    Si_1.SetActive(false);
                });
            });
        }

        /// <summary>
        /// Same 1.2 s slide-and-fade sequence as ShowSan_1, applied to Si_1's counterpart Si_2.
        /// </summary>
        private void ShowSi_2()
        {
            Setobjpos(Si_2);
            Si_2.transform.GetChild(0).transform.localPosition = new Vector3(-100f, 0f, 0f);
            Si_2.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Si_2.transform.GetChild(0).transform.DOLocalMoveX(0f, 0.7f).OnComplete(delegate
            {
                Si_2.transform.GetChild(0).transform.DOLocalMoveX(100f, 0.5f);
                Si_2.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    Si_2.SetActive(false);
                });
            });
        }

        private void ShowBaojing()
        {
            Baojing_OBJ.SetActive(true);
            // Only child 1 is animated, at 20 frames per second with the default Loop = true, so
            // it keeps playing until the object is hidden.
            SetAmtdata(Baojing_OBJ.transform.GetChild(1).gameObject, 20);
        }

        private void ShowShunzi()
        {
            Setobjpos(Shunzi_OBJ);
            // The child is reset too because the tween below leaves it at x = 20; resetting the
            // parent alone would start the slide from there.
            Setobjpos(Shunzi_OBJ.transform.GetChild(0).gameObject);
            SetAmtdata(Shunzi_OBJ.transform.GetChild(0).gameObject, 5);
            SetAmtdata(Shunzi_OBJ.transform.GetChild(0).transform.GetChild(0).gameObject, 15);
            Shunzi_OBJ.transform.GetChild(0).gameObject.transform.DOLocalMoveX(20f, 0.7f).OnComplete(delegate
            {
                Shunzi_OBJ.transform.GetChild(0).gameObject.transform.DOLocalMoveX(20f, 0.5f);
                // After the first 0.7 s the child's own Image is blanked at once while its inner
                // child fades over 0.5 s.
                Shunzi_OBJ.transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                Shunzi_OBJ.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    // Both Images are restored to opaque white before hiding, so the next run
                    // starts fully visible.
                    Shunzi_OBJ.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    Shunzi_OBJ.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    Shunzi_OBJ.SetActive(false);
                });
            });
        }

        private void ShowLiandui()
        {
            // Only the parent is repositioned here; child 0 is put back at the origin at the end
            // of the sequence instead.
            Setobjpos(Liandui_OBJ);
            SetAmtdata(Liandui_OBJ.transform.GetChild(0).gameObject, 15);
            SetAmtdata(Liandui_OBJ.transform.GetChild(1).gameObject, 8);
            SetAmtdata(Liandui_OBJ.transform.GetChild(2).gameObject, 8);
            Liandui_OBJ.transform.GetChild(0).gameObject.transform.DOLocalMoveX(20f, 0.7f).OnComplete(delegate
            {
                // Children 0 and 1 vanish at once when the slide to x = 20 finishes; child 2 stays
                // visible until the whole object hides 0.5 s later.
                Liandui_OBJ.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                Liandui_OBJ.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                Liandui_OBJ.transform.GetChild(0).gameObject.transform.DOLocalMoveX(20f, 0.5f);
                Liandui_OBJ.transform.GetChild(0).gameObject.GetComponent<Image>().DOColor(new Color(0f, 0f, 0f, 0f), 0.5f).OnComplete(delegate
                {
                    // All three colours and child 0's position are restored before hiding, because
                    // the next call resets only the parent.
                    Liandui_OBJ.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    Liandui_OBJ.transform.GetChild(1).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    Liandui_OBJ.transform.GetChild(2).gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    Liandui_OBJ.transform.GetChild(0).gameObject.transform.localPosition = Vector3.zero;
                    Liandui_OBJ.SetActive(false);
                });
            });
        }

        private void ShowFeiji()
        {
            Setobjpos(Feiji_OBJ);
            // Children 0 and 2 are hidden by zero scale rather than SetActive; child 0 is scaled
            // back to one a few lines below, in the same frame, so only child 2 actually starts
            // hidden.
            Feiji_OBJ.transform.GetChild(0).transform.localScale = Vector3.zero;
            Feiji_OBJ.transform.GetChild(2).transform.localScale = Vector3.zero;
            // Child 1 enters from x = 900, reaches 0 after 1 s, then exits to x = -1290 over 0.7
            // s.
            Feiji_OBJ.transform.GetChild(1).transform.localPosition = new Vector3(900f, 0f, 0f);
            SetAmtdata(Feiji_OBJ.transform.GetChild(1).transform.GetChild(0).gameObject, 10);
            SetAmtdata(Feiji_OBJ.transform.GetChild(1).transform.GetChild(2).gameObject, 30);
            SetAmtdata(Feiji_OBJ.transform.GetChild(1).transform.GetChild(3).gameObject, 10);
            Feiji_OBJ.transform.GetChild(0).transform.localScale = Vector3.one;
            Feiji_OBJ.transform.GetChild(1).transform.DOLocalMoveX(0f, 1f).OnComplete(delegate
            {
                Feiji_OBJ.transform.GetChild(2).transform.localScale = Vector3.one;
                SetAmtdata(Feiji_OBJ.transform.GetChild(2).gameObject, 10);
                SetAmtdata(Feiji_OBJ.transform.GetChild(0).gameObject, 10);
                // Child 0 is already at scale one, so this scale tween does not change its size
                // and only acts as a 0.5 s timer before children 0 and 2 are hidden again.
                Feiji_OBJ.transform.GetChild(0).transform.DOScale(Vector3.one, 0.5f).OnComplete(delegate
                {
                    Feiji_OBJ.transform.GetChild(0).transform.localScale = Vector3.zero;
                    Feiji_OBJ.transform.GetChild(2).transform.localScale = Vector3.zero;
                });
                // Feiji_OBJ itself is left active after the exit move; the next call
                // re-establishes every child's scale and position.
                Feiji_OBJ.transform.GetChild(1).transform.DOLocalMoveX(-1290f, 0.7f).OnComplete(delegate
                {
                });
            });
        }

        private void ShowZhadan()
        {
            Setobjpos(Zhadan_OBJ);
            // HasValue is checked only once, so the first call's position becomes the fixed start
            // for all later runs.
            if (zhadanStartPos == null)
            {
                zhadanStartPos = Zhadan_OBJ.transform.GetChild(0).localPosition;
            }
            Zhadan_OBJ.transform.GetChild(0).localPosition = zhadanStartPos.Value;
            Zhadan_OBJ.transform.GetChild(1).gameObject.transform.localScale = Vector3.zero;
            Zhadan_OBJ.transform.GetChild(2).gameObject.transform.localScale = Vector3.zero;
            // Child 0 plays its sprite animation at 20 fps while falling to y = 0 over 1 s; then
            // it is hidden, children 1 and 2 appear, and child 2 grows from 1 to 1.3 over 1 s
            // before the whole object hides.
            Zhadan_OBJ.transform.GetChild(0).transform.DOLocalMoveY(0f, 1f).OnComplete(delegate
            {
                Zhadan_OBJ.transform.GetChild(0).gameObject.transform.localScale = Vector3.zero;
                Zhadan_OBJ.transform.GetChild(1).gameObject.transform.localScale = Vector3.one;
                Zhadan_OBJ.transform.GetChild(2).gameObject.transform.localScale = Vector3.one;
                Zhadan_OBJ.transform.GetChild(2).transform.DOScale(1.3f, 1f).OnComplete(delegate
                {
                    // Child 0's scale is restored before hiding because the next run relies on it
                    // being visible; child 2's growth is undone by the zero scale at the start of
                    // the next call.
                    Zhadan_OBJ.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
                    Zhadan_OBJ.SetActive(false);
                });
                SetAmtdata(Zhadan_OBJ.transform.GetChild(1).gameObject, 10);
            });
            SetAmtdata(Zhadan_OBJ.transform.GetChild(0).gameObject, 20);
        }

        private void ShowHuojian()
        {
            Setobjpos(Huojian_OBJ);
            Huojian_OBJ.transform.GetChild(0).localScale = Vector3.one;
            // Euler(Vector3.one) gives a rotation of 1 degree about each axis, undoing the
            // 180-degree z flip applied in the previous run.
            Huojian_OBJ.transform.GetChild(0).localRotation = Quaternion.Euler(Vector3.one);
            Huojian_OBJ.transform.GetChild(1).localScale = Vector3.zero;
            Huojian_OBJ.transform.GetChild(2).localScale = Vector3.zero;
            Huojian_OBJ.transform.GetChild(3).localScale = Vector3.zero;
            Huojian_OBJ.transform.GetChild(4).localScale = Vector3.zero;
            Huojian_OBJ.transform.GetChild(5).localScale = Vector3.zero;
            // Child 0 is not repositioned at the start; each run ends with it at y = 0, so it
            // rises from there to 500 in 0.5 s, flips 180 degrees about z, and comes back down in
            // another 0.5 s.
            Huojian_OBJ.transform.GetChild(0).transform.DOLocalMoveY(500f, 0.5f).OnComplete(delegate
            {
                Huojian_OBJ.transform.GetChild(2).localScale = Vector3.one;
                SetAmtdata(Huojian_OBJ.transform.GetChild(2).gameObject, 10);
                Huojian_OBJ.transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
                Huojian_OBJ.transform.GetChild(0).transform.DOLocalMoveY(0f, 0.5f).OnComplete(delegate
                {
                    Huojian_OBJ.transform.GetChild(0).localScale = Vector3.zero;
                    Huojian_OBJ.transform.GetChild(1).localScale = Vector3.one;
                    Huojian_OBJ.transform.GetChild(4).localScale = Vector3.one;
                    Huojian_OBJ.transform.GetChild(5).localScale = Vector3.one;
                    SetAmtdata(Huojian_OBJ.transform.GetChild(1).gameObject, 10);
                    SetAmtdata(Huojian_OBJ.transform.GetChild(4).gameObject, 10);
                    // Child 5 grows from 1 to 1.3 over 0.5 s and then the whole object hides,
                    // about 1.5 s after the call.
                    Huojian_OBJ.transform.GetChild(5).transform.DOScale(1.3f, 0.5f).OnComplete(delegate
                    {
                        Huojian_OBJ.SetActive(false);
                    });
                });
            });
            // Runs right after the tweens are scheduled, before any callback, so child 3 is shown
            // and animated from the start of the effect.
            Huojian_OBJ.transform.GetChild(3).localScale = Vector3.one;
            SetAmtdata(Huojian_OBJ.transform.GetChild(3).gameObject, 8);
        }

        /// <summary>
        /// Public and not reached through ShowAmt. Child 1 pops from zero to full scale in 0.5 s
        /// while child 3 slides in from 400 units to the left.
        /// </summary>
        public void ShowChuntian()
        {
            Setobjpos(Chuntian_OBJ);
            Chuntian_OBJ.transform.GetChild(1).gameObject.transform.localScale = Vector3.zero;
            Chuntian_OBJ.transform.GetChild(1).gameObject.transform.DOScale(1f, 0.5f);
            SetAmtdata(Chuntian_OBJ.transform.GetChild(3).gameObject, 20);
            // Shifts child 3 left by 400, and the next line reads that shifted position and adds
            // 400 back. Example: x = 50 becomes -350, and the tween target is -350 + 400 = 50, so
            // it ends where it started.
            Chuntian_OBJ.transform.GetChild(3).gameObject.transform.localPosition = new Vector3(Chuntian_OBJ.transform.GetChild(3).gameObject.transform.localPosition.x - 400f, Chuntian_OBJ.transform.GetChild(3).gameObject.transform.localPosition.y);
            Chuntian_OBJ.transform.GetChild(3).gameObject.transform.DOLocalMove(new Vector3(Chuntian_OBJ.transform.GetChild(3).gameObject.transform.localPosition.x + 400f, Chuntian_OBJ.transform.GetChild(3).gameObject.transform.localPosition.y), 0.5f);
            SetAmtdata(Chuntian_OBJ.transform.GetChild(4).gameObject, 20);
            SetAmtdata(Chuntian_OBJ.transform.GetChild(5).gameObject, 20);
            SetAmtdata(Chuntian_OBJ.transform.GetChild(6).gameObject, 20);
            // The target is child 1's own current position, so nothing visibly moves; the tween
            // acts as a 2.5 s timer before the object is hidden.
            Chuntian_OBJ.transform.GetChild(1).gameObject.transform.DOLocalMove(new Vector3(Chuntian_OBJ.transform.GetChild(1).gameObject.transform.localPosition.x, Chuntian_OBJ.transform.GetChild(1).gameObject.transform.localPosition.y), 2.5f).OnComplete(delegate
            {
                Chuntian_OBJ.SetActive(false);
            });
        }

        private void ShowTuoguan()
        {
            Setobjpos(ThisTuoguan_OBJ);
            // The pulsing child is reset to full scale on every show, but the yoyo tween that
            // shrinks its y scale to 0.05 every 0.8 s is created only once.
            ThisTuoguan_OBJ.transform.GetChild(0).transform.GetChild(2).transform.localScale = Vector3.one;
            if (tween == null)
            {
                // SetLoops(-1, Yoyo) repeats forever, playing the shrink and then reversing it.
                tween = ThisTuoguan_OBJ.transform.GetChild(0).transform.GetChild(2).transform.DOScaleY(0.05f, 0.8f).SetEase(Ease.Linear);
                tween.SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void ShowOtherTuoguan()
        {
            // Shares the tween field with ShowTuoguan, so this creates the pulse only if neither
            // method has created it yet.
            if (tween == null)
            {
                tween = OtherTuoguan_OBJ.transform.GetChild(1).transform.DOScaleY(0.05f, 0.8f).SetEase(Ease.Linear);
                tween.SetLoops(-1, LoopType.Yoyo);
            }
        }

        private void ShowLaofang()
        {
            // Assumes child 0 has a UGUISpriteAnimation with at least one frame and an Image;
            // unlike SetAmtdata, there is no null check here.
            UGUISpriteAnimation component = Laofang_OBJ.transform.GetChild(0).gameObject.GetComponent<UGUISpriteAnimation>();
            Laofang_OBJ.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = component.SpriteFrames[0];
            component.FPS = 8f;
            component.Loop = true;
            component.IsPlaying = true;
            // Laofang_OBJ is scaled to one over 0.3 s; when that finishes, the sprite animation's
            // Loop flag is turned off.
            Laofang_OBJ.transform.DOScale(Vector3.one, 0.3f).OnComplete(delegate
            {
                component.Loop = false;
            });
        }
    }
}
