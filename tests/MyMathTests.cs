/*
 * Checks that a seed replays the same sequence and that Rand(min, max) returns values from min up
 * to but not including max. The assembly attribute turns off parallel test runs, since the game
 * tests share the process-wide PLAYERPREFS_FILE variable and the static vibration counter.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MyMathTests
{
    [Fact]
    public void SameSeedGivesSameNumbers()
    {
        var math = new MyMath();
        var first = new List<int>();
        var second = new List<int>();
        math.SRand(42);
        for (int i = 0; i < 20; i++)
        {
            first.Add(math.Rand());
        }
        math.SRand(42);
        for (int i = 0; i < 20; i++)
        {
            second.Add(math.Rand());
        }
        Assert.Equal(first, second);
        // Rules out a generator that returns a constant.
        Assert.True(first.Exists(n => n != first[0]));
    }

    [Fact]
    public void RandStaysInRangeAndAnEmptyRangeGivesItsBound()
    {
        var math = new MyMath();
        math.SRand(7);
        var seen = new HashSet<int>();
        for (int i = 0; i < 1000; i++)
        {
            seen.Add(math.Rand(2, 5));
        }
        // 1000 draws give exactly 2, 3 and 4, so 5 is never returned.
        Assert.Equal(new HashSet<int> { 2, 3, 4 }, seen);
        Assert.Equal(9, math.Rand(9, 9));
    }
}
