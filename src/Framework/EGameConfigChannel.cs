/*
 * Channel values for the game config; Common, 0, is the only one.
 */
namespace Framework
{
    public enum EGameConfigChannel
    {
        Common = 0,
    }
}
