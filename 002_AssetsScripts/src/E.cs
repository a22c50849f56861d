/// <summary>
/// Holds global constants shared across the game: the Resources folder prefix for data tables,
/// physics layer indices and bit masks, touch zone and sync action codes, and Animator hashes for
/// Base Layer states and for parameters. Every value is computed in static field initializers. C#
/// runs these in textual order before the static constructor body. The constructor then fills two
/// lookup dictionaries from the state hashes, so any hash used there must be a field declared above
/// it.
/// </summary>
public class E
{
    /// <summary>
    /// Prepended to table names to form Resources paths. TableManager loads E.PATH_DATA +
    /// "CareerChapter_fs_tbl" as "Data/CareerChapter_fs_tbl", so the trailing slash is needed
    /// because the call site adds no separator.
    /// </summary>
    public static readonly string PATH_DATA = "Data/";
    /// <summary>
    /// NameToLayer gives a layer index (0 to 31) for use with GameObject.layer. It gives -1 when
    /// the name is not defined in the project's layer settings.
    /// </summary>
    public static int LAYER_UI3D = UnityEngine.LayerMask.NameToLayer("UI3D");
    public static int LAYER_PLAYER = UnityEngine.LayerMask.NameToLayer("Player");
    /// <summary>
    /// GetMask gives a bit mask for raycasts and overlap queries, not an index. If "Player" were
    /// layer 8, LAYER_PLAYER would be 8 and this mask 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static int LAYER_MASK_PLAYER = UnityEngine.LayerMask.GetMask(new string[] { "Player" });
    public static int LAYER_PLAYER_TRIGGER = UnityEngine.LayerMask.NameToLayer("PlayerTrigger");
    public static int LAYER_ENEMY = UnityEngine.LayerMask.NameToLayer("Enemy");
    public static int LAYER_MASK_ENEMY = UnityEngine.LayerMask.GetMask(new string[] { "Enemy" });
    public static int LAYER_ENEMY_TRIGGER = UnityEngine.LayerMask.NameToLayer("EnemyTrigger");
    public static int LAYER_INSCRIPT = UnityEngine.LayerMask.NameToLayer("InScript");
    public static int LAYER_DROPITEM = UnityEngine.LayerMask.NameToLayer("DropItem");
    public static int LAYER_TIP = UnityEngine.LayerMask.NameToLayer("Tips");
    
    public static int LAYER_SCENE_TREASUREBOX=UnityEngine.LayerMask.NameToLayer("SceneTreasureBox");
    /// <summary>
    /// Builds the same kind of mask by hand from the index on the line above, which must stay
    /// declared first. With the layer at index 10 the mask is 1 &lt;&lt; 10 = 1024.
    /// </summary>
    public static int LAYERMASK_SCENE_TREASUREBOX = (1 << LAYER_SCENE_TREASUREBOX);

    /// <summary>
    /// TOUCH_STICK_WALK and TOUCH_ZONE_SCREEN share the value 0, so the two groups cannot be told
    /// apart by value alone. The zone codes run from 0 to 4.
    /// </summary>
    public static int TOUCH_STICK_WALK = 0;
    public static int TOUCH_ZONE_SCREEN = 0; //屏幕
    public static int TOUCH_ZONE_FIRE = 1;   //开火
    public static int TOUCH_ZONE_ACTION = 2; //动作（拉杆，开大门）
    public static int TOUCH_ZONE_ATK1 = 3;
    public static int TOUCH_ZONE_JUMP = 4;

    /// <summary>
    /// Each sync action is a distinct power of two, so several fit in one int as bit flags. For
    /// example, 1 | 4 = 5, and (5 &amp; SYNC_ACTION_POSITION_CHANGE) != 0 detects the position
    /// change.
    /// </summary>
    public static int SYNC_ACTION_ATKX = 1;  //同步动作1
    public static int SYNC_ACTION_USE_SKILL = 2;
    public static int SYNC_ACTION_POSITION_CHANGE = 4;
    public static int SYNC_ACTION_STOP_ATKX = 8;
    public static int SYNC_ACTION_ANGLE_CHANGE = 16;

    // 基本层的一些动画状态
    public static string BaseLayer = "Base Layer.";
    /// <summary>
    /// BaseLayer sits above these lines because initializers run in order. Placed after them, it
    /// would still be null here, and the hashes would be of "die" instead of "Base Layer.die".
    /// Full-path hashes like these match AnimatorStateInfo.fullPathHash.
    /// </summary>
    public static int S_DIE = UnityEngine.Animator.StringToHash(BaseLayer + "die");
    public static int S_DIE1 = UnityEngine.Animator.StringToHash(BaseLayer + "die1");
    public static int S_DIE2 = UnityEngine.Animator.StringToHash(BaseLayer + "die2");
    public static int S_DIE3 = UnityEngine.Animator.StringToHash(BaseLayer + "die3");
        
