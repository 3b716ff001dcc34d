/// <summary>
/// Byte-sized avatar stages numbered 1 (LoadBase) through 6 (Dead), so 0 names none.
/// </summary>
public enum Avatar_State : byte
{
    LoadBase = 1,
    LoadParts,
    Combine,
    Run,
    Kill,
    Dead
}
