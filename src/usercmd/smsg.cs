/*
 * Declares protobuf-net contracts: four enums whose explicit Value numbers are the integers put on
 * the wire, and message classes that protobuf-net builds through their parameterless constructors
 * and fills through their properties. Each class keys its properties by ProtoMember tag numbers
 * and encodes its integers in fixed width instead of varint. Each class also keeps unrecognised
 * fields in a lazily created extension object, so they survive a read followed by a write. The
 * message classes do not reference the enums; their MsgType fields are plain uint.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
	
	/// <summary>
	/// Every member carries an explicit Value, and that integer is what gets encoded. The first
	/// member is 1, so default(CmdType) is 0 and names no member; a field of this type left unset
	/// holds that 0.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"CmdType")]
	public enum CmdType
	{
		
		/// <summary>
		/// The integer in Value is what gets encoded; the Name argument only repeats the member
		/// name as text, so renaming the C# member leaves the encoded number unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Login", Value=1)]
		Login = 1,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RemoveTRoom", Value=2)]
		RemoveTRoom = 2,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ChkReLogin", Value=3)]
		ChkReLogin = 3,
		
		/// <summary>
		/// Value 4 is skipped, so S2SClient follows ChkReLogin at 5. Only the integers travel, so a
		/// new member must take a number not already listed here.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"S2SClient", Value=5)]
		S2SClient = 5,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"S2S", Value=6)]
		S2S = 6,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"S2SType", Value=7)]
		S2SType = 7,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"InviteList", Value=8)]
		InviteList = 8,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelTeamList", Value=9)]
		DelTeamList = 9,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LeaderDoInv", Value=10)]
		LeaderDoInv = 10,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LChangeName", Value=11)]
		LChangeName = 11,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LStartGame", Value=12)]
		LStartGame = 12,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LJoinTeam", Value=13)]
		LJoinTeam = 13,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LInviteGame", Value=14)]
		LInviteGame = 14,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"TSendNotice", Value=15)]
		TSendNotice = 15,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"MemInvite", Value=16)]
		MemInvite = 16,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddRoom", Value=17)]
		AddRoom = 17,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RemoveRoom", Value=18)]
		RemoveRoom = 18,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UpdateRoom", Value=19)]
		UpdateRoom = 19,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"EndGame", Value=20)]
		EndGame = 20,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UpdateServer", Value=21)]
		UpdateServer = 21
	}
	
	/// <summary>
	/// Uses the same numbering scheme as CmdType but is a separate enum, so Login is 1 in both
	/// without conflict. It starts at 1, and 12, 35, 37, 38, 40, 41 and 78 have no member.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"MsgType")]
	public enum MsgType
	{
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Login", Value=1)]
		Login = 1,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Top", Value=2)]
		Top = 2,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddPlayer", Value=3)]
		AddPlayer = 3,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RemovePlayer", Value=4)]
		RemovePlayer = 4,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Scene", Value=5)]
		Scene = 5,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Move", Value=6)]
		Move = 6,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"PlayerMoveCmd", Value=7)]
		PlayerMoveCmd = 7,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BombMoveCmd", Value=8)]
		BombMoveCmd = 8,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ReLife", Value=9)]
		ReLife = 9,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Death", Value=10)]
		Death = 10,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"EndRoom", Value=11)]
		EndRoom = 11,
		
		/// <summary>
		/// DetailInfo jumps from EndRoom's 11 to 13; 12 has no member, so an encoded 12 maps to no
		/// name here.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DetailInfo", Value=13)]
		DetailInfo = 13,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"MatchList", Value=14)]
		MatchList = 14,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FillInfo", Value=15)]
		FillInfo = 15,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"HeartBeat", Value=16)]
		HeartBeat = 16,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetIcon", Value=17)]
		SetIcon = 17,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddStar", Value=18)]
		AddStar = 18,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddFollow", Value=19)]
		AddFollow = 19,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UnFollow", Value=20)]
		UnFollow = 20,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FollowList", Value=21)]
		FollowList = 21,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FansList", Value=22)]
		FansList = 22,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BlackList", Value=23)]
		BlackList = 23,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SystemMsg", Value=24)]
		SystemMsg = 24,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ErrorMsg", Value=25)]
		ErrorMsg = 25,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetAccount", Value=26)]
		SetAccount = 26,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetPasswd", Value=27)]
		SetPasswd = 27,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RelationStat", Value=28)]
		RelationStat = 28,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetUserSign", Value=29)]
		SetUserSign = 29,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"CheckFollows", Value=30)]
		CheckFollows = 30,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"EatNumRank", Value=31)]
		EatNumRank = 31,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FansNumRank", Value=32)]
		FansNumRank = 32,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"StarsNumRank", Value=33)]
		StarsNumRank = 33,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FriendIdList", Value=34)]
		FriendIdList = 34,
		
		/// <summary>
		/// VoiceInfo is 36 after FriendIdList's 34, and the next members leap to 39 and 42. Each
		/// number is fixed by its Value, not by its position in the list.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"VoiceInfo", Value=36)]
		VoiceInfo = 36,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"TeamAddr", Value=39)]
		TeamAddr = 39,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"CheckTeam", Value=42)]
		CheckTeam = 42,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ShopList", Value=43)]
		ShopList = 43,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ExcEffects", Value=44)]
		ExcEffects = 44,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UseEffects", Value=45)]
		UseEffects = 45,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ExcSkins", Value=46)]
		ExcSkins = 46,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UseSkins", Value=47)]
		UseSkins = 47,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AuthCode", Value=48)]
		AuthCode = 48,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BindTel", Value=49)]
		BindTel = 49,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FindEMoney", Value=50)]
		FindEMoney = 50,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GLevelRank", Value=51)]
		GLevelRank = 51,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"HonorList", Value=52)]
		HonorList = 52,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BuyWidget", Value=53)]
		BuyWidget = 53,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UseWidget", Value=54)]
		UseWidget = 54,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"UnloadWidget", Value=55)]
		UnloadWidget = 55,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"PresentWidget", Value=56)]
		PresentWidget = 56,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RecycleWidget", Value=57)]
		RecycleWidget = 57,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ActiveWidget", Value=58)]
		ActiveWidget = 58,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ViewMail", Value=59)]
		ViewMail = 59,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"WidgetShop", Value=60)]
		WidgetShop = 60,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GiftList", Value=61)]
		GiftList = 61,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"MailList", Value=62)]
		MailList = 62,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"QuickRankList", Value=63)]
		QuickRankList = 63,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"QuickDeath", Value=64)]
		QuickDeath = 64,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"EndQRoom", Value=65)]
		EndQRoom = 65,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"QuickTicket", Value=66)]
		QuickTicket = 66,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"TicketList", Value=67)]
		TicketList = 67,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BuyTicket", Value=68)]
		BuyTicket = 68,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetIconBox", Value=69)]
		SetIconBox = 69,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ComposeImage", Value=70)]
		ComposeImage = 70,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"OpenBox", Value=71)]
		OpenBox = 71,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"PlayerState", Value=72)]
		PlayerState = 72,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FriendList", Value=73)]
		FriendList = 73,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RecentContacts", Value=74)]
		RecentContacts = 74,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddContact", Value=75)]
		AddContact = 75,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelContact", Value=76)]
		DelContact = 76,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddLove", Value=77)]
		AddLove = 77,
		
		/// <summary>
		/// AddAudience is 79 while AddLove is 77, leaving 78 unnamed.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddAudience", Value=79)]
		AddAudience = 79,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GetLoveList", Value=80)]
		GetLoveList = 80,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GetPhotoList", Value=81)]
		GetPhotoList = 81,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ShowPhoto", Value=82)]
		ShowPhoto = 82,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Praise", Value=83)]
		Praise = 83,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelPraise", Value=84)]
		DelPraise = 84,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelPhoto", Value=85)]
		DelPhoto = 85,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"RecentMessages", Value=86)]
		RecentMessages = 86,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"LeaveMessage", Value=87)]
		LeaveMessage = 87,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ReplyMessage", Value=88)]
		ReplyMessage = 88,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelMessage", Value=89)]
		DelMessage = 89,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"AddMsgStar", Value=90)]
		AddMsgStar = 90,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DelMsgStar", Value=91)]
		DelMsgStar = 91,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetUserPhotoSort", Value=92)]
		SetUserPhotoSort = 92,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GetNewMessages", Value=93)]
		GetNewMessages = 93,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"GetTopMessages", Value=94)]
		GetTopMessages = 94,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"CheckMessages", Value=95)]
		CheckMessages = 95,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetEmulator", Value=96)]
		SetEmulator = 96,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BombAdd", Value=97)]
		BombAdd = 97,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BombRemove", Value=98)]
		BombRemove = 98,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"BombExp", Value=99)]
		BombExp = 99,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"KillObj", Value=100)]
		KillObj = 100,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SceneItemAdd", Value=101)]
		SceneItemAdd = 101,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SceneItemRemove", Value=102)]
		SceneItemRemove = 102,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"PushBomb", Value=103)]
		PushBomb = 103,
		
		/// <summary>
		/// As with every member, changing FrameMsgList's Value changes the integer written, so data
		/// encoded with the old number would decode as a different member or as none.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FrameMsgList", Value=104)]
		FrameMsgList = 104,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SceneObjAdd", Value=105)]
		SceneObjAdd = 105,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SetCarrerId", Value=106)]
		SetCarrerId = 106,
		
		/// <summary>
		/// 107 is the highest Value in MsgType. Members are listed in ascending Value order, kept
		/// by hand, because position does not set the number.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DeathBoxCmd", Value=107)]
		DeathBoxCmd = 107
	}
	
	/// <summary>
	/// Holds a single member, NORMAL_MSG at 1; with no zero member, default(SystemMsgType) is 0 and
	/// matches nothing here.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"SystemMsgType")]
	public enum SystemMsgType
	{
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"NORMAL_MSG", Value=1)]
		NORMAL_MSG = 1
	}
	
	/// <summary>
	/// Numbers its members 1 to 14 with no gaps, apart from MsgType. So FriendList is 2 here but 73
	/// there, and HeartBeat is 10 here but 16 there.
	/// </summary>
	[global::ProtoBuf.ProtoContractAttribute(Name=@"TeamCmd")]
	public enum TeamCmd
	{
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"Login", Value=1)]
		Login = 1,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"FriendList", Value=2)]
		FriendList = 2,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"TeamInvite", Value=3)]
		TeamInvite = 3,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DoInvite", Value=4)]
		DoInvite = 4,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"InviteList", Value=5)]
		InviteList = 5,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"StartGame", Value=6)]
		StartGame = 6,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ChangeName", Value=7)]
		ChangeName = 7,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"DissTeam", Value=8)]
		DissTeam = 8,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"ErrorCmd", Value=9)]
		ErrorCmd = 9,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"HeartBeat", Value=10)]
		HeartBeat = 10,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"JoinTeam", Value=11)]
		JoinTeam = 11,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"SendNotice", Value=12)]
		SendNotice = 12,
		
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"PushMsgCmd", Value=13)]
		PushMsgCmd = 13,
		
		/// <summary>
		/// TxtPrivChat at 14 is the last member; the next free Value is 15.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name=@"TxtPrivChat", Value=14)]
		TxtPrivChat = 14
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetSendNotice")]
	public partial class RetSendNotice : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net builds an instance with this parameterless constructor, then assigns the
		/// decoded scalar fields through the property setters.
		/// </summary>
		public RetSendNotice() {}
		
		private uint _MsgType;
		/// <summary>
		/// Tag 1, FixedSize: the uint is always encoded as 4 little-endian bytes after the one-byte
		/// key 13 ((1 &lt;&lt; 3) | 5), so it costs 5 bytes even for 0. IsRequired makes
		/// protobuf-net write it even when it equals 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgType", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint MsgType
		{
			get { return _MsgType; }
			set { _MsgType = value; }
		}
		private uint _LastTm;
		/// <summary>
		/// Tag 2 follows the same rules with key byte 21 ((2 &lt;&lt; 3) | 5). The fixed 4-byte
		/// width means a large value such as 4,000,000,000 costs 4 bytes, where a varint would
		/// spend 5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"LastTm", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint LastTm
		{
			get { return _LastTm; }
			set { _LastTm = value; }
		}
		/// <summary>
		/// Readonly and created inline, so Params is never null and callers add to the list instead
		/// of replacing it. protobuf-net fills it through the getter by appending, so decoding into
		/// an instance that already holds items adds to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _Params = new global::System.Collections.Generic.List<uint>();
		/// <summary>
		/// Repeated tag 3 without packing: each element is written as its own key byte 29 ((3
		/// &lt;&lt; 3) | 5) plus 4 bytes. Three params take 15 bytes, and an empty list writes
		/// nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"Params", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<uint> Params
		{
			get { return _Params; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so they are kept when a decoded
		/// message is written back out.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Extensible.GetExtensionObject creates extensionObject through the ref only when
		/// createIfMissing is true; otherwise it returns the current value, which may be null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetPushMsgCmd")]
	public partial class RetPushMsgCmd : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Follows the same construction path as RetSendNotice: protobuf-net creates the instance
		/// here, then fills the fields.
		/// </summary>
		public RetPushMsgCmd() {}
		
		private uint _MsgType;
		/// <summary>
		/// Tag 1 is a fixed 4-byte uint, written even when 0 because IsRequired is set. This
		/// message has no LastTm, so Params moves to tag 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgType", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint MsgType
		{
			get { return _MsgType; }
			set { _MsgType = value; }
		}
		/// <summary>
		/// Never null; decoding appends to whatever the list already holds, so clear it before
		/// reusing an instance for another decode.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _Params = new global::System.Collections.Generic.List<uint>();
		/// <summary>
		/// Repeated tag 2, unpacked: key byte 21 ((2 &lt;&lt; 3) | 5) plus 4 bytes per element, so
		/// two params cost 10 bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"Params", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<uint> Params
		{
			get { return _Params; }
		}
		/// <summary>
		/// Keeps undeclared fields so they round-trip; it is created only on demand through the
		/// explicit IExtensible method below.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Passes the field by ref so the shared helper can store a newly created extension object
		/// here.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqTxtPrivChat")]
	public partial class ReqTxtPrivChat : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Parameterless so protobuf-net can construct the instance before assigning ToId and Msg.
		/// </summary>
		public ReqTxtPrivChat() {}
		
		private ulong _ToId;
		/// <summary>
		/// Tag 1 is a ulong in FixedSize form: key byte 9 ((1 &lt;&lt; 3) | 1) followed by 8
		/// little-endian bytes. That makes 9 bytes for any id, including 0, since IsRequired forces
		/// the write.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ToId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public ulong ToId
		{
			get { return _ToId; }
			set { _ToId = value; }
		}
		/// <summary>
		/// Null until assigned; a newly constructed message carries no text.
		/// </summary>
		private string _Msg;
		/// <summary>
		/// Tag 2 uses DataFormat.Default for a string: length-delimited UTF-8 after key byte 18 ((2
		/// &lt;&lt; 3) | 2). So "hi" encodes as 18, then 2, then its two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Msg
		{
			get { return _Msg; }
			set { _Msg = value; }
		}
		/// <summary>
		/// Extension store for unknown tags, as in the other messages.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RetTxtPrivChat")]
	public partial class RetTxtPrivChat : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Constructed by protobuf-net before FromId, Msg and Time are assigned.
		/// </summary>
		public RetTxtPrivChat() {}
		
		private ulong _FromId;
		/// <summary>
		/// Uses the same tag 1 fixed64 encoding as ReqTxtPrivChat.ToId: key 9 plus 8 bytes, always
		/// written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FromId", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public ulong FromId
		{
			get { return _FromId; }
			set { _FromId = value; }
		}
		/// <summary>
		/// Msg keeps tag 2 as in the request, so both classes encode their first two fields
		/// identically.
		/// </summary>
		private string _Msg;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Msg
		{
			get { return _Msg; }
			set { _Msg = value; }
		}
		private uint _Time;
		/// <summary>
		/// Tag 3 is a fixed 4-byte uint after key byte 29 ((3 &lt;&lt; 3) | 5). With all three
		/// fields required, an empty Msg gives 9 + 2 + 5 = 16 bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public uint Time
		{
			get { return _Time; }
			set { _Time = value; }
		}
		/// <summary>
		/// Unknown tags, such as a tag 4, land here instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
