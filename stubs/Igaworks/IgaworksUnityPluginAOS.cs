// Stand-in for the IGAWorks Android analytics plug-in: prints the session changes.
using System;

namespace IgaworksUnityAOS
{
public class IgaworksUnityPluginAOS
{
	public class Common
	{
		public static void startSession() { Console.WriteLine("[analytics] session started"); }
		public static void endSession() { Console.WriteLine("[analytics] session ended"); }
	}
}
}
