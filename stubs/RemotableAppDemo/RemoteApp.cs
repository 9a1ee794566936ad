// Stand-in for the remote OSA application: keeps its settings and status in memory, and runs the CW and
// pulse analyses over the segments of a segments file instead of a measured signal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Agilent.DigitalTestApps.RemotableAppDemo.Remote;

namespace Agilent.DigitalTestApps.RemotableAppDemo
{
	public class RemoteApp : MarshalByRefObject, IRemoteApp
	{
		private static readonly string[] modes = { "SING", "CONT", "CW", "CAPT", "FILE" };
		private static readonly string[] measurements = { "VOLT", "PWR", "FREQ", "PHASE", "DFREQ", "DPHASE" };
		private Settings settings = new Settings();
		private string[] segments;
		private Dictionary<string, List<double[]>> results = new Dictionary<string, List<double[]>>();
		private List<string> messages = new List<string>();
		private List<string> errors = new List<string>();
		private int opComplete;
		private string runningStatus = "STOP";
		private double[] cursorX = new double[2];
		private double[] cursorY = new double[2];

		public RemoteApp(string segmentsFile)
		{
			segments = File.ReadAllLines(segmentsFile);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private void Done(string message)
		{
			messages.Add(message);
			opComplete = 1;
		}

		private static string OnOff(bool state)
		{
			return state ? "ON" : "OFF";
		}

		public string PingEcho(string text)
		{
			return text;
		}

		public void Ping(string text)
		{
			Done("Ping: " + text);
		}

		public void RecallState(string filename)
		{
			try
			{
				using (StreamReader reader = new StreamReader(filename))
				{
					settings = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(reader);
				}
			}
			catch (Exception e)
			{
				errors.Add("-256,\"" + e.Message + "\"");
			}
		}

		public void SaveState(string filename)
		{
			using (StreamWriter writer = new StreamWriter(filename))
			{
				new XmlSerializer(typeof(Settings)).Serialize(writer, settings);
			}
		}

		public void Preset()
		{
			settings = new Settings();
		}

		public string IDNReply()
		{
			return "RemotableAppDemo stand-in,OSA,0,1.0";
		}

		public void StartAcquisition()
		{
			runningStatus = "RUN";
			Done("Acquisition started");
		}

		public void StopAcquisition()
		{
			runningStatus = "STOP";
			Done("Acquisition stopped");
		}

		public void StartStreamAcquisition()
		{
			runningStatus = "CAPT";
			Done("Capture started");
		}

		public void StopStreamAcquisition()
		{
			runningStatus = "STOP";
			Done("Capture stopped");
		}

		public string RunningStatus()
		{
			return runningStatus;
		}

		public void ModeSet(int mode, int segments)
		{
			settings.Mode = mode;
			settings.Segments = segments;
		}

		public string ModeRead()
		{
			return modes[settings.Mode] + "," + settings.Segments;
		}

		public void MeasurementSet(int measurement)
		{
			settings.Measurement = measurement;
		}

		public string MeasurementRead()
		{
			return measurements[settings.Measurement];
		}

		public void AutoscaleDisplay()
		{
			Done("Display autoscaled");
		}

		public void ChannelEnable(int channel)
		{
			settings.ChannelEnabled[channel - 1] = true;
		}

		public void ChannelDisable(int channel)
		{
			settings.ChannelEnabled[channel - 1] = false;
		}

		public bool ChannelEnableRead(int channel)
		{
			return settings.ChannelEnabled[channel - 1];
		}

		public void ChannelEnableDetector(int channel)
		{
			settings.DetectorEnabled[channel - 1] = true;
		}

		public void ChannelDisableDetector(int channel)
		{
			settings.DetectorEnabled[channel - 1] = false;
		}

		public bool ChannelEnableDetectorRead(int channel)
		{
			return settings.DetectorEnabled[channel - 1];
		}

		public void ChannelDT1Source(int channel)
		{
			settings.DT1Source = channel;
		}

		public void ChannelDT2Source(int channel)
		{
			settings.DT2Source = channel;
		}

		public int ChannelDT1SourceRead()
		{
			return settings.DT1Source;
		}

		public int ChannelDT2SourceRead()
		{
			return settings.DT2Source;
		}

		public void ChannelRange(int channel, double range)
		{
			settings.ChannelRange[channel - 1] = range;
		}

		public double ChannelRangeRead(int channel)
		{
			return settings.ChannelRange[channel - 1];
		}

		public void ChannelAutoRangeActiveChannels()
		{
			string channels = "";
			for (int i = 0; i < settings.ChannelEnabled.Length; i++)
			{
				if (settings.ChannelEnabled[i])
				{
					channels += " " + (i + 1);
				}
			}
			Done("Auto range of channels" + channels);
		}

		public void DifferentialMode(bool enable)
		{
			settings.Differential = enable;
		}

		public bool DifferentialModeRead()
		{
			return settings.Differential;
		}

		public void TriggerModeAuto(bool auto)
		{
			settings.TriggerAuto = auto;
		}

		public string TriggerModeRead()
		{
			return OnOff(settings.TriggerAuto);
		}

		public void TriggerSource(string source)
		{
			settings.TriggerSource = source;
		}

		public string TriggerSourceRead()
		{
			return settings.TriggerSource;
		}

		public void TriggerLevel(double level)
		{
			settings.TriggerLevel = level;
		}

		public double TriggerLevelRead()
		{
			return settings.TriggerLevel;
		}

		public void TriggerDelay(double delay)
		{
			settings.TriggerDelay = delay;
		}

		public double TriggerDelayRead()
		{
			return settings.TriggerDelay;
		}

		public void TriggerPolarityPositive(bool positive)
		{
			settings.TriggerPositive = positive;
		}

		public string TriggerPolarityRead()
		{
			return settings.TriggerPositive ? "POS" : "NEG";
		}

		public void TriggerHoldoff(double holdoff)
		{
			settings.TriggerHoldoff = holdoff;
		}

		public double TriggerHoldoffRead()
		{
			return settings.TriggerHoldoff;
		}

		public void TimingTimeOut(double timeout)
		{
			settings.TimeOut = timeout;
		}

		public double TimingTimeOutRead()
		{
			return settings.TimeOut;
		}

		public void TimingSampleRate(double period)
		{
			settings.SamplePeriod = period;
		}

		public double TimingSampleRateRead()
		{
			return settings.SamplePeriod;
		}

		public void TimingSamplePoints(int points)
		{
			settings.SamplePoints = points;
		}

		public int TimingSamplePointsRead()
		{
			return settings.SamplePoints;
		}

		public void CWIFSubsamplingEnable(bool enable)
		{
			settings.CWIFSubsampling = enable;
		}

		public string CWIFSubsamplingStateRead()
		{
			return OnOff(settings.CWIFSubsampling);
		}

		public void CWIFNyquistCalculate(double fmin, double fmax)
		{
			settings.CWIFFrequencyMin = fmin;
			settings.CWIFFrequencyMax = fmax;
		}

		public void CWIFPointAverages(int averages)
		{
			settings.CWIFAverages = averages;
		}

		public int CWIFPointAveragesRead()
		{
			return settings.CWIFAverages;
		}

		public double CWIFFrequencyMinRead()
		{
			return settings.CWIFFrequencyMin;
		}

		public double CWIFFrequencyMaxRead()
		{
			return settings.CWIFFrequencyMax;
		}

		public void CWSupplementalSmoothing(int smoothing)
		{
			settings.CWSmoothing = smoothing;
		}

		public int CWSupplementalSmoothingRead()
		{
			return settings.CWSmoothing;
		}

		public void StartStopMargin(int margin)
		{
			settings.StartStopMargin = margin;
		}

		public int StartStopMarginRead()
		{
			return settings.StartStopMargin;
		}

		public void CWThreshold(int threshold)
		{
			settings.CWThreshold = threshold;
		}

		public int CWThresholdRead()
		{
			return settings.CWThreshold;
		}

		public void CWModThreshold(double threshold)
		{
			settings.CWModThreshold = threshold;
		}

		public double CWModThresholdRead()
		{
			return settings.CWModThreshold;
		}

		// Takes the channel's segments of the kind from the segments file: "CW" or "PULSE", the channel,
		// then the segment's parameter values.
		private void RunAnalysis(string kind, int channel)
		{
			List<double[]> found = new List<double[]>();
			foreach (string line in segments)
			{
				string[] fields = line.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length > 1 && fields[0].ToUpper() == kind && fields[1] == channel.ToString())
				{
					double[] values = new double[fields.Length - 2];
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = double.Parse(fields[i + 2], CultureInfo.InvariantCulture);
					}
					found.Add(values);
				}
			}
			results[kind + channel] = found;
			Done(kind + " analysis of channel " + channel + ": " + found.Count + " segments");
		}

