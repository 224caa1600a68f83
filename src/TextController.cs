/*
 * Types TextDialogue lines into a panel, either in order or as one randomly chosen line. It keeps
 * no active flag of its own; it sets and reads DialogueController.Instance.isDialogueActive, so a
 * text box and NPC dialogue block each other and a DialogueController must exist. StartDialogue
 * picks TypeRandomLine or TypeLine from the randomize setting, and OnInteract finishes a line
 * being typed or moves on.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TextController : MonoBehaviour
{
    public static TextController Instance;
    public GameObject dialoguePanel;
    public TMP_Text dialogueText;
    private TextDialogue activeDialogue;
    private int dialogueIndex;
    private bool isTyping;
    /// <summary>
    /// Holds the line TypeRandomLine picked, so OnInteract can show that same line in full.
    /// </summary>
    private int currentRandomIndex;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void StartDialogue(TextDialogue dialogueData)
    {
        if (dialogueData == null)
        {
            return;
        }

        activeDialogue = dialogueData;
        dialogueIndex = 0;
        // Sets the shared flag that NPC and Text read to decide whether to start or advance.
        DialogueController.Instance.isDialogueActive = true;

        dialoguePanel.SetActive(true);

        if (dialogueData.randomize)
        {
            StartCoroutine(TypeRandomLine());
        }
        else
        {
            StartCoroutine(TypeLine());
        }
    }

    IEnumerator TypeRandomLine()
    {
        isTyping = true;
        dialogueText.SetText("");

        // The integer Random.Range excludes its upper bound, so with 4 lines the index is 0 to 3.
        currentRandomIndex = Random.Range(0, activeDialogue.dialogueLines.Length);
        string line = activeDialogue.dialogueLines[currentRandomIndex];

        foreach (char letter in line)
        {
            dialogueText.text += letter;
            SoundEffectManager.PlayVoice(activeDialogue.voiceSound, activeDialogue.voicePitch);
            yield return new WaitForSeconds(activeDialogue.typingSpeed);
        }

        isTyping = false;

        // dialogueIndex stays 0 in random mode, so only the first autoProgressLines entry decides
        // whether the box closes by itself.
        if (activeDialogue.autoProgressLines.Length > dialogueIndex && activeDialogue.autoProgressLines[dialogueIndex])
        {
            yield return new WaitForSeconds(activeDialogue.autoProgressDelay);
            OnInteract();
        }
    }

    public void OnInteract()
    {
        if (!DialogueController.Instance.isDialogueActive || activeDialogue == null)
        {
            return;
        }

        if (isTyping)
        {
            StopAllCoroutines();
            if (activeDialogue.randomize)
            {
                dialogueText.SetText(activeDialogue.dialogueLines[currentRandomIndex]);
            }
            else
            {
                dialogueText.SetText(activeDialogue.dialogueLines[dialogueIndex]);
            }
            isTyping = false;
            // Returning leaves the completed line on screen; the next call closes or advances.
            return;
        }

        // A pending auto-progress wait is stopped, so it cannot advance a second time.
        StopAllCoroutines();
        // A random dialogue shows a single line, so moving past it closes the box.
        if (activeDialogue.randomize)
        {
            EndDialogue();
        }
        else
        {
            dialogueIndex++;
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
            dialogueText.text += letter;
            SoundEffectManager.PlayVoice(activeDialogue.voiceSound, activeDialogue.voicePitch);
            yield return new WaitForSeconds(activeDialogue.typingSpeed);
        }

        isTyping = false;

        if (activeDialogue.autoProgressLines.Length > dialogueIndex && activeDialogue.autoProgressLines[dialogueIndex])
        {
            yield return new WaitForSeconds(activeDialogue.autoProgressDelay);
            OnInteract();
        }
    }

    public void EndDialogue()
    {
        StopAllCoroutines();
        isTyping = false;
        // Clearing the shared flag also makes DialogueController treat its own dialogue as
        // inactive.
        DialogueController.Instance.isDialogueActive = false;
        dialogueText.SetText("");
        dialoguePanel.SetActive(false);
    }

    public bool IsDialogueActive()
    {
        return DialogueController.Instance.isDialogueActive;
    }

    /// <summary>
    /// Reads the panel's real visibility, which can differ from the shared flag, for example after
    /// DialogueController ends its dialogue while this panel is still open.
    /// </summary>
    public bool HasActiveDialogue()
    {
        return dialoguePanel.activeInHierarchy;
    }
}
