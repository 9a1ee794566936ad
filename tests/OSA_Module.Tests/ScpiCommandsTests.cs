/*
 * Checks the OSA SCPI commands through a host session and compares its replies as text. All tests
 * share one session and the one application object behind it, so settings, the message and error
 * lists and the completion flag carry over from test to test. Tests that read the message list
 * clear it first. Segment numbers come from segments.txt in the test assembly's folder.
 */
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
		/// <summary>
		/// A static initializer runs once per AppDomain, so the channel and the RemApp object are
		/// registered once for the whole class; registering a second TCP channel on the same port
		/// would throw.
		/// </summary>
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

		[Fact]
		public void Ping()
		{
			Assert.Equal(":OSA:PING:ECHO? hello", Send(":OSA:PING:ECHO? hello"));
			Assert.Contains("Ping: :OSA:PING", Send(":OSA:STAT:MESS:CLEA", ":OSA:PING", ":OSA:STAT:MESS?"));
		}

		[Fact]
		public void StateSaveResetRecall()
		{
			string file = Path.GetTempFileName();
			// The quotes around the path are stripped when the session binds arguments, and *RST
			// is expected to bring the trigger level back to the Settings default of 0.
			Assert.Equal("0", Send(":OSA:TRIG:LEV 0.5", ":OSA:STAT:SAVE '" + file + "'", "*RST", ":OSA:TRIG:LEV?"));
			Assert.Equal("0.5", Send(":OSA:STAT:RECA '" + file + "'", ":OSA:TRIG:LEV?"));
			File.Delete(file);
		}

		[Fact]
		public void AcquisitionRun()
		{
			Assert.Equal("RUN", Send(":OSA:ACQ:START", ":OSA:ACQ:STAT?"));
			Assert.Equal("STOP", Send(":OSA:ACQ:STOP", ":OSA:ACQ:STAT?"));
			Assert.Equal("CAPT", Send(":OSA:ACQ:CAPT:START", ":OSA:ACQ:STAT?"));
			Assert.Equal("STOP", Send(":OSA:ACQ:CAPT:STOP", ":OSA:ACQ:STAT?"));
		}

		[Theory]
		[InlineData("CAPT", "CAPT,10")]
		[InlineData("FILE", "FILE,10")]
		[InlineData("SING", "SING,1")]
		[InlineData("CONT", "CONT,1")]
		[InlineData("CW", "CW,1")]
		[InlineData("XYZ", "CW,1")]
		public void AcquisitionMode(string mode, string expected)
		{
			// Ten segments are sent every time, but only CAPT and FILE are expected to keep them;
			// the other modes and an unknown word read back 1, and the unknown word reads as CW.
			Assert.Equal(expected, Send(":OSA:ACQ:MODE 1," + mode + ",10", ":OSA:ACQ:MODE?"));
		}

		[Theory]
		[InlineData("PWR", "PWR")]
		[InlineData("XYZ", "FREQ")]
		public void Measurement(string meas, string expected)
		{
			// An unknown name is expected to read back as FREQ, which is entry 2, the Settings
			// default.
			Assert.Equal(expected, Send(":OSA:ACQ:MEAS 1," + meas, ":OSA:ACQ:MEAS?"));
		}

		[Fact]
		public void DisplayAutoscale()
		{
			Assert.Equal("Display autoscaled", Send(":OSA:STAT:MESS:CLEA", ":OSA:DISP:AUTO", ":OSA:STAT:MESS?"));
		}

		// ON, then a word that is neither changes nothing, then OFF.
		[Theory]
		[InlineData(":OSA:CHAN:RF:STAT 2,", ":OSA:CHAN:RF:STAT? 2", "ON", "OFF")]
		[InlineData(":OSA:CHAN:DET:STAT 1,", ":OSA:CHAN:DET:STAT? 1", "ON", "OFF")]
		[InlineData(":OSA:CHAN:DIFF:STAT ", ":OSA:CHAN:DIFF:STAT?", "ON", "OFF")]
		[InlineData(":OSA:TRIG:STAT:AUTO ", ":OSA:TRIG:STAT:AUTO?", "ON", "OFF")]
		[InlineData(":OSA:TRIG:POL ", ":OSA:TRIG:POL?", "POS", "NEG")]
		public void OnOffStates(string command, string query, string on, string off)
		{
			Assert.Equal(on, Send(command + on.ToLower(), command + "MAYBE", query));
			Assert.Equal(off, Send(command + off, command + "MAYBE", query));
		}

		[Fact]
		public void DetectorSource()
		{
			Assert.Equal("3", Send(":OSA:CHAN:DET:SOUR 1,3", ":OSA:CHAN:DET:SOUR 2,4", ":OSA:CHAN:DET:SOUR? 1"));
			Assert.Equal("4", Send(":OSA:CHAN:DET:SOUR? 2"));
		}

		[Fact]
		public void ChannelRange()
		{
			Assert.Equal("0.5", Send(":OSA:CHAN:RANG 1,0.5", ":OSA:CHAN:RANG? 1"));
			// Only channel 3 is expected in the list, which holds because channels 1 and 2 are
			// off: both start off in Settings, and OnOffStates leaves channel 2 off.
			Assert.Equal("Auto range of channels 3", Send(":OSA:STAT:MESS:CLEA", ":OSA:CHAN:RF:STAT 3,ON", ":OSA:CHAN:RF:STAT 4,OFF", ":OSA:CHAN:RANG:AUTO", ":OSA:STAT:MESS?"));
		}

		[Fact]
		public void TriggerAndTiming()
		{
			Assert.Equal("EXT", Send(":OSA:TRIG:SOUR ext", ":OSA:TRIG:SOUR?"));
			Assert.Equal("0.25", Send(":OSA:TRIG:LEV 0.25", ":OSA:TRIG:LEV?"));
			// Replies are expected in .NET's general number format, so 1e-6 reads back as 1E-06.
			Assert.Equal("1E-06", Send(":OSA:TRIG:DEL 1e-6", ":OSA:TRIG:DEL?"));
			Assert.Equal("0.002", Send(":OSA:TRIG:HOLD 0.002", ":OSA:TRIG:HOLD?"));
			Assert.Equal("5", Send(":OSA:TIMI:TIME 5", ":OSA:TIMI:TIME?"));
			Assert.Equal("2E-09", Send(":OSA:TIMI:SAMP:PER 2e-9", ":OSA:TIMI:SAMP:PER?"));
			Assert.Equal("4096", Send(":OSA:TIMI:SAMP:POIN 4096", ":OSA:TIMI:SAMP:POIN?"));
		}

		[Fact]
		public void CWIFSubsampling()
		{
			Assert.Equal("ON", Send(":OSA:CWIF:SET ON,1e9,1.2e9,16", ":OSA:CWIF:STAT?"));
			Assert.Equal("CW,1", Send(":OSA:ACQ:MODE?"));
			Assert.Equal("1000000000", Send(":OSA:CWIF:FREQ:MIN?"));
			Assert.Equal("1200000000", Send(":OSA:CWIF:FREQ:MAX?"));
			Assert.Equal("16", Send(":OSA:CWIF:AVGS?"));
			Assert.Equal("32", Send(":OSA:CWIF:AVGS 32", ":OSA:CWIF:AVGS?"));
			Assert.Equal("OFF", Send(":OSA:CWIF:SET OFF,0,0,0", ":OSA:CWIF:STAT?"));
			// With subsampling off, averages are expected to read 64, the Settings default, and
			// not the 0 that was sent.
			Assert.Equal("64", Send(":OSA:CWIF:AVGS?"));
		}

		[Fact]
		public void CWSegmentAnalysis()
		{
			Assert.Equal("3,10,20,0.5", Send(":OSA:CWIF:SEG:SET 3,10,20,0.5", ":OSA:CWIF:SEG:SET?"));
			// RUN must come first, since the data queries read what the run stored for that kind
			// and channel; every value in a reply is followed by a comma.
			Assert.Equal("1000,1010,1020,", Send(":OSA:CWIF:SEG:RUN 1", ":OSA:CWIF:SEG:DATA:CHAN:ALL? 1,2"));
			// The index is zero-based: index 1 gives the second of 1000, 1010 and 1020.
			Assert.Equal("1010,", Send(":OSA:CWIF:SEG:DATA:CHAN:IDX? 1,2,1"));
			// The range is inclusive, so IN keeps the segments whose filter parameter 3 lies from
			// 0 to 5, and OUT keeps the rest.
			Assert.Equal("1000,1020,", Send(":OSA:CWIF:SEG:DATA:CHAN:FILT? 1,2,3,IN,0,5"));
			Assert.Equal("1010,", Send(":OSA:CWIF:SEG:DATA:CHAN:FILT? 1,2,3,OUT,0,5"));
		}

		[Fact]
		public void PulseSegmentAnalysis()
		{
			Assert.Equal("1,2,0.1,1000,2000,-10,10,1", Send(":OSA:PULS:SEG:SET 1,2,0.1,1000,2000,-10,10,1", ":OSA:PULS:SEG:SET?"));
			Assert.Equal("1500,1505,", Send(":OSA:PULS:SEG:RUN 1", ":OSA:PULS:SEG:DATA:CHAN:ALL? 1,2"));
			Assert.Equal("1505,", Send(":OSA:PULS:SEG:DATA:CHAN:IDX? 1,2,1"));
			Assert.Equal("1505,", Send(":OSA:PULS:SEG:DATA:CHAN:FILT? 1,2,3,IN,0,5"));
			Assert.Equal("1500,", Send(":OSA:PULS:SEG:DATA:CHAN:FILT? 1,2,3,OUT,0,5"));
		}

		[Fact]
		public void Cursors()
		{
			// Setting points and period adds no message, so the list holds only the three from the
			// cursor commands.
			Assert.Equal("Cursor controls on; Cursors centred; Cursor 2 selected", Send(":OSA:STAT:MESS:CLEA", ":OSA:CURS:CONT:STAT ON", ":OSA:TIMI:SAMP:POIN 1000", ":OSA:TIMI:SAMP:PER 1e-9", ":OSA:CURS:CENT", ":OSA:CURS:SELE 2", ":OSA:STAT:MESS?"));
			// Centring puts X at points times period over two: 1000 × 1e-9 / 2 = 5E-07.
			Assert.Equal("5E-07", Send(":OSA:CURS:POS:X? 2"));
			Assert.Equal("0", Send(":OSA:CURS:POS:Y? 1"));
			Assert.Equal("Cursor controls off; Display autoscaled", Send(":OSA:STAT:MESS:CLEA", ":OSA:CURS:CONT:STAT OFF", ":OSA:STAT:MESS?"));
		}

		[Fact]
		public void ErrorStatus()
		{
			Assert.StartsWith("-256,", Send(":OSA:STAT:RECA 'no such file'", ":OSA:STAT:ERR?"));
			Assert.Equal("0,No error", Send(":OSA:STAT:ERR:CLEA", ":OSA:STAT:ERR?"));
			// Ping makes the list non-empty first, so the empty reply shows that clearing emptied
			// it; an empty list joins to an empty string.
			Assert.Equal("", Send(":OSA:PING", ":OSA:STAT:MESS:CLEA", ":OSA:STAT:MESS?"));
		}

		[Fact]
		public void OperationComplete()
		{
			Assert.Equal("0", Send("*CLS", "*OPC?"));
			Assert.Equal("1", Send(":OSA:ACQ:STOP", "*OPC?"));
		}
	}
}
