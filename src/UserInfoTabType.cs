/// <summary>
/// Two user-info tabs: PersonalData (0) and MathRecord (1).
/// </summary>
public enum UserInfoTabType
{
    PersonalData,
    MathRecord
}
