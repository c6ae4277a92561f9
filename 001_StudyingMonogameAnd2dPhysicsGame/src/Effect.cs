/*
 * Base for timed visual effects. Once Frames exceeds Lifetime, the effect kills itself. LifeRate
 * gives progress as Frames / Lifetime; for example, frame 15 of a 30-frame lifetime gives 0.5.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;

namespace vector_survive
{
    abstract class Effect : Actor
    {
        public int Lifetime { get; set; }
        protected float LifeRate {
            get {
                return (float)Frames / Lifetime;
            }
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
            
            if(Lifetime < Frames) {
                Kill(new LifetimeDeathReason());
            }
        }
    }
}
