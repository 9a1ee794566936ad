// Stand-in for the Interceptor host's session: opens the session on its behaviors, matches each SCPI line
// to an [Intercept] pattern, binds the arguments, calls the method and gives back its reply or an error line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Agilent.Interceptor.Framework
{
	public class InterceptorSession
	{
		private List<Tuple<Regex, MethodInfo, InterceptorBehavior>> intercepts = new List<Tuple<Regex, MethodInfo, InterceptorBehavior>>();

		public InterceptorSession(params InterceptorBehavior[] behaviors)
		{
			foreach (InterceptorBehavior behavior in behaviors)
			{
				behavior.SessionOpen(new VisaDevicePipeline());
				foreach (MethodInfo method in behavior.GetType().GetMethods())
				{
					foreach (InterceptAttribute intercept in method.GetCustomAttributes(typeof(InterceptAttribute), true))
					{
						intercepts.Add(Tuple.Create(ToRegex(intercept.Pattern), method, behavior));
					}
				}
			}
		}

		// "[:OSA]" is an optional first node, a leading colon is optional, and each mnemonic matches its
		// short form (its upper-case letters) or its long form, in any case.
		private static Regex ToRegex(string pattern)
		{
			string text = "^:?";
			if (pattern.StartsWith("[:OSA]"))
			{
				text += "(OSA:)?";
				pattern = pattern.Substring(6);
			}
			string[] nodes = pattern.TrimStart(':').TrimEnd('?').Split(':');
			for (int i = 0; i < nodes.Length; i++)
			{
				string shortForm = nodes[i].TrimEnd("abcdefghijklmnopqrstuvwxyz".ToCharArray());
				nodes[i] = "(" + Regex.Escape(shortForm) + "|" + Regex.Escape(nodes[i]) + ")";
			}
			text += string.Join(":", nodes) + (pattern.EndsWith("?") ? "\\?$" : "$");
			return new Regex(text, RegexOptions.IgnoreCase);
		}

		public string Execute(string line)
		{
			string fullText = line.Trim();
			int space = fullText.IndexOfAny(new char[] { ' ', '\t' });
			string commandText = space < 0 ? fullText : fullText.Substring(0, space);
			string argText = space < 0 ? "" : fullText.Substring(space).Trim();
			foreach (Tuple<Regex, MethodInfo, InterceptorBehavior> intercept in intercepts)
			{
				if (intercept.Item1.IsMatch(commandText))
				{
					return Call(intercept.Item2, intercept.Item3, fullText, argText, commandText);
				}
			}
			return "ERROR: undefined header " + commandText;
		}

		private static string Call(MethodInfo method, InterceptorBehavior behavior, string fullText, string argText, string commandText)
		{
			string[] args = argText.Split(',');
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			int next = 0;
			try
			{
				for (int i = 0; i < parameters.Length; i++)
				{
					switch (parameters[i].Name)
					{
						case "fullText":
							values[i] = fullText;
							break;
						case "argText":
							values[i] = argText;
							break;
						case "commandText":
							values[i] = commandText;
							break;
						default:
							if (next >= args.Length || args[next].Trim() == "")
							{
								return "ERROR: missing argument " + parameters[i].Name;
							}
							string arg = args[next++].Trim().Trim('\'', '"');
							values[i] = Convert.ChangeType(arg, parameters[i].ParameterType, CultureInfo.InvariantCulture);
							break;
					}
				}
				return method.Invoke(behavior, values) as string;
			}
			catch (TargetInvocationException e)
			{
				return "ERROR: " + e.InnerException.Message;
			}
			catch (Exception e)
			{
				return "ERROR: " + e.Message;
			}
		}
	}
}
