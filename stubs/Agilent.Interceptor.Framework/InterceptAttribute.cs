// Stand-in for the Interceptor host's Intercept attribute: the SCPI pattern that a method serves.
using System;

namespace Agilent.Interceptor.Framework
{
	[AttributeUsage(AttributeTargets.Method)]
	public class InterceptAttribute : Attribute
	{
		public InterceptAttribute(string pattern)
		{
			Pattern = pattern;
		}

		public string Pattern { get; private set; }
	}
}
