using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System;


public class Serialization
{
	/// <summary>
	/// Both fields are static and reset on each call, so they describe only the latest
	/// deserialization.
	/// </summary>
	public static bool dataIsNull = false;
	public static String error;
	public GameSaveStruct deserialization(byte[] data)
	{
				
		dataIsNull = false;
		GameSaveStruct newData = new GameSaveStruct();
		

				
		BinaryFormatter deSerializer=new BinaryFormatter();
		deSerializer.Binder = new SaveTypeBinder();
		
		// Any failure, including null data, is caught. The caller then gets an empty
		// GameSaveStruct and dataIsNull is true.
		try {
				using (MemoryStream stream = new MemoryStream(data)) {
						newData = (GameSaveStruct)deSerializer.Deserialize (stream);
				}
		} catch (Exception ex) {
				error = ex.Message;
				dataIsNull = true;
				
		}
				
		return newData;
		
	}
	
	
	
	
	public byte[] serialization(GameSaveStruct newData)
	{
		// Writing needs no binder, since the binder only limits what reading may build.
		BinaryFormatter Serializer = new BinaryFormatter ();
		byte[] array;
		using (MemoryStream stream = new MemoryStream ()) {
			Serializer.Serialize (stream, newData);
			array = stream.ToArray ();
		}

		return array;
	}
	
	// The bytes may come from the cloud: only the save's own type is built from them, and any
	// other type they name is refused before it is made.
	class SaveTypeBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// The match is on the full type name only, and the assembly name is ignored.
			if (typeName == typeof(GameSaveStruct).FullName) return typeof(GameSaveStruct);
			throw new SerializationException("Not a save type: " + typeName);
		}
	}


}
