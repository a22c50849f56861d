/*
 * Wraps a PBFish, with an int index read before it.
 */
namespace Assets.Scripts
{
	public class PBFishWithIndex : CPacket
	{
		public int index;
		public PBFish fish;

		public override void read(ByteBuf buf)
		{
			index = buf.NReadInt();
			fish = buf.NReadObject<PBFish>();
		}
	}
}
