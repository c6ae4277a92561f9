/*
 * Round-trips a subclass's state through a binary file: Save creates a fresh T, has Prepare fill
 * it and serializes it, and Load deserializes a T and has Restore apply it.
 */
using System;
using System.IO;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// ファイルにクラス内データを保存し、クラスを復元するクラスです。
	/// </summary>
	[Serializable]
	public abstract class SaveData<T>
		where T : SaveData<T>, new()
	{
		protected abstract void Prepare();

		protected abstract void Restore();

		public static void Save(string fileName)
		{
			T saveData = new T();
			saveData.Prepare();
			using (FileStream fs = new FileStream(fileName, FileMode.Create))
			{
				ObjectSerializer<T>.Save(fs, saveData);
			}
		}

		public static void Load(string fileName)
		{
			T saveData;
			using (FileStream fs = new FileStream(fileName, FileMode.Open))
			{
				saveData = ObjectSerializer<T>.Load(fs);
			}
			// Restore runs only after the file stream has been closed.
			saveData.Restore();
		}
	}
}
