/*
 * Translates SCPI text commands caught on a VISA session into method calls on a remote application
 * object reached through .NET remoting. SessionOpen builds the proxy and stores it in the single
 * field that every handler calls through, so SessionOpen must run before any command is handled.
 * Setter handlers turn keyword arguments into integer codes or booleans before calling the proxy.
 * Query handlers return the proxy's reply as text, and array replies are joined with commas. A few
 * handlers chain several remote calls in a fixed order with blocking pauses between them.
 */
using System;
using Agilent.Interceptor.Framework;


namespace OSA_Module
{
	/// <summary>
	/// Each Intercept pattern is written in SCPI notation. The bracketed [:OSA] node is optional
	/// and the uppercase letters mark the short form of each keyword. The first three string
	/// parameters of a handler are never used here; only the trailing parameters reach the remote
	/// call.
	/// </summary>
	public class ScpiCommands : InterceptorBehavior
	{
		#region InterceptorBehavior
		/// <summary>
		/// This is the only host value passed to ConnectToRemoteApplication, and nothing shown
		/// changes it, so every session connects to the local machine.
		/// </summary>
		private string ipaddr = "localhost";

		/// <summary>
		/// This stays null until ConnectToRemoteApplication runs, and SessionOpen replaces it on
		/// every session.
		/// </summary>
		private Agilent.DigitalTestApps.RemotableAppDemo.Remote.IRemoteApp mRemoteApp;

		public void ConnectToRemoteApplication(string ipAddress)
		{
			mRemoteApp = (Agilent.DigitalTestApps.RemotableAppDemo.Remote.IRemoteApp)Activator.GetObject(typeof(Agilent.DigitalTestApps.RemotableAppDemo.Remote.IRemoteApp), "tcp://" + ipAddress + ":54321/RemApp");
		}

		public override void SessionOpen(VisaDevicePipeline deviceHandle)
		{
			// Reconnecting on each session open means the previous proxy is discarded.
			ConnectToRemoteApplication(ipaddr);
		}
		#endregion

		#region Ping
		[Intercept("[:OSA]:PING:ECHO?")]
		public string GetPingEcho(string fullText)
		{
			return mRemoteApp.PingEcho(fullText);
		}

		[Intercept("[:OSA]:PING")]
		public void SendPing(string fullText)
		{
			mRemoteApp.Ping(fullText);
		}
		#endregion
		#region State
		[Intercept("[:OSA]:STATe:RECAll")]
		public void RecallState(string fullText, string argText, string commandText, string filename)
		{
			// Of the four parameters, only the file name is forwarded.
			mRemoteApp.RecallState(filename);
		}

		[Intercept("[:OSA]:STATe:SAVE")]
		public void SaveState(string fullText, string argText, string commandText, string filename)
		{
			mRemoteApp.SaveState(filename);
		}

		[Intercept("*RST")]
		public void Preset()
		{
			mRemoteApp.Preset();
		}
		#endregion
		#region IDN
		[Intercept("*IDN?")]
		public string GetIDN()
		{
			return mRemoteApp.IDNReply();
		}
		#endregion
		#region ACQ
		[Intercept("[:OSA]:ACQuisition:START")]
		public void StartAcquisition()
		{
			mRemoteApp.StartAcquisition();
		}

		[Intercept("[:OSA]:ACQuisition:STOP")]
		public void StopAcquisition()
		{
			mRemoteApp.StopAcquisition();
		}
		[Intercept("[:OSA]:ACQuisition:CAPTure:START")]
		public void StartCaptureAcquisition()
		{
			mRemoteApp.StartStreamAcquisition();
		}

		[Intercept("[:OSA]:ACQuisition:CAPTure:STOP")]
		public void StopCaptureAcquisition()
		{
			mRemoteApp.StopStreamAcquisition();
		}

		[Intercept("[:OSA]:ACQuisition:STATe?")]
		public string GetAcqState()
		{
			return mRemoteApp.RunningStatus();
		}

