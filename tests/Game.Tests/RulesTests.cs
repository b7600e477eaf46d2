/*
 * Checks the timing and number helpers on their own. TimedAction and TimeCounter are stepped one
 * Engine.Frame at a time, at 60 frames a second, from a clock cleared by Engine.Reset. MathfExpand
 * does big-number arithmetic on mantissa-and-step pairs and leaves its result step in static
 * fields. ColorHSV blends hue between two static colours.
 */
using GameBasic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// One Engine.Frame before each Update, so the action sees the new frame's time.
        /// </summary>
        static int Tick(TimedAction action, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
                action.Update();
            }
            return frames;
        }

        [Fact]
        public void TimedActionFiresAfterDelayThenEveryInterval()
        {
            Engine.Reset();
            int fired = 0;
            var action = new TimedAction(() => fired++, 0.5f, 1f);
            // 25 frames are 0.42 s and 35 are 0.58 s, so the first call comes at the 0.5 s delay.
            // 60 more frames reach 1.58 s, which passes the 1 s interval once.
            Tick(action, 25);
            Assert.Equal(0, fired);
            Tick(action, 10);
            Assert.Equal(1, fired);
            Tick(action, 60);
            Assert.Equal(2, fired);

            // Start re-arms it from the delay.
            action.Start();
            Tick(action, 25);
            Assert.Equal(2, fired);
            Tick(action, 10);
            Assert.Equal(3, fired);

            int every = 0;
            var each = new TimedAction(() => every++, 0.09f);
            // Given only a delay, it calls on every frame once 0.09 s have passed: frames 6 to 10
            // of the 10.
            Tick(each, 10);
            Assert.Equal(5, every);
        }

        [Fact]
        public void TimeCounterReachesItsTarget()
        {
            Engine.Reset();
            var counter = new TimeCounter();
            Assert.False(counter.HasTarget());
            counter.SetTarget(1f);
            counter.Start();
            for (int i = 0; i < 30; i++)
            {
                Engine.Frame();
                counter.Update();
            }
            Assert.True(counter.HasTarget());
            Assert.False(counter.ReachTarget());
            // 30 frames of 1/60 s are 0.5 s of the 1 s target.
            Assert.InRange(counter.Completion, 0.49f, 0.51f);
            for (int i = 0; i < 31; i++)
            {
                Engine.Frame();
                counter.Update();
            }
            Assert.True(counter.ReachTarget());
            // 61 more frames reach about 1.02 s, and Completion stops at 1.
            Assert.Equal(1f, counter.Completion);
        }

        [Fact]
        public void MathfExpandKeepsMantissaAndStep()
        {
            // Each step is a factor of 1000. 800 at step 1 plus 300 at step 1 is 1100 at step 1,
            // carried to 1.1 at step 2. The result's step is left in the static ADDIndex, so it is
            // read straight after the call.
            Assert.Equal(1.1f, MathfExpand.ADD(800, 1, 300, 1), 3);
            Assert.Equal(2, MathfExpand.ADDIndex);
            Assert.Equal(2.5f, MathfExpand.ADD(2, 2, 500, 1), 3);
            Assert.Equal(2, MathfExpand.ADDIndex);
            // More than 3 steps apart: the smaller value is dropped.
            Assert.Equal(5f, MathfExpand.ADD(5, 6, 7, 1));
            Assert.Equal(6, MathfExpand.ADDIndex);

            Assert.Equal(1.5f, MathfExpand.SUB(2, 2, 500, 1), 3);
            // 1 at step 1 minus 1 at step 2 is below zero, which gives 0.
            Assert.Equal(0f, MathfExpand.SUB(1, 1, 1, 2));

            // 0.4 at step 2 moves down to 400 at step 1, and the new step goes into MathfSUBIndex.
            // At step 0 there is no lower step, and 0.5 gives 0.
            Assert.Equal(400f, MathfExpand.CheckNum(0.4f, 2), 2);
            Assert.Equal(1, MathfExpand.MathfSUBIndex);
            Assert.Equal(0f, MathfExpand.CheckNum(0.5f, 0));

            // True when the first value is at least the second: 1 million against 999 thousand,
            // then equal values; 999 at step 0 is below 1 at step 1, which is 1000.
            Assert.True(MathfExpand.Compare(1, 2, 999, 1));
            Assert.True(MathfExpand.Compare(5, 1, 5, 1));
            Assert.False(MathfExpand.Compare(999, 0, 1, 1));
        }

        [Fact]
        public void ColorHsvMovesOnlyTheHue()
        {
            ColorHSV.m_StartColor = Color.red;
            ColorHSV.m_EndColor = new Color(0f, 0f, 0.5f);
            ColorHSV.StartHSV();
            Color start = ColorHSV.ChangeColorHSV(0f);
            Color end = ColorHSV.ChangeColorHSV(1f);
            Assert.Equal(1f, start.r, 3);
            Assert.Equal(0f, start.b, 3);
            // The end hue is blue, at the start colour's full saturation and value.
            Assert.Equal(0f, end.r, 3);
            Assert.Equal(1f, end.b, 3);
        }
    }
}