    public static int S_ATK1 = UnityEngine.Animator.StringToHash(BaseLayer + "atk1");
    public static int S_ATK2 = UnityEngine.Animator.StringToHash(BaseLayer + "atk2");
    public static int S_ATK3 = UnityEngine.Animator.StringToHash(BaseLayer + "atk3");
    public static int S_ATK4 = UnityEngine.Animator.StringToHash(BaseLayer + "atk4");
    public static int S_ATK5 = UnityEngine.Animator.StringToHash(BaseLayer + "atk5");
    public static int S_ATK6 = UnityEngine.Animator.StringToHash(BaseLayer + "atk6");
    public static int S_ATK7 = UnityEngine.Animator.StringToHash(BaseLayer + "atk7");
    public static int S_ATK8 = UnityEngine.Animator.StringToHash(BaseLayer + "atk8");
    public static int S_ATK9 = UnityEngine.Animator.StringToHash(BaseLayer + "atk9");
    public static int S_ATK10 = UnityEngine.Animator.StringToHash(BaseLayer + "atk10");
    public static int S_ATKEND  = UnityEngine.Animator.StringToHash(BaseLayer + "atk_end");
    
    public static int S_HIT1 = UnityEngine.Animator.StringToHash(BaseLayer + "hit1");
    public static int S_HIT2 = UnityEngine.Animator.StringToHash(BaseLayer + "hit2");
    public static int S_HIT3 = UnityEngine.Animator.StringToHash(BaseLayer + "hit3");
    public static int S_HIT4 = UnityEngine.Animator.StringToHash(BaseLayer + "hit4");
    public static int S_HIT5 = UnityEngine.Animator.StringToHash(BaseLayer + "hit5");

    public static int S_COMBO1 = UnityEngine.Animator.StringToHash(BaseLayer + "combo1");
    public static int S_COMBO2 = UnityEngine.Animator.StringToHash(BaseLayer + "combo2");
    public static int S_COMBO3 = UnityEngine.Animator.StringToHash(BaseLayer + "combo3");
        
    public static int S_BUFF = UnityEngine.Animator.StringToHash(BaseLayer + "buff");
    public static int S_ATKWAIT = UnityEngine.Animator.StringToHash(BaseLayer + "atkwait");
    public static int S_PUTBLADE = UnityEngine.Animator.StringToHash(BaseLayer + "putBlade");
    public static int S_DRAWBLADE = UnityEngine.Animator.StringToHash(BaseLayer + "drawBlade");
    public static int S_HIT = UnityEngine.Animator.StringToHash(BaseLayer + "hit");
    public static int S_IDLE = UnityEngine.Animator.StringToHash(BaseLayer + "idle");
    public static int S_SKILL = UnityEngine.Animator.StringToHash(BaseLayer + "skill");
    public static int S_BLOCK = UnityEngine.Animator.StringToHash(BaseLayer + "block");
    public static int S_JUMP = UnityEngine.Animator.StringToHash(BaseLayer + "jump");
    public static int S_JUMP01 = UnityEngine.Animator.StringToHash(BaseLayer + "jump01");
    public static int S_RUNATK =UnityEngine.Animator.StringToHash(BaseLayer +"runAtk");
    public static int S_RUN01 = UnityEngine.Animator.StringToHash(BaseLayer + "run01");
    public static int S_RUN = UnityEngine.Animator.StringToHash(BaseLayer + "run");
    public static int S_WALK = UnityEngine.Animator.StringToHash(BaseLayer + "walk");
    public static int S_BLOCKATK = UnityEngine.Animator.StringToHash(BaseLayer + "blockAtk");
    public static int S_WIN = UnityEngine.Animator.StringToHash(BaseLayer + "win");
    public static int S_DOWN = UnityEngine.Animator.StringToHash(BaseLayer + "down");
    /// <summary>
    /// S_APPER hashes the state named "summon", so searching the Animator for "apper" will not find
    /// it.
    /// </summary>
    public static int S_APPER = UnityEngine.Animator.StringToHash(BaseLayer + "summon");	// 召唤 / 出现
    public static int S_ROLL = UnityEngine.Animator.StringToHash(BaseLayer + "roll");
    public static int S_HITBACK = UnityEngine.Animator.StringToHash(BaseLayer + "hitback");
    public static int S_PASSIVE = UnityEngine.Animator.StringToHash(BaseLayer + "passive");

    /// <summary>
    /// Reverse lookup from a state hash to its short name, filled in the static constructor. S_HIT1
    /// to S_HIT5, S_ATKEND, S_WIN, S_DOWN, S_APPER, S_HITBACK and S_PASSIVE are not added: the
    /// indexer throws KeyNotFoundException for them, and Extensions.get returns null.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, string> hashStateNames
        = new System.Collections.Generic.Dictionary<int, string>();
    // 基本层的一些动画状态
    
    // 用哈希API取状态和参数要快一些
    // 格式是“层名 + '.' + 状态名”
    // Base Layer.idle
    public static System.Collections.Generic.Dictionary<string, int> states
        = new System.Collections.Generic.Dictionary<string, int>();

