/*
 * While enabled, flashes one of four coloured objects at random. OnEnable hides all four and
 * starts a loop that shows one colour, waits, hides them all and repeats. OnDisable stops the
 * loop.
 */
using System.Collections;
using UnityEngine;

public class RanDomForBlackHold : MonoBehaviour
{
    [SerializeField] private GameObject Blue;
    [SerializeField] private GameObject Yellow;
    [SerializeField] private GameObject Zi;
    [SerializeField] private GameObject Lv;

    private void OnEnable()
    {
        Blue.SetActive(false);
        Yellow.SetActive(false);
        Zi.SetActive(false);
        Lv.SetActive(false);
        // Started by name so OnDisable can stop it with StopCoroutine and the same string.
        StartCoroutine("WaitForShine");
    }

    private void OnDisable()
    {
        StopCoroutine("WaitForShine");
    }


    IEnumerator WaitForShine()
    {
        while (true)
        {
            SuijiColor();
            float f = Random.Range(5, 3);
            yield return new WaitForSecondsRealtime(f);
            Blue.SetActive(false);
            Yellow.SetActive(false);
            Zi.SetActive(false);
            Lv.SetActive(false);
        }
    }

    private void SuijiColor()
    {
        // The int overload gives 0..99. Lv gets 0–25 (26 values), Blue 26–50, Zi 51–75 and Yellow
        // 76–99; for example, 60 shows Zi.
        int rate = Random.Range(0, 100);
        if (rate <= 25)
        {
            ShowColor(Lv);
        }
        else if (rate > 25 && rate <= 50)
        {
            ShowColor(Blue);
        }
        else if (rate > 50 && rate <= 75)
        {
            ShowColor(Zi);
        }
        else
        {
            ShowColor(Yellow);
        }
    }

    /// <summary>
    /// Activates only the object equal to target and deactivates the other three.
    /// </summary>
    private void ShowColor(GameObject target)
    {
        Blue.SetActive(Blue.Equals(target));
        Zi.SetActive(Zi.Equals(target));
        Yellow.SetActive(Yellow.Equals(target));
        Lv.SetActive(Lv.Equals(target));
    }
}
