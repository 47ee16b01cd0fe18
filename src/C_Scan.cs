/*
 * Runs on the scan trigger of a ball and does two jobs through Unity's 2D trigger callbacks. The
 * parent's object name decides whether the ball is treated as an Enemy or a CloneBall. While it
 * overlaps another ball's LeftEnemy, RightEnemy, LeftBeside or RightBeside slot, it marks that
 * slot's isTouchBall and passes the slot object to the parent's matching set method, clearing both
 * when the overlap ends. Between turns it also collects every overlapping object whose tag equals
 * parentTag into scanchild and sets that ball's allowScanTrigger, so the search spreads from ball
 * to ball. For a fired ball, Update runs a countdown that latches isAlreadyScan for CloneBall to
 * read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class C_Scan : MonoBehaviour {
    /// <summary>
    /// Ball this trigger belongs to. If its name is "Enemy(Clone)", parent_Enemy_C gets the slot
    /// updates; for any other name, parent_CloneBall_C does. The matching reference must be
    /// assigned.
    /// </summary>
    public GameObject parent;
    public Enemy parent_Enemy_C;
    public CloneBall parent_CloneBall_C;
    /// <summary>
    /// Colour tag that overlapping objects are compared against. Start copies it from parent only
    /// for Enemy(Clone); otherwise it keeps the value written from outside, such as by
    /// CloneBall.NewTurn.
    /// </summary>
    public string parentTag;
    /// <summary>
    /// Same-tag objects found so far. Start seeds it with parent, Update removes destroyed entries
    /// every frame, and it loses entries on exit between turns.
    /// </summary>
    public List<GameObject> scanchild;

    public float countTime = 0.2f;
    /// <summary>
    /// Set only by collectSameColour, and only for a fired ball. It is cleared only when the countdown
    /// expires, so once started the countdown keeps running.
    /// </summary>
    public bool isStart;
    /// <summary>
    /// Raised when the countdown expires. CloneBall reads it and clears it.
    /// </summary>
    public bool isAlreadyScan;
    /// <summary>
    /// Latched true when the first countdown expires and never cleared in this class, so each
    /// trigger times at most one scan.
    /// </summary>
    public bool isStop;
    /// <summary>
    /// Reset value for countTime, taken after Start overrides it.
    /// </summary>
    float temp_countTime;


    void Start() {
        // Start replaces the inspector value, so every countdown lasts 0.3 s. At 60 fps that is
        // about 18 frames after isStart is set.
        countTime = 0.3f;
        temp_countTime = countTime;
        if (parent.name == "Enemy(Clone)") {
            parentTag = parent.tag;


        }
        // Making a new list discards any serialized contents. Putting parent first means Contains
        // in collectSameColour never adds the ball itself as a match.
        scanchild = new List<GameObject>();
        scanchild.Add(parent.gameObject);
    }

    void Update() {
        // Any frame without isStart, or after isStop, restores the full 0.3 s.
        if (isStart && !isStop) {
            countTime -= Time.deltaTime;
        } else {
            countTime = temp_countTime;
        }
        // On expiry the result is latched for CloneBall, and isStop blocks any later countdown.
        if (countTime <= 0 && !isStop) {
            isAlreadyScan = true;
            isStart = false;
            countTime = temp_countTime;
            isStop = true;
        }

        // Walks backwards so a removal does not shift an unvisited entry. Unity's == reports
        // destroyed objects as null, so exploded balls drop out here.
        for (int i = scanchild.Count - 1; i >= 0; i--) {
            if (scanchild[i] == null) {
                scanchild.Remove(scanchild[i]);
            }
        }
    }
    /// <summary>
    /// Called when the box collider /2d component enters a trigger collider attached to this object (2D physics only).
    /// </summary>
    /// <param name="target">The other Collider2D involved in this collision.</param>
    void OnTriggerEnter2D(Collider2D target) {
        // Objects under the same transform parent are this ball's own slot triggers and are
        // skipped. Each of the four tags is tested on its own, and a tagged object must carry the
        // matching C_Avoid component for GetComponent to return it.
        if (parent.name == "Enemy(Clone)") {
            if (transform.parent != target.transform.parent) {
                if (target.tag == "LeftEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_Enemy_C.setBottomLeft(target.gameObject);
                }
                if (target.tag == "RightEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_Enemy_C.setBottomRight(target.gameObject);
                }
                if (target.tag == "LeftBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_Enemy_C.setBesideLeft(target.gameObject);
                }
                if (target.tag == "RightBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_Enemy_C.setBesideRight(target.gameObject);
                }

            }
        } else {
            if (transform.parent != target.transform.parent) {
                if (target.tag == "LeftEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_CloneBall_C.setBottomLeft(target.gameObject);
                }
                if (target.tag == "RightEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_CloneBall_C.setBottomRight(target.gameObject);
                }
                if (target.tag == "LeftBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_CloneBall_C.setBesideLeft(target.gameObject);
                }
                if (target.tag == "RightBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_CloneBall_C.setBesideRight(target.gameObject);
                }

            }
        }


    }
    /// <summary>
    /// Called every frame while the Collider2D is touching the trigger collider attached to this object (2D physics only).
    /// </summary>
    /// <param name="target">The other Collider2D involved in this collision.</param>
    void OnTriggerStay2D(Collider2D target) {
        // Runs the enter logic again every overlapping frame, so a slot cleared by some other
        // ball's exit is marked again while this trigger still covers it. The colour scan follows.
        markTouchedSlots(target);
        collectSameColour(target);
    }

    /// <summary>
    /// Same routing as OnTriggerEnter2D, repeated on every stay frame.
    /// </summary>
    void markTouchedSlots(Collider2D target) {
        if (parent.name == "Enemy(Clone)") {
            if (transform.parent != target.transform.parent) {
                if (target.tag == "LeftEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_Enemy_C.setBottomLeft(target.gameObject);
                }
                if (target.tag == "RightEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_Enemy_C.setBottomRight(target.gameObject);
                }
                if (target.tag == "LeftBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_Enemy_C.setBesideLeft(target.gameObject);
                }
                if (target.tag == "RightBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_Enemy_C.setBesideRight(target.gameObject);
                }

            }
        } else {
            if (transform.parent != target.transform.parent) {
                if (target.tag == "LeftEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_CloneBall_C.setBottomLeft(target.gameObject);
                }
                if (target.tag == "RightEnemy") {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = true;
                    parent_CloneBall_C.setBottomRight(target.gameObject);
                }
                if (target.tag == "LeftBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_CloneBall_C.setBesideLeft(target.gameObject);
                }
                if (target.tag == "RightBeside") {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = true;
                    parent_CloneBall_C.setBesideRight(target.gameObject);
                }

            }
        }
    }


    void collectSameColour(Collider2D target) {


        // Colours are gathered only while C_GamePlayController reports that no turn is in
        // progress.
        if (!C_GamePlayController.instance.isStartTurn) {
            if (target.tag == parentTag) {
                // Only a fired ball starts the countdown; grid enemies collect matches without
                // timing.
                if (parent.name == "Player_Clone(Clone)") {

                    isStart = true;

                }

                // Contains keeps each object in the list once however many frames it overlaps.
                // A newly found ball gets allowScanTrigger so its own scan trigger can extend
                // the search.
                if (!scanchild.Contains(target.gameObject)) {

                    scanchild.Add(target.gameObject);
                    if (target.GetComponent<CloneBall>() != null) {
                        target.GetComponent<CloneBall>().allowScanTrigger = true;
                    }
                    if (target.GetComponent<Enemy>() != null) {
                        target.GetComponent<Enemy>().allowScanTrigger = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when the box collider /2d component exits a trigger collider attached to this object (2D physics only).
    /// </summary>
    /// <param name="target">The other Collider2D involved in this collision.</param>
    void OnTriggerExit2D(Collider2D target) {
        // isTouchBall is cleared on any leaving object that has either C_Avoid component, whatever
        // its tag. Only the parent slot that matches the tag is set to null.
        if (parent.name == "Enemy(Clone)") {
            if (transform.parent != target.transform.parent) {

                if (target.GetComponent<C_AvoidBottomLR>() != null) {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = false;
                }
                if (target.tag == "LeftEnemy") {



                    parent_Enemy_C.setBottomLeft(null);
                }
                if (target.tag == "RightEnemy") {
                    parent_Enemy_C.setBottomRight(null);
                }
                if (target.GetComponent<C_AvoidBesideLR>() != null) {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
                }
                if (target.tag == "LeftBeside") {
                    parent_Enemy_C.setBesideLeft(null);
                }
                if (target.tag == "RightBeside") {
                    parent_Enemy_C.setBesideRight(null);
                }

            }
        } else {
            if (transform.parent != target.transform.parent) {

                if (target.GetComponent<C_AvoidBottomLR>() != null) {
                    target.GetComponent<C_AvoidBottomLR>().isTouchBall = false;
                }
                if (target.tag == "LeftEnemy") {



                    parent_CloneBall_C.setBottomLeft(null);
                }
                if (target.tag == "RightEnemy") {
                    parent_CloneBall_C.setBottomRight(null);
                }
                if (target.GetComponent<C_AvoidBesideLR>() != null) {
                    target.GetComponent<C_AvoidBesideLR>().isTouchBall = false;
                }
                if (target.tag == "LeftBeside") {
                    parent_CloneBall_C.setBesideLeft(null);
                }
                if (target.tag == "RightBeside") {
                    parent_CloneBall_C.setBesideRight(null);
                }

            }
        }


        // Between turns, a ball that leaves stops counting as a match; during a turn the list
        // stays as it is.
        if (!C_GamePlayController.instance.isStartTurn) {
            if (scanchild.Contains(target.gameObject)) {

                scanchild.Remove(target.gameObject);
            }
        }


    }
}
