/*
 * Deep-copies a value by serializing it into memory with BinaryFormatter, rewinding the stream and
 * deserializing it, so every object in the graph must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class CloneObj
{
	public static T CloneObject<T>(T source)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, source);
			stream.Position = 0;
			return (T)formatter.Deserialize(stream);
		}
	}

}