		[Intercept("[:OSA]:ACQuisition:MODE")]
		public void SetAcqMode(string fullText, string argText, string commandText, int chanIndex, string mode, int segments)
		{
			// Upper-casing makes the match case-insensitive, so "cont" selects the same branch as
			// "CONT".
			string newMode = mode.ToUpper();
			int enumval = 0;

			// Matching is exact on the short keywords. For example, "SING" sends mode 0 with 1
			// segment. "CAPT" sends mode 3 and keeps the caller's segment count, for instance 8. A
			// long form such as "SINGLE" matches no case, falls to the default, and is treated
			// like CW (2, 1).
			switch (newMode)
			{
				case "SING":
					enumval = 0;
					segments = 1; //for legacy functions
					break;

				case "CONT":
					enumval = 1;
					segments = 1; //for legacy functions
					break;

				case "CW":
					enumval = 2;
					segments = 1; //for legacy functions
					break;

				case "CAPT":
					enumval = 3;
					break;

				case "FILE":
					enumval = 4;
					break;
				default:
					enumval = 2;
					segments = 1; //for legacy functions
					break;
			}
			// Both the integer code and the possibly overridden segment count are sent in one
			// call.
			mRemoteApp.ModeSet(enumval, segments);
		}

		[Intercept("[:OSA]:ACQuisition:MODE?")]
		public string GetAcqMode()
		{
			return mRemoteApp.ModeRead();
		}

		[Intercept("[:OSA]:ACQuisition:MEASurement")]
		public void SetAcqMeasurement(string fullText, string argText, string commandText, int chanIndex, string meas)
		{
			string newMeas = meas.ToUpper();
			int enumval = 0;

			// The default branch reuses code 2, so an unrecognised word such as "POWER" selects
			// the same measurement as "FREQ".
			switch (newMeas)
			{
				case "VOLT":
					enumval = 0;
					break;

				case "PWR":
					enumval = 1;
					break;

				case "FREQ":
					enumval = 2;
					break;

				case "PHASE":
					enumval = 3;
					break;
				case "DFREQ":
					enumval = 4;
					break;
				case "DPHASE":
					enumval = 5;
					break;
				default:
					enumval = 2;
					break;
			}
			mRemoteApp.MeasurementSet(enumval);
		}

		[Intercept("[:OSA]:ACQuisition:MEAS?")]
		public string GetAcqMeasurement()
		{
			return mRemoteApp.MeasurementRead();
		}
		#endregion
		#region DISPlay
		[Intercept("[:OSA]:DISPlay:AUTOscale")]
		public void RunDisplayAutoscale()
		{
			mRemoteApp.AutoscaleDisplay();
		}
		#endregion
		#region CHANnel
		[Intercept("[:OSA]:CHANnel:RF:STATe")]
		public void SetChannelState(string fullText, string argText, string commandText, int chanIndex, string state)
		{
			string newState = state.ToUpper();

			// Only exactly "ON" or "OFF" triggers a call. Any other text, including "1" or "0",
			// returns without a remote call and without reporting anything.
			switch (newState)
			{
				case "ON":
					mRemoteApp.ChannelEnable(chanIndex);
					break;
				case "OFF":
					mRemoteApp.ChannelDisable(chanIndex);
					break;
			}
		}

		[Intercept("[:OSA]:CHANnel:RF:STATe?")]
		public string GetChannelState(int chanIndex)
		{
			bool result = mRemoteApp.ChannelEnableRead(chanIndex);

			string stateString = "";

			// The remote boolean is rendered as the SCPI words OFF/ON instead of True/False.
			switch (result)
			{

				case (false):
					stateString = "OFF";
					break;
				case (true):
					stateString = "ON";
					break;
			}

			return stateString;
		}

		[Intercept("[:OSA]:CHANnel:DET:STATe")]
		public void SetChannelDetectorState(string fullText, string argText, string commandText, int chanIndex, string state)
		{
			string newState = state.ToUpper();

			switch (newState)
			{
				case "ON":
					mRemoteApp.ChannelEnableDetector(chanIndex);
					break;
				case "OFF":
					mRemoteApp.ChannelDisableDetector(chanIndex);
					break;
			}
		}

