/// <summary>
/// Numeric direction codes: four sides, eight two-word diagonals ordered clockwise starting from
/// TOPRIGHT, plus None as 0 and AllWay as 13.
/// </summary>
public class MoveDirection
{
    public const uint None = 0;
    public const uint LEFT = 1;
    public const uint RIGHT = 2;
    public const uint TOP = 3;
    public const uint BOTTOM = 4;
    public const uint TOPRIGHT = 5;
    public const uint RIGHTTOP = 6;
    public const uint RIGHTBOTTOM = 7;
    public const uint BOTTOMRIGHT = 8;
    public const uint BOTTOMLEFT = 9;
    public const uint LEFTBOTTOM = 10;
    public const uint LEFTTOP = 11;
    public const uint TOPLEFT = 12;
    public const uint AllWay = 13;
}
