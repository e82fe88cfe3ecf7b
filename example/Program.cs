// The start: loads Menu, then reads the commands from standard input, one per line.
using System;

static class Program
{
	static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
	}
}
