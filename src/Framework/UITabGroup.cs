namespace Framework
{
    /// <summary>
    /// A group of tabs; only the selection handler type that scripts convert to is here.
    /// </summary>
    public class UITabGroup
    {
        public class SelectHandlerEntry
        {
            public delegate void SelectHandler(int index);
        }
    }
}
