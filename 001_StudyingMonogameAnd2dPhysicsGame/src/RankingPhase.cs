/*
 * Ranking screen. The constructor lays out a header row and one row for each rank from 1 to
 * Ranking.LENGTH in fixed-width columns. The row matching blinkRank, together with the back
 * prompt, goes into keyGeometry so that it blinks. The parameterless constructor passes -1, which
 * matches no row. Rendering always shows fixedGeometry and shows keyGeometry on two of every three
 * 20-frame steps, and space returns to the title screen.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;

namespace vector_survive
{
    class RankingPhase : BasePhase
    {
        Geometry fixedGeometry;
        Geometry keyGeometry;

        public RankingPhase()
            : this(-1)
        {
        }

        public RankingPhase(int blinkRank)
        {
            fixedGeometry = new Geometry();
            keyGeometry = new Geometry();

            var stringGeometry = Font.GetStringGeometry("ranking", Color.Gray, Global.CAPTION_SIZE, Global.CAPTION_GAP);
            fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height / 10);

            const int NAME_SIZE = 8;
            // Builds "{0, 4} {1, -8} {2, 6}": rank right-aligned in 4 characters, name
            // left-aligned in 8 and score right-aligned in 6.
            var format = "{0, 4} {1, -" + NAME_SIZE.ToString() + "} {2, 6}";
            // Row 0 is the header, so the loop runs up to LENGTH inclusive, and rank doubles as
            // the row index for layout.
            for(int rank = 0;rank <= Ranking.LENGTH;rank++) {
                string text;
                if(rank == 0) {
                    text = string.Format(format, "rank", "name", "score");
                } else {
                    text = string.Format(format, Ranking.GetRankString(rank), Global.Ranking[rank].Name, Global.Ranking[rank].Score);

                }
                stringGeometry = Font.GetStringGeometry(text, Color.White, 16);
                if(rank != blinkRank) {
                    // Rows start at 25% of the screen height and are 32 apart; at 600 high the
                    // header sits at y 150 and rank 3 at y 246.
                    fixedGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height  * 2.5f / 10 + 32 * rank);
                } else {
                    keyGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height  * 2.5f / 10 + 32 * rank);
                }
            }

            stringGeometry = Font.GetStringGeometry("[ space ] back to title", Color.Gray, Global.MESSAGE_SIZE);
            keyGeometry.Add(stringGeometry, Game.Resolution.Width / 2, Game.Resolution.Height - Global.MESSAGE_MARGIN);

            Global.BgmSwitch(0);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            if(Keyboard.GetKeyState(Key.Space) == KeyPhase.Pressed) {
                Game.Phase = new TitlePhase();
            }
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            // Frames / 20 % 3 is 0 in one 20-frame step out of three, which hides the blinking
            // rows for 20 of every 60 frames.
            if(Frames / 20 % 3 != 0) {
                Global.FixedGeometry.Add(keyGeometry);
            }
            Global.FixedGeometry.Add(fixedGeometry);

            Global.FixedGeometry.Render(args.Screen);
        }
    }
}
