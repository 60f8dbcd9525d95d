/*
 * Writes any object to a .dat file under Application.persistentDataPath with BinaryFormatter and
 * reads it back cast to T; Serialize is an extension, so obj.Serialize("save") writes save.dat.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;


public static class Serializer
{
	static Serializer()
	{
		// The static constructor sets this once, before the first Serialize or Deserialize call
		// runs.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
	public static void Serialize( this object objectToBeSerialized, string streamName)
	{
		BinaryFormatter bf = new BinaryFormatter();
		// FileMode.Create replaces an existing file of the same name.
		using (FileStream fileStream = new FileStream(Application.persistentDataPath + "/"+streamName+".dat", FileMode.Create))
		{
			bf.Serialize(fileStream, objectToBeSerialized);
		}
	}
	public static T Deserialize<T>( string streamName)
	{
		// FileMode.Open throws if the file does not exist yet.
		using (FileStream fileStream = new FileStream( Application.persistentDataPath + "/"+streamName+".dat", FileMode.Open))
		{
			BinaryFormatter bf = new BinaryFormatter();
			return (T)bf.Deserialize(fileStream);
		}
	}
}
