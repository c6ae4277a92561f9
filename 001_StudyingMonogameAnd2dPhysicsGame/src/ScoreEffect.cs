/*
 * Floating score number. Over the first 30 frames it counts up from 0 to the score, and on frame
 * 30 it plays the increase or decrease sound according to the score's sign. From then until its
 * 60-frame lifetime ends, it blinks every 3 frames. Negative scores are drawn red, and each update
 * rotates the text a quarter turn from the player's direction.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;
using vector_survive.Properties;
using Sound = VelvaLin.GameFramework.SdlDotNet.Sound;

namespace vector_survive
{
    class ScoreEffect : Effect
    {
        const int LIFETIME = 60;
        const int COUNT_FRAMES = 30;
        const int BLINK_INTERVAL = 3;
        static readonly Sound increaseSound;
        static readonly Sound decreaseSound;
        int score;

        static ScoreEffect()
        {
            increaseSound = new Sound(Resources.ScoreIncrease);
            decreaseSound = new Sound(Resources.ScoreDecrease);

            increaseSound.Volume = 32;
            decreaseSound.Volume = 32;
        }

        public ScoreEffect(int score)
        {
            Lifetime = LIFETIME;
            this.score = score;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            var color = score < 0 ? Color.Red : Color.White;
            var displayScore = score;
            if(COUNT_FRAMES < Frames) {
                // When Frames / 3 is odd, the geometry is emptied, so the number is hidden for
                // three frames and then shown for three.
                if(Frames / BLINK_INTERVAL % 2 != 0) {
                    Geometry = new Geometry();
                    return;
                }
            } else if(COUNT_FRAMES == Frames) {
                var sound = score < 0 ? decreaseSound : increaseSound;
                sound.Play();
            } else {
                // For example, a score of 500 at frame 12 shows 12 * 500 / 30 = 200. Multiplying
                // first keeps integer division from rounding the fraction to 0.
                displayScore = Frames * score / COUNT_FRAMES;
            }
            Geometry = Font.GetStringGeometry(displayScore.ToString(), color, 16);
            Direction = (float)(GameState.Player.Direction + Math.PI / 2);
        }
    }
}
