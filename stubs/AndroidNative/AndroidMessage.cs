// Stand-in for the Android Native plug-in's native message dialog: prints its title and text.
using System;

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Console.WriteLine("Message: " + title + ": " + message);
		return new AndroidMessage();
	}
}
