// The stream types named by P2PStreamData (P2PProtocal.cs); nothing implements or calls it.
public class P2PWriteStream { }
public class P2PReadStream { }
