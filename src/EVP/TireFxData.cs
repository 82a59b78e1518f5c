using UnityEngine;

namespace EVP
{
	public class TireFxData
	{
		public TireMarksRenderer lastRenderer;				// last renderer where marks were added
		/// <summary>
		/// -1 here and in lastParticleTime means no mark or particle has been recorded yet.
		/// </summary>
		public int lastMarksIndex = -1;						// last mark index added ( start a new mark when equals -1)
		public float marksDelta;							// delta mark
		public TireParticleEmitter lastEmitter;				// last tire particle system
		public float lastParticleTime = -1;					// last particle emmited in time
		public float slipTime;								// current time
	}

}
