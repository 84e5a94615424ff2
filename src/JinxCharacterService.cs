/// <summary>
/// Contract that initialises character data and returns one entry by string id.
/// </summary>
public interface JinxCharacterService
{
    void InitCharacterData();

    JinxCharacterData GetCharacterData(string characterId);
}
