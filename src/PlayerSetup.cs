/*
 * Holds serializable groups of scene references that Unity shows as nested fields in the
 * inspector.
 */
using System;

using CnControls;
using Joystick_Pack;

using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

using Random = UnityEngine.Random;

[Serializable]
public class ThirdPersonCharacter
{
    public GameObject ThirdPersonChar;
    public GameObject HandThird;
    public Animator anim_Third;
    public PlayerShooter m_PlayerShooter;
}

/// <summary>
/// Groups the canvases for the player interface and for each vehicle controller.
/// </summary>
[Serializable]
public class EscapeMenu
{
    public GameObject PlayerCanvas;
    public GameObject CanvasRestart;
    public GameObject CanvasCarController;
    public GameObject CanvasHelliController;
    public GameObject ObjectCanvasOther;
    public GameObject CanvasBikeController;
    public GameObject CanvasAirCraftController;
    public GameObject CanvasShipController;
}
