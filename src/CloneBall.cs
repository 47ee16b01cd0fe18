/*
 * Moves a fired ball from launch until it is removed. Start reads the colour, direction and shot
 * count from C_Player and registers the ball's scan trigger there. Update sets the velocity from
 * direction on every frame, and the ball bounces off GroundLeft and GroundRight when direction is
 * reflected. The first free neighbour slot it enters stops it, works out a snap position in
 * Enemies_Group space, sets its colour tag and turns on its C_Scan. modifyLeftOrRight slides it
 * into place and enables its own slot triggers; once C_Scan reports isAlreadyScan, C_Player is
 * told and a countdown can remove the ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloneBall : MonoBehaviour {
    public AudioClip destroySound;
    public GameObject player;
    public RectTransform rect;
    public Rigidbody2D mrigid;
    public Vector2 direction;
    /// <summary>
    /// Speed cap. Update clamps direction to this length, so a direction longer than 10 moves at 10
    /// and a shorter one keeps its own speed.
    /// </summary>
    public float limitvelocity = 10f;

    /// <summary>
    /// Time spent touching a side wall; it is zeroed every 0.2 s in OnCollisionStay2D.
    /// </summary>
    public float timeOnCollision;
    public Image image;
    /// <summary>
    /// Set when the ball takes a slot. After that, OnTriggerEnter2D ignores any further slots.
    /// </summary>
    public bool isCollision;
    /// <summary>
    /// Seconds of continuous countdown conditions before the ball destroys itself;
    /// temp_countDestroy holds the reset value.
    /// </summary>
    public float countDestroy = 0.3f;

    public Sprite image1;
    public Sprite image2;
    public Sprite image3;
    public Sprite image4;
    public Sprite image5;
    public Sprite image6;
    /// <summary>
    /// Colour number: 1 to 6 select the sprite and tag, and any other value is treated as 1, White.
    /// </summary>
    public int kindOfBall;
    public int temp;

    /// <summary>
    /// True while the ball slides toward vec_temp.
    /// </summary>
    public bool isModifyLeftRight;
    /// <summary>
    /// Snap target in Enemies_Group local space.
    /// </summary>
    public Vector3 vec_temp;
    public RectTransform target_pos;
    public Vector3 target_pos_local;
    public Vector3 target_pos_world;
    public Vector3 target_inverse_pos;
    public Vector3 target_final_pos;
    public Transform group;
    /// <summary>
    /// Ball width from C_GamePlayController, used for all snap offsets.
    /// </summary>
    public float width;

    public bool isTouchGroundLeft;
    public bool isTouchGroundRight;
    public int temp_CountShot;

    public GameObject scan_Trigger;
    public GameObject bottomRight_Trigger;
    public GameObject bottomLeft_Trigger;
    public GameObject besideRight_Trigger;
    public GameObject besideLeft_Trigger;
    public bool isAllowTrigger;
    float temp_countDestroy;

    /// <summary>
    /// Other balls' slot triggers reported by this ball's C_Scan. They are released in destroy, and
    /// the bottom pair gates countDestroyObjects.
    /// </summary>
    public GameObject bottomRight;
    public GameObject bottomLeft;
    public GameObject besideRight;
    public GameObject besideLeft;

    /// <summary>
    /// Set on snap and cleared once the scan result is handed to C_Player.
    /// </summary>
    public bool isFinishmodifyCloneball;
    public GameObject explosion;
    public bool isDestroy;

    /// <summary>
    /// Update copies this to scan_Trigger's active state every frame, so another ball's C_Scan can
    /// switch this ball's scanning on.
    /// </summary>
    public bool allowScanTrigger;
    /// <summary>
    /// Lets countDestroyObjects run; it is set only after the scan handover.
    /// </summary>
    public bool AllowCountDestroy;

    /// <summary>
    /// image must be fetched before NewTurn, which writes image.sprite and the scan trigger's
    /// parentTag.
    /// </summary>
    void Start() {
        temp_countDestroy = countDestroy;
        // Registers this ball's scan trigger with C_Player.
        C_Player.instance.scan_Trigger = scan_Trigger;
        C_Player.instance.isTakeScanTrigger = true;
        group = GameObject.Find("Enemies_Group").GetComponent<Transform>();
        player = GameObject.Find("Player");
        mrigid = GetComponent<Rigidbody2D>();
        rect = GetComponent<RectTransform>();
        width = C_GamePlayController.instance.widthEnemy;
        temp = C_GamePlayController.instance.score_int - 1;
        // direction is taken once, at spawn. From then on only a wall reflection or a snap changes
        // it.
        direction = C_Player.instance.takeDirection();
        image = GetComponent<Image>();

            NewTurn();

        temp_CountShot = C_Player.instance.temp_CountShot;
    }

    void Update() {

        // Writing velocity every frame stops physics from changing the speed. Only changing
        // direction moves the ball differently, and a zero direction holds it still. Example:
        // (30,40) has length 50 and is clamped to (6,8).
        mrigid.velocity = Vector2.ClampMagnitude(direction, limitvelocity);

        if (allowScanTrigger) {
            scan_Trigger.SetActive(true);
        } else {
            scan_Trigger.SetActive(false);
        }


        modifyLeftOrRight();
        countDestroyObjects();
        // Handover happens once: both flags are cleared, so C_Player.isScan_Cloneball is set a
        // single time and the support countdown is allowed from then on.
        if (isFinishmodifyCloneball && scan_Trigger.GetComponent<C_Scan>().isAlreadyScan) {
            C_Player.instance.isScan_Cloneball = true;
            scan_Trigger.GetComponent<C_Scan>().isAlreadyScan = false;
            isFinishmodifyCloneball = false;
            AllowCountDestroy = true;
        }
        // isDestroy lets other code ask for removal on the next Update.
        if (isDestroy) {
            destroy();
        }
    }

    void OnTriggerEnter2D(Collider2D target) {

        if (!isCollision) {
            if (target.tag == "LeftEnemy") {

                // A slot already marked by another ball is taken, so this ball flies on past it.
                if (!target.GetComponent<C_AvoidBottomLR>().isTouchBall) {
                    // A kinematic trigger with zero direction stays where it is and stops bouncing
                    // off walls.
                    GetComponent<CircleCollider2D>().isTrigger = true;
                    direction = Vector2.zero;
                    mrigid.isKinematic = true;
                    // Snap point: the slot owner's world position is converted into Enemies_Group
                    // space, then moved half a width left and width−10 down. With width 100 and
                    // the owner at (200,300), the result is (150,210).
                    target_pos = target.transform.parent.gameObject.GetComponent<RectTransform>();
                    target_pos_local = target_pos.position;
                    target_inverse_pos = group.InverseTransformPoint(target_pos_local);
                    target_final_pos = new Vector3( target_inverse_pos.x - width / 2, target_inverse_pos.y - (width - 10), target_pos.localPosition.z);

                    vec_temp = target_final_pos;
                    isModifyLeftRight = true;
                    // Same mapping as NewTurn, so this ball's tag equals its C_Scan.parentTag and
                    // other scans match it by colour.
                    switch (kindOfBall) {
                        case 1:
                        gameObject.tag = "White";
                            break;
                        case 2:
                        gameObject.tag = "Red";
                            break;
                        case 3:
                        gameObject.tag = "Yellow";
                            break;
                        case 4:
                        gameObject.tag = "Pink";
                            break;
                        case 5:
                        gameObject.tag = "Green";
                            break;
                        case 6:
                        gameObject.tag = "Blue";
                            break;
                    default:
                        gameObject.tag = "White";
                        break;

                    }




                    C_Player.instance.IsReadyCatch = true;
                    isCollision = true;
                    C_GamePlayController.instance.Run = false;
                    // Claims the slot so a second ball cannot snap to the same place.
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;

                    // Scanning starts now, and isFinishmodifyCloneball waits in Update for
                    // C_Scan's isAlreadyScan.
                    scan_Trigger.SetActive(true);
                    allowScanTrigger = true;
                    isFinishmodifyCloneball = true;


                }
            } else if (target.tag == "RightEnemy") {
                if (!target.GetComponent<C_AvoidBottomLR>().isTouchBall) {


                    GetComponent<CircleCollider2D>().isTrigger = true;
                    direction = Vector2.zero;
                    mrigid.isKinematic = true;
                    target_pos = target.transform.parent.gameObject.GetComponent<RectTransform>();
                    target_pos_local = target_pos.position;
                    target_inverse_pos = group.InverseTransformPoint(target_pos_local);
                    // Below-right: half a width right and width−10 down. Owner (200,300) with
                    // width 100 gives (250,210).
                    target_final_pos = new Vector3( target_inverse_pos.x + width / 2,  target_inverse_pos.y - (width - 10), target_pos.localPosition.z);
                    vec_temp = target_final_pos;
                    isModifyLeftRight = true;
                    switch (kindOfBall) {
                        case 1:
                        gameObject.tag = "White";
                            break;
                        case 2:
                        gameObject.tag = "Red";
                            break;
                        case 3:
                        gameObject.tag = "Yellow";
                            break;
                        case 4:
                        gameObject.tag = "Pink";
                            break;
                        case 5:
                        gameObject.tag = "Green";
                            break;
                        case 6:
                        gameObject.tag = "Blue";
                            break;
                    default:
                        gameObject.tag = "White";
                        break;

                    }

                    C_Player.instance.IsReadyCatch = true;
                    isCollision = true;
                    C_GamePlayController.instance.Run = false;
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;

                    scan_Trigger.SetActive(true);
                    allowScanTrigger = true;
                    isFinishmodifyCloneball = true;

                }
            } else if (target.tag == "RightBeside") {
                if (!target.GetComponent<C_AvoidBesideLR>().isTouchBall) {
                    // Beside slots are claimed before the move. Here the snap is one full width
                    // right at the same height, so (200,300) gives (300,300).
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    GetComponent<CircleCollider2D>().isTrigger = true;
                    direction = Vector2.zero;
                    mrigid.isKinematic = true;
                    target_pos = target.transform.parent.gameObject.GetComponent<RectTransform>();
                    target_pos_local = target_pos.position;
                    target_inverse_pos = group.InverseTransformPoint(target_pos_local);
                    target_final_pos = new Vector3( target_inverse_pos.x + width,target_inverse_pos.y,  target_pos.localPosition.z);
                    vec_temp = target_final_pos;
                    isModifyLeftRight = true;

                    switch (kindOfBall) {
                        case 1:
                        gameObject.tag = "White";
                            break;
                        case 2:
                        gameObject.tag = "Red";
                            break;
                        case 3:
                        gameObject.tag = "Yellow";
                            break;
                        case 4:
                        gameObject.tag = "Pink";
                            break;
                        case 5:
                        gameObject.tag = "Green";
                            break;
                        case 6:
                        gameObject.tag = "Blue";
                            break;
                    default:
                        gameObject.tag = "White";
                        break;

                    }






                    C_Player.instance.IsReadyCatch = true;

                    isCollision = true;
                    C_GamePlayController.instance.Run = false;

                    scan_Trigger.SetActive(true);
                    allowScanTrigger = true;
                    isFinishmodifyCloneball = true;


                }
            } else if (target.tag == "LeftBeside") {
                if (!target.GetComponent<C_AvoidBesideLR>().isTouchBall) {
                    GetComponent<CircleCollider2D>().isTrigger = true;
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    direction = Vector2.zero;
                    mrigid.isKinematic = true;
                    target_pos = target.transform.parent.gameObject.GetComponent<RectTransform>();
                    target_pos_local = target_pos.position;
                    target_inverse_pos = group.InverseTransformPoint(target_pos_local);
                   // One full width left at the same height: (200,300) with width 100 gives
                   // (100,300).
                   target_final_pos = new Vector3( target_inverse_pos.x - width,  target_inverse_pos.y, target_pos.localPosition.z);
                    vec_temp = target_final_pos;
                    isModifyLeftRight = true;


                    switch (kindOfBall) {
                        case 1:
                        gameObject.tag = "White";
                            break;
                        case 2:
                        gameObject.tag = "Red";
                            break;
                        case 3:
                        gameObject.tag = "Yellow";
                            break;
                        case 4:
                        gameObject.tag = "Pink";
                            break;
                        case 5:
                        gameObject.tag = "Green";
                            break;
                        case 6:
                        gameObject.tag = "Blue";
                            break;
                    default:
                        gameObject.tag = "White";
                        break;

                    }







                    C_Player.instance.IsReadyCatch = true;

                    isCollision = true;

                    C_GamePlayController.instance.Run = false;

                    scan_Trigger.SetActive(true);
                    allowScanTrigger = true;
                    isFinishmodifyCloneball = true;


                }
            }
        }

    }

    void OnTriggerExit2D(Collider2D target) {
    }

    void OnCollisionEnter2D(Collision2D target) {
        if (target.gameObject.tag == "GroundLeft" || target.gameObject.tag == "GroundRight") {
            // Bounce by reflecting direction about the first contact normal. (3,4) against a
            // normal of (1,0) becomes (−3,4).
            direction = Vector2.Reflect(direction, target.contacts[0].normal);

        }



    }

    void OnCollisionStay2D(Collision2D target) {
        if (target.gameObject.tag == "GroundLeft" || target.gameObject.tag == "GroundRight") {
            timeOnCollision += Time.deltaTime;
            // After 0.2 s of wall contact, simulated is switched off and on again. That removes
            // and recreates the body's contacts, so OnCollisionEnter2D can reflect once more.
            if (timeOnCollision >= 0.2f) {
                Debug.Log("Sleep1");
                timeOnCollision = 0;
                mrigid.simulated = false;
                mrigid.simulated = true;
            }
        }
    }
    void OnCollisionExit2D(Collision2D target) {

        // Only objects tagged "Ground" reset the timer here.
        if (target.gameObject.tag == "Ground") {
            timeOnCollision = 0;

        }
    }

    /// <summary>
    /// Reads the colour number from C_Player once, at spawn, and uses it for both the sprite and
    /// the scan trigger's parentTag. Values outside 1 to 6 fall back to image1 and White.
    /// </summary>
    void NewTurn() {

        kindOfBall = C_Player.instance.kindOfBall;
        switch (kindOfBall) {
            case 1:
                image.sprite = image1;
                break;

            case 2:
                image.sprite = image2;
                break;

            case 3:
                image.sprite = image3;
                break;

            case 4:
                image.sprite = image4;
                break;

            case 5:
                image.sprite = image5;
                break;

            case 6:
                image.sprite = image6;
                break;
            default:
                image.sprite = image1;
                break;
        }

        switch (kindOfBall) {
            case 1:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "White";
                break;
            case 2:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "Red";
                break;
            case 3:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "Yellow";
                break;
            case 4:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "Pink";
                break;
            case 5:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "Green";
                break;
            case 6:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "Blue";
                break;
            default:
                scan_Trigger.GetComponent<C_Scan>().parentTag = "White";
                break;

        }

    }

    void modifyLeftOrRight() {
        if (isCollision) {
            if (isModifyLeftRight) {

                // Moves at most 20 units per frame; 65 units takes four frames (20, 20, 20, 5).
                // MoveTowards lands exactly on the target once it is within one step, so the
                // equality check below is reached.
                rect.localPosition = Vector3.MoveTowards(rect.localPosition, vec_temp, 20f);

                if (rect.localPosition == vec_temp) {
                    isModifyLeftRight = false;
                    // Runs once on arrival because isModifyLeftRight is cleared. It counts the
                    // shot and tells C_Player the ball has settled.
                    C_Player.instance.countShot++;
                    C_Player.instance.isBallAlreadyModify = true;
                    // Slot triggers are turned off near the grid edges: beside triggers at x ≤
                    // −460 or ≥ 460, bottom triggers at x ≤ −495 or ≥ 495. No slot is offered past
                    // those limits.
                    if (rect.localPosition.x <= -460) {
                        besideLeft_Trigger.SetActive(false);
                    } else {
                        besideLeft_Trigger.SetActive(true);
                    }
                    if (rect.localPosition.x >= 460) {
                        besideRight_Trigger.SetActive(false);
                    } else {
                        besideRight_Trigger.SetActive(true);
                    }


                    if (rect.localPosition.x <= -495) {
                        bottomLeft_Trigger.SetActive(false);
                    } else {
                        bottomLeft_Trigger.SetActive(true);
                    }

                    if (rect.localPosition.x >= 495) {
                        bottomRight_Trigger.SetActive(false);
                    } else {
                        bottomRight_Trigger.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by this ball's C_Scan with the slot object on enter and stay, and with null on exit.
    /// </summary>
    public void setBottomLeft(GameObject left) {
        bottomLeft = left;
    }

    public void setBottomRight(GameObject right) {
        bottomRight = right;
    }

    public void setBesideLeft(GameObject left) {
        besideLeft = left;
    }

    public void setBesideRight(GameObject right) {
        besideRight = right;
    }

    void countDestroyObjects() {
        // The countdown needs the scan handover, no bottomLeft or bottomRight, a ball at rest and
        // DontDestroy false, all together. Any frame that fails these restores the full 0.3 s, so
        // the conditions must hold for 0.3 s without a break.
        if (AllowCountDestroy && bottomLeft == null && bottomRight == null && direction == Vector2.zero && C_Player.instance.DontDestroy == false) {
            countDestroy -= Time.deltaTime;
        } else {
            countDestroy = temp_countDestroy;
        }
        if (countDestroy <= 0) {
            destroy();
        }
    }

    public void destroy() {
        // Releases every recorded neighbour slot so other balls can snap there; once the ball is
        // gone, nothing here would clear these flags.
        if (bottomLeft != null) {

            bottomLeft.GetComponent<C_AvoidBottomLR>().isTouchBall = false;
        }

        if (bottomRight != null) {
            bottomRight.GetComponent<C_AvoidBottomLR>().isTouchBall = false;

        }


        if (besideLeft != null) {
            besideLeft.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
        }

        if (besideRight != null) {
            besideRight.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
        }


        // The explosion is left unparented with no rotation and is removed after 2 seconds.
        GameObject explodeObject = Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(explodeObject, 2);
        C_GamePlayController.instance.score_int++;
        C_GamePlayController.instance.updateScoreToScreen();
        // PlayClipAtPoint makes its own temporary audio object, so the sound keeps playing after
        // this ball is destroyed.
        AudioSource.PlayClipAtPoint(destroySound, transform.position);
        Destroy(gameObject);
    }
}
