// The Creator simulator stand-in as a program: CreatorSimulator CONFIG.json [PORT] serves the toy that
// CONFIG describes at http://127.0.0.1:PORT (8765 unless given) and reads typed commands (see README).
using System;
using System.IO;

namespace CreatorSimulator
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !File.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: CreatorSimulator CONFIG.json [PORT]");
				return 2;
			}
			using (Simulator simulator = new Simulator(File.ReadAllText(args[0])))
			{
				simulator.Start(args.Length > 1 ? int.Parse(args[1]) : 8765);
				Console.WriteLine("Creator simulator at " + simulator.address + ", toy " + args[0] + "; commands: " + Simulator.USAGE + ", quit");
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
					if (line.Trim().Length > 0 && !line.Trim().StartsWith("#"))
						Console.WriteLine(simulator.Command(line));
			}
			return 0;
		}
	}
}
