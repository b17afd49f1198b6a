// Plain stand-in for the "Old TV" screen effect (a renderer image effect): it keeps the values the game sets.
using UnityEngine;

public class OLDTVScreen : MonoBehaviour
{
	public float chromaticAberrationMagnetude;
	public float noiseMagnetude;
	public float staticMagnetude;
}

public class OLDTVTube : MonoBehaviour
{
	public float radialDistortion;
}
