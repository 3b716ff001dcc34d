/// <summary>
/// Byte codes 0 to 4 tag P2P messages, and an interface lets implementers write and read themselves
/// on P2P streams.
/// </summary>
public static class P2PProtocal
{
    public const byte Null = 0;
    public const byte RegisterMic = 1;
    public const byte MicSamples = 2;
    public const byte DegisterMic = 3;
    public const byte MicSamples2 = 4;
}

public interface P2PStreamData
{
    void Write(P2PWriteStream stream);
    void Read(P2PReadStream stream);
}
