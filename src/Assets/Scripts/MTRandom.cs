// Seeded Mersenne Twister (MT19937): the same seed gives the same numbers on every device.
public class MTRandom
{
	const int N = 624;
	const int M = 397;
	const uint MATRIX_A = 0x9908b0dfU;
	const uint UPPER_MASK = 0x80000000U;
	const uint LOWER_MASK = 0x7fffffffU;

	readonly uint[] mt = new uint[N];
	int mti;

	public MTRandom(int seed)
	{
		mt[0] = (uint)seed;
		for (mti = 1; mti < N; mti++)
			mt[mti] = 1812433253U * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
	}

	uint NextUInt()
	{
		if (mti >= N)
		{
			for (int k = 0; k < N; k++)
			{
				uint y = (mt[k] & UPPER_MASK) | (mt[(k + 1) % N] & LOWER_MASK);
				mt[k] = mt[(k + M) % N] ^ (y >> 1) ^ ((y & 1U) * MATRIX_A);
			}
			mti = 0;
		}

		uint x = mt[mti++];
		x ^= x >> 11;
		x ^= (x << 7) & 0x9d2c5680U;
		x ^= (x << 15) & 0xefc60000U;
		x ^= x >> 18;
		return x;
	}

	// min..max, both included
	public float Range(float min, float max)
	{
		return min + (float)(NextUInt() * (1.0 / 4294967295.0)) * (max - min);
	}

	// min..max-1
	public int Range(int min, int max)
	{
		return Range(min, max, false);
	}

	public int Range(int min, int max, bool inclusiveMax)
	{
		if (inclusiveMax)
			max++;
		return min + (int)(NextUInt() * (1.0 / 4294967296.0) * (max - min));
	}
}
