/*
 * Declares single resolution by type, optionally named, in object and generic forms, resolving all
 * of a type, and CleanAll.
 */
using System;
using System.Collections.Generic;

namespace Furious
{
    public interface IContainerAdapter
    {
        object Resolve(Type t, string name);

        object Resolve(Type t);

        T Resolve<T>(string name);

        T Resolve<T>();

        IEnumerable<object> ResolveAll(Type t);

        IEnumerable<T> ResolveAll<T>();

        void CleanAll();
    }
}
