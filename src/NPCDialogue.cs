/*
 * Asset holding one NPC's dialogue: name, portrait, lines, per-line auto-advance flags, voice clip
 * and the timing values DialogueController reads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewNPCDialogue", menuName = "NPC Dialogue")]
public class NPCDialogue : ScriptableObject
{
    public string npcName;
    public Sprite npcPortrait;
    public string[] dialogueLines;
    public bool[] autoProgressLines;
    public AudioClip voiceSound;

    public float autoProgressDelay = 1.5f;
    public float typingSpeed = 0.05f;
    public float voicePitch = 1f;
}
