/*
 * Spawns a single clickable asteroid in one of three slots and pays out a resource when it is
 * mined. AsteroidSpawnRoutine waits, then polls until the spawn date has passed and more than one
 * planet is unlocked, calls AsteroidSpawn once and ends. AsteroidSpawn fixes the slot, the sprite
 * and a reward value scaled from the planets' per-second value. AsteroidMine only works once
 * project 3 is unlocked; it turns that value into a count of a discovered resource, adds it to the
 * homebase, sets the next spawn ten minutes out and restarts the routine. The fields
 * asteroidPicked and specialAsteroidBool carry the spawn's choices to the mining step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Asteroid : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Projects projects;
    public Sounds sounds;
    public GameObject[] asteroidObject;
    public Image[] asteroidImage;
    public Sprite[] asteroidSprite;
    public Sprite asteroidSpecialSprite;
    public int resource;
    public float resourceCount;
    public float baseRewardValue;
    public bool resourcePicked;
    public DateTime lastAsteroidMinedDate;
    public DateTime nextAsteroidSpawnDate;
    /// <summary>
    /// Slot index 0-2 of the current asteroid, shared by its button, the fade and the reward box
    /// position.
    /// </summary>
    public int asteroidPicked;
    public int asteroidsMined;
    public GameObject asteroidResourceBoxObject;
    public Text asteroidResourceCountText;
    public Image asteroidResourceImage;
    public Button[] asteroidButton;
    /// <summary>
    /// Set only at spawn, with an 11% chance once project 48 is unlocked, read when mining, and
    /// cleared after each mining and at the start of each spawn.
    /// </summary>
    public bool specialAsteroidBool;
    public int i;

    public void Start()
    {
        StartCoroutine("AsteroidSpawnRoutine");
    }

    public void AsteroidMine()
    {
        if (projects.projectUnlockedBool[3])
        {
            sounds.Sound1();
            asteroidButton[asteroidPicked].interactable = false;
            StartCoroutine("AsteroidFade");

            // While asteroidsMined is still zero, the reward set at spawn is replaced by 200 times
            // the planets' per-second value, and that includes the special 1900 factor.
            if (asteroidsMined == 0)
            {
                RecalculateBaseRewardValue();
            }
            
            resourcePicked = false;
            // Draws again until the pick lands on a discovered resource. Integer Random.Range
            // excludes its upper bound, hence the +1, so maxOreUnlocked itself can be drawn.
            while (!resourcePicked)
            {
                if (!specialAsteroidBool)
                {
                    resource = UnityEngine.Random.Range(0, homebase.maxOreUnlocked + 1);
                }
                else if (specialAsteroidBool)
                {
                    if (homebase.resourceDiscovered[30])
                    {
                        // A special asteroid draws from resource 30 up to maxAlloyUnlocked, which
                        // RecipeUnlock in Smelting sets; until resource 30 is discovered the pick
                        // is fixed at 30.
                        resource = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1);
                    }
                    else
                    {
                        resource = 30;
                    }
                }

                if (homebase.resourceDiscovered[resource])
                {
                    resourcePicked = true;
                }
            }
            // The count is the reward value divided by the resource's base value, rounded; for
            // example 210000 / 10 = 21000.
            resourceCount = Mathf.Round(baseRewardValue / homebase.resourceBaseValue[resource]);

            // Large counts are cut back by band: 15000 becomes 12000, 21000 becomes 14700, and
            // 40000 becomes 24000.
            if (resourceCount > 10000 && resourceCount <= 20000)
            {
                resourceCount = resourceCount * 0.8f;
            }
            else if (resourceCount > 20000 && resourceCount <= 30000)
            {
                resourceCount = resourceCount * 0.7f;
            }
            else if (resourceCount > 30000)
            {
                resourceCount = resourceCount * 0.6f;
            }

            homebase.resourceCount[resource] = homebase.resourceCount[resource] + resourceCount;

            asteroidsMined++;

            // The next spawn is ten minutes out, and the routine restarted below polls until then.
            nextAsteroidSpawnDate = DateTime.Now.AddSeconds(600f);

            StartCoroutine("ResourceAnimation");
            StartCoroutine("AsteroidSpawnRoutine");

            specialAsteroidBool = false;
        }
    }

    public IEnumerator ResourceAnimation()
    {
        asteroidResourceBoxObject.SetActive(true);
        asteroidResourceBoxObject.transform.localPosition = asteroidObject[asteroidPicked].transform.localPosition;
        asteroidResourceCountText.text = Converter.Instance.GetNumberIntoString(resourceCount, false, false);
        asteroidResourceImage.sprite = uiManager.resourceSpriteArray[resource];

        yield return new WaitForSeconds(0.6f);

        asteroidResourceBoxObject.SetActive(false);
    }

    public IEnumerator AsteroidFade()
    {
        // Fades the picked slot's image over 0.5 s, then hides every slot once the wait ends.
        asteroidImage[asteroidPicked].CrossFadeAlpha(0f, 0.5f, false);
        yield return new WaitForSeconds(0.5f);
        asteroidObject[asteroidPicked].SetActive(false);

        for (int i = 0; i < asteroidObject.Length; i++)
        {
            asteroidObject[i].SetActive(false);
        }
    }

    public void AsteroidSpawn()
    {
        planets.AllPlanetsValuePerSec();
        specialAsteroidBool = false;

        if (projects.projectUnlockedBool[48])
        {
            // Integer Range(0, 100) yields 0-99, so the test passes for 11 of 100 values, an 11%
            // chance.
            int randomSpecialAsteroid = UnityEngine.Random.Range(0, 100);
            if (randomSpecialAsteroid <= 10)
            {
                specialAsteroidBool = true;
            }
        }

        // The slot and, for a normal asteroid, the sprite are each drawn from 0-2.
        asteroidPicked = UnityEngine.Random.Range(0, 3);
        asteroidObject[asteroidPicked].SetActive(true);
        asteroidButton[asteroidPicked].interactable = true;
        if (!specialAsteroidBool)
        {
            // A normal asteroid is worth 210 seconds of planet output and a special one 1900.
            // AllPlanetsValuePerSec is called before the per-second value is read.
            baseRewardValue = planets.allPlanetActualValuePerSec * 210f;
            int asteroidSpriteInt = UnityEngine.Random.Range(0, 3);
            asteroidImage[asteroidPicked].sprite = asteroidSprite[asteroidSpriteInt];
        }
        else
        {
            baseRewardValue = planets.allPlanetActualValuePerSec * 1900f;
            asteroidImage[asteroidPicked].sprite = asteroidSpecialSprite;
        }
    }

    public IEnumerator AsteroidSpawnRoutine()
    {
        // After a first 8 s wait the routine checks every 2 s and ends after a single spawn, so
        // each mining has to start it again.
        yield return new WaitForSeconds(8f);

        while (true)
        {
            // While nextAsteroidSpawnDate still holds the default DateTime value, the date test
            // passes at once.
            if (DateTime.Now >= nextAsteroidSpawnDate && homebase.planetsUnlocked > 1)
            {
                AsteroidSpawn();
                yield break;
            }
            yield return new WaitForSeconds(2f);
        }
    }

    public void AsteroidSpawnRoutineStarter()
    {
        StartCoroutine("AsteroidSpawnRoutine");
    }

    public void AsteroidSpawnRoutineStopper()
    {
        // Stopping by name halts every routine this component started under that name, including
        // the one started in Start and the one started in AsteroidMine.
        StopCoroutine("AsteroidSpawnRoutine");
    }

    public void RecalculateBaseRewardValue()
    {
        baseRewardValue = planets.allPlanetActualValuePerSec * 200f;
    }
}
