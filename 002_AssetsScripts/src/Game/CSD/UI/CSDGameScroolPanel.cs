/*
 * Panel type built on NBasePanel that holds an array of GameObjects, assigned from outside, for
 * other code to reach. Its start, init and remove hooks add no work of their own.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.NetWork.CSD;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.UI
{
    public class CSDGameScroolPanel : NBasePanel
    {
        public GameObject[] KuangGameObjects;

        protected override void OnStart()
        {
            
        }

        protected override void OnInit()
        {
            

        }

        protected override void OnRemove()
        {

            
        }
    }
}
