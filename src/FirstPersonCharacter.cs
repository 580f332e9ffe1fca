/*
 * Holds serialized references for a first-person setup and contains no logic of its own.
 */
using UnityEngine;

/// <summary>
/// Lets Unity save and edit these fields wherever this class is a serialized field.
/// </summary>
[System.Serializable]
public class FirstPersonCharacter {

    public GameObject FirstPersonChar;

    public GameObject HandFirst;
    public Animator anim_First;

    public PlayerShooter m_PlayerShooter;

    public ChangePricel changePricel;

    public SkinnedMeshRenderer baseMesh;
}
