/*
 * A PBString subtype that adds no members and sets no command number.
 */
using Assets.Scripts.NetWork.Common;

public class TaskPBString : PBString
{
}
