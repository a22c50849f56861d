/*
 * Plain data record holding a title string and a text string, with no behavior.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.BaseScrollView
{
    public class ViewDemeItem
    {       
        public string Title;
        public string Text;
    }
}
