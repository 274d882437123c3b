// Stand-in for the Prime31 REST kit (P31RestKit): NetAsync, whose serverResponse event reports the
// answers of the kit's web requests as (error, result). The stand-in sends no request, so the event
// is never raised.
using System;

namespace P31RestKit
{
	public static class NetAsync
	{
#pragma warning disable CS0067
		public static event Action<string, object> serverResponse;
#pragma warning restore CS0067
	}
}
