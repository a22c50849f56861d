/*
 * Holds one integer route point read from JSON, before offsetting.
 */
namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
  public class Sub_Rout_List
  {
    public int x;
    public int y;
  }
}
