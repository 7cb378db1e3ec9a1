/*
 * Checks two TimelineUtilities helpers against hand-worked values. One is the one-axis scale
 * calculation, including zero inputs. The other is the cubic Bézier point and its velocity, using
 * the Bézier path that TransformTranslatorTests builds.
 */
using UnityEngine;
using Xunit;

namespace Rentetor.Tools.Timelines.Tests {
    public class TimelineUtilitiesTests {
        [Fact]
        public void ScaleOn1DimensionGivesTheEndLossyScaleAndGuardsZeroScales() {
            // (1, 2, 3, 6) is expected to give 3. A zero second argument gives back the fourth, 6,
            // and a zero third argument gives 0, so both zero cases end in a plain number rather
            // than infinity or NaN.
            Assert.Equal(3f, TimelineUtilities.CalculScaleOn1Dimension(1, 2, 3, 6), 3);
            Assert.Equal(6f, TimelineUtilities.CalculScaleOn1Dimension(1, 0, 3, 6), 3);
            Assert.Equal(0f, TimelineUtilities.CalculScaleOn1Dimension(1, 2, 0, 6), 3);
        }

        [Fact]
        public void BezierStartsAndEndsOnItsEndsClampsTAndItsVelocityFollowsTheSameCurve() {
            TransformTranslatorList.Path path = TransformTranslatorTests.Path(true, false);
            Vector3 from = path.From.Position;
            Vector3 to = path.To.Position;
            Vector3 bezierFrom = path.BezierFrom;
            Vector3 bezierTo = path.BezierTo;

            Host.Near(from, TimelineUtilities.GetBezierCubic(from, bezierFrom, bezierTo, to, 0));
            Host.Near(to, TimelineUtilities.GetBezierCubic(from, bezierFrom, bezierTo, to, 1));
            // t outside 0..1, here -1 and 2, is expected to clamp to the curve's ends.
            Host.Near(from, TimelineUtilities.GetBezierCubic(from, bezierFrom, bezierTo, to, -1));
            Host.Near(to, TimelineUtilities.GetBezierCubic(from, bezierFrom, bezierTo, to, 2));

            Transform mover = new GameObject("Mover").transform;
            // The end velocities are three times the first and last control legs, as the
            // derivative of a cubic Bézier is at t = 0 and t = 1.
            Host.Near(3f * (bezierFrom - from), TimelineUtilities.GetBezierVelocity(path, mover, 0));
            Host.Near(3f * (to - bezierTo), TimelineUtilities.GetBezierVelocity(path, mover, 1));
        }
    }
}
