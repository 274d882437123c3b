// Stand-in for the engine's AOT support (namespace AOT): MonoPInvokeCallback, the mark on a static
// method that native code calls back, so that an ahead-of-time compiler keeps a native entry for
// it. The stand-in runs on the JIT, so at run time it does nothing.
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
