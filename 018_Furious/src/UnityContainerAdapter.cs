/*
 * Implements IContainerAdapter over a list of Unity containers that every instance shares, because
 * the list is static. Single-instance calls ask each container in the order added and return the
 * first non-null result, otherwise null or default. ResolveAll calls concatenate every container's
 * results in that order, keeping duplicates. CleanAll empties the shared list for all instances at
 * once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace Furious
{
    public class UnityContainerAdapter : IContainerAdapter
    {
        #region IContainerAdapter 成员

        /// <summary>
        /// Appends to the static list, so two adapters built with different containers each search
        /// both containers.
        /// </summary>
        public UnityContainerAdapter(IUnityContainer container)
        {
            Containers.Add(container);
        }

        public object Resolve(Type t, string name)
        {
            foreach (IUnityContainer container in Containers)
            {
                object result = container.Resolve(t, name);
                if (result != null)
                    return result;
            }
            return null;
        }

        public object Resolve(Type t)
        {
            foreach (IUnityContainer container in Containers)
            {
                object result = container.Resolve(t);
                if (result != null)
                    return result;
            }
            return null;
        }

        public T Resolve<T>(string name)
        {
            foreach (IUnityContainer container in Containers)
            {
                T result = container.Resolve<T>(name);
                // Equals(result, null) boxes value types, so a Resolve<int> result of 0 still
                // counts as found and ends the search.
                if (!Equals(result, null))
                    return result;
            }
            return default(T);
        }

        public T Resolve<T>()
        {
            foreach (IUnityContainer container in Containers)
            {
                T result = container.Resolve<T>();
                if (!Equals(result, null))
                    return result;
            }
            return default(T);
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            IList<object> uniteResult = new List<object>();
            foreach (IUnityContainer container in Containers)
            {
                IEnumerable<object> result = container.ResolveAll(t);
                foreach (object obj in result)
                {
                    uniteResult.Add(obj);
                }
            }
            return uniteResult;
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            IList<T> uniteResult = new List<T>();
            foreach (IUnityContainer container in Containers)
            {
                IEnumerable<T> result = container.ResolveAll<T>();
                foreach (T obj in result)
                {
                    uniteResult.Add(obj);
                }
            }
            return uniteResult;
        }

        /// <summary>
        /// One list for the whole class, filled only by the constructor and emptied only by
        /// CleanAll.
        /// </summary>
        private static readonly IList<IUnityContainer> Containers = new List<IUnityContainer>();

        /// <summary>
        /// Afterwards, every instance's Resolve returns null or default and ResolveAll is empty
        /// until another adapter is constructed.
        /// </summary>
        public void CleanAll()
        {
            Containers.Clear();
        }

        #endregion
    }
}
