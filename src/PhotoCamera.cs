/*
 * The photo mode's camera.
 */
using UnityEngine;

public class PhotoCamera : MonoBehaviour
{
    public bool CameraEnabled;
}
