/*
 * URL type values for the game config; NotHotUpdate, 0, is the only one.
 */
namespace Framework
{
    public enum EGameConfigUrlType
    {
        NotHotUpdate = 0,
    }
}
