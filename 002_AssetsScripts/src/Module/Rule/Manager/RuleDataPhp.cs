/*
 * Holds a reply of a status code, a message and an array of rules, each a name and a description.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Rule.Ui;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Module.Rule.Manager
{
    public class RuleDataPhp
    {
        public int code;
        public string msg;
        public RuleItemDataPhp[] data;
    }

    public class RuleItemDataPhp
    {
        public string RuleName;

        public string RuleDesc;
    }

}
