/*
 * An empty abstract DeathReason and its single subclass, LifetimeDeathReason.
 */
namespace vector_survive
{
	abstract class DeathReason
	{
	}

	class LifetimeDeathReason : DeathReason
	{
	}
}
