/// <summary>
/// Four gender options with explicit values 0 to 3, UNKNOW last.
/// </summary>
public enum JinxGender
{
    MALE = 0,
    FEMALE = 1,
    SECRET = 2,
    UNKNOW = 3
}
