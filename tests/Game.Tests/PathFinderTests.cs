/*
 * Checks CrossScenePathFinder on a small directed graph of scenes joined by numbered teleports,
 * reusing one result object that is cleared between searches.
 */
using System.Collections.Generic;
using Framework;
using Xunit;

public class PathFinderTests
{
    [Fact]
    public void CrossSceneRouteTakesFewestTeleports()
    {
        var finder = new CrossScenePathFinder();
        // Arguments are teleport id, from scene and to scene, giving 0→1, 0→2, 1→2, 2→5 and 5→0.
        finder.SetConnection(1, 0, 1);
        finder.SetConnection(2, 0, 2);
        finder.SetConnection(3, 1, 2);
        finder.SetConnection(4, 2, 5);
        finder.SetConnection(5, 5, 0);

        var result = new CrossScenePathResult();
        Assert.True(finder.Find(0, 2, result));
        Assert.Equal(new List<int> { 2 }, result.GetTeleports());

        result.Clear();
        Assert.True(finder.Find(1, 0, result));
        // From scene 1, the route back to 0 is teleports 3, 4 and 5, listed from the last hop
        // back. Index 3 is past the end and gives 0.
        Assert.Equal(new List<int> { 5, 4, 3 }, result.GetTeleports());
        Assert.Equal(0, result.GetTeleport(3));

        result.Clear();
        Assert.False(finder.Find(2, 9, result));
        // A start equal to the goal succeeds with no teleports, even for scene 7, which no
        // connection names.
        Assert.True(finder.Find(7, 7, result));
        Assert.Equal(0, result.Length);
    }
}