		[Intercept("[:OSA]:CHANnel:DET:STATe?")]
		public string GetChannelDetectorState(int chanIndex)
		{
			bool result = mRemoteApp.ChannelEnableDetectorRead(chanIndex);

			string stateString = "";

			switch (result)
			{

				case (false):
					stateString = "OFF";
					break;
				case (true):
					stateString = "ON";
					break;
			}

			return stateString;
		}

		[Intercept("[:OSA]:CHANnel:DET:SOURce")]
		public void SetDetectorChannelMap(string fullText, string argText, string commandText, int chanIndex, int channel)
		{
			// Only detector indexes 1 and 2 are routed. Any other index makes no remote call.
			switch (chanIndex)
			{
				case 1:
					mRemoteApp.ChannelDT1Source(channel);
					break;
				case 2:
					mRemoteApp.ChannelDT2Source(channel);
					break;
			}
		}

		[Intercept("[:OSA]:CHANnel:DET:SOURce?")]
		public string GetDetectorChannelMap(int chanIndex)
		{
			// This first read is the fallback for indexes other than 1 and 2. For example, index 3
			// returns detector 1's source. For index 2 the proxy is called twice: once here, and
			// then again for detector 2, whose value replaces this one.
			int ch = mRemoteApp.ChannelDT1SourceRead();

			switch (chanIndex)
			{
				case 1:
					ch = mRemoteApp.ChannelDT1SourceRead();
					break;
				case 2:
					ch = mRemoteApp.ChannelDT2SourceRead();
					break;
			}
			return ch.ToString();
		}

		[Intercept("[:OSA]:CHANnel:RANGe")]
		public void SetChannelRange(string fullText, string argText, string commandText, int chanIndex, double range)
		{
			mRemoteApp.ChannelRange(chanIndex, range);
		}

		[Intercept("[:OSA]:CHANnel:RANGe?")]
		public string GetChannelRange(int chanIndex)
		{

			// The double is formatted with the current thread culture, so its decimal separator
			// follows the host's regional settings.
			return mRemoteApp.ChannelRangeRead(chanIndex).ToString();
		}
		[Intercept("[:OSA]:CHANnel:RANGe:AUTO")]
		public void SetChannelAutoRange()
		{
			mRemoteApp.ChannelAutoRangeActiveChannels();
		}

		[Intercept("[:OSA]:CHANnel:DIFFerential:STATe")]
		public void SetDifferentialState(string fullText, string argText, string commandText, string state)
		{
			string newState = state.ToUpper();

			// A boolean is passed to the proxy for ON/OFF; any other word is ignored.
			switch (newState)
			{
				case "ON":
					mRemoteApp.DifferentialMode(true);
					break;
				case "OFF":
					mRemoteApp.DifferentialMode(false);
					break;
			}
		}


		[Intercept("[:OSA]:CHANnel:DIFFerential:STATe?")]
		public string GetDifferentialState()
		{
			bool result = mRemoteApp.DifferentialModeRead();

			string stateString = "";

			switch (result)
			{

				case (false):
					stateString = "OFF";
					break;
				case (true):
					stateString = "ON";
					break;
			}

			return stateString;
		}
		#endregion
		#region TRIGger

		[Intercept("[:OSA]:TRIGger:STATe:AUTO")]
		public void SetTriggerState(string fullText, string argText, string commandText, string state)
		{
			string newState = state.ToUpper();

			// This uses the same ON/OFF rule as the differential state: other words make no call.
			switch (newState)
			{
				case "ON":
					mRemoteApp.TriggerModeAuto(true);
					break;
				case "OFF":
					mRemoteApp.TriggerModeAuto(false);
					break;
			}
		}

		[Intercept("[:OSA]:TRIGger:STATe:AUTO?")]
		public string GetTriggerState()
		{
			return mRemoteApp.TriggerModeRead();
		}

