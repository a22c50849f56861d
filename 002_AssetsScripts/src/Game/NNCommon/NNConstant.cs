/*
 * Declares an empty NNConstant class in the NNCommon namespace.
 */
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Game.NNCommon
{
	public class NNConstant
	{
	}
}
