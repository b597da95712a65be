/*
 * Turns on the vehicle object that matches Constants.currentVehicleName when the scene wakes,
 * after resetting Time.timeScale to normal speed.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleActivator : MonoBehaviour
{
    public GameObject[] vehicles;

    public virtual void Awake ()
    {
        Time.timeScale = 1f;
        // An empty name falls back to Ambulance; a null name is not equal to string.Empty, so it
        // stays null and matches nothing below.
        if(Constants.currentVehicleName == string.Empty) Constants.currentVehicleName = "Ambulance";
        Debug.Log("Current Vehicle Name = " + Constants.currentVehicleName );

        // The vehicles array must follow this order of names; an unknown name leaves every vehicle
        // in its scene state.
        if(Constants.currentVehicleName == "Kiddie_School")
            vehicles[0].SetActive(true);
        else if(Constants.currentVehicleName == "Cart_Van")
            vehicles[1].SetActive(true);
        else if(Constants.currentVehicleName == "Ambulance")
            vehicles[2].SetActive(true);
        else if(Constants.currentVehicleName == "Convicted_Mover")
            vehicles[3].SetActive(true);
        else if(Constants.currentVehicleName == "Caterpillar")
            vehicles[4].SetActive(true);
        else if(Constants.currentVehicleName == "Peterbilt_379")
            vehicles[5].SetActive(true);
    }

    public virtual void Main ()
    {
    }

}
