/*
 * Holds one route row read from JSON; FishRootManager reads id and sub_route_list.
 */
namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
  public class FishRoutData
  {
    public int id;
    public int exist_time;
    public Speed[] speed;
    public Sub_Rout_List[] sub_route_list;
    public double[] point_time;
  }
}
