/// <summary>
/// Facts about the build the client was packed as.
/// </summary>
public static class CSGameUtil
{
	/// <summary>
	/// The pack type this build was made with. Pack type 0 is a build without ads: the ad managers
	/// skip the video and grant the reward at once. This build shows ads.
	/// </summary>
	private const int PACK_TYPE = 1;

	public static int GetPackType()
	{
		return PACK_TYPE;
	}
}
