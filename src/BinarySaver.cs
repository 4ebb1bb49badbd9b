using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Keeps an object in a file with the BinaryFormatter. Load answers null when there is no file or
/// it cannot be read, so the callers fall back to their defaults.
/// </summary>
public static class BinarySaver
{
#pragma warning disable SYSLIB0011
	public static void Save(object obj, string path)
	{
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir))
			Directory.CreateDirectory(dir);
		using (FileStream stream = File.Create(path))
			new BinaryFormatter().Serialize(stream, obj);
	}

	public static object Load(string path)
	{
		if (!File.Exists(path))
			return null;
		try
		{
			using (FileStream stream = File.OpenRead(path))
				return new BinaryFormatter().Deserialize(stream);
		}
		catch (System.Exception e)
		{
			UnityEngine.Debug.LogWarning("Cannot read " + path + ": " + e.Message);
			return null;
		}
	}
#pragma warning restore SYSLIB0011
}
