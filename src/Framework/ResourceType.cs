/*
 * Integer constants that select how a Resource is read and stored.
 */
namespace Framework
{
	public class ResourceType
	{
		// ab模式, 资源路径和bundle相关
		public const int ASSET_BUNDLE = 0;
		public const int BYTES = 1;
		public const int TEXT = 2;
		public const int TEXTURE = 3;
		public const int AUDIO_CLIP = 4;
	}

}