		// Parameter p of each analysed segment whose filter parameter lies within (IN) or outside (OUT) [lower, upper].
		private double[] Filtered(string kind, int channel, int parameter, int filterParameter, string op, double lower, double upper)
		{
			List<double> values = new List<double>();
			foreach (double[] segment in results[kind + channel])
			{
				bool inside = segment[filterParameter] >= lower && segment[filterParameter] <= upper;
				if (inside == (op.ToUpper() == "IN"))
				{
					values.Add(segment[parameter]);
				}
			}
			return values.ToArray();
		}

		private double[] All(string kind, int channel, int parameter)
		{
			List<double> values = new List<double>();
			foreach (double[] segment in results[kind + channel])
			{
				values.Add(segment[parameter]);
			}
			return values.ToArray();
		}

		public void RunCWAnalysis(int channel)
		{
			RunAnalysis("CW", channel);
		}

		public double[] GetCWNumberDataAll(int channel, int parameter)
		{
			return All("CW", channel, parameter);
		}

		public double GetCWNumberDataIndex(int channel, int parameter, int index)
		{
			return results["CW" + channel][index][parameter];
		}

		public double[] GetCWNumberData(int channel, int parameter, int filterParameter, string op, double lower, double upper)
		{
			return Filtered("CW", channel, parameter, filterParameter, op, lower, upper);
		}

