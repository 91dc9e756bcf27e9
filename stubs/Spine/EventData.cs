// Stand-in for Spine's Spine.EventData: the setup of a named event.
namespace Spine
{
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
