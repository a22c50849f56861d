using Assets.Scripts.Module.Tool;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Game.NNCommon
{
	/// <summary>
	/// Has no members.
	/// </summary>
	public class NNConstant
	{
	}
}