    // 一些动画参数
    public static int P_COMBO1_TRIGGER = UnityEngine.Animator.StringToHash("combo1Trigger");
    /// <summary>
    /// Parameter hashes use the bare parameter name with no layer prefix, unlike the state hashes,
    /// which suits the int-id overloads of Animator.SetTrigger and SetBool.
    /// </summary>
    public static int P_RUN_BOOL = UnityEngine.Animator.StringToHash("runBool");
    public static int P_WALK_BOOL = UnityEngine.Animator.StringToHash("walkBool");
    public static int P_ATK1_TRIGGER = UnityEngine.Animator.StringToHash("atk1Trigger");
    public static int P_ATK2_TRIGGER = UnityEngine.Animator.StringToHash("atk2Trigger");
    public static int P_ATK3_TRIGGER = UnityEngine.Animator.StringToHash("atk3Trigger");
    public static int P_ATKNEXT_BOOL = UnityEngine.Animator.StringToHash("atkNextBool");
    public static int P_ATKSTART_TRIGGER = UnityEngine.Animator.StringToHash("atkStartTrigger");
    public static int P_ATKEND_TRIGGER = UnityEngine.Animator.StringToHash("atkEndTrigger");
    public static int P_RUNWEAPONEND_TRIGGER = UnityEngine.Animator.StringToHash("runWeaponEndTrigger");
    public static int P_RUNWEAPON_BOOL = UnityEngine.Animator.StringToHash("runWeaponBool");
    public static int P_REVIVE_TRIGGER = UnityEngine.Animator.StringToHash("reviveTrigger");
    public static int P_WALK_TRIGGER = UnityEngine.Animator.StringToHash("walkTrigger");
    public static int P_IDLE_TRIGGER = UnityEngine.Animator.StringToHash("idleTrigger");
    public static int P_BLOCK_TRIGGER = UnityEngine.Animator.StringToHash("blockTrigger");
    public static int P_HIT_TRIGGER = UnityEngine.Animator.StringToHash("hitTrigger");

    public static int P_RUNATK_TRIGGER = UnityEngine.Animator.StringToHash("runAtkTrigger");
    public static int P_SKILL_TRIGGER = UnityEngine.Animator.StringToHash("skillTrigger");
    public static int P_BUFF_TRIGGER = UnityEngine.Animator.StringToHash("buffTrigger");
    public static int P_ATKWAIT2RUNWEAPON_TRIGGER = UnityEngine.Animator.StringToHash("atkwait2RunWeaponTrigger");
    // 一些动画参数

    static E()
    {
        // states maps short names to full-path hashes and holds twelve entries: idle, atk1 to
        // atk10 and roll. So states["idle"] equals S_IDLE, while "run" is not found. Indexer
        // assignment replaces an existing key instead of throwing as Add would.
        states["idle"] = S_IDLE;
        states["atk1"] = S_ATK1;
        states["atk2"] = S_ATK2;
        states["atk3"] = S_ATK3;
        states["atk4"] = S_ATK4;
        states["atk5"] = S_ATK5;
        states["atk6"] = S_ATK6;
        states["atk7"] = S_ATK7;
        states["atk8"] = S_ATK8;
        states["atk9"] = S_ATK9;
        states["atk10"] = S_ATK10;
        states["roll"] = S_ROLL;

        // Each hash written here is already set, because all S_ field initializers run before this
        // constructor body.
        hashStateNames[S_DIE] ="die";
        hashStateNames[S_DIE1] = "die1";
        hashStateNames[S_DIE2] = "die2";
        hashStateNames[S_DIE3] = "die3";

        hashStateNames[S_ATK1] = "atk1";
        hashStateNames[S_ATK2] = "atk2";
        hashStateNames[S_ATK3] = "atk3";
        hashStateNames[S_ATK4] = "atk4";
        hashStateNames[S_ATK5] = "atk5";
        hashStateNames[S_ATK6] = "atk6";
        hashStateNames[S_ATK7] = "atk7";
        hashStateNames[S_ATK8] = "atk8";
        hashStateNames[S_ATK9] = "atk9";
        hashStateNames[S_ATK10] = "atk10";
        hashStateNames[S_ROLL] = "roll";

        hashStateNames[S_COMBO1] = "combo1";
        hashStateNames[S_COMBO2] = "combo2";
        hashStateNames[S_COMBO3] = "combo3";

        hashStateNames[S_BUFF] = "buff";
        hashStateNames[S_ATKWAIT] = "atkwait";
        hashStateNames[S_PUTBLADE] = "putBlade";
        hashStateNames[S_DRAWBLADE] = "drawBlade";
        hashStateNames[S_HIT] = "hit";
        hashStateNames[S_IDLE] = "idle";
        hashStateNames[S_SKILL] = "skill";
        hashStateNames[S_BLOCK] = "block";
        hashStateNames[S_JUMP] = "jump";
        hashStateNames[S_JUMP01] = "jump01";
        hashStateNames[S_RUNATK] = "runAtk";
        hashStateNames[S_RUN01] = "run01";
        hashStateNames[S_RUN] = "run";
        hashStateNames[S_WALK] = "walk";
        hashStateNames[S_BLOCKATK] = "blockAtk";
    }
}
