using System;

namespace FastMath
{
	// Sine and cosine of an angle in radians, as floats.
	public static class FastTrig
	{
		public static float Sin(float radians)
		{
			return (float)Math.Sin(radians);
		}

		public static float Cos(float radians)
		{
			return (float)Math.Cos(radians);
		}
	}
}
