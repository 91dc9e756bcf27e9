// Stand-in for the Unity engine's UnityEngine.Cache: a handle to one bundle cache's settings; every
// copy reads and writes the same settings. Nothing is stored, so no space is taken.
namespace UnityEngine
{
    public struct Cache
    {
        internal sealed class Settings
        {
            public int expirationDelay = 150 * 24 * 60 * 60;
            public long maximumAvailableStorageSpace = long.MaxValue;
        }

        private readonly Settings m_Settings;

        internal Cache(Settings settings)
        {
            m_Settings = settings;
        }

        public int expirationDelay
        {
            get { return m_Settings.expirationDelay; }
            set { m_Settings.expirationDelay = value; }
        }

        public long maximumAvailableStorageSpace
        {
            get { return m_Settings.maximumAvailableStorageSpace; }
            set { m_Settings.maximumAvailableStorageSpace = value; }
        }

        public long spaceOccupied
        {
            get { return 0; }
        }

        public long spaceFree
        {
            get { return maximumAvailableStorageSpace - spaceOccupied; }
        }

        public string path
        {
            get { return Application.persistentDataPath + "/UnityCache"; }
        }
    }
}
