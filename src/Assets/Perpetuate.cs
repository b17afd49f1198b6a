/*
 * Keeps the attached GameObject alive across scene loads.
 */
using UnityEngine;

public class Perpetuate : MonoBehaviour
{
    protected void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
