/*
 * Adds a settable Location point to BaseObject, shared by actors and the time indicator.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using SdlDotNet.Input;

namespace vector_survive
{
    abstract class ExistingObject : BaseObject
    {
        public virtual Point2D Location { get; set; }
    }
}
