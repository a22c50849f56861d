/// <summary>
/// Project-wide enums for AI events, animation events, chips, character states, socket frame
/// opcodes, ranges, targeting policies, socket kinds, teams and weapons. AIEventType and OpCode are
/// byte-backed, so each of their values fits in one byte.
/// </summary>
public enum AIEventType : byte
{
    ATTACK = 0,
    FLEE = 1,
    MOVETO = 2,
    SWITCH_TARGET = 3,
    DIE = 4,
}

public enum AnimEventType
{
    /// <summary>
    /// Numbering starts at 1, so a zero AnimEventType names no member.
    /// </summary>
    PLAY_EFFECT = 1,
    DAMANGE_DEAL = 2,
    PLAY_AUDIO = 3,
    PLAY_BULLET = 4,
    ATTACK_FRAME_BEGIN = 5,
    ATTACK_FRAME_END = 6,
    COMBO_ATTACK_BEGIN = 7,
    SKILL_MODEL_HIDE = 8,
    SKILL_MODEL_SHOW = 9,
}

public enum BRChipType
{
    Hei = 1,
    Hong = 2,
    Mei = 3,
    Fang = 4,
    None = 5,
}

public enum CharState
{
    IDLE = 0,
    RUN = 1,
    WALK = 2,
    ATK = 3,
    HIT = 4,
    KNOCK_BACK = 5,
    KNOCK_DOWN = 6,
    STUN = 7,
    DEAD = 8,
}

/// <summary>
/// The values match the WebSocket frame opcode numbers, which skip 3 to 7.
/// </summary>
public enum OpCode : byte
{
    Continuation = 0,
    Text = 1,
    Binary = 2,
    Close = 8,
    Ping = 9,
    Pong = 10,
}

public enum RangeType
{
    ViewRange = 0,
    AttackRange = 1,
}

public enum SearchTargetPolicy
{
    NONE = 0,
    NearestEnemy = 1,
    NeareastAttackable = 2,
    WeakestEnemy = 3,
    NearestBuddy = 4,
    Player = 5,
    AllInAlertRange = 6,
    AllFriendsCount = 7,
}

public enum SocketType
{
    None = 0,
    Center = 1,
    Login = 2,
    Lobby = 3,
    Room = 4,
    Unknow = 5,
}

public enum TargetType
{
    Enemy = 0,
    Friend = 1,
    Player = 2,
    EnemyAll = 3,
    FriendAll = 4,
}

public enum TeamType
{
    Enemy = 0,
    Friend = 1,
    Npc = 2,
}

public enum WeaponType
{
    Melee = 0,
    Ranged = 1,
}
