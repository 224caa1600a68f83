/*
 * Asset for non-NPC text: lines, auto-advance flags, voice clip and timing, plus a randomize
 * switch that makes TextController show one random line.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDialogue", menuName = "Text Dialogue")]
public class TextDialogue : ScriptableObject
{
    public bool randomize;
    public string[] dialogueLines;
    public bool[] autoProgressLines;
    public AudioClip voiceSound;

    public float autoProgressDelay = 1.5f;
    public float typingSpeed = 0.05f;
    public float voicePitch = 1f;
}
