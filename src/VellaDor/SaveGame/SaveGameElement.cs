using System.IO;
using FlatBuffers;
using UnityEngine;

namespace Vellador.SaveGame
{
	/// <summary>
	/// A part of the save that writes itself as a FlatBuffers table of type T, to a file under
	/// Application.persistentDataPath.
	/// </summary>
	public abstract class SaveGameElement<T> where T : Table
	{
		public abstract Offset<T> ToFlatBuffersOffset(FlatBufferBuilder fbb);

		public abstract T ToFlatBuffersData(ByteBuffer bb);

		public abstract void LoadFromFlatBuffersData(T data);

		/// <summary>
		/// Writes the whole element to the file; fileName is one of the "/name.flatbuffers" keys.
		/// </summary>
		public void SaveToFile(string fileName)
		{
			var fbb = new FlatBufferBuilder(1024);
			fbb.Finish(ToFlatBuffersOffset(fbb).Value);
			File.WriteAllBytes(Application.persistentDataPath + fileName, fbb.SizedByteArray());
		}

		/// <summary>
		/// Loads the element from the file; false when no file was saved yet.
		/// </summary>
		public bool LoadFromFile(string fileName)
		{
			string path = Application.persistentDataPath + fileName;
			if (!File.Exists(path))
				return false;
			LoadFromFlatBuffersData(ToFlatBuffersData(new ByteBuffer(File.ReadAllBytes(path))));
			return true;
		}
	}
}
