/*
 * Defines the protobuf-net message contracts for starting and joining games, invitations, notices,
 * room add, remove and update, ending games, server load, liked-player lists and recent chat
 * messages. Each class only holds data: private backing fields sit behind properties whose
 * ProtoMember number is the field's identity on the wire. Repeated fields are read-only lists that
 * callers fill with Add. Nested classes travel as embedded sub-messages. Every class implements
 * IExtensible so that fields it does not declare survive a read-and-rewrite.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;
namespace usercmd {

  #region Messages
  /// <summary>
  /// Request carrying a user id, a member count, a list of member ids and a list of invitees, each
  /// invitee holding its own id and time. Field tags are the field number shifted left three bits
  /// plus the wire type: UserId (field 1, varint) has tag byte 0x08, and InvIds (field 4,
  /// length-delimited) has tag byte 0x22.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqLStartGame")]
  public class ReqLStartGame : pb::IExtensible
  {
    /// <summary>
    /// protobuf-net calls this public parameterless constructor to create the instance before it
    /// fills fields during deserialization, so it must stay public and parameterless.
    /// </summary>
    public ReqLStartGame() {}
    
    private ulong _UserId;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it holds its default, so a UserId
    /// of 0 still costs a tag byte plus one value byte on the wire. TwosComplement is a plain
    /// varint: 300 encodes as the two bytes 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    /// <summary>
    /// Sent as its own field. Nothing here ties it to MemIds.Count, so the sender has to keep the
    /// two consistent if the receiver relies on that.
    /// </summary>
    private uint _MemNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint MemNum
    {
      get { return _MemNum; }
      set { _MemNum = value; }
    }
    /// <summary>
    /// The list is readonly and exposed only through a getter, so it is created once with its owner
    /// and never replaced. protobuf-net adds decoded elements to it, and callers add entries with
    /// Add. An empty list writes nothing. Because IsPacked is not set, each id goes out as its own
    /// field-3 entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _MemIds = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(3, Name=@"MemIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> MemIds
    {
      get { return _MemIds; }
    }
  
    /// <summary>
    /// Each InvData is written as a separate length-delimited field-4 entry holding an encoded
    /// InvData. Merging a second payload into an existing instance appends to this list instead of
    /// replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ReqLStartGame.InvData> _InvIds = new global::System.Collections.Generic.List<ReqLStartGame.InvData>();
    [global::ProtoBuf.ProtoMember(4, Name=@"InvIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ReqLStartGame.InvData> InvIds
    {
      get { return _InvIds; }
    }
  
    /// <summary>
    /// Invitee record nested inside ReqLStartGame. Its field numbers 1 and 2 are counted only
    /// within InvData, so they do not clash with the outer message's fields 1 and 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvData")]
    public class InvData : pb::IExtensible
    {
      public InvData() {}
      
      private ulong _Id;
      /// <summary>
      /// Field numbers are what decide compatibility with the other side: renaming a property is
      /// harmless, but changing a number or a type breaks decoding of existing payloads.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong Id
      {
        get { return _Id; }
        set { _Id = value; }
      }
      private uint _Time;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint Time
      {
        get { return _Time; }
        set { _Time = value; }
      }
      /// <summary>
      /// Holds fields that arrive with numbers this class does not declare.
      /// pb::Extensible.GetExtensionObject creates the holder only when asked with createIfMissing
      /// set and otherwise returns what is already stored, so the field stays null on messages that
      /// carried no unknown fields.
      /// </summary>
      private pb::IExtension extensionObject;
      pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Unknown-field store for the outer ReqLStartGame. It is separate from the store of each
    /// nested InvData.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming a user and the room to join. Both fields are required, so a room id of 0 is
  /// still sent explicitly rather than left out.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqLJoinTeam")]
  public class ReqLJoinTeam : pb::IExtensible
  {
    public ReqLJoinTeam() {}
    
    private ulong _UserId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with a user, a room and a team id. It has the same first two fields as ReqLJoinTeam
  /// plus field 3, so a ReqLJoinTeam decoder reading these bytes would set UserId and RoomId and
  /// keep TeamId as an unknown field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqLInviteGame")]
  public class ReqLInviteGame : pb::IExtensible
  {
    public ReqLInviteGame() {}
    
    private ulong _UserId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    private uint _TeamId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TeamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint TeamId
    {
      get { return _TeamId; }
      set { _TeamId = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Notice with a type, a time value and a list of numeric parameters. The code gives no meaning
  /// to MsgType values or to the position of each parameter.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqTSendNotice")]
  public class ReqTSendNotice : pb::IExtensible
  {
    public ReqTSendNotice() {}
    
    private uint _MsgType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint MsgType
    {
      get { return _MsgType; }
      set { _MsgType = value; }
    }
    /// <summary>
    /// Declared before LastTm but numbered 3. protobuf-net orders fields by number, not by
    /// declaration, so moving these members around in source changes nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _Params = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"Params", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> Params
    {
      get { return _Params; }
    }
  
    /// <summary>
    /// Field 2 is required and written even at 0. On the wire it comes before the Params entries.
    /// </summary>
    private uint _LastTm;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LastTm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint LastTm
    {
      get { return _LastTm; }
      set { _LastTm = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Invitation from a leader to a player, carrying the invitee's display data and a list of
  /// further ids. Strings are sent as length-prefixed UTF-8, so InvName's wire size depends on its
  /// encoded byte length, not on its character count.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqMemInvite")]
  public class ReqMemInvite : pb::IExtensible
  {
    public ReqMemInvite() {}
    
    private ulong _LeaderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"LeaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong LeaderId
    {
      get { return _LeaderId; }
      set { _LeaderId = value; }
    }
    private ulong _InvId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"InvId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong InvId
    {
      get { return _InvId; }
      set { _InvId = value; }
    }
    /// <summary>
    /// Required string fields need a value assigned before sending, because the constructor leaves
    /// them null.
    /// </summary>
    private string _InvName;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"InvName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string InvName
    {
      get { return _InvName; }
      set { _InvName = value; }
    }
    private uint _InvIcon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"InvIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint InvIcon
    {
      get { return _InvIcon; }
      set { _InvIcon = value; }
    }
    private string _InvPassIcon;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"InvPassIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string InvPassIcon
    {
      get { return _InvPassIcon; }
      set { _InvPassIcon = value; }
    }
    private uint _InvLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"InvLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint InvLevel
    {
      get { return _InvLevel; }
      set { _InvLevel = value; }
    }
    /// <summary>
    /// Repeated ulong field 7, written unpacked, one tagged varint per id. It stays empty unless a
    /// caller adds ids.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _FIds = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(7, Name=@"FIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> FIds
    {
      get { return _FIds; }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request describing a room to add: type, id, end time, a coop flag, HScores and Templateid,
  /// with all six fields required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqAddRoom")]
  public class ReqAddRoom : pb::IExtensible
  {
    public ReqAddRoom() {}
    
    private uint _RoomType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomType
    {
      get { return _RoomType; }
      set { _RoomType = value; }
    }
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    private uint _EndTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"EndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint EndTime
    {
      get { return _EndTime; }
      set { _EndTime = value; }
    }
    /// <summary>
    /// bool is encoded as a varint 0 or 1. Because it is required, false is still written as the
    /// two bytes 0x20 0x00.
    /// </summary>
    private bool _IsCoop;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"IsCoop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsCoop
    {
      get { return _IsCoop; }
      set { _IsCoop = value; }
    }
    private uint _HScores;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"HScores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint HScores
    {
      get { return _HScores; }
      set { _HScores = value; }
    }
    private uint _Templateid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Templateid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Templateid
    {
      get { return _Templateid; }
      set { _Templateid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Identifies a room to remove by type and id only. It shares field numbers 1 and 2 with
  /// ReqAddRoom and ReqUpdateRoom.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqRemoveRoom")]
  public class ReqRemoveRoom : pb::IExtensible
  {
    public ReqRemoveRoom() {}
    
    private uint _RoomType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomType
    {
      get { return _RoomType; }
      set { _RoomType = value; }
    }
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Room status update. Unlike the other counters in this namespace, UserNum and UState are signed
  /// int.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqUpdateRoom")]
  public class ReqUpdateRoom : pb::IExtensible
  {
    public ReqUpdateRoom() {}
    
    private uint _RoomType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomType
    {
      get { return _RoomType; }
      set { _RoomType = value; }
    }
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    /// <summary>
    /// Signed and TwosComplement, not ZigZag: a non-negative value takes one to five bytes, but a
    /// negative value such as -1 is sign-extended to 64 bits and always takes ten bytes.
    /// </summary>
    private int _UserNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"UserNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UserNum
    {
      get { return _UserNum; }
      set { _UserNum = value; }
    }
    /// <summary>
    /// Same signed varint encoding as UserNum, so negative states are legal on the wire and cost
    /// ten bytes each.
    /// </summary>
    private int _UState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"UState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UState
    {
      get { return _UState; }
      set { _UState = value; }
    }
    private bool _IsCoop;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"IsCoop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsCoop
    {
      get { return _IsCoop; }
      set { _IsCoop = value; }
    }
    private uint _HScores;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"HScores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint HScores
    {
      get { return _HScores; }
      set { _HScores = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Names the room first and the user second, the reverse of the field order in ReqLJoinTeam and
  /// ReqLInviteGame, so the two field layouts are not interchangeable.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqEndGame")]
  public class ReqEndGame : pb::IExtensible
  {
    public ReqEndGame() {}
    
    private uint _RoomId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomId
    {
      get { return _RoomId; }
      set { _RoomId = value; }
    }
    private ulong _UserId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Load report with a room count and a user count. Here UserNum is unsigned, unlike the signed
  /// UserNum in ReqUpdateRoom.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqUpdateServer")]
  public class ReqUpdateServer : pb::IExtensible
  {
    public ReqUpdateServer() {}
    
    private uint _RoomNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RoomNum
    {
      get { return _RoomNum; }
      set { _RoomNum = value; }
    }
    private uint _UserNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint UserNum
    {
      get { return _UserNum; }
      set { _UserNum = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply carrying one page of liked users together with RowCount and PageNum. Both counters are
  /// set independently of Data, so Data.Count need not equal RowCount.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetLoveList")]
  public class RetLoveList : pb::IExtensible
  {
    public RetLoveList() {}
    
    /// <summary>
    /// List of nested LoveUser sub-messages under field 1. Receivers read it through the getter,
    /// and an absent field leaves it empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RetLoveList.LoveUser> _Data = new global::System.Collections.Generic.List<RetLoveList.LoveUser>();
    [global::ProtoBuf.ProtoMember(1, Name=@"Data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RetLoveList.LoveUser> Data
    {
      get { return _Data; }
    }
  
    /// <summary>
    /// Required paging values, always written even when 0. No code here checks them against each
    /// other or against the list.
    /// </summary>
    private uint _RowCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RowCount
    {
      get { return _RowCount; }
      set { _RowCount = value; }
    }
    private uint _PageNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PageNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint PageNum
    {
      get { return _PageNum; }
      set { _PageNum = value; }
    }
  
    /// <summary>
    /// Per-user entry of RetLoveList with an id, Account, Icon, PassIcon, Sex, State and LoveNum.
    /// The numeric fields are opaque codes that this class only carries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LoveUser")]
    public class LoveUser : pb::IExtensible
    {
      public LoveUser() {}
      
      private ulong _Id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong Id
      {
        get { return _Id; }
        set { _Id = value; }
      }
      private string _Account;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Account", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Account
      {
        get { return _Account; }
        set { _Account = value; }
      }
      private uint _Icon;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint Icon
      {
        get { return _Icon; }
        set { _Icon = value; }
      }
      private string _PassIcon;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PassIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PassIcon
      {
        get { return _PassIcon; }
        set { _PassIcon = value; }
      }
      private uint _Sex;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint Sex
      {
        get { return _Sex; }
        set { _Sex = value; }
      }
      private uint _State;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint State
      {
        get { return _State; }
        set { _State = value; }
      }
      private uint _LoveNum;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"LoveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint LoveNum
      {
        get { return _LoveNum; }
        set { _LoveNum = value; }
      }
      private pb::IExtension extensionObject;
      pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One chat entry with 13 required fields: its own id, the sender's id and profile data, Time,
  /// Stars, CanStar, Text, and the three R-prefixed fields RAcc, RText and RMId. RecentMessage is a
  /// top-level type reused by both RetRecentMessages and RetNewMessages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RecentMessage")]
  public class RecentMessage : pb::IExtensible
  {
    public RecentMessage() {}
    
    /// <summary>
    /// MId is a string, not a number, so ids are compared as text. RMId uses the same string form.
    /// </summary>
    private string _MId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string MId
    {
      get { return _MId; }
      set { _MId = value; }
    }
    private ulong _UId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong UId
    {
      get { return _UId; }
      set { _UId = value; }
    }
    private string _Account;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Account
    {
      get { return _Account; }
      set { _Account = value; }
    }
    private uint _Icon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Icon
    {
      get { return _Icon; }
      set { _Icon = value; }
    }
    private string _PassIcon;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PassIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PassIcon
    {
      get { return _PassIcon; }
      set { _PassIcon = value; }
    }
    private uint _Sex;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Sex
    {
      get { return _Sex; }
      set { _Sex = value; }
    }
    private uint _Time;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Time
    {
      get { return _Time; }
      set { _Time = value; }
    }
    private uint _Stars;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Stars
    {
      get { return _Stars; }
      set { _Stars = value; }
    }
    /// <summary>
    /// Required bool written as 0 or 1 even when false. It travels next to Stars as a separate
    /// value, and nothing here derives one from the other.
    /// </summary>
    private bool _CanStar;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"CanStar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool CanStar
    {
      get { return _CanStar; }
      set { _CanStar = value; }
    }
    private string _Text;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Text
    {
      get { return _Text; }
      set { _Text = value; }
    }
    /// <summary>
    /// RAcc, RText and RMId are plain required strings like Account, Text and MId. This class does
    /// not link them to any other RecentMessage.
    /// </summary>
    private string _RAcc;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"RAcc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string RAcc
    {
      get { return _RAcc; }
      set { _RAcc = value; }
    }
    private string _RText;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"RText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string RText
    {
      get { return _RText; }
      set { _RText = value; }
    }
    private string _RMId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"RMId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string RMId
    {
      get { return _RMId; }
      set { _RMId = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply with a count and a list of RecentMessage entries. MsgNum is written separately from
  /// Datas, so the receiver cannot assume MsgNum equals Datas.Count unless the sender keeps them
  /// equal.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetRecentMessages")]
  public class RetRecentMessages : pb::IExtensible
  {
    public RetRecentMessages() {}
    
    private uint _MsgNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint MsgNum
    {
      get { return _MsgNum; }
      set { _MsgNum = value; }
    }
    /// <summary>
    /// Each entry goes out as a length-delimited field-2 record. Its length prefix covers all 13
    /// required fields of the RecentMessage.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RecentMessage> _Datas = new global::System.Collections.Generic.List<RecentMessage>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RecentMessage> Datas
    {
      get { return _Datas; }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses the same field numbers, types and element type as RetRecentMessages, so bytes from either
  /// class decode cleanly as the other. The two can only be told apart by whatever the surrounding
  /// protocol uses to select the type.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetNewMessages")]
  public class RetNewMessages : pb::IExtensible
  {
    public RetNewMessages() {}
    
    private uint _MsgNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint MsgNum
    {
      get { return _MsgNum; }
      set { _MsgNum = value; }
    }
    /// <summary>
    /// Readonly list owned by this message. Deserializing into a fresh instance starts it empty,
    /// while merging into a used instance appends to the messages already held.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RecentMessage> _Datas = new global::System.Collections.Generic.List<RecentMessage>();
    [global::ProtoBuf.ProtoMember(2, Name=@"Datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RecentMessage> Datas
    {
      get { return _Datas; }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
}

#pragma warning restore 1591, 0612
#endregion
