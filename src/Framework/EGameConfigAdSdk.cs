/*
 * Ad SDK values for the game config; one value, numbered 0.
 */
namespace Framework
{
    public enum EGameConfigAdSdk
    {
        Topon = 0,
    }
}
