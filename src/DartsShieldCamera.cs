/*
 * The replay camera of the darts shield; it keeps looking at its target.
 */
using UnityEngine;

public class DartsShieldCamera : MonoBehaviour
{
    public GameObject Target;

    private void LateUpdate()
    {
        if (Target != null)
        {
            transform.LookAt(Target.transform);
        }
    }
}
