/*
 * Persistent object that turns the old-TV screen effects on only during the police chase in the
 * plains obelisks scene, and scales their strength by FuzzerIntensity.
 */
using UnityEngine;

public class RenderSettings : MonoBehaviour
{
    public static bool ShowFuzzer;
    public static float FuzzerIntensity;

    public OLDTVScreen tvScreen;
    public OLDTVTube tvTube;

    protected void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    protected void Update()
    {
        ShowFuzzer = Application.loadedLevelName.ToLower() == "plains obelisks" && Flags.PoliceChase;
        tvScreen.enabled = tvTube.enabled = ShowFuzzer;

        // With FuzzerIntensity 1, this gives aberration 0.1, noise 0.1, static 0.05 and radial
        // distortion -0.1.
        tvScreen.chromaticAberrationMagnetude = FuzzerIntensity * 0.1f;
        tvScreen.noiseMagnetude = FuzzerIntensity * 0.1f;
        tvScreen.staticMagnetude = FuzzerIntensity * 0.05f;
        tvTube.radialDistortion = FuzzerIntensity * -0.1f;
    }
}
