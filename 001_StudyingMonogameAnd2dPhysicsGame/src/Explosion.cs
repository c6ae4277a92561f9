/*
 * Particle effect in which each fragment is a small random geometry. A fragment spins, grows from
 * nothing to full size over the first half of its lifetime and shrinks back over the second half.
 * Generate places fragments at even angular steps around a full circle and adds them to
 * GameState.Effects. Each fragment gets a random outward speed of up to expand, plus a shared base
 * velocity.
 */
using System;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;
using System.Drawing;
using Random = VelvaLin.GameFramework.Random;

namespace vector_survive
{
    class Explosion : Effect
    {
        Geometry originalGeometry;

        public Explosion()
            : this(Color.FromArgb(Random.Get(128, 255), Random.Get(0, 128), 0))
        {
        }

        public Explosion(Color color)
        {
            Lifetime = Random.Get(20, 40);
            originalGeometry = new Geometry(Random.Get(8, 16), 5, color);
            DirectionVelocity = (float)(Random.GetDouble() - 0.5);
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            float scale;
            if(LifeRate < 0.5f) {
                // For example, LifeRate 0.25 gives scale 0.5, LifeRate 0.5 gives 1, and LifeRate
                // 0.75 gives 0.5 again.
                scale = LifeRate * 2;
            } else {
                scale = (1 - LifeRate) * 2;
            }

            // Scaling always starts from originalGeometry, so the shrink does not build up across
            // frames.
            Geometry = originalGeometry.GetTransformedGeometry(new Transform2D().Scale(scale));
        }

        public static void Generate(Point2D location, int amount, float expand)
        {
            Generate(location, new Vector2D(), amount, expand);
        }

        public static void Generate(Point2D location, Vector2D velocity, int amount, float expand)
        {
            // The step is 2π / amount, so an amount of 4 gives directions 0, π/2, π and 3π/2.
            for(var direction = 0.0; direction < Math.PI * 2; direction += (Math.PI * 2 / amount)) {
                var effect = new Explosion();
                effect.Location = location;
                effect.Velocity = Vector2D.FromDirection((float)direction, (float)(Random.GetDouble() * expand));
                effect.Velocity += velocity;
                // This replaces the random spin set in the constructor with a new random value.
                effect.DirectionVelocity = (float)(Random.GetDouble() - 0.5f);
                GameState.Effects.Add(effect);
            }
        }
    }
}
