// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: the arguments of a call, seen
// through the parameters of its method (all of them, or those a filter keeps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    /// <summary>
    /// Each collection position maps through the kept parameter positions into the shared arguments
    /// array: for a method (a, out b, ref c) with a filter that drops out parameters, index 1 reads
    /// c. A name lookup throws ArgumentException for an unknown name, while ContainsParameter
    /// returns false for it. Add, Clear, Insert and both removes throw NotSupportedException.
    /// </summary>
    public class ParameterCollection : IParameterCollection
    {
        private readonly object[] arguments;
        private readonly ParameterInfo[] parameters;
        private readonly List<int> indexes = new List<int>();

        /// <param name="arguments">The call's arguments; writes through the collection change this array.</param>
        /// <param name="argumentInfo">The method's parameters, one per argument.</param>
        /// <param name="isArgumentPartOfCollection">Which parameters the collection shows.</param>
        public ParameterCollection(object[] arguments, ParameterInfo[] argumentInfo, Predicate<ParameterInfo> isArgumentPartOfCollection)
        {
            this.arguments = arguments;
            this.parameters = argumentInfo;
            for (int i = 0; i < argumentInfo.Length; i++)
            {
                if (isArgumentPartOfCollection(argumentInfo[i]))
                    indexes.Add(i);
            }
        }

        public object this[int index]
        {
            get { return arguments[indexes[index]]; }
            set { arguments[indexes[index]] = value; }
        }

        public object this[string parameterName]
        {
            get { return arguments[indexes[IndexOf(parameterName)]]; }
            set { arguments[indexes[IndexOf(parameterName)]] = value; }
        }

        private int IndexOf(string parameterName)
        {
            for (int i = 0; i < indexes.Count; i++)
            {
                if (parameters[indexes[i]].Name == parameterName)
                    return i;
            }
            throw new ArgumentException("No parameter named " + parameterName, "parameterName");
        }

        public string ParameterName(int index)
        {
            return parameters[indexes[index]].Name;
        }

        public ParameterInfo GetParameterInfo(int index)
        {
            return parameters[indexes[index]];
        }

        public bool ContainsParameter(string parameterName)
        {
            foreach (int i in indexes)
            {
                if (parameters[i].Name == parameterName)
                    return true;
            }
            return false;
        }

        public int Count
        {
            get { return indexes.Count; }
        }

        public bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public int IndexOf(object value)
        {
            for (int i = 0; i < indexes.Count; i++)
            {
                if (Equals(arguments[indexes[i]], value))
                    return i;
            }
            return -1;
        }

        public void CopyTo(Array array, int index)
        {
            foreach (int i in indexes)
                array.SetValue(arguments[i], index++);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (int i in indexes)
                yield return arguments[i];
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return true; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }
    }
}
