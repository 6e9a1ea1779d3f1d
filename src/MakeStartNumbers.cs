/*
 * Plays a start countdown: timer begins at the largest value in when, due entries of startNumbers
 * are spawned under this object, and once timer passes zero the controller and pause button are
 * enabled and the component removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeStartNumbers : MonoBehaviour
{
    public List<GameObject> startNumbers;
    /// <summary>
    /// Parallel to startNumbers: entry i spawns once timer drops below when[i], so both lists need
    /// the same length.
    /// </summary>
    public List<float> when;
    // Use this for initialization
    public GameObject controller;
    float timer;
    public GameObject pauseButton;

    void Start()
    {
        if (timer == 0)
        {
            float maxTime = 0;
            foreach (var t in when)
            {
                if (t > maxTime)
                {
                    maxTime = t;
                }
            }
            timer = maxTime;


        }
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        checkNewStartObject();
        if (timer < 0)
        {
            controller.SetActive(true);
            pauseButton.SetActive(true);
            controller.GetComponent<MouseController>().MZ.FromUpToDown();
            // Removes only this component; the spawned children stay.
            Destroy(this);
        }
    }

    void checkNewStartObject()
    {
        if (startNumbers.Count > 0)
        {
            GameObject next = null;
            int nextIndex = 0;
            for (int i = 0; i < startNumbers.Count; i++)
            {
                // Later indexes overwrite earlier ones, so at most one entry spawns per frame; if
                // when = {3, 2} are both due at timer 1.9, index 1 spawns first.
                if (when[i] > timer)
                {
                    next = startNumbers[i];
                    nextIndex = i;
                }
            }
            if (next != null)
            {
                GameObject number = (GameObject)Instantiate(startNumbers[nextIndex]);
                number.transform.position = transform.position;
                number.transform.parent = transform;
                startNumbers.RemoveAt(nextIndex);
                when.RemoveAt(nextIndex);
            }
        }
    }
}
