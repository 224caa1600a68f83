/*
 * Shows NPC dialogue one line at a time with a typewriter effect and voice sounds. StartDialogue
 * resets the index, opens the panel and starts TypeLine. Each OnInteract call either finishes the
 * line being typed or moves to the next line, closing the panel after the last one. TextController
 * also reads and writes the public isDialogueActive flag, so both share one active state.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueController : MonoBehaviour
{
    public static DialogueController Instance;
    public GameObject dialoguePanel;
    public TMP_Text dialogueText;
    public TMP_Text nameText;
    public Image portaitImage;
    private NPCDialogue activeDialogue;
    private int dialogueIndex;
    private bool isTyping;

    public bool isDialogueActive = false;

    private void Awake()
    {
        // Keeps the first instance; unlike the player objects, this one is not kept across scene
        // loads.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void StartDialogue(NPCDialogue dialogueData)
    {
        if (dialogueData == null)
        {
            return;
        }

        activeDialogue = dialogueData;
        dialogueIndex = 0;
        isDialogueActive = true;

        dialoguePanel.SetActive(true);
        nameText.SetText(activeDialogue.npcName);
        portaitImage.sprite = activeDialogue.npcPortrait;

        StartCoroutine(TypeLine());
    }

    public void OnInteract()
    {
        if (!isDialogueActive || activeDialogue == null)
        {
            return;
        }

        if (isTyping)
        {
            // Stopping the typing and showing the full line completes it at once; the index is
            // unchanged, so the next call advances.
            StopAllCoroutines();
            dialogueText.SetText(activeDialogue.dialogueLines[dialogueIndex]);
            isTyping = false;
        }
        else
        {
            // Also stops a pending auto-progress wait, so it cannot advance a second time.
            StopAllCoroutines();
            dialogueIndex++;
            // With three lines, the call made while index 2 is shown raises it to 3 and ends the
            // dialogue.
            if (dialogueIndex >= activeDialogue.dialogueLines.Length)
            {
                EndDialogue();
            }
            else
            {
                StartCoroutine(TypeLine());
            }
        }
    }

    IEnumerator TypeLine()
    {
        isTyping = true;
        dialogueText.SetText("");

        string line = activeDialogue.dialogueLines[dialogueIndex];

        foreach (char letter in line)
        {
            // Each character gets a voice sound and a typingSpeed wait: a 20-character line at
            // 0.05 s takes about 1 s.
            dialogueText.text += letter;
            SoundEffectManager.PlayVoice(activeDialogue.voiceSound, activeDialogue.voicePitch);
            yield return new WaitForSeconds(activeDialogue.typingSpeed);
        }

        isTyping = false;

        // Auto-progress if needed
        if (activeDialogue.autoProgressLines.Length > dialogueIndex && activeDialogue.autoProgressLines[dialogueIndex])
        {
            // Lines beyond the end of autoProgressLines wait for input; a flagged line advances
            // through OnInteract after the delay.
            yield return new WaitForSeconds(activeDialogue.autoProgressDelay);
            OnInteract();
        }
    }

    public void EndDialogue()
    {
        // Coroutines stop first so a running TypeLine cannot write into the cleared text. The
        // index and activeDialogue stay as they are, but OnInteract returns early because the flag
        // is now false.
        StopAllCoroutines();
        isTyping = false;
        isDialogueActive = false;
        dialogueText.SetText("");
        dialoguePanel.SetActive(false);
    }

    public bool IsDialogueActive()
    {
        return isDialogueActive;
    }
}
