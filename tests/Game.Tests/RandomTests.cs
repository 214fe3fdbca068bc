using System.Collections.Generic;
using Xunit;

public class RandomTests : GameScene
{
	// MT19937 from the seed 5489 gives 3499211612 first and 4123659995 ten-thousandth.
	[Fact]
	public void MersenneTwisterSequenceAndRanges()
	{
		Assert.Equal(Scaled(3499211612u), new MTRandom(5489).Range(0, int.MaxValue));
		MTRandom mt = new MTRandom(5489), same = new MTRandom(5489);
		HashSet<int> below = new HashSet<int>(), upTo = new HashSet<int>();
		for (int i = 0; i < 3333; i++) {
			float f = mt.Range(2f, 4f);
			Assert.Equal(f, same.Range(2f, 4f));
			Assert.InRange(f, 2f, 4f);
			below.Add(mt.Range(0, 3));
			upTo.Add(mt.Range(0, 3, true));
			same.Range(0, 3);
			same.Range(0, 3, true);
		}
		Assert.Equal(Scaled(4123659995u), mt.Range(0, int.MaxValue));
		Assert.Equal(new HashSet<int> { 0, 1, 2 }, below);
		Assert.Equal(new HashSet<int> { 0, 1, 2, 3 }, upTo);
	}

	static int Scaled(uint x) { return (int)(x * (1.0 / 4294967296.0) * int.MaxValue); }
}
