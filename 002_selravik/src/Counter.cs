/*
 * Counter advances a frame tally on each update and turns it into a stepped value that repeats. It
 * adds Increment every Interval updates, starting from Initial, and wraps after Cycle steps.
 */
using System;

namespace VelvaLin.GameFramework {
    /// <summary>
    /// Provides data for per-update events.
    /// </summary>
    public abstract class UpdateEventArgs : EventArgs {
        protected UpdateEventArgs() {
        }
    }

    /// <summary>
    /// Provides data for per-render events.
    /// </summary>
    public abstract class RenderEventArgs : EventArgs {

        protected RenderEventArgs() {
        }
    }

    public class Counter : Component<UpdateEventArgs, RenderEventArgs> {
        private int frameCount;

        public Counter(int cycle, int interval, int increment, int initial) {
            Cycle = cycle;
            Interval = interval;
            Increment = increment;
            Initial = initial;
            // The tally advances only through this handler, once per raised update.
            UpdateRequested += Counter_UpdateRequested;
        }

        public Counter(int Cycle, int interval, int increment) : this(Cycle, interval, increment, 0) {
        }

        public Counter(int cycle, int interval) : this(cycle, interval, 1) {
        }

        public Counter(int cycle) : this(cycle, 1) {
        }

        public int Cycle {
            get;
            set;
        }

        public int Interval {
            get;
            set;
        }

        public int Increment {
            get;
            set;
        }

        public int Initial {
            get;
            set;
        }

        /// <summary>
        /// Integer division holds each step for Interval frames. With Interval 3, Increment 2,
        /// Initial 5 and frameCount 7: 7/3=2, times 2 is 4, plus 5 gives 9.
        /// </summary>
        public int Value {
            get { return frameCount / Interval * Increment + Initial; }
        }

        private void Counter_UpdateRequested(UpdateEventArgs e) {
            frameCount++;
            // The wrap keeps frameCount in [0, Interval*Cycle), so Value returns to Initial after
            // Cycle steps. Interval and Cycle must be nonzero.
            frameCount %= Interval * Cycle;
        }
    }
}
