// Stand-ins for the FPS player package of the level scenes: the player, its weapons and the weapon's AutoShot.
using System.Collections;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
}

public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
}

public class WeaponBehavior : MonoBehaviour
{
    public IEnumerator AutoShot()
    {
        Debug.Log("weapon: AutoShot started");
        yield break;
    }
}
