/*
 * Assembles one crash report packet for a Unity app. The constructor stamps the api key, app
 * version, protocol version and a time-based instance id. SetErrorLog records the error text and
 * stack. GetPacketData fills device, screen, network and locale fields and writes a plain-text
 * dump of app, device, graphics and hardware info. It then adds platform extras, read on Android
 * through a cached Java plugin, and a list of loaded textures sorted by memory size. All steps
 * write into one PacketProtocol owned by the builder, and GetPacketData returns that same object,
 * not a copy.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace TELRIFEN
{
	/// <summary>
	/// Expected order is construct, SetErrorLog, then GetPacketData. GetPacketData never touches
	/// the error fields, so a packet read without SetErrorLog keeps their defaults of "" and 0.
	/// </summary>
	internal class PacketBuilder
	{
	    private PacketProtocol packetProtocol = new PacketProtocol();
		/// <summary>
		/// Static, so every builder shares them: the Android plugin and the activity it was given
		/// are fetched once and reused by later packets.
		/// </summary>
		private static AndroidJavaObject androidExtendPlugin = null;
		private static AndroidJavaObject androidContext = null;
	    /// <summary>
	    /// Unix epoch in UTC, the base that GetInstanceID counts from.
	    /// </summary>
	    private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	    /// <summary>
	    /// The api key and app version are read once here. Later changes in TELRIFENLogger don't
	    /// reach this packet, except through the Android fallback for an empty app version.
	    /// </summary>
	    public PacketBuilder(int TELRIFENVersion)
	    {
	        packetProtocol.exception.apikey = TELRIFENLogger.GetApiKey();
	        packetProtocol.exception.appversion = TELRIFENLogger.GetAppVersion();
	        packetProtocol.version = TELRIFENVersion;
	        // Taken once here, so the id stays fixed for this builder however often GetPacketData
	        // runs.
	        packetProtocol.instance.id = GetInstanceID();
	    }
	    
        /// <summary>
        /// stackTrace and userLogs must be non-null, since Replace and Length would throw
        /// NullReferenceException on null. type becomes the tag and logString the error name.
        /// </summary>
        public void SetErrorLog(string logString, string stackTrace, string userLogs, string type)
        {
            packetProtocol.exception.tag = type;
			// Turns each "()" into ":", so "Foo.Bar () (at Assets/X.cs:42)" becomes "Foo.Bar : (at
			// Assets/X.cs:42)". The stored callstack and errorclassname both get this edited text.
			stackTrace = stackTrace.Replace("()", ":");
			
			packetProtocol.exception.callstack = stackTrace;
			// The banner and user logs are appended only when userLogs is non-empty; otherwise
			// callstack is just the edited stack trace.
			if (userLogs.Length > 0){
				packetProtocol.exception.callstack += "\n\t ===== USER LOGS ===== \n\t";
				packetProtocol.exception.callstack += userLogs;
			}
			packetProtocol.exception.errorname = logString;
			packetProtocol.exception.errorclassname = stackTrace;
			
			// Matches a colon, digits and a closing parenthesis, and only the first match counts.
			// In the example above ":42)" gives linenum 42, and a trace with no such pattern gives
			// -1.
			Regex rx = new Regex(@"(:)(\d+)(\))", RegexOptions.IgnoreCase);
			Match m = rx.Match(stackTrace);
			if (m.Success) {
				packetProtocol.exception.linenum = Convert.ToInt32(m.Groups[2].Value); 
			} else {
				packetProtocol.exception.linenum = -1;
			}
        }

        /// <summary>
        /// Each call re-reads the live device state, so the packet reflects the moment it is read,
        /// not the moment of SetErrorLog.
        /// </summary>
        public PacketProtocol GetPacketData()
        {
            packetProtocol.exception.sdkversion = Application.unityVersion;
            packetProtocol.exception.locale = Application.systemLanguage.ToString();
			// Local time, not UTC, and the string carries no zone.
			packetProtocol.exception.datetime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            packetProtocol.exception.device = SystemInfo.deviceModel;
            packetProtocol.exception.osversion = SystemInfo.operatingSystem;
            // At most one of wifion and mobileon is 1, because reachability has a single value,
            // and both are 0 when offline.
            packetProtocol.exception.wifion = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? 1 : 0;
	        packetProtocol.exception.mobileon = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? 1 : 0;
            packetProtocol.exception.scrwidth = Screen.width;
            packetProtocol.exception.scrheight = Screen.height;
            // Screen.dpi feeds both axes, so xdpi always equals ydpi.
            packetProtocol.exception.xdpi = Screen.dpi;
            packetProtocol.exception.ydpi = Screen.dpi;
            packetProtocol.exception.scrorientation = ScreenOrientationCode.GetOrientationCode();
            packetProtocol.exception.lastactivity = Application.loadedLevelName;
            packetProtocol.exception.country = SystemLanguageToCountryCode.GetCountryCode(Application.systemLanguage);
            
            StringBuilder sb = new StringBuilder();
            
            sb.Append("===== App Info ===== \n");
            sb.AppendFormat("Platform:{0} \n" ,Application.platform);
            // Looks up the name of the active quality level by its index in QualitySettings.names.
            sb.AppendFormat("Quality:{0} \n", QualitySettings.names[QualitySettings.GetQualityLevel()]);
            sb.AppendFormat("FrameRate:{0} \n", Application.targetFrameRate);
            sb.AppendFormat("DataPath:{0} \n", Application.dataPath);
            sb.AppendFormat("TemporaryCachePath:{0} \n", Application.temporaryCachePath);
            sb.AppendFormat("PersistentDataPath:{0} \n", Application.persistentDataPath);
            sb.AppendFormat("StreamingAssetsPath:{0} \n", Application.streamingAssetsPath);
            
            sb.Append("===== Device Info ===== \n");
            sb.AppendFormat("DeviceModel:{0} \n", SystemInfo.deviceModel );
            sb.AppendFormat("DeviceName:{0} \n", SystemInfo.deviceName);
            sb.AppendFormat("DeviceType:{0} \n", SystemInfo.deviceType);
            sb.AppendFormat("OperatingSystem:{0} \n", SystemInfo.operatingSystem);
            sb.AppendFormat("ProcessorCount:{0} \n", SystemInfo.processorCount);
            sb.AppendFormat("ProcessorType:{0} \n", SystemInfo.processorType);
            sb.AppendFormat("SystemMemorySize:{0} \n", SystemInfo.systemMemorySize);
            
            sb.Append("===== Graphic Info ===== \n");
            sb.AppendFormat("GraphicsDeviceID:{0} \n", SystemInfo.graphicsDeviceID );
            sb.AppendFormat("GraphicsDeviceName:{0} \n", SystemInfo.graphicsDeviceName);
            sb.AppendFormat("GraphicsDeviceVendor:{0} \n", SystemInfo.graphicsDeviceVendor);
            sb.AppendFormat("GraphicsDeviceVersion:{0} \n", SystemInfo.graphicsDeviceVersion);
            sb.AppendFormat("SupportRenderTargetCount:{0} \n", SystemInfo.supportedRenderTargetCount);
            sb.AppendFormat("npotSupport:{0} \n", SystemInfo.npotSupport);
            
            sb.Append("===== HardWare Info ===== \n");
            sb.AppendFormat("Supports3DTextures:{0} \n", SystemInfo.supports3DTextures);
            sb.AppendFormat("SupportsAccelerometer:{0} \n", SystemInfo.supportsAccelerometer);
            sb.AppendFormat("SupportsComputeShaders:{0} \n", SystemInfo.supportsComputeShaders);
            sb.AppendFormat("SupportsGyroscope:{0} \n", SystemInfo.supportsGyroscope);
            sb.AppendFormat("SupportsImageEffects:{0} \n", SystemInfo.supportsImageEffects);
            sb.AppendFormat("SupportsInstancing:{0} \n", SystemInfo.supportsInstancing);
            sb.AppendFormat("SupportsLocationService:{0} \n", SystemInfo.supportsLocationService);
            sb.AppendFormat("SupportsRenderTextures:{0} \n", SystemInfo.supportsRenderTextures);
            sb.AppendFormat("SupportsRenderToCubeMap:{0} \n", SystemInfo.supportsRenderToCubemap);
            sb.AppendFormat("SupportsShadows:{0} \n", SystemInfo.supportsShadows);
            sb.AppendFormat("SupportsStencil:{0} \n", SystemInfo.supportsStencil);
            sb.AppendFormat("SupportsVibration:{0} \n", SystemInfo.supportsVibration);
			
			// Assigned, not appended, so a second call rebuilds the dump instead of doubling it.
			// The platform and texture steps below append to it.
			packetProtocol.console_log.data = sb.ToString();
				
			
			// Runs after the generic fields, so on Android the plugin's values replace ones read
			// from SystemInfo, such as osversion. Platforms not listed get no extras.
			switch (Application.platform){
				case RuntimePlatform.Android:
					SetAndroidPacket();
					break;
				case RuntimePlatform.IPhonePlayer:
					SetIphonePacket();
					break;
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
					SetWebPlayerPacket();
					break;
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.OSXDashboardPlayer:
					SetStandAlonePacket();
					break;
			}
			
			// An empty string means the texture scan threw, and the section is skipped. With no
			// textures at all the scan still returns "Total:0KB", so the banner is written.
			string textureInfo = GetTextureInfo ();
			if (textureInfo.Length > 0){
				packetProtocol.console_log.data += "\n\t ===== Texture Info ===== \n\t";
				packetProtocol.console_log.data += textureInfo;
			}
			return packetProtocol;
        }
		
		private void SetAndroidPacket(){
			// Initialisation runs only while the static plugin is still null. The current activity
			// is passed to it once, through setContext.
			if (androidExtendPlugin == null) {
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					androidContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				}
				using (AndroidJavaClass jc = new AndroidJavaClass("io.telrifen.unity.plugin.Collector")) {
					if(jc!=null){
						androidExtendPlugin = jc.CallStatic<AndroidJavaObject>("getInstance");
						androidExtendPlugin.Call("setContext",androidContext);
					}
				}
			}
			
			if (androidExtendPlugin != null) {
				// The plugin's app version is used only when TELRIFENLogger's current value is
				// empty, and it replaces the value captured in the constructor.
				if (TELRIFENLogger.GetAppVersion().Equals("")){
					packetProtocol.exception.appversion = androidExtendPlugin.Call<String> ("getAppVersion");
				}
				packetProtocol.exception.osversion = androidExtendPlugin.Call<String>("getOSVersion");
				packetProtocol.exception.gpson = androidExtendPlugin.Call<Boolean>("getGPS") ? 1 : 0;
				packetProtocol.exception.batterylevel = androidExtendPlugin.Call<int>("getBatteryLevel");
				packetProtocol.exception.availsdcard = androidExtendPlugin.Call<int>("getAvailableExternalMemorySize");
				packetProtocol.exception.rooted = androidExtendPlugin.Call<Boolean>("checkRoot") ? 1 : 0;
				packetProtocol.exception.appmemtotal = androidExtendPlugin.Call<int>("getTotalMemory");
				packetProtocol.exception.appmemfree = androidExtendPlugin.Call<int>("getFreeMemory");
				packetProtocol.exception.appmemmax = androidExtendPlugin.Call<int>("getMaxMemory");
				packetProtocol.exception.kernelversion = androidExtendPlugin.Call<String>("getLinuxKernelVersion");
				packetProtocol.exception.sysmemlow = androidExtendPlugin.Call<Boolean>("getSystemLowMemory") ? 1 : 0;
			}
			StringBuilder sb = new StringBuilder();
			packetProtocol.console_log.data += sb.ToString();
		}
		
		private void SetIphonePacket(){
			StringBuilder sb = new StringBuilder();
			packetProtocol.console_log.data += sb.ToString();
		}
		private void SetStandAlonePacket(){
			StringBuilder sb = new StringBuilder();
			packetProtocol.console_log.data += sb.ToString();
		}
		
		private void SetWebPlayerPacket(){
            StringBuilder sb = new StringBuilder();
            
            // Adds the web player's page URL, source value and security host URL to the dump.
            sb.AppendFormat("URL:{0} \n" ,Application.absoluteURL);
            sb.AppendFormat("srcValue:{0} \n" ,Application.srcValue);
            sb.AppendFormat("securityURL:{0} \n" ,Application.webSecurityHostUrl);
			
			packetProtocol.console_log.data += sb.ToString();
		}

	    private string GetInstanceID()
	    {
	        // Milliseconds since the epoch: 1.5 seconds after it gives "1500". Builders made
	        // within the same millisecond get equal ids.
	        long milliseconds = (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
            return milliseconds.ToString();
	    }
		
		/// <summary>
		/// Sorts keys largest first. Compare never returns 0, so SortedList.Add keeps textures that
		/// share a size instead of throwing on a duplicate key.
		/// </summary>
		public class DescendingComparer:IComparer<int>{  
			public int Compare(int x, int y){
				if(x > y)  
					return -1;
				return 1;
			}
		}
		/// <summary>
		/// Lists each loaded texture with its instance id, name and runtime memory size, largest
		/// first, then a total in kilobytes. Any exception during the scan yields an empty string.
		/// </summary>
		string GetTextureInfo()
		{

            StringBuilder sb = new StringBuilder();
			
			try {
				int textureTotalSize = 0;

				Texture[] textures = (Texture[]) Resources.FindObjectsOfTypeAll(typeof (Texture)); 

				SortedList<int, string> sortlist = new SortedList<int, string>(new DescendingComparer());
				
				for (int i = 0; i < textures.Length; ++i){
					// Textures whose name starts with "d_" are left out of both the list and the
					// total.
					if(!textures[i].name.StartsWith("d_")){
						int size = Profiler.GetRuntimeMemorySize(textures[i]);
						textureTotalSize += size;
						string info = String.Format("[{0}]{1} Size:{2}B \n", textures[i].GetInstanceID(), textures[i].name, size);

						sortlist.Add(size, info);
					}
				}
				
				foreach(string val in sortlist.Values){
					sb.Append(val);
				}
				
				// Integer division drops the remainder: a total of 5,000 bytes gives "Total:4KB".
				sb.Append(String.Concat("Total:",textureTotalSize/1024 ,"KB"));
			
			} catch (Exception) {
				return "";
			}
			return sb.ToString ();
		}
	}
}
