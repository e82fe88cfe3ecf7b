// Stand-in for the Android Native plug-in's Google Analytics: prints each view and event instead of sending it.
using System;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Console.WriteLine("Analytics: tracking started"); }
	public void SendView(string screen) { Console.WriteLine("Analytics: view " + screen); }
	public void SendEvent(string category, string action, string label) { Console.WriteLine("Analytics: event " + category + "/" + action + "/" + label); }
}
