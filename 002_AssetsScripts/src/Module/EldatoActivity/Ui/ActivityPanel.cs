/*
 * A tabbed activity panel. btnList, btnNorSpriteList, btnPressedSpriteList and contentList are
 * parallel lists read with the same index. Clicking a tab finds its index, sets every tab to its
 * normal sprite, gives the clicked tab its pressed sprite, hides all content images and shows the
 * one at that index. btnx closes the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoActivity.Ui
{
    public class ActivityPanel : NBasePanel
    {
        public List<Button> btnList;

        public List<Sprite> btnNorSpriteList;

        public List<Sprite> btnPressedSpriteList;

        public List<Image> contentList;

        public Button btnx;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(btnx.gameObject).onClick += OnBtnX;
            foreach (Button btn in btnList)
            {
                UGUIEventTriggerListener.Get(btn.gameObject).onClick += OnClick;
            }
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }

        private void OnClick(GameObject obj)
        {
            // i tracks the position and s keeps the match; if obj is not in btnList, s stays 0 and
            // the first tab is selected.
            int i = 0,s = 0;
            foreach (Button btn in btnList)
            {
                if (btn.gameObject == obj)
                {
                    s = i;

                    break;
                }
                i += 1;
            }
            i = 0;
            // btnList[i] is used instead of btn so that the same index reaches btnNorSpriteList,
            // which needs at least btnList.Count entries or indexing throws
            // ArgumentOutOfRangeException.
            foreach (Button btn in btnList)
            {
                btnList[i].image.sprite = btnNorSpriteList[i];
                i += 1;
            }
            btnList[s].image.sprite = btnPressedSpriteList[s];

            foreach (Image image in contentList)
            {
                image.gameObject.SetActive(false);
            }
            // Clicking the third button (s = 2) leaves only contentList[2] active.
            contentList[s].gameObject.SetActive(true);
        }
        

    }


}
