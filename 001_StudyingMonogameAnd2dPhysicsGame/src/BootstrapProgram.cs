/*
 * Program entry point: hands a new BootstrapPhase to Game.Run as the first phase.
 */
using VelvaLin.GameFramework.SdlDotNet;

namespace vector_survive
{
	class Program
	{
		static void Main(string[] args)
		{
			Game.Run(new BootstrapPhase());
		}
	}
}
