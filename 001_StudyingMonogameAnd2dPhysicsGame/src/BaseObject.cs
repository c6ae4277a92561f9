/*
 * Holds nine offsets that subclasses add to a position to test it against every wrapped copy of
 * the square world. Each offset is -WORLD_SIZE, 0 or WORLD_SIZE on X and on Y.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;

namespace vector_survive
{
    abstract class BaseObject : Component
    {
        /// <summary>
        /// The zero offset in the middle is the unshifted position. The other eight reach a
        /// neighbour across one or two edges, as used by Actor.CheckCollision and EnemyChase's
        /// nearest-player search.
        /// </summary>
        protected static readonly Point2D[] axisOffsets = new Point2D[] 
        { 
            new Point2D(-Global.WORLD_SIZE, -Global.WORLD_SIZE),
            new Point2D(                 0, -Global.WORLD_SIZE),
            new Point2D( Global.WORLD_SIZE, -Global.WORLD_SIZE),
            new Point2D(-Global.WORLD_SIZE,                  0),
            new Point2D(                 0,                  0),
            new Point2D( Global.WORLD_SIZE,                  0),
            new Point2D(-Global.WORLD_SIZE,  Global.WORLD_SIZE),
            new Point2D(                 0,  Global.WORLD_SIZE),
            new Point2D( Global.WORLD_SIZE,  Global.WORLD_SIZE), 
        };
    }
}
