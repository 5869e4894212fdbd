using System;

namespace CustomMidevik
{
	/// <summary>
	/// The range, in degrees, a created bullet's angle is drawn from; in local space it is added to
	/// the parent bullet's own heading.
	/// </summary>
	[Serializable]
	public class BulletAngle
	{
		public bool _localSpace;
		public float _bulletAngleMin;
		public float _bulletAngleMax;
	}
}
