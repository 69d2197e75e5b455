// A stand-in for the vmware-mount command-line tool, which isn't on this machine. It keeps the
// drive mappings in a plain text file beside itself, a line "X: path" each, and does what vmount
// calls it for: list the mappings, map a disk file to a drive letter, delete a mapping.
using System;
using System.Collections.Generic;
using System.IO;

static class VmwareMount
{
	static int Main(string[] args)
	{
		string store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-mount.mappings");
		SortedDictionary<string, string> maps = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		if (File.Exists(store))
			foreach (string line in File.ReadAllLines(store))
				maps[line.Substring(0, 2)] = line.Substring(3);

		if (args.Length == 0)
		{
			Console.WriteLine("Drive    Virtual disk");
			foreach (KeyValuePair<string, string> map in maps)
				Console.WriteLine((map.Key + "\\").PadRight(9) + map.Value);
			return 0;
		}
		if (args.Length == 3 && IsDrive(args[0]) && args[2].ToLower() == "/y")
		{
			if (!File.Exists(args[1]))
				return Refuse("cannot open the virtual disk " + args[1]);
			if (maps.ContainsKey(args[0]))
				return Refuse("drive " + args[0] + " is already mapped");
			maps[args[0].ToUpper()] = Path.GetFullPath(args[1]);
			Console.WriteLine("mapped " + args[1] + " to " + args[0]);
		}
		else if (args.Length == 3 && args[0].ToLower() == "/d" && args[1].ToLower() == "/f" && IsDrive(args[2]))
		{
			if (!maps.Remove(args[2]))
				return Refuse("drive " + args[2] + " is not mapped");
			Console.WriteLine("deleted the mapping of " + args[2]);
		}
		else
			return Refuse("usage: vmware-mount [X: \"disk.vmdk\" /y | /d /f X:]");

		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> map in maps)
			lines.Add(map.Key + " " + map.Value);
		File.WriteAllLines(store, lines.ToArray());
		return 0;
	}

	static bool IsDrive(string arg)
	{
		return arg.Length == 2 && char.IsLetter(arg[0]) && arg[1] == ':';
	}

	static int Refuse(string message)
	{
		Console.WriteLine(message);
		return 1;
	}
}
