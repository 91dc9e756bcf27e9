using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Reuses objects of one type; reached as Singleton&lt;ObjectPool&lt;T&gt;&gt;.Instance. Returned
    /// objects are reset, and at most capacity of them are kept.
    /// </summary>
    public class ObjectPool<T> where T : IPoolableObject, new()
    {
        private Stack<T> _objects = new Stack<T>();
        private int _capacity = int.MaxValue;

        public void SetCapacity(int capacity)
        {
            _capacity = capacity;
        }

        public T GetObject()
        {
            return _objects.Count > 0 ? _objects.Pop() : new T();
        }

        public void DisposeObject(T obj)
        {
            obj.Reset();
            if (_objects.Count < _capacity)
            {
                _objects.Push(obj);
            }
        }
    }
}
