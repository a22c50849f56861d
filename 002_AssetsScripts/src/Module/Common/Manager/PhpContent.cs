/*
 * Plain data holder for a response with a code, a message and an array of content items.
 */
using UnityEngine;

namespace Assets.Scripts.Module.Common.Manager
{
    public class PhpContent
    {
        public int code;
        public string msg;

        public PhpContentItem[] data;
    }
}
