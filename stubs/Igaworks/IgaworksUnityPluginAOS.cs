// Stand-in for the IGAWorks Android analytics plug-in: prints the session changes.
using System;

namespace IgaworksUnityAOS
{
public class IgaworksUnityPluginAOS
{
	public class Common
	{
		public static bool InSession { get; private set; }
		public static void startSession() { InSession = true; Console.WriteLine("[analytics] session started"); }
		public static void endSession() { InSession = false; Console.WriteLine("[analytics] session ended"); }
	}
}
}
