/*
 * Keeps an ordered list of registered local sources, each listed at most once, and asks every
 * source still registered to clear itself when ClearAllSource runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvirio.Business
{
    public class LoacalSourceManager : ILoacalSourceManager
    {

        private List<ILocalSource> sourceList = new List<ILocalSource>();
        
        #region ILoacalSourceManager 成员

        public void RegisterLocalSource(ILocalSource localSource)
        {
            // Contains uses the source's equality, so registering the same source again is ignored
            // instead of adding it twice.
            if (sourceList.Contains(localSource))
                return;

            sourceList.Add(localSource);
        }

        public void UnRegisterLocalSource(ILocalSource localSource)
        {
            if (!sourceList.Contains(localSource))
                return;

            sourceList.Remove(localSource);
        }

        public void ClearAllSource()
        {
            // Sources are cleared in registration order; with none registered, nothing happens.
            foreach (ILocalSource tmpSource in sourceList)
            {
                tmpSource.ClearSource();
            }
        }

        #endregion
    }

    public interface ILoacalSourceManager
    {
        void RegisterLocalSource(ILocalSource localSource);
        void UnRegisterLocalSource(ILocalSource localSource);
        void ClearAllSource();
    }
}
