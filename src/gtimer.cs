/*
 * A millisecond countdown driven by game time. StartTimer zeroes the count and switches the timer
 * on. Each Update while it is on adds the frame's elapsed milliseconds, and once the count reaches
 * the limit the timer switches itself off. TimerDone is true whenever the timer is off, including
 * before the first start.
 */
using Microsoft.Xna.Framework;

namespace WindowsGame1
{
    public class gtimer
    {
        double TimeOutLimit;
        double timeoutCount;
        bool timeOut = false;
        bool timeOn = false;

        public gtimer()
        {
            TimeOutLimit = 1000;
            timeoutCount = 0;
            timeOut = false;
            timeOn = false;
        }

        public gtimer(double limit)
        {
            TimeOutLimit = limit;
            timeoutCount = 0;
            timeOut = false;
            timeOn = false;
        }

        /// <summary>
        /// Changes the limit and zeroes the count but leaves the on/off state alone, so a running
        /// timer starts counting again under the new limit.
        /// </summary>
        public void SetTimer(double limit)
        {
            TimeOutLimit = limit;
            timeoutCount = 0;
        }
        public int GetLimit()
        {
            return (int)TimeOutLimit;
        }
        public int GetTimeCount()
        {
            return (int)timeoutCount;
        }
        public bool TimerDone()
        {
            return !timeOn;
        }

        public void Reset()
        {
            timeoutCount = 0;
            timeOn = false;
        }

        public void StopTimer()
        {
            timeoutCount = 0;
            timeOn = false;
        }
        public void StartTimer()
        {
            timeOn = true;
            timeoutCount = 0;
        }

        /// <summary>
        /// For example, with a limit of 100 and 16 ms frames the count goes 16, 32 … 96, 112, and
        /// the seventh Update switches the timer off. While off, every Update holds the count at
        /// zero, so GetTimeCount reads 0 between runs.
        /// </summary>
        public void Update(ref GameTime gt)
        {
            if (timeOn)
            {
                timeoutCount += gt.ElapsedGameTime.TotalMilliseconds;
                if (timeoutCount >= TimeOutLimit)
                    timeOn = false;
            }
            else
                timeoutCount = 0;
        }
    }
}
