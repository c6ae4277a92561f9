/*
 * Base for screen phases. Each render blits a half-transparent black surface over the whole
 * screen, dimming what is already there. It then empties the shared world and fixed geometry
 * lists, which subclasses refill and draw after calling this base.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;

namespace vector_survive
{
    class BasePhase : Phase
    {
        const byte FILL_ALPHA = 128;

        static Surface fillSurface;
        static BasePhase()
        {
            fillSurface = new Surface(Game.Resolution);
            fillSurface.Fill(Color.Black);
            fillSurface.AlphaBlending = true;
            fillSurface.Alpha = FILL_ALPHA;
        }

        protected bool MessageBlinkIsActivated()
        {
            // Gives a 60-frame blink cycle. Frames / 10 steps through 0..5 modulo 6, so the
            // message shows for four steps (40 frames) and hides for two (20 frames).
            return Frames / 10 % 6 < 4;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            args.Screen.Blit(fillSurface);
            Global.WorldGeometry.Clear();
            Global.FixedGeometry.Clear();
        }
    }
}
