/*
 * Takes PBPairLong's fields and coding as they are, adding nothing of its own.
 */
using System.Net.Sockets;
namespace Assets.Scripts.NetWork.Common{
	public class PBPairLongToMoney : PBPairLong{

			public PBPairLongToMoney() {
			}
	}
}
