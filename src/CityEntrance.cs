using System.Collections;
using UnityEngine;

/// <summary>
/// Blocking trigger that plays a short message on contact and removes itself once the pin is found.
/// </summary>
public class CityEntrance : MonoBehaviour
{
    public NPCDialogue dialogueData;
    private bool hasPlayed = false; // Tracks if dialogue has been played

    void Update()
    {
        // Assumes a StateOfPinMenu instance exists in the scene; it is read every frame.
        if (StateOfPinMenu.Instance.PinIsFound == true)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (hasPlayed || dialogueData == null || CharacterManager.IsGamePaused || DialogueController.Instance.IsDialogueActive())
            return; // Prevent playing if already played

        if (collision.CompareTag("Player"))
        {
            DialogueController.Instance.StartDialogue(dialogueData);
            // The flag blocks re-triggering only until the two second timer resets it, so walking
            // back in replays the message.
            hasPlayed = true; // Set flag to prevent re-triggering

            StartCoroutine(WaitForDialogueToFinish());
        }
    }

    private IEnumerator WaitForDialogueToFinish()
    {
        // Closes the dialogue after a fixed two seconds, whatever the typing length of the lines.
        yield return new WaitForSeconds(2f); // Wait for dialogue to finish
        DialogueController.Instance.EndDialogue();
        hasPlayed = false;
    }
}
