/*
 * Animates a bet chip on the table. SetShowChip records its value, slot and region. Animation_Bets
 * flies the chip to a bet spot while spinning and then shrinks it, and Animation_Recovery pulls it
 * back, flies it to a collection point and returns it to the pool. m_Tween holds the current move
 * or scale tween, so each new animation kills the previous one first.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG
{
    public class ChipItem : MonoBehaviour
    {
        public int FaceValue;

        public int ID;

        public ChipType Region;

        public BRChipType BRChipType_;

        public BetsPos BJLChiptype;

        public int Roomid;

        private float m_BetsTime = 1f;

        private float m_RotateSpeed = 0.1f;

        private float m_size = 0.5F;

        private float m_changeSize = 0.6f;

        private float m_changeSizeTime = 0.3f;

        private float m_recoveryRetrogression = 0.5f;

        private Tween m_Tween;

        public void SetShowChip(int value, int Posid, ChipType type = ChipType.None, BRChipType brchiptype_ = BRChipType.None)
        {
            this.FaceValue = value;
            this.ID = Posid;
            this.Region = type;
            this.BRChipType_ = brchiptype_;
        }

        public void Animation_Bets(Vector3 _pos, bool isreconnect = false)
        {
            if (this.m_Tween != null)
            {
                this.m_Tween.Kill();
            }
            if (!isreconnect)
            {
                this.m_Tween = base.transform.DOMove(_pos, this.m_BetsTime, false);
                // Each of the 9 incremental loops turns 20 to 39 degrees in 0.1 s, giving about
                // 0.9 s of spin during the 1 s move; at 30 degrees per loop the total is 270.
                Tweener rotTween2 = base.transform.DORotate(new Vector3(0f, 0f, Random.Range(20, 40)), this.m_RotateSpeed, RotateMode.Fast).SetLoops(9, LoopType.Incremental);
                this.m_Tween.OnComplete(delegate ()
                {
                    rotTween2.Kill(false);
                    // Reassigning m_Tween lets a later recovery kill this shrink to half size.
                    this.m_Tween = this.transform.DOScale(new Vector3(this.m_size, this.m_size, this.m_size), this.m_changeSizeTime);
                });
            }
            else
            {
                // On reconnect the chip does not fly: it appears at once, shrinks, and snaps to a
                // random angle of 0 to 179 degrees.
                base.transform.position = _pos;
                base.transform.DOScale(new Vector3(this.m_size, this.m_size, this.m_size), this.m_changeSizeTime);
                base.transform.DORotate(new Vector3(0f, 0f, Random.Range(0, 180)), 0f, RotateMode.Fast);
            }
        }

        public void Animation_Recovery(Vector3 _pos)
        {
            if (this.m_Tween != null)
            {
                this.m_Tween.Kill(false);
            }
            Vector3 vector = base.transform.position - _pos;
            Vector3 b = vector.normalized;
            // The chip first backs off 0.5 units away from the target: a chip at (2,0,0) with
            // target (0,0,0) moves to (2.5,0,0).
            Vector3 endpos = base.transform.position + b * 0.5f;
            this.m_Tween = base.transform.DOMove(endpos, this.m_recoveryRetrogression, false).OnComplete(delegate ()
            {
                this.m_Tween = base.transform.DOMove(_pos, this.m_BetsTime, false).OnComplete(delegate ()
                {
                    // The chip goes back to the shared pool only after both moves finish.
                    GameSingle<GamePoolManager>.Instance.IntoPool(base.gameObject);
                });
            });
        }
    }
}
