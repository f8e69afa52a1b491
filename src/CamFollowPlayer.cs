using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the tagged target with a dead zone and bounds. The static DO_CAM_ flags are one-shot
/// requests from other scripts, handled and cleared in FixedUpdate.
/// </summary>
public class CamFollowPlayer : MonoBehaviour
{


    //== for variables == change inside other character collsion cut scene scripts ==/
    public Vector2 maxXAndY; // The maximum x and y coordinates the camera can have.
    public Vector2 minXAndY; // The minimum x and y coordinates the camera can have.

    public Animator camAnim; //animation

    //== for camera cut-scene action - globally enabled by other scripts ==/
    public static bool DO_CAM_ZOOM_ITEM;
    public static bool DO_CAM_CLOSE_SHOT;
    public static bool DO_CAM_FAR_SHOT;
    public static bool DO_CAM_ZOOM_CHARACTER;
    public static bool DO_CAM_RESET;
    Vector3 lookDirection;
    const float EPSION = 0.1f;
    /// <summary>
    /// Static, so ChangeTarget from any script retargets every instance of this camera.
    /// </summary>
    static Transform player; // Reference to the player's transform.
    [SerializeField] public Transform zoomItem; // Reference to the zoom item transform.
    static Transform zoomPlayer; // Reference to the player's transform.
    //reset vars
    Vector3 zoomLevel_01;
    public static string targetName;

    public float xMargin = 1f; // Distance in the x axis the player can move before the camera follows.
    public float yMargin = 1f; // Distance in the y axis the player can move before the camera follows.
    public float xSmooth = 8f; // How smoothly the camera catches up with it's target movement in the x axis.
    public float ySmooth = 8f; // How smoothly the camera catches up with it's target movement in the y axis.

    float speed = 2f; //camera looking at items speed
    float speed_slow = 0.2f; //camera looking at items speed

    Coroutine zoomCharacterRoutine;
    Coroutine zoomItemRoutine;


    void Awake()
    {

        // Each load starts on the player, and throws if nothing carries that tag.
        targetName = "player";

        // Setting up the reference.
        player = GameObject.FindGameObjectWithTag(targetName).transform;

        //setup cam anims:
        camAnim = this.GetComponent<Animator>();

    }

    //change the camera automatically without having to enter the inspector value
    public static void ChangeTarget(string name)
    {
        player = GameObject.FindGameObjectWithTag("" + name + "").transform;
    }

    public IEnumerator CamZoomItem()
    {
        // Moves toward zoomItem until z reaches -6. Translate uses local axes, which match world
        // axes while rotation is zero, as CamReset sets. Within EPSION of the item it stops moving
        // but keeps looping.
        while (transform.position.z < -6f)
        {
            if ((transform.position - zoomItem.position).magnitude > EPSION)
            {
                lookDirection = (zoomItem.position - transform.position).normalized;
                transform.Translate(lookDirection * Time.deltaTime * speed);
            }
            yield return new WaitForSeconds(0.01f);
        }

    }

    /// <summary>
    /// Also heads for zoomItem, at 0.2 units/s until z reaches -4; from -8 that takes at least 20
    /// s. The handle is kept so DO_CAM_RESET can stop it.
    /// </summary>
    public IEnumerator CamZoomCharacter()
    {

        while (transform.position.z < -4f)
        {
            if ((transform.position - zoomItem.position).magnitude > EPSION)
            {
                lookDirection = (zoomItem.position - transform.position).normalized;
                transform.Translate(lookDirection * Time.deltaTime * speed_slow);
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void CamReset()
    {

        // -8 is the default distance that zone values and shots are measured against.
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -8f);
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Sets the field of view on Camera.main, which need not be this camera.
        Camera.main.fieldOfView = 60f;
    }

    public IEnumerator Shake(float duration, float magnitude)
    {
        // Each offset lasts one frame, then the start position is put back, so tracking during the
        // shake is undone.
        Vector3 originalPos = transform.localPosition;

        float elasped = 0f;

        while (elasped < duration)
        {


            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            transform.localPosition = new Vector3(transform.position.x + x, transform.position.y + y, originalPos.z);

            elasped += Time.deltaTime;

            yield return null;

            transform.localPosition = originalPos;

        }
    }

    /// <summary>
    /// The margins form a dead zone: inside it the camera holds still on that axis.
    /// </summary>
    bool CheckXMargin()
    {
        // Returns true if the distance between the camera and the player in the x axis is greater than the x margin.
        return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
    }


    bool CheckYMargin()
    {
        // Returns true if the distance between the camera and the player in the y axis is greater than the y margin.
        return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
    }

    void FixedUpdate()
    {
        // Tracking runs before the requests. Requests are checked in this order, so far shot beats
        // close shot and reset, coming last, overrides zooms raised in the same step.
        TrackPlayer();

        //CUT SCENE 01 - item zoom
        if (DO_CAM_ZOOM_ITEM == true)
        {
            zoomItemRoutine = StartCoroutine(CamZoomItem());
            DO_CAM_ZOOM_CHARACTER = false;
            DO_CAM_ZOOM_ITEM = false;
        }

        if (DO_CAM_CLOSE_SHOT == true)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -6f);
            DO_CAM_CLOSE_SHOT = false;
        }

        if (DO_CAM_FAR_SHOT == true)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -12f);
            DO_CAM_FAR_SHOT = false;
        }

        if (DO_CAM_ZOOM_CHARACTER == true)
        {
            zoomCharacterRoutine = StartCoroutine(CamZoomCharacter());
            DO_CAM_ZOOM_ITEM = false;
            DO_CAM_ZOOM_CHARACTER = false;
        }

        if (DO_CAM_RESET == true)
        {
            CamReset();
            if (zoomCharacterRoutine != null)
            {
                StopCoroutine(zoomCharacterRoutine);
                zoomCharacterRoutine = null;
            }
            if (zoomItemRoutine != null)
            {
                StopCoroutine(zoomItemRoutine);
                zoomItemRoutine = null;
            }
            DO_CAM_ZOOM_ITEM = false;
            DO_CAM_ZOOM_CHARACTER = false;
            DO_CAM_CLOSE_SHOT = false;
            DO_CAM_RESET = false;
        }
    }


    /// <summary>
    /// Lerp t is smooth times deltaTime. In FixedUpdate at a 0.02 s step with smooth 8, t is 0.16,
    /// so each step closes 16% of the gap.
    /// </summary>
    void TrackPlayer()
    {
        // By default the target x and y coordinates of the camera are it's current x and y coordinates.
        float targetX = transform.position.x;
        float targetY = transform.position.y;

        // If the player has moved beyond the x margin...
        if (CheckXMargin())
        {
            // ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
            targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);
        }

        // If the player has moved beyond the y margin...
        if (CheckYMargin())
        {
            // ... the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
            targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
        }

        // The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        // Bounds left at zero pin the camera to 0 on that axis.
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);

        // Set the camera's position to the target position with the same z component.
        transform.position = new Vector3(targetX, targetY, transform.position.z);

    }

}
