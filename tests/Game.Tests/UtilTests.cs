/*
 * Checks three helpers by their results: a per-thousand hit chance, bounded random draws, and
 * creating an object from a type name.
 */
using Framework;
using Xunit;

public class UtilTests
{
    [Fact]
    public void IsHitPercentHitsPerThousand()
    {
        Assert.True(RandomUtil.IsHitPercent(1000));
        Assert.False(RandomUtil.IsHitPercent(0));
        Assert.True(RandomUtil.IsHitPercent(1.5f));
        int hits = 0;
        for (int i = 0; i < 200000; i++)
        {
            if (RandomUtil.IsHitPercent(1))
            {
                hits++;
            }
        }
        // 200 expected for one in a thousand; two in a thousand would give about 400.
        Assert.InRange(hits, 100, 300);
    }

    [Fact]
    public void GenerateRandomDrawsBelowItsMax()
    {
        var values = RandomUtil.GenerateRandom(1000000, 3);
        Assert.Equal(3, values.Count);
        Assert.All(values, v => Assert.InRange(v, 0, 999999));
        // A generator seeded with zero would give this first value, so a match would mean the
        // draws start from a fixed zero seed.
        Assert.NotEqual(new System.Random(0).Next(1000000), values[0]);
    }

    [Fact]
    public void CreateInstanceTakesAssemblyQualifiedName()
    {
        Assert.IsType<CrossScenePathResult>(ReflectionUtil.CreateInstance(typeof(CrossScenePathResult).AssemblyQualifiedName));
        // A name that resolves to no type yields null.
        Assert.Null(ReflectionUtil.CreateInstance("Framework.NoSuchType"));
    }
}
