/*
 * Chooses whether Resolve caches a built object (singleton and its aliases) or builds a new one
 * each time (singlecall).
 */
using System;

namespace Furious.Unity
{
	[Serializable]
	public enum LifetimePolicy{
		singleton,
		singlecall,
		Singleton = singleton,
		ContainerControlled = singleton
	}
}
