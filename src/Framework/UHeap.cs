using System;
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Priority queue whose top is the element that no other is less than. Callers lower the cost
    /// of queued elements in place, so top searches the queue each time instead of keeping a heap
    /// order that such changes would break.
    /// </summary>
    public class UHeap<T>
    {
        private List<T> _items = new List<T>();
        private HashSet<T> _members = new HashSet<T>();
        private Func<T, T, bool> _less;

        public UHeap(Func<T, T, bool> less)
        {
            _less = less;
        }

        public void push(T item)
        {
            _items.Add(item);
            _members.Add(item);
        }

        public T top()
        {
            return _items[TopIndex()];
        }

        public void pop()
        {
            int index = TopIndex();
            _members.Remove(_items[index]);
            _items[index] = _items[_items.Count - 1];
            _items.RemoveAt(_items.Count - 1);
        }

        public bool empty()
        {
            return _items.Count == 0;
        }

        public bool contains(T item)
        {
            return _members.Contains(item);
        }

        private int TopIndex()
        {
            int best = 0;
            for (int i = 1; i < _items.Count; ++i)
            {
                if (_less(_items[i], _items[best]))
                {
                    best = i;
                }
            }
            return best;
        }
    }
}
