/*
 * Plain data for one left list item: its label text, its section type and whether it starts
 * highlighted.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using System;

    public class ShareLeftItemData
    {
        public bool IsOpen;
        public ShareLeftItemEnum Type;
        public string TextString;
    }
}
