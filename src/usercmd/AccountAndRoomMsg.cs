// The login server's account replies (login, detail info, match list) and the game server's room
// messages (relife, deaths, bombs, props, scene objects, moves, room end, frame batches), with the
// heartbeat and the team server login, in the protobuf-net style of UserCmd.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace usercmd
{
    // HTTP 账号登录 (MsgType.Login) 的回复
    [Serializable, ProtoContract(Name = @"RetLoginMsg")]
    public class RetLoginMsg : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Account = string.Empty;
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"Account", DataFormat = DataFormat.Default)]
        public string Account
        {
            get { return _Account; }
            set { _Account = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // HTTP 玩家详细信息 (MsgType.DetailInfo)
    [Serializable, ProtoContract(Name = @"RetDetailInfo")]
    public class RetDetailInfo : IExtensible
    {
        private uint _Icon = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name = @"Icon", DataFormat = DataFormat.TwosComplement)]
        public uint Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }
        private uint _Money = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"Money", DataFormat = DataFormat.TwosComplement)]
        public uint Money
        {
            get { return _Money; }
            set { _Money = value; }
        }
        private uint _StarNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"StarNum", DataFormat = DataFormat.TwosComplement)]
        public uint StarNum
        {
            get { return _StarNum; }
            set { _StarNum = value; }
        }
        private uint _PlayNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"PlayNum", DataFormat = DataFormat.TwosComplement)]
        public uint PlayNum
        {
            get { return _PlayNum; }
            set { _PlayNum = value; }
        }
        private uint _FirstNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(5, IsRequired = false, Name = @"FirstNum", DataFormat = DataFormat.TwosComplement)]
        public uint FirstNum
        {
            get { return _FirstNum; }
            set { _FirstNum = value; }
        }
        private uint _KillNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(6, IsRequired = false, Name = @"KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum
        {
            get { return _KillNum; }
            set { _KillNum = value; }
        }
        private uint _DeadNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(7, IsRequired = false, Name = @"DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum
        {
            get { return _DeadNum; }
            set { _DeadNum = value; }
        }
        private uint _Sex = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(8, IsRequired = false, Name = @"Sex", DataFormat = DataFormat.TwosComplement)]
        public uint Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }
        private uint _Location = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(9, IsRequired = false, Name = @"Location", DataFormat = DataFormat.TwosComplement)]
        public uint Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // HTTP 战绩列表 (MsgType.MatchList)
    [Serializable, ProtoContract(Name = @"RetMatchList")]
    public class RetMatchList : IExtensible
    {
        private List<MatchData> _Datas = new List<MatchData>();
        [ProtoMember(1, Name = @"Datas", DataFormat = DataFormat.Default)]
        public List<MatchData> Datas
        {
            get { return _Datas; }
            set { _Datas = value; }  // LitJson fills only settable members
        }
        [Serializable, ProtoContract(Name = @"MatchData")]
        public class MatchData : IExtensible
        {
            private string _NickName = string.Empty;
            [DefaultValue("")]
            [ProtoMember(1, IsRequired = false, Name = @"NickName", DataFormat = DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }
            private uint _Rank = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(2, IsRequired = false, Name = @"Rank", DataFormat = DataFormat.TwosComplement)]
            public uint Rank
            {
                get { return _Rank; }
                set { _Rank = value; }
            }
            private uint _KillNum = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(3, IsRequired = false, Name = @"KillNum", DataFormat = DataFormat.TwosComplement)]
            public uint KillNum
            {
                get { return _KillNum; }
                set { _KillNum = value; }
            }
            private uint _Money = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(4, IsRequired = false, Name = @"Money", DataFormat = DataFormat.TwosComplement)]
            public uint Money
            {
                get { return _Money; }
                set { _Money = value; }
            }
            private uint _DeadNum = default(uint);
            [DefaultValue(default(uint))]
            [ProtoMember(5, IsRequired = false, Name = @"DeadNum", DataFormat = DataFormat.TwosComplement)]
            public uint DeadNum
            {
                get { return _DeadNum; }
                set { _DeadNum = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 复活: 服务器 -> 客户端 (MsgType.ReLife); 客户端请求复活时只填自己的 Id
    [Serializable, ProtoContract(Name = @"MsgRelife")]
    public class MsgRelife : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Realposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx
        {
            get { return _Realposx; }
            set { _Realposx = value; }
        }
        private int _Realposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz
        {
            get { return _Realposz; }
            set { _Realposz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 其他玩家死亡 (MsgType.Death)
    [Serializable, ProtoContract(Name = @"MsgDeath")]
    public class MsgDeath : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 自己死亡 (MsgType.DeathBoxCmd)
    [Serializable, ProtoContract(Name = @"DeathBox")]
    public class DeathBox : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _killName = string.Empty;
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"killName", DataFormat = DataFormat.Default)]
        public string killName
        {
            get { return _killName; }
            set { _killName = value; }
        }
        private uint _LiveTime = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"LiveTime", DataFormat = DataFormat.TwosComplement)]
        public uint LiveTime
        {
            get { return _LiveTime; }
            set { _LiveTime = value; }
        }
        private uint _DeadNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum
        {
            get { return _DeadNum; }
            set { _DeadNum = value; }
        }
        private uint _KillNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(5, IsRequired = false, Name = @"KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum
        {
            get { return _KillNum; }
            set { _KillNum = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 炸弹爆炸/移除 (MsgType.BombExp, BombRemove)
    [Serializable, ProtoContract(Name = @"MsgBombExp")]
    public class MsgBombExp : IExtensible
    {
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private uint _radius = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"radius", DataFormat = DataFormat.TwosComplement)]
        public uint radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 房间结束 (MsgType.EndRoom)
    [Serializable, ProtoContract(Name = @"MsgEndRoom")]
    public class MsgEndRoom : IExtensible
    {
        private readonly List<EndPlayer> _players = new List<EndPlayer>();
        [ProtoMember(1, Name = @"players", DataFormat = DataFormat.Default)]
        public List<EndPlayer> players
        {
            get { return _players; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"EndPlayer")]
    public class EndPlayer : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Name = string.Empty;
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private uint _Rank = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"Rank", DataFormat = DataFormat.TwosComplement)]
        public uint Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }
        private uint _KillNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name = @"KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum
        {
            get { return _KillNum; }
            set { _KillNum = value; }
        }
        private uint _DeadNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(5, IsRequired = false, Name = @"DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum
        {
            get { return _DeadNum; }
            set { _DeadNum = value; }
        }
        private uint _Money = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(6, IsRequired = false, Name = @"Money", DataFormat = DataFormat.TwosComplement)]
        public uint Money
        {
            get { return _Money; }
            set { _Money = value; }
        }
        private uint _Location = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(7, IsRequired = false, Name = @"Location", DataFormat = DataFormat.TwosComplement)]
        public uint Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"SItemDelInfo")]
    public class SItemDelInfo : IExtensible
    {
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 帧消息包 (MsgType.FrameMsgList)
    [Serializable, ProtoContract(Name = @"FrameMsgSync")]
    public class FrameMsgSync : IExtensible
    {
        private readonly List<FrameMsg> _List = new List<FrameMsg>();
        [ProtoMember(1, Name = @"List", DataFormat = DataFormat.Default)]
        public List<FrameMsg> List
        {
            get { return _List; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 移除玩家 (MsgType.RemovePlayer)
    [Serializable, ProtoContract(Name = @"MsgRemovePlayer")]
    public class MsgRemovePlayer : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景物体被打掉 (MsgType.KillObj)
    [Serializable, ProtoContract(Name = @"MsgKillObj")]
    public class MsgKillObj : IExtensible
    {
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 新增炸弹 (MsgType.BombAdd, 服务器 -> 客户端)
    [Serializable, ProtoContract(Name = @"MsgBombList")]
    public class MsgBombList : IExtensible
    {
        private readonly List<MsgBomb> _Bombs = new List<MsgBomb>();
        [ProtoMember(1, Name = @"Bombs", DataFormat = DataFormat.Default)]
        public List<MsgBomb> Bombs
        {
            get { return _Bombs; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 新增道具 (MsgType.SceneItemAdd)
    [Serializable, ProtoContract(Name = @"MsgSceneItemList")]
    public class MsgSceneItemList : IExtensible
    {
        private readonly List<MsgSceneItem> _Items = new List<MsgSceneItem>();
        [ProtoMember(1, Name = @"Items", DataFormat = DataFormat.Default)]
        public List<MsgSceneItem> Items
        {
            get { return _Items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 移除道具 (MsgType.SceneItemRemove)
    [Serializable, ProtoContract(Name = @"MsgSceneItemDel")]
    public class MsgSceneItemDel : IExtensible
    {
        private readonly List<SItemDelInfo> _Items = new List<SItemDelInfo>();
        [ProtoMember(1, Name = @"Items", DataFormat = DataFormat.Default)]
        public List<SItemDelInfo> Items
        {
            get { return _Items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 新增场景物体 (MsgType.SceneObjAdd)
    [Serializable, ProtoContract(Name = @"MsgSceneObjList")]
    public class MsgSceneObjList : IExtensible
    {
        private readonly List<MsgSceneObj> _Objs = new List<MsgSceneObj>();
        [ProtoMember(1, Name = @"Objs", DataFormat = DataFormat.Default)]
        public List<MsgSceneObj> Objs
        {
            get { return _Objs; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 移动请求 (MsgType.Move): 方向 *100, 当前位置 *100
    [Serializable, ProtoContract(Name = @"MsgMove")]
    public class MsgMove : IExtensible
    {
        private int _X = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"X", DataFormat = DataFormat.ZigZag)]
        public int X
        {
            get { return _X; }
            set { _X = value; }
        }
        private int _Z = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"Z", DataFormat = DataFormat.ZigZag)]
        public int Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
        private int _Realposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx
        {
            get { return _Realposx; }
            set { _Realposx = value; }
        }
        private int _Realposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz
        {
            get { return _Realposz; }
            set { _Realposz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 放炸弹请求 (MsgType.BombAdd, 客户端 -> 服务器): 位置 *100
    [Serializable, ProtoContract(Name = @"MsgBombAdd")]
    public class MsgBombAdd : IExtensible
    {
        private int _Realposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx
        {
            get { return _Realposx; }
            set { _Realposx = value; }
        }
        private int _Realposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz
        {
            get { return _Realposz; }
            set { _Realposz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 心跳 (MsgType.HeartBeat, TeamCmd.HeartBeat), 没有内容
    [Serializable, ProtoContract(Name = @"MsgHeartBeat")]
    public class MsgHeartBeat : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 组队服务器登录 (TeamCmd.Login)
    [Serializable, ProtoContract(Name = @"MsgTeamLogin")]
    public class MsgTeamLogin : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
