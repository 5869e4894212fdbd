using UnityEngine;

namespace CustomMidevik
{
	/// <summary>
	/// A float range; RandomValue draws a new value between Min and Max on each read.
	/// </summary>
	[System.Serializable]
	public class MinMaxFloatValue
	{
		public float Min;
		public float Max;

		public float RandomValue
		{
			get { return Random.Range( Min, Max ); }
		}
	}
}
