/*
 * Serializable abstract base for per-call context objects such as SessionContextInfo.
 */
using System;

namespace Furious.Authentication
{
    [Serializable]
    public abstract class ContextInfoBase
    {
        protected ContextInfoBase()
        {
        }
    }
}
