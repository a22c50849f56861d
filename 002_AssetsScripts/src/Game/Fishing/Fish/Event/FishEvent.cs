/*
 * Defines event-type name strings and an event class that passes a type, optional data and a
 * bubbles flag to EventX.
 */
using foundation;

namespace Assets.Scripts.Game.Fishing.Fish.Event
{
  public class FishEvent : EventX
  {
    public const string FishInit = "FishInit";
    public const string FishEscape = "FishEscape";
    public const string RefreshSpecialFish = "RefreshSpecialFish";

    public FishEvent(string type, object data = null, bool bubbles = false)
      : base(type, data, bubbles)
    {
    }
  }
}
