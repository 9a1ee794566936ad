// Stand-in for the Interceptor host's start: loads the plug-in assembly named on the command line, opens a
// session on its InterceptorBehavior classes and serves the SCPI lines typed on standard input until it ends.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Agilent.Interceptor.Framework
{
	public class Program
	{
		public static void Main(string[] args)
		{
			List<InterceptorBehavior> behaviors = new List<InterceptorBehavior>();
			foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
			{
				if (typeof(InterceptorBehavior).IsAssignableFrom(type) && !type.IsAbstract)
				{
					behaviors.Add((InterceptorBehavior)Activator.CreateInstance(type));
				}
			}
			InterceptorSession session = new InterceptorSession(behaviors.ToArray());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string reply = session.Execute(line);
				if (reply != null)
				{
					Console.WriteLine(reply);
				}
			}
		}
	}
}
