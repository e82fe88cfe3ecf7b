// Stand-in for the UniRate plug-in (asks the player to rate the app), written from how Hero Tower's scripts call
// it. Not UniRate's code: it prints the request or prompt; nothing here raises its three events.
using System;

public class UniRate
{
	public delegate void OnUserAttemptToRateDelegate();
	public delegate void OnUserDeclinedToRateDelegate();
	public delegate void OnUserWantReminderToRateDelegate();

	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
	public event OnUserDeclinedToRateDelegate OnUserDeclinedToRate;
	public event OnUserWantReminderToRateDelegate OnUserWantReminderToRate;

	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }

	public void RateIfNetworkAvailable() { Console.WriteLine("UniRate: rate request"); }
	public void PromptIfNetworkAvailable() { Console.WriteLine("UniRate: rate prompt"); }
}
