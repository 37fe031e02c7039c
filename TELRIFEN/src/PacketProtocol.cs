/*
 * Plain data classes holding one report: the protocol version, an exception record with error,
 * device and app fields, a console text dump and an instance id. PacketBuilder fills them, and
 * every field starts as "", 0 or an empty object, so none starts null.
 */
using System.Collections.Generic;

namespace TELRIFEN
{
    internal class PacketProtocol
    {
		public int version;
        public ExceptionData exception = new ExceptionData();
        public ConsoleLogData console_log = new ConsoleLogData();
        public InstanceData instance = new InstanceData();
    }

    internal class ExceptionData
    {
        public string sdkversion = "";
        public string locale = "";
        public string tag = "";
        public string callstack = "";
        public string apikey ="";
        public string datetime ="";
        public string device ="";
        public string country ="";
        public string errorname ="";
        public string errorclassname ="";
		public string appversion ="";
		public string osversion ="";
		public string kernelversion ="";
		public string lastactivity ="";
        public int rank = 0;
        /// <summary>
        /// -1 when the edited stack trace has no ":digits)" match, and 0 when SetErrorLog never
        /// ran.
        /// </summary>
        public int linenum = 0;
		/// <summary>
		/// Flags are stored as ints, 1 for true and 0 for false, as are rooted and sysmemlow.
		/// </summary>
		public int gpson = 0;
        public int wifion = 0;
        public int mobileon = 0;
        public int scrwidth = 0;
        public int scrheight = 0;
        public int batterylevel = 0;
        public int availsdcard = 0;
        public int rooted = 0;
        public int appmemtotal = 0;
		public int appmemfree = 0;
        public int appmemmax = 0;
        public float xdpi = 0;
        public float ydpi = 0;
        public int scrorientation = 0;
		public int sysmemlow = 0;
        public List<EventPathsData> eventpaths = new List<EventPathsData>();
    }
    
    internal class EventPathsData
    {
        public string datetime ="";
        public string classname ="";
        public string methodname ="";
        public string label ="";
        public int linenum = 0;
    }
    
    internal class ConsoleLogData
    {
        /// <summary>
        /// Multi-line text under banner headings, built in stages by GetPacketData.
        /// </summary>
        public string data ="";
    }
    
    internal class InstanceData
    {
        /// <summary>
        /// Milliseconds since the Unix epoch, as a decimal string.
        /// </summary>
        public string id ="";
    }
}
