/*
 * Replays a dart hitting the shield in slow motion. StartSlowMontion halves Time.timeScale, aims
 * the replay camera at the dart, pulls the dart back toward the player and flies it into the
 * shield again. The end of the flight and any key press in Update both restore the recorded hit
 * pose and go through EndOfSlowMotion. isInSlowMotion is static, so all instances share one flag.
 */
using System.Collections;
using UnityEngine;

public class DartsShieldSlowMontion : MonoBehaviour
{
    public GameObject Player;
    public GameObject SlowMoCamera;

    private Vector3 lastHitPosition;
    private Quaternion lastHitRotation;

    private GameObject lastThrowedKnife;

    public static bool isInSlowMotion;

    private float orginalScale;

    public void StartSlowMontion(GameObject dart)
    {
        StartCoroutine(StartSlowMontionIE(dart));
    }

    IEnumerator StartSlowMontionIE(GameObject dart)
    {
        isInSlowMotion = true;
        lastThrowedKnife = dart;

        // Saved before halving so EndOfSlowMotion can restore it.
        orginalScale = Time.timeScale;
        Time.timeScale = 0.5f;
        SlowMoCamera.GetComponent<DartsShieldCamera>().Target = dart;
        SlowMoCamera.SetActive(true);

        var dir = Player.transform.position - transform.position;
        dir.Normalize();

        lastHitPosition = dart.transform.position;
        lastHitRotation = dart.transform.rotation;
        // Moves the dart one unit toward the player; the loop then pulls it back at half a unit
        // per scaled second.
        dart.transform.position += dir;

        float distance = 0;

        float flytime = 0;
        
        Vector3 startRotation = transform.rotation.eulerAngles;
        // Runs only while dir.x exceeds 0.5, and distance grows by dir.x/7 per scaled second. With
        // dir.x = 1 the 0.5 limit needs 3.5 s, so the 2 s flytime cap ends the loop first. That
        // cap is 4 real seconds at timeScale 0.5, and by then the dart is back at the hit point.
        while (distance < dir.x - 0.5f
            && flytime < 2f)
        {
            distance += dir.x * Time.deltaTime / 7;
            flytime += Time.deltaTime;
            dart.transform.position -= dir * Time.deltaTime / 2;
            dart.transform.rotation = Quaternion.Euler(startRotation + new Vector3(rotateOffset + (-0.224f + distance) * rotateMultipler, 0, 180));
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.5f);

        lastThrowedKnife.transform.position = lastHitPosition;
        lastThrowedKnife.transform.rotation = lastHitRotation;

        StopAllCoroutines();
        EndOfSlowMotion();
    }

    private void EndOfSlowMotion()
    {
        // If the game was paused meanwhile, the pause time scale replaces the saved one.
        if (GameManager.Paused)
        {
            LanleTix.Singleton<GameManager>.Me.PauseTimeScale();
        }
        else
        {
            Time.timeScale = orginalScale; 
        }

        SlowMoCamera.SetActive(false);

        isInSlowMotion = false;
    }

    private void Update()
    {
        if (Input.anyKeyDown && isInSlowMotion)
        {
            lastThrowedKnife.transform.position = lastHitPosition;
            lastThrowedKnife.transform.rotation = lastHitRotation;
            StopAllCoroutines();
            EndOfSlowMotion();
        }
    }

    public float rotateMultipler = 4;
    public float rotateOffset = -360;
}
