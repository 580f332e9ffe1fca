/*
 * Unity component holding a gas button, a car controller and a gas value; Start and Update have
 * empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControllerMobile : MonoBehaviour
{
    public RCC_UIController gasButton;
    private float gasInput;
    public RCC_CarControllerV3 carControllers;

    private void Start()
    {
      
    }



    private void Update()
    {

    }
}
