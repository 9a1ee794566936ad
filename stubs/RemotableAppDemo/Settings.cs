// Part of the remote OSA application stand-in: the settings, with the defaults that Preset restores,
// as SaveState writes them and RecallState reads them back.
namespace Agilent.DigitalTestApps.RemotableAppDemo
{
	public class Settings
	{
		public int Mode = 2;
		public int Segments = 1;
		public int Measurement = 2;
		public bool[] ChannelEnabled = new bool[4];
		public bool[] DetectorEnabled = new bool[4];
		public double[] ChannelRange = { 1, 1, 1, 1 };
		public int DT1Source = 1;
		public int DT2Source = 2;
		public bool Differential;
		public bool TriggerAuto = true;
		public string TriggerSource = "CH1";
		public double TriggerLevel;
		public double TriggerDelay;
		public bool TriggerPositive = true;
		public double TriggerHoldoff;
		public double TimeOut = 10;
		public double SamplePeriod = 1e-9;
		public int SamplePoints = 1000;
		public bool CWIFSubsampling;
		public int CWIFAverages = 64;
		public double CWIFFrequencyMin;
		public double CWIFFrequencyMax;
		public int CWSmoothing;
		public int StartStopMargin;
		public int CWThreshold;
		public double CWModThreshold;
		public int PulseSmoothing;
		public int PulseRingSetting;
		public double PulseSensitivity;
		public double PulseRefFreqStart;
		public double PulseRefFreqStop;
		public double PulseRefAmpStart;
		public double PulseRefAmpStop;
		public int PulseRiseFall;
	}
}
