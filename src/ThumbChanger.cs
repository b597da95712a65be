/*
 * Shows the icon of the chosen vehicle by setting the UISprite's sprite name once, at start, from
 * the shared Constants.currentVehicleName.
 */
using System;
using UnityEngine;

[Serializable]
public class ThumbChanger : MonoBehaviour
{
    public UISprite thumbSprite;

    public virtual void Start ()
    {
        // These names match the ones VehicleActivator checks; any other name, including empty,
        // leaves the sprite as set in the scene.
        if(Constants.currentVehicleName == "Kiddie_School")
            thumbSprite.spriteName="Kiddie-School-icon";
        else if(Constants.currentVehicleName == "Cart_Van")
            thumbSprite.spriteName="Rolling-Trolley-icon";
        else if(Constants.currentVehicleName == "Ambulance")
            thumbSprite.spriteName="Ambulance-icon";
        else if(Constants.currentVehicleName == "Convicted_Mover")
            thumbSprite.spriteName="Convicted-Mover-icon";
        else if(Constants.currentVehicleName == "Caterpillar")
            thumbSprite.spriteName="grand-caterbolt-icon";
        else if(Constants.currentVehicleName == "Peterbilt_379")
            thumbSprite.spriteName="peter-rooster-icon";
    }

    public virtual void Main ()
    {
    }

}
