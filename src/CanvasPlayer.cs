/*
 * Serializable bundle of UI references, set in the inspector, that groups the player's canvases
 * and controls: menu panels, chat objects and their close buttons, the sensitivity slider and
 * label, the save name field, and notice objects for kicking and for having no car. It holds no
 * logic of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CanvasPlayer
{
    public GameObject MainCanvas;
    public GameObject PalyerButtonPanels;
    public GameObject PlayerWeaponPanelsCanvas;
    public GameObject WeaponPanelCanvas;
    public GameObject ToolsMenuCanvas;
    public GameObject OptionMenuCanvas;
    public GameObject GraphicsMenuCanvas;
    public GameObject RoomMenuCanvas;
    public GameObject SaveMenuCanvas;
    public DashboardColos DashboardColos;
    public GameObject ChatCanvas;
    public GameObject ChatLocal;
    public GameObject[] ChatButtonClose;
    public Slider ChatSliderVal;
    public Slider SensivitySlider;
    public Text currentSensivity;
    public InputField SaveNameText;
    public GameObject TextPlayerName;
    public GameObject KickPlayerObj;
    public GameObject SpawnTranformKickPlayer;
    public GameObject YouDontHaveCar;
    public GameObject YouKicked;
}
