// Stand-in for Unity's UnityEngine.Random on System.Random (Range with an int max is exclusive, as in Unity).
using System;

namespace UnityEngine {
	public static class Random {
		static readonly System.Random random = new System.Random();

		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		public static Vector2 insideUnitCircle {
			get {
				double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
