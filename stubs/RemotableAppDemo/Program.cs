// Stand-in for the remote OSA application's start: serves a RemoteApp on a TCP remoting channel, port 54321,
// object URI RemApp, with the segments file named on the command line (segments.txt beside it by default).
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace Agilent.DigitalTestApps.RemotableAppDemo
{
	public class Program
	{
		public static void Start(string segmentsFile)
		{
			ChannelServices.RegisterChannel(new TcpChannel(54321), false);
			RemotingServices.Marshal(new RemoteApp(segmentsFile), "RemApp");
		}

		public static void Main(string[] args)
		{
			Start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "segments.txt"));
			Console.WriteLine("Serving tcp://localhost:54321/RemApp until stopped");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
