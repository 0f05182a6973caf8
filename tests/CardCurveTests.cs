/*
 * Tests GuiCardCurve, which places an arrow and three dots along the drag from the first touch.
 * _CreateCurve wires the arrow and dots, calls Start and shows the curve. _Touch holds mouse
 * button 0 at a given height above the screen centre and ticks once. Positions, scales and up
 * vectors are compared within a small tolerance. Each test releases the button in finally, because
 * Input is shared static state.
 */
using UnityEngine;
using Xunit;

public class CardCurveTests
{
    // The screen's centre (384, 683) is the UI camera's world origin, one unit a pixel.
    const float CX = 384f, CY = 683f;

    static GuiCardCurve _CreateCurve()
    {
        GameObject obj = new GameObject("Curve");
        GuiCardCurve curve = obj.AddComponent<GuiCardCurve>();
        curve.arrow = new GameObject("Arrow").transform;
        // Three dot slots; a drag long enough for more dots leaves the extras unplaced.
        curve.points = new Transform[3];
        for (int i = 0; i < curve.points.Length; ++i)
            curve.points[i] = new GameObject("Dot" + i).transform;
        // Tangents equal to the slope make the scale a straight line from 0.4 to 1.
        curve.scaleStartTangent = curve.scaleEndTangent = 0.6f;
        // Start is called by hand through SendMessage, before Show.
        obj.SendMessage("Start");
        curve.Show();
        return curve;
    }

    static void _Touch(TestWorld a_world, float a_fY)
    {
        Input.SetMouseButton(0, true);
        // CX and CY are the screen centre, so a_fY is the height above it and, at one unit a
        // pixel, the world y as well.
        Input.mousePosition = new Vector3(CX, CY + a_fY, 0);
        a_world.Tick();
    }

    static void _Near(Vector3 a_expected, Vector3 a_actual)
    {
        // The 2e-3 margin covers the four-decimal figures in the expected values.
        Assert.True((a_expected - a_actual).magnitude < 2e-3f,
            $"expected ({a_expected.x}, {a_expected.y}, {a_expected.z}), got ({a_actual.x}, {a_actual.y}, {a_actual.z})");
    }

    [Fact]
    public void CardCurve_DragPlacesArrowAndDotsUntilHide()
    {
        try
        {
            using (TestWorld world = new TestWorld())
            {
                GuiCardCurve curve = _CreateCurve();
                // The first touch only sets the start; with no drag yet, the arrow stays hidden.
                _Touch(world, 0);
                Assert.False(curve.arrow.gameObject.activeSelf);
                // 30 up: arrow at 29.5, dots every 7 back; the fourth dot (1.5) has no slot.
                _Touch(world, 30);
                Transform[] marks = { curve.arrow, curve.points[0], curve.points[1], curve.points[2] };
                // Dots sit 7 apart going back from the arrow, and the scale drops 0.14 per step
                // from 0.99, following the straight line the tangents give.
                float[] y = { 29.5f, 22.5f, 15.5f, 8.5f };
                float[] z = { -1.3708f, -5.5703f, -7.524f, -6.6602f };
                float[] scale = { 0.99f, 0.85f, 0.71f, 0.57f };
                Vector3[] up = { new Vector3(0, 0.8575f, 0.5145f), new Vector3(0, 0.9632f, 0.2688f),
                    new Vector3(0, 0.9925f, -0.1225f), new Vector3(0, 0.8546f, -0.5192f) };
                for (int i = 0; i < marks.Length; ++i)
                {
                    Assert.True(marks[i].gameObject.activeSelf);
                    _Near(new Vector3(0, y[i], z[i]), marks[i].position);
                    Assert.Equal(scale[i], marks[i].localScale.x, 3);
                    _Near(up[i], marks[i].rotation * Vector3.up);
                }

                // After Hide, dragging on neither shows the marks nor moves the arrow from where
                // the 30-unit drag left it.
                curve.Hide();
                _Touch(world, 80);
                foreach (Transform mark in marks)
                    Assert.False(mark.gameObject.activeSelf);
                _Near(new Vector3(0, 29.5f, -1.3708f), curve.arrow.position);
            }
        }
        finally
        {
            Input.SetMouseButton(0, false);
        }
    }

    [Fact]
    public void CardCurve_ShortDragsKeepOrHideMarks()
    {
        try
        {
            using (TestWorld world = new TestWorld())
            {
                GuiCardCurve curve = _CreateCurve();
                _Touch(world, 0);
                _Touch(world, 30);
                // A 0.005 move keeps the previous layout: the arrow stays at 29.5 and the last dot
                // stays visible.
                _Touch(world, 0.005f);
                Assert.Equal(29.5f, curve.arrow.position.y, 3);
                Assert.True(curve.points[2].gameObject.activeSelf);

                // A 10-unit drag puts the arrow at 9.5 with room for one dot at 2.5, so the other
                // two are hidden.
                _Touch(world, 10);
                Assert.Equal(9.5f, curve.arrow.position.y, 3);
                Assert.Equal(2.5f, curve.points[0].position.y, 3);
                Assert.True(curve.points[0].gameObject.activeSelf);
                Assert.False(curve.points[1].gameObject.activeSelf);
                Assert.False(curve.points[2].gameObject.activeSelf);

                // At 0.3 the arrow and dots all hide, unlike the 0.005 move above.
                _Touch(world, 0.3f);
                Assert.False(curve.arrow.gameObject.activeSelf);
                Assert.False(curve.points[0].gameObject.activeSelf);
            }
        }
        finally
        {
            Input.SetMouseButton(0, false);
        }
    }
}
