/*
 * Counts waitTime down each frame and quits the application once it reaches zero, logging a finish
 * message.
 */
using UnityEngine;

public class CutSceneTwo : MonoBehaviour
{
    public float waitTime;

    void Update()
    {
        waitTime -= Time.deltaTime;
        if (waitTime <= 0)
        {
            Debug.Log("You finished the game!");
            Application.Quit();
        }
    }
}