		public void PulseSmoothing(int smoothing)
		{
			settings.PulseSmoothing = smoothing;
		}

		public int PulseSmoothingRead()
		{
			return settings.PulseSmoothing;
		}

		public void PulseRingSetting(int ringSetting)
		{
			settings.PulseRingSetting = ringSetting;
		}

		public int PulseRingSettingRead()
		{
			return settings.PulseRingSetting;
		}

		public void PulseSensitivity(double sensitivity)
		{
			settings.PulseSensitivity = sensitivity;
		}

		public double PulseSensitivityRead()
		{
			return settings.PulseSensitivity;
		}

		public void PulseRefFreq(double start, double stop)
		{
			settings.PulseRefFreqStart = start;
			settings.PulseRefFreqStop = stop;
		}

		public double PulseRefFreqStart()
		{
			return settings.PulseRefFreqStart;
		}

		public double PulseRefFreqStop()
		{
			return settings.PulseRefFreqStop;
		}

		public void PulseRefAmp(double start, double stop)
		{
			settings.PulseRefAmpStart = start;
			settings.PulseRefAmpStop = stop;
		}

		public double PulseRefAmpStart()
		{
			return settings.PulseRefAmpStart;
		}

		public double PulseRefAmpStop()
		{
			return settings.PulseRefAmpStop;
		}

		public void PulseRiseFallSet(int riseFall)
		{
			settings.PulseRiseFall = riseFall;
		}

		public int PulseRiseFallRead()
		{
			return settings.PulseRiseFall;
		}

		public void RunPulseAnalysis(int channel)
		{
			RunAnalysis("PULSE", channel);
		}

		public double[] GetPulseNumberDataAll(int channel, int parameter)
		{
			return All("PULSE", channel, parameter);
		}

		public double GetPulseNumberDataIndex(int channel, int parameter, int index)
		{
			return results["PULSE" + channel][index][parameter];
		}

		public double[] GetPulseData(int channel, int parameter, int filterParameter, string op, double lower, double upper)
		{
			return Filtered("PULSE", channel, parameter, filterParameter, op, lower, upper);
		}

		public void EnableCursorControls()
		{
			Done("Cursor controls on");
		}

		public void DisableCursorControls()
		{
			Done("Cursor controls off");
		}

		// Both cursors to the middle of the record.
		public void CenterCursors()
		{
			for (int i = 0; i < 2; i++)
			{
				cursorX[i] = settings.SamplePoints * settings.SamplePeriod / 2;
				cursorY[i] = 0;
			}
			Done("Cursors centred");
		}

		public void CursorSelect(int cursor)
		{
			Done("Cursor " + (cursor + 1) + " selected");
		}

		public double CursorPositionXRead(int cursor)
		{
			return cursorX[cursor - 1];
		}

		public double CursorPositionYRead(int cursor)
		{
			return cursorY[cursor - 1];
		}

		public string CheckErrorStatus()
		{
			return errors.Count == 0 ? "0,No error" : string.Join("; ", errors);
		}

		public string CheckStatus()
		{
			return string.Join("; ", messages);
		}

		public int CheckOpComplete()
		{
			return opComplete;
		}

		public void ClearErrorStatus()
		{
			errors.Clear();
		}

		public void ClearStatusMsg()
		{
			messages.Clear();
		}

		public void ClearOpComplete()
		{
			opComplete = 0;
		}
	}
}
