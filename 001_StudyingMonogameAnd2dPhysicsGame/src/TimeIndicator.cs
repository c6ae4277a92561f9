/*
 * Countdown clock that counts down from TIMELIMIT milliseconds using Environment.TickCount. While
 * enabled, elapsed time is stockedTime plus the ticks since startedTime. Stop folds the running
 * time into stockedTime so that a later Start resumes from it. Below 10 seconds remaining, the
 * text grows 10% per update up to HURRY_SIZE and flashes red every 10 frames.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;

namespace vector_survive
{
    class TimeIndicator : ExistingObject
    {
        const int TIMELIMIT = 104000;
        const float NORMAL_SIZE = 16;
        const float HURRY_SIZE = 32;
        const float ZOOM_FACTOR = 1.100f;
        int stockedTime;
        int startedTime;
        bool enabled;
        float currentSize = NORMAL_SIZE;
        public int ElapsedTime {
            get {
                if(enabled) {
                    return Environment.TickCount - startedTime + stockedTime;
                }
                return stockedTime;
            }
            set {
                stockedTime = value;
                // Setting ElapsedTime also resets the start tick, so a running clock continues
                // from the new value instead of adding time that had already passed.
                startedTime = Environment.TickCount;
            }
        }
        public int RemainingTime {
            get {
                return TIMELIMIT - ElapsedTime;
            }
            set {
                // For example, setting RemainingTime to 30000 stores TIMELIMIT - 30000 as the
                // elapsed time.
                ElapsedTime = TIMELIMIT - value;
            }
        }

        public void Start()
        {
            startedTime = Environment.TickCount;
            enabled = true;
        }

        public void Stop()
        {
            stockedTime = ElapsedTime;
            enabled = false;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            if(RemainingTime / 1000 < 10) {
                // Starting at 16 and multiplying by 1.1 each update, the size reaches 34.3 on the
                // 8th update, which is capped to 32.
                currentSize *= ZOOM_FACTOR;
                if(currentSize > HURRY_SIZE) {
                    currentSize = HURRY_SIZE;
                }
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            var isTimeup = RemainingTime / 1000 < 10;
            var color = (isTimeup && Frames / 10 % 2 == 0) ? Color.Red : Color.White;
            // Shows seconds with three digits and hundredths with two; for example, 9876 ms
            // remaining gives "time 009.87".
            var text = string.Format("time {0:D3}.{1:D2}", RemainingTime / 1000, RemainingTime % 1000 / 10);
            Global.FixedGeometry.Add(Font.GetStringGeometry(text, color, currentSize, 0.5f, Font.HorizontalPosition.Center, Font.VerticalPosition.Bottom), Location);

        }
    }
}
