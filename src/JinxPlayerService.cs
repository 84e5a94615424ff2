/// <summary>
/// Contract to read and write the default character id as an int.
/// </summary>
public interface JinxPlayerService
{
    int GetDefaultCharacterID();
    void SetDefaultCharacterID(int id);
}