		[Intercept("[:OSA]:TRIGger:SOURce")]
		public void SetTriggerSource(string fullText, string argText, string commandText, string source)
		{
			// The source name is only upper-cased and passed on as text; no list of valid sources
			// is checked here.
			string src = source.ToUpper();
			mRemoteApp.TriggerSource(src);
		}

		[Intercept("[:OSA]:TRIGger:SOURce?")]
		public string GetTriggerSource()
		{
			return mRemoteApp.TriggerSourceRead();
		}

		[Intercept("[:OSA]:TRIGger:LEVel")]
		public void SetTriggerLevel(string fullText, string argText, string commandText, double level)
		{
			mRemoteApp.TriggerLevel(level);
		}

		[Intercept("[:OSA]:TRIGger:LEVel?")]
		public string GetTriggerLevel()
		{
			return mRemoteApp.TriggerLevelRead().ToString();
		}

		[Intercept("[:OSA]:TRIGger:DELay")]
		public void SetTriggerDelay(string fullText, string argText, string commandText, double delay)
		{
			mRemoteApp.TriggerDelay(delay);
		}

		[Intercept("[:OSA]:TRIGger:DELay?")]
		public string GetTriggerDelay()
		{

			return mRemoteApp.TriggerDelayRead().ToString();
		}

		[Intercept("[:OSA]:TRIGger:POLarity")]
		public void SetTriggerPolarity(string fullText, string argText, string commandText, string polarity)
		{
			string newPol = polarity.ToUpper();
			// POS maps to true and NEG maps to false; any other word leaves polarity unchanged.
			switch (newPol)
			{
				case "POS":
					mRemoteApp.TriggerPolarityPositive(true);
					break;
				case "NEG":
					mRemoteApp.TriggerPolarityPositive(false);
					break;
			}
		}

		[Intercept("[:OSA]:TRIGger:POLarity?")]
		public string GetTriggerPolarity()
		{
			return mRemoteApp.TriggerPolarityRead();
		}

		[Intercept("[:OSA]:TRIGger:HOLDoff")]
		public void SetTriggerHoldoff(string fullText, string argText, string commandText, double hold)
		{
			mRemoteApp.TriggerHoldoff(hold);
		}

		[Intercept("[:OSA]:TRIGger:HOLDoff?")]
		public string GetTriggerHoldoff()
		{
			return mRemoteApp.TriggerHoldoffRead().ToString();
		}
		#endregion
		#region TIMIng

		[Intercept("[:OSA]:TIMIng:TIMEout")]
		public void SetTimingTimeout(string fullText, string argText, string commandText, double timeout)
		{
			mRemoteApp.TimingTimeOut(timeout);
		}

		[Intercept("[:OSA]:TIMIng:TIMEout?")]
		public string GetTimingTimeout()
		{
			return mRemoteApp.TimingTimeOutRead().ToString();
		}

		[Intercept("[:OSA]:TIMIng:SAMPle:PERiod")]
		public void SetTimingSampleInterval(string fullText, string argText, string commandText, double period)
		{
			// The period value goes unchanged to TimingSampleRate; no unit or reciprocal
			// conversion happens in this handler.
			mRemoteApp.TimingSampleRate(period);
		}

		[Intercept("[:OSA]:TIMIng:SAMPle:PERiod?")]
		public string GetTimingSampleInterval()
		{
			return mRemoteApp.TimingSampleRateRead().ToString();
		}

		[Intercept("[:OSA]:TIMIng:SAMPle:POINts")]
		public void SetTimingSamplePoints(string fullText, string argText, string commandText, int points)
		{
			mRemoteApp.TimingSamplePoints(points);
		}

