/*
 * Resolves objects across every IUnityContainer handed to any adapter instance. The container list
 * is static, so each new adapter appends its container to one list shared by all instances. Each
 * call walks that list in the order the containers were added: single resolves return the first
 * non-null result, and ResolveAll gathers the results of every container in list order.
 */
using System;
using System.Collections.Generic;

namespace Furious.Unity
{
    public class UnityContainerAdapter : IContainerAdapter
    {
        private static readonly IList<IUnityContainer> Containers = new List<IUnityContainer>();

        public UnityContainerAdapter(IUnityContainer container)
        {
            // Adding the same container twice keeps both entries, so ResolveAll then lists that
            // container's results twice.
            UnityContainerAdapter.Containers.Add(container);
        }

        #region IContainerAdapter Members

        public object Resolve(Type t, string name)
        {
            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                object result = container.Resolve(t, name);
                // A container that returns null is passed over. If all of them do, or the list is
                // empty, null is returned.
                if (result != null)
                    return result;
            }
            return null;
        }

        public object Resolve(Type t)
        {
            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                object result = container.Resolve(t);
                if (result != null)
                    return result;
            }
            return null;
        }

        public T Resolve<T>(string name)
        {
            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                T result = container.Resolve<T>(name);
                // Equals(result, null) lets this check compile for any T. A value-type T is never
                // null, so the first container's result is returned.
                if (!Equals(result, null))
                    return result;
            }
            return default(T);
        }

        public T Resolve<T>()
        {
            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                T result = container.Resolve<T>();
                if (!Equals(result, null))
                    return result;
            }
            return default(T);
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            // The results of all containers are gathered into one new list. For example, two
            // containers yielding 2 and 1 items give 3 items, with the first container's items
            // first.
            IList<object> result = new List<object>();

            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                IEnumerable<object> enumerable = container.ResolveAll(t);
                foreach (object o in enumerable)
                {
                    result.Add(o);
                }
            }
            return result;
        }

        public IEnumerable<T> ResolveAll<T>()
        {
            IList<T> result = new List<T>();

            foreach (IUnityContainer container in UnityContainerAdapter.Containers)
            {
                IEnumerable<T> enumerable = container.ResolveAll<T>();
                foreach (T t in enumerable)
                {
                    result.Add(t);
                }
            }
            return result;
        }

        public void CleanAll()
        {
            // This clears the shared static list, so every adapter instance loses all its
            // containers, not only the one added by this instance.
            UnityContainerAdapter.Containers.Clear();
        }

        #endregion
    }
}
