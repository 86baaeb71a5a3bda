/*
 * The player's first-person camera rig.
 */
using UnityEngine;

public class FpsCamera : Singleton<FpsCamera>
{
    public Camera normalCamera;
    public OutlineEffect OutlineEffect;
}