		[Intercept("[:OSA]:TIMIng:SAMPle:POINts?")]
		public string GetTimingSamplePoints()
		{
			return mRemoteApp.TimingSamplePointsRead().ToString();
		}
		#endregion
		[Intercept("[:OSA]:CWIF:SETup")]
		public void SetCWIFMode(string fullText, string argText, string commandText, string enable, double fmin, double fmax, int avgs)
		{
			// Only exactly "ON" after upper-casing takes the setup branch. "OFF", and also any
			// typo, takes the else branch, which ignores fmin, fmax and avgs.
			string newEna = enable.ToUpper();

			if (newEna == "ON")
			{
				// Acquisition is stopped before the mode change, so the steps below run in a fixed
				// order.
				mRemoteApp.StopAcquisition();
				// This blocks the handler thread, so the command does not return for at least two
				// seconds.
				System.Threading.Thread.Sleep(2000);
				// Code 2 with one segment is the same pair that SetAcqMode sends for "CW".
				mRemoteApp.ModeSet(2, 1);  //force to CW mode and 1 segment
				mRemoteApp.CWIFSubsamplingEnable(true);
				// The frequency bounds are passed only when subsampling is being enabled; the
				// resulting limits are read back by the FREQuency:MINimum?/MAXimum? queries.
				mRemoteApp.CWIFNyquistCalculate(fmin, fmax);
				mRemoteApp.CWIFPointAverages(avgs);

			}
			else
			{
				mRemoteApp.CWIFSubsamplingEnable(false);
				mRemoteApp.CWIFPointAverages(64); //set back to default
			}
		}

		[Intercept("[:OSA]:CWIF:STATe?")]
		public string GetCWIFState()
		{
			return mRemoteApp.CWIFSubsamplingStateRead();
		}

		[Intercept("[:OSA]:CWIF:AVGS")]
		public void SetCWIFAverages(string fullText, string argText, string commandText, int avgs)
		{
			mRemoteApp.CWIFPointAverages(avgs);
		}

		[Intercept("[:OSA]:CWIF:AVGS?")]
		public string GetCWIFPointAverages()
		{
			return mRemoteApp.CWIFPointAveragesRead().ToString();
		}

		[Intercept("[:OSA]:CWIF:FREQuency:MINimum?")]
		public string GetNyquistFreqMin()
		{
			return mRemoteApp.CWIFFrequencyMinRead().ToString();
		}

		[Intercept("[:OSA]:CWIF:FREQuency:MAXimum?")]
		public string GetNyquistFreqMax()
		{
			return mRemoteApp.CWIFFrequencyMaxRead().ToString();
		}

		[Intercept("[:OSA]:CWIF:SEGment:SETup")]
		public void SetCWAnalysisParameters(string fullText, string argText, string commandText, int supsmo, int startstopmargin, int cwthreshold, double modthreshold)
		{
			// The four values are applied in argument order, one remote call each.
			mRemoteApp.CWSupplementalSmoothing(supsmo);
			mRemoteApp.StartStopMargin(startstopmargin);
			mRemoteApp.CWThreshold(cwthreshold);
			mRemoteApp.CWModThreshold(modthreshold);
		}

		[Intercept("[:OSA]:CWIF:SEGment:SETup?")]
		public string GetCWAnalysisParameters(string fullText, string argText, string commandText)
		{
			int supsmo = mRemoteApp.CWSupplementalSmoothingRead();
			int startstopmargin = mRemoteApp.StartStopMarginRead();
			int cwthreshold = mRemoteApp.CWThresholdRead();
			double modthreshold = mRemoteApp.CWModThresholdRead();

			// Values come back in the same order as the setup arguments, for example
			// "3,10,20,0.5", so a reply can be sent back as a setup command.
			return supsmo.ToString() + "," + startstopmargin.ToString() + "," + cwthreshold.ToString() + "," + modthreshold.ToString();
		}


		[Intercept("[:OSA]:CWIF:SEGment:RUN")]
		public void RunCWAnalysis(string fullText, string argText, string commandText, int channel)
		{
			mRemoteApp.RunCWAnalysis(channel);
		}

		[Intercept("[:OSA]:CWIF:SEGment:DATA:CHAN:ALL?")]
		public string GetCWAnalysisDataAll(string fullText, string argText, string commandText, int chanIndex, int parameter)
		{
			double[] result = mRemoteApp.GetCWNumberDataAll(chanIndex, parameter);
			string str = "";
			// Every element is followed by a comma, so [1.5, 2] becomes "1.5,2," and an empty
			// array becomes "".
			for (int i = 0; i <= result.Length - 1; i++)
			{
				str = str + result[i].ToString() + ",";
			}

			return str;
		}

