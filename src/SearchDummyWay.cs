/// <summary>
/// Four search modes: whether to create, and whether to search all or only active.
/// </summary>
public enum SearchDummyWay
{
    NoCreate_NoFind_From_All,
    Create_NoFind_From_All,
    Create_NoFind_From_Active,
    NoCreate_NoFind_From_Active
}
