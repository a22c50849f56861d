/*
 * Declares CommonConstant, an empty class with no members.
 */
namespace Assets.Scripts.Game.Common
{
	public class CommonConstant
	{
	}
}
