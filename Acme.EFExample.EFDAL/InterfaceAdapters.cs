using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace Acme.EFExample.EFDAL
{
    /// <summary>
    /// Shows an entity set as a set of its interface type, which ObjectSet&lt;TEntity&gt; is not.
    /// Reads go through query; adds, attaches and deletes go to set, the set the entities are
    /// stored in (SystemUser for Customer).
    /// </summary>
    internal class ObjectSetAdapter<TInterface, TEntity> : IObjectSet<TInterface>
        where TInterface : class
        where TEntity : class
    {
        private readonly ObjectSet<TEntity> _set;
        private readonly IQueryable<TInterface> _query;

        internal ObjectSetAdapter(ObjectSet<TEntity> set, IQueryable<TInterface> query)
        {
            _set = set;
            _query = query;
        }

        public void AddObject(TInterface entity) { _set.AddObject((TEntity)(object)entity); }
        public void Attach(TInterface entity) { _set.Attach((TEntity)(object)entity); }
        public void DeleteObject(TInterface entity) { _set.DeleteObject((TEntity)(object)entity); }
        public void Detach(TInterface entity) { _set.Detach((TEntity)(object)entity); }

        public Type ElementType { get { return _query.ElementType; } }
        public Expression Expression { get { return _query.Expression; } }
        public IQueryProvider Provider { get { return _query.Provider; } }
        public IEnumerator<TInterface> GetEnumerator() { return _query.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Shows a related collection as a collection of its interface type, which
    /// EntityCollection&lt;TEntity&gt; is not. Every call goes to the entity collection.
    /// </summary>
    internal class CollectionAdapter<TInterface, TEntity> : ICollection<TInterface>
        where TEntity : TInterface
    {
        private readonly ICollection<TEntity> _collection;

        internal CollectionAdapter(ICollection<TEntity> collection)
        {
            _collection = collection;
        }

        public int Count { get { return _collection.Count; } }
        public bool IsReadOnly { get { return _collection.IsReadOnly; } }
        public void Add(TInterface item) { _collection.Add((TEntity)item); }
        public void Clear() { _collection.Clear(); }
        public bool Contains(TInterface item) { return _collection.Contains((TEntity)item); }
        public bool Remove(TInterface item) { return _collection.Remove((TEntity)item); }

        public void CopyTo(TInterface[] array, int arrayIndex)
        {
            foreach (TEntity item in _collection)
                array[arrayIndex++] = item;
        }

        public IEnumerator<TInterface> GetEnumerator()
        {
            foreach (TEntity item in _collection)
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
