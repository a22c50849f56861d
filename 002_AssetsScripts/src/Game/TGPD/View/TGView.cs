/*
 * One cell of a grid of typed pieces. SetTgXy stores the row TgX, the column TgY and the grid
 * size, turns them into a local target position at 70 units per cell, and places the piece above
 * the grid. MoveTarget later drops it into place. Neighbour links set through SetLinkedDirect let
 * CheckNextEqualMine compare this cell's type with an adjacent one. MoveTargetToXy retargets the
 * vertical slide to a new row, and DestroyAnimation plays an effect and removes the object.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Manager.Audio;

namespace Assets.Scripts.Game.TGPD.View
{
    public  class TGView:MonoBehaviour
    {
        private TGTypeEnum cgg;
        /// <summary>
        /// Anyone can read it, but it is set only through SetType.
        /// </summary>
        public TGTypeEnum MyTgType
        {
            get { return cgg; }
            private set { cgg = value; }
        }

        public int TgX;
        public int TgY;
        public float TgXVector3;
        public float TgYVector3;
        public int MaxCount;
        
        public TGView DownView;
        public TGView UpView;
        public TGView LeftView;
        public TGView RightView;
        
        /// <summary>
        /// Cell size in local units; all of the position arithmetic below multiplies by it.
        /// </summary>
        private const float WidthHeight = 70;
        // Use this for initialization
        void Start ()
        {
		
        }
	
        // Update is called once per frame
        void Update ()
        {
		
        }
        /// <summary>
        /// Sets one link and leaves the other three unchanged; any other enum value changes
        /// nothing.
        /// </summary>
        public void SetLinkedDirect(TgViewDirect direct,TGView tgView)
        {
            switch (direct)
            {
                case TgViewDirect.Up:
                    UpView = tgView;
                    break;
                case TgViewDirect.Down:
                    DownView = tgView;
                    break;
                case TgViewDirect.Left:
                    LeftView = tgView;
                    break;
                case TgViewDirect.Right:
                    RightView = tgView;
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the neighbour in that direction exists and has the same type; a
        /// missing neighbour gives false.
        /// </summary>
        public bool CheckNextEqualMine(TgViewDirect direct)
        {
            switch (direct)
            {
                case TgViewDirect.Up:
                    if (UpView != null)
                    {
                        if (this.MyTgType  == UpView.MyTgType)
                        {
                            return true;
                        }
                    }
                    break;
                case TgViewDirect.Down:
                    if (DownView != null)
                    {
                        if (this.MyTgType  == DownView.MyTgType)
                        {
                            return true;
                        }
                    }
                    break;
                case TgViewDirect.Left:
                    if (LeftView != null)
                    {
                        if (this.MyTgType  == LeftView.MyTgType)
                        {
                            return true;
                        }
                    }
                    break;
                case TgViewDirect.Right:
                    if (RightView != null)
                    {
                        if (this.MyTgType  == RightView.MyTgType)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        public void SetType(TGTypeEnum type)
        {
            MyTgType = type;
        }

        public void SetTgXy(int x,int y,int maxCount)
        {
            TgX = x;
            TgY = y;
            MaxCount = maxCount;
            TgXVector3 =  TgY * WidthHeight ;
            // Row 0 is at the top. With MaxCount 7, row 0 gives 420 and row 6 gives 0, while
            // column 2 gives an x of 140.
            TgYVector3 =  MaxCount*WidthHeight -(TgX)*WidthHeight - WidthHeight;
            SetTgInitPosition();
        }

        public void SetTgInitPosition()
        {
            // Starts the piece MaxCount*140 above its slot, for example 980 higher when MaxCount
            // is 7.
            this.transform.localPosition = new Vector3(TgXVector3,TgYVector3 + MaxCount * 2 * WidthHeight);
        }

        public void SetTgPosition()
        {
            this.transform.localPosition = new Vector3(TgXVector3,TgYVector3 );
        }

        public void MoveTarget()
        {
            // Only Y is animated, over TGMapMananger.OneMoveSpeed seconds with an OutBack
            // overshoot of 0.95.
            transform.DOLocalMoveY(TgYVector3, GameSingle<TGMapMananger>.Instance.OneMoveSpeed).SetEase(Ease.OutBack, 0.95f);
        }
        /// <summary>
        /// Recomputes the target height from row x alone, using the same formula as SetTgXy; y
        /// appears only in the exception message.
        /// </summary>
        public void MoveTargetToXy(int x,int y)
        {          
            try
            {
                TgYVector3 = MaxCount*WidthHeight -(x)*WidthHeight - WidthHeight;
                transform.DOLocalMoveY(TgYVector3, GameSingle<TGMapMananger>.Instance.OneMoveSpeed);
            }
            catch (Exception)
            {
                // Any failure of the move is rethrown as a new Exception that names x and y.
                throw new Exception("X:"+x+"Y: "+y+"位置物体被销毁，还在被引用移动");
            }      
        }

        /// <summary>
        /// The Image is hidden at once and the GameObject is destroyed 0.55 seconds later, after
        /// the effect is created at this transform.
        /// </summary>
        public void DestroyAnimation()
        {
            GameSingle<TGPrefabMananger>.Instance.CreateTdDieTx(transform);
            GetComponent<Image>().enabled = false;
            Destroy(gameObject,0.55f);
        }
    }
}
