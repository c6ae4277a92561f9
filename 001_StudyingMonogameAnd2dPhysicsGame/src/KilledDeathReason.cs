/*
 * Death reason that records which actor caused the kill.
 */
namespace vector_survive
{
	class KilledDeathReason : DeathReason
	{
		public KilledDeathReason(Actor killer)
		{
			Killer = killer;
		}
		public Actor Killer { get; private set; }
	}
}
