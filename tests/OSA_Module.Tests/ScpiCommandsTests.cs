using System;
using System.IO;
using Agilent.Interceptor.Framework;
using Xunit;

namespace OSA_Module.Tests
{
	// Starts the remote application stand-in in this process, opens a host session on ScpiCommands,
	// and drives it only with SCPI lines.
	public class ScpiCommandsTests
	{
		private static readonly InterceptorSession session = Open();

		private static InterceptorSession Open()
		{
			Agilent.DigitalTestApps.RemotableAppDemo.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "segments.txt"));
			return new InterceptorSession(new ScpiCommands());
		}

		// Sends each line and gives back the reply to the last.
		private static string Send(params string[] lines)
		{
			string reply = null;
			foreach (string line in lines)
			{
				reply = session.Execute(line);
			}
			return reply;
		}

		[Fact]
		public void SessionConnectsAndIdentifies()
		{
			Assert.Equal("RemotableAppDemo stand-in,OSA,0,1.0", Send("*IDN?"));
		}
	}
}
