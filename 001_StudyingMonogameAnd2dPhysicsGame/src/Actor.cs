/*
 * Base type for moving world objects. Each update adds Velocity to Location and DirectionVelocity
 * to Direction, then wraps Location back into 0..WORLD_SIZE on both axes, so leaving one edge
 * brings the object in at the opposite one. Rendering rotates the Geometry by Direction, moves it
 * to Location and adds it to the shared Global.WorldGeometry list instead of drawing it directly.
 * Kill clears IsAlive and then calls KillImplementation, which subclasses override to add death
 * behaviour.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;

namespace vector_survive
{
    abstract class Actor : ExistingObject
    {
        public virtual Geometry Geometry { get; set; }
        public virtual Vector2D Velocity { get; set; }
        public virtual float Direction { get; set; }
        public virtual float DirectionVelocity { get; set; }
        public virtual float CollisionRadius { get; set; }
        public virtual bool IsAlive { get; private set; }


        public Actor()
        {
            IsAlive = true;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            Location += (Point2D)Velocity;
            Direction += DirectionVelocity;
            var rawLocation = Location;
            rawLocation.X %= Global.WORLD_SIZE;
            rawLocation.Y %= Global.WORLD_SIZE;
            // The % operator keeps the sign of the dividend, so a coordinate of -5 in a world of
            // size 1000 is still -5 after the modulo and is lifted to 995 here.
            if(rawLocation.X < 0) { rawLocation.X += Global.WORLD_SIZE; }
            if(rawLocation.Y < 0) { rawLocation.Y += Global.WORLD_SIZE; }
            Location = rawLocation;
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            if(Geometry != null) {
                Global.WorldGeometry.Add(Geometry.GetTransformedGeometry(new Transform2D().Rotate(Direction).Translate(Location)));
            }
        }

        /// <summary>
        /// 他のActorと衝突しているか判定します。
        /// </summary>
        public bool CheckCollision(Actor opponent)
        {
            // Trying this position shifted by each of the nine world-size offsets lets two actors
            // near opposite edges still collide. Squared distance is compared with the squared
            // radius sum, which avoids a square root.
            foreach(var offset in axisOffsets) {
                var ownLocation = Location + offset;
                if(Math.Pow(ownLocation.X - opponent.Location.X, 2) + Math.Pow(ownLocation.Y - opponent.Location.Y, 2) < Math.Pow(CollisionRadius + opponent.CollisionRadius, 2)) {
                    return true;
                }
            }
            return false;
        }

        public void Kill(DeathReason reason)
        {
            // IsAlive is cleared before the hook runs, so closures that check IsAlive see the
            // death at once.
            IsAlive = false;
            KillImplementation(reason);
        }

        protected virtual void KillImplementation(DeathReason reason)
        {
        }
    }
}
