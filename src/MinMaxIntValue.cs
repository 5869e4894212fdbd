using UnityEngine;

namespace CustomMidevik
{
	/// <summary>
	/// An int range; RandomValue draws a new value from Min to Max, both included, on each read.
	/// </summary>
	[System.Serializable]
	public class MinMaxIntValue
	{
		public int Min;
		public int Max;

		public int RandomValue
		{
			get { return Random.Range( Min, Max + 1 ); }
		}
	}
}
