/*
 * Loads fish routes from a JSON config during Init and turns each into a list of points shifted by
 * -640 and -360, stored by route id for fish construction to fetch.
 */
using Assets.Scripts.Core.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
  public class FishRootManager : GameSingle<FishRootManager>
  {
    public FishRoutData[] FishRouts;
    public Dictionary<int, List<Vector3>> FishRousDic;
    private float OffectX;
    private float OffectY;

    protected override void Init()
    {
      // A config point (640, 360) becomes (0, 0), and (1280, 720) becomes (640, 360).
      this.OffectX = 640f;
      this.OffectY = 360f;
      this.InitFishRoutTable();
    }

    protected override void OnReset()
    {
    }

    private void InitFishRoutTable()
    {
      this.FishRousDic = new Dictionary<int, List<Vector3>>();
      TextAsset textAsset = ResourceManager.LoadABTextAsset("Game/Fishing/Config/FishRoute");
      this.FishRouts = LitJson.JsonMapper.ToObject<FishRoutData[]>(textAsset.text);
      for (int index1 = 0; index1 < this.FishRouts.Length; ++index1)
      {
        List<Vector3> vector3List = new List<Vector3>();
        for (int index2 = 0; index2 < this.FishRouts[index1].sub_route_list.Length; ++index2)
          vector3List.Add(new Vector3(FishRouts[index1].sub_route_list[index2].x - this.OffectX, FishRouts[index1].sub_route_list[index2].y - this.OffectY, 0.0f));
        // Dictionary.Add throws if two routes share an id.
        this.FishRousDic.Add(this.FishRouts[index1].id, vector3List);
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id; returns the stored list itself, so a caller's
    /// changes affect every later fish on that route.
    /// </summary>
    public List<Vector3> GetRootsByRoutId(int id) => this.FishRousDic[id];
  }
}
