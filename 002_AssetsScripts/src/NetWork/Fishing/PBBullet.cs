/*
 * Defines the fishing packets. Bullet records and seated-player entries are decoded on their own
 * and also nested inside the room snapshot, which reads them in arrays alongside fish and fish
 * groups. PBFireRes decodes a fire result, and pbfirereq is the only class here whose write emits
 * bytes.
 */
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.Fishing
{
    /// <summary>
    /// One bullet record, also the element type of PBCaptureFishRommInfo.FireRes. It sets no cmd
    /// and is used here as a nested array element.
    /// </summary>
    public class PBBullet : CPacket
    {
        public long player_id;
        public int bullet_id;
        public int times;
        public int angle;
        public int exist_time;

        [HotFix]  
        public override void read(ByteBuf buf)
        {
            this.player_id = buf.NReadLong();
            this.bullet_id = buf.NReadInt();
            this.times = buf.NReadInt();
            this.angle = buf.NReadInt();
            this.exist_time = buf.NReadInt();

        }

        [HotFix] 
        public override void write(ByteBuf buf)
        {
        }
    }

    public class PBCaptrueFishPlayerInfo : CPacket
    {
        public Assets.Scripts.NetWork.SDModel.PlayerBase player_info;
        public int pos;

        public PBCaptrueFishPlayerInfo()
        {
            this.cmd = 30406;
        }

        [HotFix] 
        public override void read(ByteBuf buf)
        {
            this.player_info = buf.NReadObject<Assets.Scripts.NetWork.SDModel.PlayerBase>();
            this.pos = buf.NReadInt();
        }

        [HotFix] 
        public override void write(ByteBuf buf)
        {
        }
    }

    /// <summary>
    /// Room snapshot under command code 30401. Its four arrays are read back to back, so an element
    /// type that reads too few bytes misaligns every array after it.
    /// </summary>
    public class PBCaptureFishRommInfo : CPacket
    {
        public PBCaptrueFishPlayerInfo[] player_info;
        public PBBullet[] FireRes;
        public PBFish[] fish;
        public PBBornFishGroup[] fish_group;

        public PBCaptureFishRommInfo()
        {
            this.cmd = 30401;
        }

        [HotFix] 
        public override void read(ByteBuf buf)
        {
            this.player_info = buf.NReadObjectS<PBCaptrueFishPlayerInfo>();
            this.FireRes = buf.NReadObjectS<PBBullet>();
            this.fish = buf.NReadObjectS<PBFish>();
            this.fish_group = buf.NReadObjectS<PBBornFishGroup>();
        }

        [HotFix] 
        public override void write(ByteBuf buf)
        {
        }
    }

    /// <summary>
    /// Fire result under command code 30402. It reads player_id first, then the angle, times,
    /// focus, fish_id, bullet_id and bullet_vip_id sequence that pbfirereq writes, without
    /// robot_id.
    /// </summary>
    public class PBFireRes : CPacket
    {
        public long player_id;
        public int angle;
        public int times;
        public bool focus;
        public int fish_id;
        public int bullet_id;
        public int bullet_vip_id;

        public PBFireRes()
        {
            this.cmd = 30402;
        }

        [HotFix] 
        public override void read(ByteBuf buf)
        {
            this.player_id = buf.NReadLong();
            this.angle = buf.NReadInt();
            this.times = buf.NReadInt();
            this.focus = buf.NReadBool();
            this.fish_id = buf.NReadInt();
            this.bullet_id = buf.NReadInt();
            this.bullet_vip_id = buf.NReadInt();
        }

        [XLua.BlackList]
        [HotFix] 
        public override void write(ByteBuf buf)
        {
        }
    }

    public class pbfirereq : CPacket
    {
        public int angle;
        public int times;
        public bool focus;
        public int fish_id;
        public int bullet_id;
        public long robot_id;
        public int bullet_vip_id;

        /// <summary>
        /// Outgoing fire request under command code 501. read is empty, and only write produces
        /// bytes.
        /// </summary>
        public pbfirereq()
        {
            this.cmd = 501;
        }

        [HotFix] 
        public override void read(ByteBuf buf)
        {
        }

        [HotFix] 
        public override void write(ByteBuf buf)
        {
            // This write order is the wire contract: robot_id is the only long and sits between
            // bullet_id and bullet_vip_id, so moving it changes where the receiver finds both.
            buf.NWriteInt(this.angle);
            buf.NWriteInt(this.times);
            buf.NWriteBool(this.focus);
            buf.NWriteInt(this.fish_id);
            buf.NWriteInt(this.bullet_id);
            buf.NWriteLong(this.robot_id);
            buf.NWriteInt(this.bullet_vip_id);
        }

    }
}
