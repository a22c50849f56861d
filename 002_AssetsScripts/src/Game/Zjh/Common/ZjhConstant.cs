/*
 * Holds a card image folder path and a set of filename-prefix strings as compile-time constants,
 * with no logic of its own.
 */
namespace Assets.Scripts.Game.Zjh.Common
{
  public class ZjhConstant
  {
    public const string CardPath = "Common/Poker/Image/Card/";
    public const string CardHeadPerson = "cardHead_person_";
    public const string CardHead = "head_";
    public const string CardValue = "cardValue_";
    public const string CardCorol = "cardCorol_";
    public const string CardKingColor = "king_";
    public const string CardKingPerson = "kingHead_";
  }
}
