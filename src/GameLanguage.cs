/// <summary>
/// Language of the game's texts. The value is also the settings dropdown index and
/// UserData.currentGameLanguage, so 0 is Chinese.
/// </summary>
public enum GameLanguage
{
    Cn,
    En
}
