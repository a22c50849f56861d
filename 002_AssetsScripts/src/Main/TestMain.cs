/*
 * A Unity component whose Start runs four setup steps in order: it loads all tables and prints the
 * CareerChapterTable entry fetched with 0, registers module control, registers MainManager, then
 * jumps to the demo panel module.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Main
{
    public class TestMain : MonoBehaviour
    {
        private void Start()
        {
            InitXml();
            ModuleInit();
            NetManagerInit();
            DemoUI();
        }

        private void Update()
        {
        }

        /// <summary>
        /// 初始化xml
        /// </summary>
        private void InitXml()
        {
            // The print sits in the LoadAll callback, so the table is read only once loading
            // reports completion.
            AlwaySingle<TableManager>.Instance.LoadAll(() =>
            {
                print(AlwaySingle<TableManager>.Instance.get<CareerChapterTable>(0));
            });
        }

        /// <summary>
        /// 模块初始化
        /// </summary>
        private void ModuleInit()
        {
            AlwaySingle<ModuleControl>.Instance.Register();
        }

        /// <summary>
        /// 网络初始化
        /// </summary>
        private void NetManagerInit()
        {
            AlwaySingle<MainManager>.Instance.Register();
        }

        private void DemoUI()
        {
            // ModuleInit has already registered ModuleControl by the time this jump runs.
            AlwaySingle<ModuleControl>.Instance.JumpModule(DemoModuleType.DemoPanel);
        }
    }
}
