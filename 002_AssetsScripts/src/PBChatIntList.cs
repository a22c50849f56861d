/*
 * An integer packet taken from PBInt and tagged with command 20030.
 */
using Assets.Scripts.NetWork.Common;

public class PBChatIntList : PBInt
{
    public  PBChatIntList() {
        this.cmd = 20030;
    }
}
