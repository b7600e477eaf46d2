/// <summary>
/// Screen layouts that GameMain picks from the exact pixel size; Common is every other size.
/// </summary>
public enum ResolvingPowerType
{
    Common,
    IphoneX,
    GooglePixel,
    AndroidAllScreen,
    IpadMINI,
    Ipad
}
