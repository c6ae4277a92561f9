/*
 * Enemy that never steers. It keeps the velocity it is given, faces along it through Enemy's
 * update, and is worth 250 points with a collision radius of 20.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using vector_survive.Properties;

namespace vector_survive
{
    class EnemyLinear : Enemy
    {
        public EnemyLinear()
        {
            Geometry = new Geometry(Resources.EnemyAircraftLinear);
            CollisionRadius = 20;
            Score = 250;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
        }
    }
}
