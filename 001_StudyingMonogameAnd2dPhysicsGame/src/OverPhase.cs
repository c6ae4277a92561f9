/*
 * Game-over screen. The constructor builds the static text once: a caption, the final score in
 * large white digits with labels above and below, and a separate key prompt. It also makes the
 * mouse visible and calls Global.BgmSwitch(0). Each render adds the fixed text to
 * Global.FixedGeometry, adds the prompt while MessageBlinkIsActivated is true, and then draws the
 * list. Pressing space moves on: to the ranking screen when Ranking.GetPosition returns 0 for the
 * score, otherwise to name registration for that score.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;

namespace vector_survive
{
    class OverPhase : BasePhase
    {
        Geometry fixedGeometry;
        Geometry keyGeometry;
        int score;

        public OverPhase(int score)
        {
            Mouse.Visible = true;

            fixedGeometry = new Geometry();
            keyGeometry = new Geometry();

            var stringGeometry = Font.GetStringGeometry("gameover", Color.Gray, Global.CAPTION_SIZE, Global.CAPTION_GAP);
            // Positions come from Game.Resolution; at 800x600 the caption is placed at (400, 150).
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 4);

            stringGeometry = Font.GetStringGeometry("your score was", Color.Gray, Global.MESSAGE_SIZE);
            // The score sits at half height with its labels 72 above and below; at 600 high they
            // fall at y 228, 300 and 372.
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2 - 72);

            stringGeometry = Font.GetStringGeometry(score.ToString(), Color.White, 48, 1);
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2);

            stringGeometry = Font.GetStringGeometry(" pts.", Color.Gray, Global.MESSAGE_SIZE);
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 2 + 72);

            stringGeometry = Font.GetStringGeometry("[ space ] next screen", Color.Gray, Global.MESSAGE_SIZE);
            keyGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height - Global.MESSAGE_MARGIN);

            this.score = score;

            Global.BgmSwitch(0);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            if(Keyboard.GetKeyState(Key.Space) == KeyPhase.Pressed) {
                // A position of 0 skips name entry and shows the ranking directly.
                if(Global.Ranking.GetPosition(score) == 0) {
                    Game.Phase = new RankingPhase();
                } else {
                    Game.Phase = new RegisterPhase(score);
                }
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            // The base render must run first, because it empties the shared lists that this method
            // then fills and draws.
            base.RenderImplementation(args);

            Global.FixedGeometry.Add(fixedGeometry);
            if(MessageBlinkIsActivated()) {
                Global.FixedGeometry.Add(keyGeometry);
            }

            Global.FixedGeometry.Render(args.Screen);
        }
    }
}
