using System;
using System.Collections.Generic;

namespace VelvaLin.GameFramework
{
	/// <summary>
	/// 確率リストを表す、List<T>のような汎用的なコレクションです。
	/// </summary>
	/// <typeparam name="T">コレクションの要素の型です。 </typeparam>
	public class ProbabilisticList<T>
	{
		/// <summary>
		/// 各要素の確率を格納するディクショナリの参照です。
		/// </summary>
		private Dictionary<T, double> probabilityList;

		/// <summary>
		/// すべての要素の確率値の総和を格納するフィールドです。
		/// </summary>
		private double totalProbability;

		/// <summary>
		/// ロックのために使うオブジェクトの参照です。
		/// </summary>
		private object lockObject;

		/// <summary>
		/// ProbabilisticList<T>クラスのインスタンスを初期化します。
		/// </summary>
		public ProbabilisticList()
		{
			// リストの初期化
			this.probabilityList = new Dictionary<T, double>();

			// 確率値の総和を0で初期化
			this.totalProbability = 0;

			// ロックオブジェクトの初期化
			this.lockObject = new object();
		}

		/// <summary>
		/// 指定したitemの確率値を取得または設定します。
		/// </summary>
		/// <param name="item">確率を取得または設定するインスタンスです。 </param>
		/// <returns>itemの確率値です。</returns>
		/// <remarks>
		/// この項目が設定される確率値は0以上でなくてはなりません。
		/// </remarks>
		public double this[T item]
		{
			// Unregistered items read as 0, matching how the setter removes items set to 0.
			get
			{
				// 排他制御を開始
				lock (this.lockObject)
				{
					// 確率リストにitemが登録されているなら、その確率値を返す
					if (this.probabilityList.ContainsKey(item)) return this.probabilityList[item];
					else return 0;
				}// lock
			}
			set
			{
				// 排他制御を開始
				lock (this.lockObject)
				{
					// item の以前の確率値を取得(登録されていない場合は0)
					double previous = 0;
					// Only items with a nonzero value are kept in the dictionary, and
					// totalProbability always tracks their sum.
					if (this.probabilityList.ContainsKey(item)) previous = this.probabilityList[item];

					// 設定値と一致していたら何もしない
					if (previous == value) return;

					// 総和を再計算
					this.totalProbability -= previous;
					// The running sum is adjusted by the difference instead of summing all entries
					// again.
					this.totalProbability += value;

					// item の確率値を設定値に置き換え
					if (value != 0)
						this.probabilityList[item] = value;
					else
						this.probabilityList.Remove(item);
				}// lock
			}
		}// prop

		/// <summary>
		/// 現在の確率リストから、確率に従った要素を取得して返します。
		/// </summary>
		/// <returns>確率リストに従った要素です。</returns>
		/// <remarks>
		/// 確率値の総和が1であることは保証されていません。可能な要素のうちから等しい確率で取得したいなら、返す要素に0以上の等しい確率値を設定しておきます。
		/// </remarks>
		/// <exception cref="System.Exception">
		/// リストから項目を取得できない場合に発生する例外です。確率値の総和が0の場合に発生します。
		/// </exception>
		public T GetRandomItem()
		{
			// 排他制御を開始
			lock (this.lockObject)
			{
				// 乱数列と現在検索されている区域を初期化
				double random = this.totalProbability * Random.GetDouble();
				// Each item owns an interval as wide as its value. For example, with A=1 and B=3
				// the total is 4, A covers [0,1) and B covers [1,4), giving 25% and 75%.
				double currentArea = 0;

				// 確率リストの要素を１つずつ検索し、乱数値の属する区域の要素を返す
				foreach (T item in this.probabilityList.Keys)
				{
					// 区域を更新し、目当ての要素が見つかったら返す
					currentArea += this.probabilityList[item];
					// With an empty list the total is 0, random is 0, and no item matches, so the
					// exception below is thrown.
					if (random < currentArea) return item;
				}// foreach

				// 例外
				throw new Exception("確率リストの項目を取得できません。確率値の総和が不正です。");
			}// lock
		}// func
	}// class
}// namespace
