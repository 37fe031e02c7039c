using UnityEngine;
using System;
using System.Text.Json;

namespace TELRIFEN
{
	/// <summary>
	/// The library's start: Init keeps the api key and app version and hooks the engine's log.
	/// Each error or exception logged then becomes one report, built by PacketBuilder and handed
	/// on as JSON to ReportBuilt.
	/// </summary>
	public static class TELRIFENLogger
	{
		private const int TELRIFENVersion = 1;
		private static string apiKey = "";
		private static string appVersion = "";
		private static bool reporting;

		/// <summary>Receives each report built; the sender subscribes here.</summary>
		public static event Action<string> ReportBuilt;

		public static void Init(string key, string version)
		{
			apiKey = key ?? "";
			appVersion = version ?? "";
			Application.logMessageReceived -= HandleLog;
			Application.logMessageReceived += HandleLog;
		}

		public static string GetApiKey()
		{
			return apiKey;
		}

		public static string GetAppVersion()
		{
			return appVersion;
		}

		private static void HandleLog(string logString, string stackTrace, LogType type)
		{
			// A report's own logging must not start another report.
			if (reporting || (type != LogType.Error && type != LogType.Exception))
			{
				return;
			}
			reporting = true;
			try
			{
				PacketBuilder builder = new PacketBuilder(TELRIFENVersion);
				builder.SetErrorLog(logString, stackTrace ?? "", "", type.ToString());
				PacketProtocol packet = builder.GetPacketData();
				if (ReportBuilt != null)
				{
					ReportBuilt(JsonSerializer.Serialize(packet, new JsonSerializerOptions { IncludeFields = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
				}
			}
			finally
			{
				reporting = false;
			}
		}
	}
}
