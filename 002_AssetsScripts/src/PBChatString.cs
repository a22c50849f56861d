/*
 * A string packet taken from PBString and tagged with command 20010.
 */
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.Common;

public class PBChatString : PBString
{
	public PBChatString () {
		cmd = 20010;
	}
}