		[Intercept("[:OSA]:CWIF:SEGment:DATA:CHAN:IDX?")]
		public string GetCWAnalysisDataIndex(string fullText, string argText, string commandText, int chanIndex, int parameter, int index)
		{
			double result = mRemoteApp.GetCWNumberDataIndex(chanIndex, parameter, index);
			// A trailing comma is added so that a single value has the same shape as the list
			// replies.
			return result.ToString() + ",";
		}

		[Intercept("[:OSA]:CWIF:SEGment:DATA:CHAN:FILT?")]
		public string GetCWAnalysisDataFiltered(string fullText, string argText, string commandText, int chanIndex, int parameter, int filtparameter, string opvalue, double lower, double upper)
		{
			// The filter parameter, operator text and bounds are forwarded unchanged; the
			// filtering happens in the remote application.
			double[] result = mRemoteApp.GetCWNumberData(chanIndex, parameter, filtparameter, opvalue, lower, upper);
			string str = "";
			for (int i = 0; i <= result.Length - 1; i++)
			{
				str = str + result[i].ToString() + ",";
			}

			return str;
		}
		#region PULSE
		[Intercept("[:OSA]:PULSe:SEGment:SETup")]
		public void SetPulseAnalysisParameters(string fullText, string argText, string commandText, int smoothing, int ringset, double minsens, double fstart, double fstop, double astart, double astop, int risefall)
		{
			// Eight arguments feed six calls: the frequency pair and the amplitude pair are each
			// sent together.
			mRemoteApp.PulseSmoothing(smoothing);
			mRemoteApp.PulseRingSetting(ringset);
			mRemoteApp.PulseSensitivity(minsens);
			mRemoteApp.PulseRefFreq(fstart, fstop);
			mRemoteApp.PulseRefAmp(astart, astop);
			mRemoteApp.PulseRiseFallSet(risefall);
		}

		[Intercept("[:OSA]:PULSe:SEGment:SETup?")]
		public string GetPulseAnalysisParameters(string fullText, string argText, string commandText)
		{
			int smoothing = mRemoteApp.PulseSmoothingRead();
			int ringset = mRemoteApp.PulseRingSettingRead();
			double sensitivity = mRemoteApp.PulseSensitivityRead();
			double fstart = mRemoteApp.PulseRefFreqStart();
			double fstop = mRemoteApp.PulseRefFreqStop();
			double astart = mRemoteApp.PulseRefAmpStart();
			double astop = mRemoteApp.PulseRefAmpStop();
			int risefall = mRemoteApp.PulseRiseFallRead();

			// The eight values follow the setup argument order, so this reply can be fed back to
			// PULSe:SEGment:SETup.
			return smoothing.ToString() + "," + ringset.ToString() + "," + sensitivity.ToString() + "," + fstart.ToString() + "," + fstop.ToString() + "," + astart.ToString() + "," + astop.ToString() + "," + risefall.ToString();
		}


		[Intercept("[:OSA]:PULSe:SEGment:RUN")]
		public void RunPulseAnalysis(string fullText, string argText, string commandText, int channel)
		{
			mRemoteApp.RunPulseAnalysis(channel);
		}

		[Intercept("[:OSA]:PULSe:SEGment:DATA:CHAN:ALL?")]
		public string GetPulseAnalysisDataAll(string fullText, string argText, string commandText, int chanIndex, int parameter)
		{
			double[] result = mRemoteApp.GetPulseNumberDataAll(chanIndex, parameter);
			string str = "";
			for (int i = 0; i <= result.Length - 1; i++)
			{
				// This uses the same comma-terminated format as the CW list queries; an empty
				// result gives "".
				str = str + result[i].ToString() + ",";
			}

			return str;
		}

