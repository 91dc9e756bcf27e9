/*
 * Checks GeometryUtil's angle wrapping, normals, float comparisons, RectTransform size setters and
 * camera and canvas conversions against worked numbers. Each scene test calls EngineLoop.Reset()
 * before building its GameObjects. The camera test derives its expected values from the screen
 * size and the camera's view height at depth 10.
 */
using Framework;
using UnityEngine;
using Xunit;

public class GeometryTests
{
    private static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
    }

    [Fact]
    public void AnglesWrapAndNormalsFollowThePoints()
    {
        // Results wrap into 0 to 360: 350 + 20 = 370 gives 10, 10 − 20 = −10 gives 350, and −30
        // gives 330.
        Assert.Equal(10f, GeometryUtil.AddAngle(350, 20));
        Assert.Equal(350f, GeometryUtil.SubstractAngle(10, 20));
        Assert.Equal(330f, GeometryUtil.AddAngle(-30, 0));
        // The direction from (1,1) to (1,−2) is (0,−3), straight down, which is expected as 270
        // degrees.
        Assert.Equal(270f, GeometryUtil.CalculateAngleOfXAxis(new Vector3(1, 1, 0), new Vector3(1, -2, 0)));
        // The edges (2,0,0) and (0,3,0) cross to (0,0,6), expected here at unit length.
        Assert.Equal(new Vector3(0, 0, 1), GeometryUtil.GetSurfaceNormalVec(new[] { Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 3, 0) }));
        Assert.True(GeometryUtil.IsPosEqual(new Vector3(1, 2, 3), new Vector3(1.0001f, 2, 3)));
        Assert.False(GeometryUtil.IsFloatEqual(1f, 1.01f));
        Assert.Equal(new Vector2(1, 5), new Vector2(1, 2).ChangeVector2(1, 5));
    }

    [Fact]
    public void RectTransformSizesFollowAnchors()
    {
        EngineLoop.Reset();
        RectTransform parent = new GameObject("parent").AddComponent<RectTransform>();
        parent.sizeDelta = new Vector2(200, 100);
        RectTransform child = new GameObject("child").AddComponent<RectTransform>();
        child.SetParent(parent, false);
        child.anchorMin = Vector2.zero;
        child.anchorMax = Vector2.one;
        // With anchors stretched over the parent, sizeDelta adds to the parent's size: 200 − 20 =
        // 180 and 100 − 10 = 90.
        child.sizeDelta = new Vector2(-20, -10);

        Assert.Equal(180f, child.GetWidth());
        Assert.Equal(90f, GeometryUtil.GetSize(child, 1));
        // Only sizeDelta.x changes, to 50 − 200 = −150, because the anchors still stretch.
        GeometryUtil.SetWidth(child, 50);
        Assert.Equal(new Vector2(50, 90), GeometryUtil.GetSize(child));
        Assert.Equal(new Vector2(-150, -10), child.sizeDelta);
        GeometryUtil.SetAnchorPosY(child, 7);
        Assert.Equal(new Vector2(0, 7), child.anchoredPosition);
    }

    [Fact]
    public void ScreenAndWorldConvertThroughTheCamera()
    {
        EngineLoop.Reset();
        Camera cam = new GameObject("camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        // At Unity's default 60 degree field of view, the height seen at depth 10 is 2 × 10 × tan
        // 30° ≈ 11.547, and the width is that times the screen aspect.
        Near(11.547f, GeometryUtil.GetViewHeight(10, cam));
        Near(11.547f * Screen.width / Screen.height, GeometryUtil.GetViewWith(10, cam));

        // The right edge at mid height lands on z 0, ten units from the camera, so x is half the
        // view width there.
        Vector3 edge = GeometryUtil.ScreenTo3DWorldPoint(new Vector2(Screen.width, Screen.height / 2f), cam, new Vector3(3, 3, 0));
        Near(GeometryUtil.GetViewWith(10, cam) / 2, edge.x);
        Near(0, edge.y);
        Near(0, edge.z);

        Canvas canvas = new GameObject("canvas").AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        RectTransform view = canvas.GetComponent<RectTransform>();
        Vector3 local;
        // The (0,1,0) argument lifts the result by one world unit at depth 10, which is
        // Screen.height divided by the view height in pixels.
        Assert.True(GeometryUtil.WorldTo2DCameraPoint(Vector3.zero, cam, view, null, new Vector3(0, 1, 0), out local));
        Near(0, local.x);
        Near(Screen.height / GeometryUtil.GetViewHeight(10, cam), local.y);
        // z −20 lies behind the camera at z −10, so the call returns false.
        Assert.False(GeometryUtil.WorldTo2DCameraPoint(new Vector3(0, 0, -20), cam, view, null, Vector3.zero, out local));

        Assert.True(GeometryUtil.RectContainsScreenPoint(new Vector2(10, 10), canvas, view, cam));
        Assert.False(GeometryUtil.RectContainsScreenPoint(new Vector2(-10, 10), canvas, view, cam));
        // The overlay canvas is centred on the screen, so screen (0,0) is minus half the screen
        // size in its local space.
        Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), GeometryUtil.LocalToScreenPos(view, canvas));
        Assert.Equal(new Vector2(-Screen.width / 2f, -Screen.height / 2f), GeometryUtil.ScreenToLocalPos(Vector2.zero, view, null));
    }
}
