/*
 * Holds start, end and speed integers from a route's JSON.
 */
namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
  public class Speed
  {
    public int end;
    public int speed;
    public int start;
  }
}