		[Intercept("[:OSA]:PULSe:SEGment:DATA:CHAN:IDX?")]
		public string GetPulseAnalysisDataIndex(string fullText, string argText, string commandText, int chanIndex, int parameter, int index)
		{
			double result = mRemoteApp.GetPulseNumberDataIndex(chanIndex, parameter, index);
			// The trailing comma matches the list replies, as in the CW index query.
			return result.ToString() + ",";
		}

		[Intercept("[:OSA]:PULSe:SEGment:DATA:CHAN:FILT?")]
		public string GetPulseAnalysisDataFiltered(string fullText, string argText, string commandText, int chanIndex, int parameter, int filtparameter, string opvalue, double lower, double upper)
		{
			double[] result = mRemoteApp.GetPulseData(chanIndex, parameter, filtparameter, opvalue, lower, upper);
			string str = "";
			for (int i = 0; i <= result.Length - 1; i++)
			{
				str = str + result[i].ToString() + ",";
			}

			return str;
		}
		#endregion
		#region CURSOR
		[Intercept("[:OSA]:CURSor:CONTrols:STATe")]
		public void EnableCursorsOnDisplay(string fullText, string argText, string commandText, string state)
		{
			string newState = state.ToUpper();

			// Any word other than "ON" disables the cursors.
			if (newState == "ON")
			{
				mRemoteApp.EnableCursorControls();
			}
			else
			{
				mRemoteApp.DisableCursorControls();
				// There is a fixed two-second blocking pause between hiding the cursor controls
				// and autoscaling the display.
				System.Threading.Thread.Sleep(2000);
				mRemoteApp.AutoscaleDisplay();
			}
		}

		[Intercept("[:OSA]:CURSor:CENTer")]
		public void CenterCursorsOnDisplay(string fullText, string argText, string commandText)
		{
			mRemoteApp.CenterCursors();
		}

		[Intercept("[:OSA]:CURSor:SELEct")]
		public void SelectCursor(string fullText, string argText, string commandText, int cursor)
		{
			// The caller numbers cursors from 1, and the remote index starts at 0, so cursor 1
			// becomes 0. The position queries below pass cursIndex without this shift.
			mRemoteApp.CursorSelect(cursor - 1);
		}

		[Intercept("[:OSA]:CURSor:POSition:X?")]
		public string GetCursorXValue(string fullText, string argText, string commandText, int cursIndex)
		{
			// The value is formatted with the current culture, like the other numeric replies.
			return mRemoteApp.CursorPositionXRead(cursIndex).ToString();
		}

		[Intercept("[:OSA]:CURSor:POSition:Y?")]
		public string GetCursorYValue(string fullText, string argText, string commandText, int cursIndex)
		{
			return mRemoteApp.CursorPositionYRead(cursIndex).ToString();
		}
		#endregion
		#region STATUS

		[Intercept("[:OSA]:STATus:ERRor?")]
		public string GetErrorStatus(string fullText)
		{
			return mRemoteApp.CheckErrorStatus();
		}

		[Intercept("[:OSA]:STATus:MESSages?")]
		public string GetStatusMessages(string fullText)
		{
			return mRemoteApp.CheckStatus();
		}
		#endregion

		#region ** COMMANDS


		[Intercept("*OPC?")]
		public string GetOPC(string fullText)
		{
			// The reply text is whatever ToString gives for the remote result; it is not mapped to
			// a numeric 1/0 here.
			return mRemoteApp.CheckOpComplete().ToString();
		}

		[Intercept("[:OSA]:STATus:ERRor:CLEAr")]
		public void ClearError(string fullText)
		{
			mRemoteApp.ClearErrorStatus();
		}

		[Intercept("[:OSA]:STATus:MESSages:CLEAr")]
		public void ClearStatusMessages(string fullText)
		{
			mRemoteApp.ClearStatusMsg();
		}

		/// <summary>
		/// *CLS clears only the operation-complete state. Errors and messages have their own CLEAr
		/// commands above.
		/// </summary>
		[Intercept("*CLS")]
		public void ClearOPCStatus(string fullText)
		{
			mRemoteApp.ClearOpComplete();
		}
		#endregion

	}
}
