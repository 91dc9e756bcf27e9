namespace Framework
{
    /// <summary>
    /// The long-press trigger's extended form; only its handler type, shaped as UILongPressTrigger's,
    /// is here.
    /// </summary>
    public class UILongPressTriggerEx
    {
        public class LongPressEntry
        {
            public delegate void LongPressHandler(int triggerIndex, object param = null);
        }
    }
}
