using UnityEngine;

/// <summary>
/// One tutorial step. The highlighted UI object is looked up by ActivatedObjectKey.
/// </summary>
[CreateAssetMenu]
public class TutorialStep : ScriptableObject
{
    public string ActivatedObjectKey; // key used to find object be highlighted 
    public string Description;
    public bool ShowDescription;
    public bool Finished;
    public bool ShowOnce; // wont highlight again after finishing quest
}
