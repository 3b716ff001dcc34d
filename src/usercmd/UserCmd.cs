/*
 * Defines protobuf-net message contracts: player, bomb, scene object and item snapshots, a login
 * request and its result, batches of movement updates, error and system messages, and FrameMsg,
 * which pairs a command number with a raw byte payload. Each ProtoMember number is the field's
 * wire tag, so both ends must agree on tags and data formats. Every class implements IExtensible
 * and keeps fields it doesn't know for later re-serialization. Optional fields carry DefaultValue,
 * so protobuf-net omits them when they equal the default. Repeated fields are get-only lists that
 * are filled in place on read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace usercmd
{
    /// <summary>
    /// Holds a pair of unsigned coordinates. Both fields are required, so they are written even
    /// when zero. As uints they use plain varints; for example, X = 300 takes two bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ProtoXZ")]
    public class ProtoXZ : IExtensible
    {
        private uint _X;
        [ProtoMember(1, IsRequired = true, Name = @"X", DataFormat = DataFormat.TwosComplement)]
        public uint X
        {
            get { return _X; }
            set { _X = value; }
        }
        private uint _Z;
        [ProtoMember(2, IsRequired = true, Name = @"Z", DataFormat = DataFormat.TwosComplement)]
        public uint Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
        /// <summary>
        /// Holds fields read from the wire that have no member here. Extensible.GetExtensionObject
        /// creates it on demand when createIfMissing is true, and the same pattern repeats in every
        /// class below.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"RetSystemMsg")]
    public class RetSystemMsg : IExtensible
    {
        /// <summary>
        /// The enum travels as the varint of its numeric value.
        /// </summary>
        private SystemMsgType _Type;
        [ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
        public SystemMsgType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// The list is get-only and never null. The deserializer appends each Params entry to it in
        /// wire order, and an empty list writes nothing.
        /// </summary>
        private readonly List<string> _Params = new List<string>();
        [ProtoMember(2, Name = @"Params", DataFormat = DataFormat.Default)]
        public List<string> Params
        {
            get { return _Params; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only id is required. The other ten fields are written only when they differ from their
    /// defaults, so an unmoving, living player with zero kills costs no bytes for those fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgPlayer")]
    public class MsgPlayer : IExtensible
    {
        private ulong _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public ulong id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// name starts as an empty string, which matches its DefaultValue. An unset name is
        /// therefore not written, and a missing one reads back as empty rather than null.
        /// </summary>
        private string _name = string.Empty;
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _local = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"local", DataFormat = DataFormat.TwosComplement)]
        public uint local
        {
            get { return _local; }
            set { _local = value; }
        }
        /// <summary>
        /// Realposx and Realposz use TwosComplement, so a negative value such as -3 becomes a
        /// ten-byte varint. X and Z below use ZigZag, where -3 maps to 5 and fits in one byte.
        /// </summary>
        private int _Realposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx
        {
            get { return _Realposx; }
            set { _Realposx = value; }
        }
        private int _Realposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz
        {
            get { return _Realposz; }
            set { _Realposz = value; }
        }
        private int _Speed = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name = @"Speed", DataFormat = DataFormat.TwosComplement)]
        public int Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }
        /// <summary>
        /// Changing a DataFormat changes the bytes on the wire, so the other end must change too.
        /// ZigZag here and TwosComplement on Realposx read the same bytes differently.
        /// </summary>
        private int _X = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name = @"X", DataFormat = DataFormat.ZigZag)]
        public int X
        {
            get { return _X; }
            set { _X = value; }
        }
        private int _Z = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(8, IsRequired = false, Name = @"Z", DataFormat = DataFormat.ZigZag)]
        public int Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
        /// <summary>
        /// A false BDead is not written, and an absent BDead reads back as false.
        /// </summary>
        private bool _BDead = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(9, IsRequired = false, Name = @"BDead", DataFormat = DataFormat.Default)]
        public bool BDead
        {
            get { return _BDead; }
            set { _BDead = value; }
        }
        private uint _Carrer = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(10, IsRequired = false, Name = @"Carrer", DataFormat = DataFormat.TwosComplement)]
        public uint Carrer
        {
            get { return _Carrer; }
            set { _Carrer = value; }
        }
        private uint _KillNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(11, IsRequired = false, Name = @"KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum
        {
            get { return _KillNum; }
            set { _KillNum = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Each players entry is a full nested MsgPlayer with its id always written, and the list keeps
    /// wire order.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgTop")]
    public class MsgTop : IExtensible
    {
        private readonly List<MsgPlayer> _players = new List<MsgPlayer>();
        [ProtoMember(1, Name = @"players", DataFormat = DataFormat.Default)]
        public List<MsgPlayer> players
        {
            get { return _players; }
        }
        /// <summary>
        /// WatchNum and EndTime are omitted when zero, so zero and absent are indistinguishable
        /// after reading.
        /// </summary>
        private uint _WatchNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"WatchNum", DataFormat = DataFormat.TwosComplement)]
        public uint WatchNum
        {
            get { return _WatchNum; }
            set { _WatchNum = value; }
        }
        private uint _EndTime = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name = @"EndTime", DataFormat = DataFormat.TwosComplement)]
        public uint EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// id is a uint, while ownerid is a ulong, the same type as MsgPlayer.id. Realposx and Realposz
    /// use TwosComplement, like those of MsgPlayer.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgBomb")]
    public class MsgBomb : IExtensible
    {
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _templateid = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid
        {
            get { return _templateid; }
            set { _templateid = value; }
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
        private ulong _ownerid = default(ulong);
        [DefaultValue(default(ulong))]
        [ProtoMember(5, IsRequired = false, Name = @"ownerid", DataFormat = DataFormat.TwosComplement)]
        public ulong ownerid
        {
            get { return _ownerid; }
            set { _ownerid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries only the required id, which is written even when zero. For example, id 0 encodes as
    /// two bytes: the tag and the value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PushBombMsg")]
    public class PushBombMsg : IExtensible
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

    /// <summary>
    /// Id is required. X and Z use ZigZag, while the realpos and nextpos pairs use TwosComplement,
    /// the same split as in MsgPlayer and PlayerMove.
    /// </summary>
    [Serializable, ProtoContract(Name = @"BombMove")]
    public class BombMove : IExtensible
    {
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _X = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"X", DataFormat = DataFormat.ZigZag)]
        public int X
        {
            get { return _X; }
            set { _X = value; }
        }
        private int _Z = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"Z", DataFormat = DataFormat.ZigZag)]
        public int Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
        /// <summary>
        /// Because of TwosComplement, a negative realposx, realposz, nextposx or nextposz costs ten
        /// bytes, unlike the ZigZag X and Z above.
        /// </summary>
        private int _realposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"realposx", DataFormat = DataFormat.TwosComplement)]
        public int realposx
        {
            get { return _realposx; }
            set { _realposx = value; }
        }
        private int _realposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"realposz", DataFormat = DataFormat.TwosComplement)]
        public int realposz
        {
            get { return _realposz; }
            set { _realposz = value; }
        }
        private int _nextposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name = @"nextposx", DataFormat = DataFormat.TwosComplement)]
        public int nextposx
        {
            get { return _nextposx; }
            set { _nextposx = value; }
        }
        private int _nextposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name = @"nextposz", DataFormat = DataFormat.TwosComplement)]
        public int nextposz
        {
            get { return _nextposz; }
            set { _nextposz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// id and templateid are required and always written. cellx and cellz are omitted at zero, so
    /// cell (0, 0) reads back from the defaults.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgSceneObj")]
    public class MsgSceneObj : IExtensible
    {
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _templateid;
        [ProtoMember(2, IsRequired = true, Name = @"templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        private int _cellx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"cellx", DataFormat = DataFormat.TwosComplement)]
        public int cellx
        {
            get { return _cellx; }
            set { _cellx = value; }
        }
        private int _cellz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"cellz", DataFormat = DataFormat.TwosComplement)]
        public int cellz
        {
            get { return _cellz; }
            set { _cellz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has the same tags, types and formats as MsgSceneObj, so the bytes of one parse as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgSceneItem")]
    public class MsgSceneItem : IExtensible
    {
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _templateid;
        [ProtoMember(2, IsRequired = true, Name = @"templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid
        {
            get { return _templateid; }
            set { _templateid = value; }
        }
        private int _cellx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"cellx", DataFormat = DataFormat.TwosComplement)]
        public int cellx
        {
            get { return _cellx; }
            set { _cellx = value; }
        }
        private int _cellz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"cellz", DataFormat = DataFormat.TwosComplement)]
        public int cellz
        {
            get { return _cellz; }
            set { _cellz = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// RetCode is always written. Params here is a single uint, omitted at zero, rather than the
    /// string list used in RetSystemMsg.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RetErrorMsg")]
    public class RetErrorMsg : IExtensible
    {
        private uint _RetCode;
        [ProtoMember(1, IsRequired = true, Name = @"RetCode", DataFormat = DataFormat.TwosComplement)]
        public uint RetCode
        {
            get { return _RetCode; }
            set { _RetCode = value; }
        }
        private uint _Params = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name = @"Params", DataFormat = DataFormat.TwosComplement)]
        public uint Params
        {
            get { return _Params; }
            set { _Params = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All three fields are required and have no initializer, so name and key start out null until
    /// they are set or read.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgLogin")]
    public class MsgLogin : IExtensible
    {
        private string _name;
        [ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _key;
        [ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        private uint _carrer;
        [ProtoMember(3, IsRequired = true, Name = @"carrer", DataFormat = DataFormat.TwosComplement)]
        public uint carrer
        {
            get { return _carrer; }
            set { _carrer = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags jump from 1 to 4. Fields arriving with tag 2 or 3 have no member and end up in the
    /// extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgLoginResult")]
    public class MsgLoginResult : IExtensible
    {
        private bool _ok;
        [ProtoMember(1, IsRequired = true, Name = @"ok", DataFormat = DataFormat.Default)]
        public bool ok
        {
            get { return _ok; }
            set { _ok = value; }
        }
        /// <summary>
        /// Self is a required nested MsgPlayer with no initializer, so it stays null until it is
        /// set or read.
        /// </summary>
        private MsgPlayer _Self;
        [ProtoMember(4, IsRequired = true, Name = @"Self", DataFormat = DataFormat.Default)]
        public MsgPlayer Self
        {
            get { return _Self; }
            set { _Self = value; }
        }
        /// <summary>
        /// Others, Bombs, Objs and Sitems are each repeated nested messages, appended to their
        /// lists in wire order.
        /// </summary>
        private readonly List<MsgPlayer> _Others = new List<MsgPlayer>();
        [ProtoMember(5, Name = @"Others", DataFormat = DataFormat.Default)]
        public List<MsgPlayer> Others
        {
            get { return _Others; }
        }
        private readonly List<MsgBomb> _Bombs = new List<MsgBomb>();
        [ProtoMember(6, Name = @"Bombs", DataFormat = DataFormat.Default)]
        public List<MsgBomb> Bombs
        {
            get { return _Bombs; }
        }
        private readonly List<MsgSceneObj> _Objs = new List<MsgSceneObj>();
        [ProtoMember(7, Name = @"Objs", DataFormat = DataFormat.Default)]
        public List<MsgSceneObj> Objs
        {
            get { return _Objs; }
        }
        private readonly List<MsgSceneItem> _Sitems = new List<MsgSceneItem>();
        [ProtoMember(8, Name = @"Sitems", DataFormat = DataFormat.Default)]
        public List<MsgSceneItem> Sitems
        {
            get { return _Sitems; }
        }
        /// <summary>
        /// MapId is omitted at zero, so a result for map 0 reads back the same as a result without
        /// a map.
        /// </summary>
        private uint _MapId = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(9, IsRequired = false, Name = @"MapId", DataFormat = DataFormat.TwosComplement)]
        public uint MapId
        {
            get { return _MapId; }
            set { _MapId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Id has the same ulong type as MsgPlayer.id. nextposx and nextposz are omitted at zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerMove")]
    public class PlayerMove : IExtensible
    {
        private ulong _Id;
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _nextposx = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"nextposx", DataFormat = DataFormat.TwosComplement)]
        public int nextposx
        {
            get { return _nextposx; }
            set { _nextposx = value; }
        }
        private int _nextposz = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = @"nextposz", DataFormat = DataFormat.TwosComplement)]
        public int nextposz
        {
            get { return _nextposz; }
            set { _nextposz = value; }
        }
        /// <summary>
        /// isStop is omitted when false, so a message that only sets a position reads back with
        /// isStop false.
        /// </summary>
        private bool _isStop = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(4, IsRequired = false, Name = @"isStop", DataFormat = DataFormat.Default)]
        public bool isStop
        {
            get { return _isStop; }
            set { _isStop = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"MsgScene")]
    public class MsgScene : IExtensible
    {
        /// <summary>
        /// Moves and BombMoves are separate repeated fields, so their order relative to each other
        /// is not kept; the order within each list is kept.
        /// </summary>
        private readonly List<PlayerMove> _Moves = new List<PlayerMove>();
        [ProtoMember(1, Name = @"Moves", DataFormat = DataFormat.Default)]
        public List<PlayerMove> Moves
        {
            get { return _Moves; }
        }
        private readonly List<BombMove> _BombMoves = new List<BombMove>();
        [ProtoMember(2, Name = @"BombMoves", DataFormat = DataFormat.Default)]
        public List<BombMove> BombMoves
        {
            get { return _BombMoves; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// cmd is always written as a plain varint, so values up to 127 take one byte.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FrameMsg")]
    public class FrameMsg : IExtensible
    {
        private uint _cmd;
        [ProtoMember(1, IsRequired = true, Name = @"cmd", DataFormat = DataFormat.TwosComplement)]
        public uint cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }
        /// <summary>
        /// Data is an opaque payload written as a length-prefixed field; DefaultValue(null) leaves
        /// it unwritten when null.
        /// </summary>
        private byte[] _Data;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
