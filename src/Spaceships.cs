using UnityEngine;

public class Spaceships : MonoBehaviour
{
    /// <summary>
    /// One entry per planet. shipSliderObject is the planet's ship lane, shown once the planet is
    /// bought. sliderBackgroundObject is the beam shown instead of shipObject when a round trip is
    /// under 0.25 s.
    /// </summary>
    public GameObject[] shipSliderObject;
    public GameObject[] shipObject;
    public GameObject[] sliderBackgroundObject;
}
