using System;

namespace Furious.Unity
{
	[Serializable]
	public enum LifetimePolicy{
		singleton,
		singlecall
	}
}
