// Remakes the binary data files under Assets/StreamingAssets from the readable sources kept beside
// them, with the game's own code: data/<T>.json (a list of the master-data class T) gives
// data/<T>.bytes (a mission's own map, data/MapBaseDataSet<suffix>.json, is a MapBaseDataSet list),
// data/nodesystem.json and the other node files give data/<name>.dat (through BinaryLoad.LoadFromJson),
// and scenario/<name>.txt gives scenario/<name>.bytes (through AvgTxtDecoder); all are written with
// BinaryLoad.SaveToBinaryFileZip.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AvgSystem;
using RootManagers;

static class Program
{
	static int Main(string[] args)
	{
		string assets = Path.GetFullPath(args.Length > 0 ? args[0] : "Assets");
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", assets);
		string data = Path.Combine(assets, "StreamingAssets", "data");
		Type[] types = typeof(GameDatas).Assembly.GetTypes();
		MethodInfo loadList = typeof(BinaryLoad).GetMethod("LoadFromJsonList");
		foreach (string json in Directory.GetFiles(data, "*.json").OrderBy(f => f, StringComparer.Ordinal))
		{
			string name = Path.GetFileNameWithoutExtension(json);
			Type type = types.FirstOrDefault(t => t.Name == (name == "ScriptEventDataSet" ? "ScriptEventData" : name.StartsWith("MapBaseDataSet") ? "MapBaseDataSet" : name));
			object obj;
			string output;
			if (type != null)
			{
				obj = loadList.MakeGenericMethod(type).Invoke(null, new object[] { json });
				output = Path.Combine(data, name + ".bytes");
			}
			else
			{
				obj = name == "nodesystem" ? (object)BinaryLoad.LoadFromJson<NodeEditSystemData>(json) : BinaryLoad.LoadFromJson<NodeEditDataSave>(json);
				output = Path.Combine(data, name + ".dat");
			}
			BinaryLoad.SaveToBinaryFileZip(obj, output);
			Console.WriteLine(json + " -> " + output);
		}
		string scenario = Path.Combine(assets, "StreamingAssets", "scenario");
		foreach (string txt in Directory.Exists(scenario) ? Directory.GetFiles(scenario, "*.txt") : new string[0])
		{
			string output = Path.ChangeExtension(txt, ".bytes");
			BinaryLoad.SaveToBinaryFileZip(new AvgTxtDecoder().getDecodeExec(txt), output);
			Console.WriteLine(txt + " -> " + output);
		}
		return 0;
	}
}
