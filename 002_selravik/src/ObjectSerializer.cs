using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// シリアライズを行うメソッドの機能を提供します。このクラスは静的です。
	/// </summary>
	/// <typeparam name="T">シリアライズが可能な型です。</typeparam>
	public static class ObjectSerializer<T>
	{
		/// <summary>
		/// シリアライズに用いられるフォーマッタです。
		/// </summary>
		private static BinaryFormatter formatter;

		/// <summary>
		/// ObjectSerializer<T>クラスのメソッドを使えるようにします。
		/// </summary>
		static ObjectSerializer()
		{
			// The static constructor runs once per closed type T, so each T has one formatter
			// shared by all calls.
			formatter = new BinaryFormatter();
		}

		/// <summary>
		/// オブジェクトをファイルにシリアライズして保存します。
		/// </summary>
		/// <param name="fileName">保存先のファイル名です。</param>
		/// <param name="obj">シリアライズするオブジェクトです。</param>
		[Obsolete]
		public static void SaveFile(string fileName, T obj)
		{
			// FileMode.Create replaces an existing file or creates a new one.
			using (FileStream fs = new FileStream(fileName, FileMode.Create))
			{
				formatter.Serialize(fs, obj);
			}// using
		}// func

		/// <summary>
		/// ファイルに保存されたデータから、オブジェクトを復元して返します。
		/// </summary>
		/// <param name="fileName">読み込み先のファイル名です。</param>
		/// <returns>再構築されたオブジェクトです。</returns>
		[Obsolete]
		public static T LoadFile(string fileName)
		{
			// FileMode.Open throws FileNotFoundException if the file does not exist.
			using (FileStream fs = new FileStream(fileName, FileMode.Open))
			{
				// The cast throws InvalidCastException if the stored object is not a T.
				return (T)formatter.Deserialize(fs);
			}// using
		}// func

		/// <summary>
		/// オブジェクトをストリームにシリアライズして保存します。
		/// </summary>
		/// <param name="stream">保存先のストリームです。</param>
		/// <param name="obj">シリアライズするオブジェクトです。</param>
		public static void Save(Stream stream, T obj)
		{
			// The stream is not closed here; the caller owns it, and writing starts at its current
			// position.
			formatter.Serialize(stream, obj);
		}// func

		/// <summary>
		/// ストリームに保存されたデータから、オブジェクトを復元して返します。
		/// </summary>
		/// <param name="stream">読み込み先のストリームです。</param>
		/// <returns>再構築されたオブジェクトです。</returns>
		public static T Load(Stream stream)
		{
			return (T)formatter.Deserialize(stream);
		}// func
	}// class
}// namespace
