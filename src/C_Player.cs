/*
 * Aims and fires the player's ball and paces the rows. Pointer handlers turn a press, drag and
 * release into a direction and distance from insPos; once distance reaches 30 and no
 * "Clone"-tagged object exists, a clone is launched and the next kind is loaded from C_NextBall.
 * When countShot has grown by three since the last row and no match check is pending,
 * C_GamePlayController adds a row and rect slides one row step. After a shot, scanSameColour
 * gathers pieces linked through C_Scan lists and flags groups of three or more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class C_Player : MonoBehaviour {
    public AudioClip shotSound;

    public static C_Player instance;
    public Touch touchBegin, touchEnd;
    public GameObject clone;
    public Rigidbody2D mrigid;
    public double velocity;
    public Vector3 EndPos,insPos; //inspos is local position of player.
    public Vector3 direction;
    public float distance;
    public float limitAngle;
    public bool startNextTurn;
    public bool isFire;
    public Transform cloneballgroup,itemgroup;
    public bool canSpawn;
    public int kindOfBall;

    public Image image;
    public Sprite image1;
    public Sprite image2;
    public Sprite image3;
    public Sprite image4;
    public Sprite image5;
    public Sprite image6;

    public int temp_CountShot;
    public bool isDownClone; //clone ball cùng hàng
    public bool isDownEnemy; //enemy cùng hàng

    public float speed = 1;
    public float limitvelocity = 10;
    /// <summary>
    /// Lets TurnToTrue raise startNextTurn once; it is cleared there and not set back in this
    /// class.
    /// </summary>
    public bool IsReadyCatch = true;
    public int countShot = 5;
    public bool isDownY = true;

    //* Scan block
    public bool isTakeScanTrigger;
    public bool isScan_Cloneball;
    public bool isBallAlreadyModify;
    public List<GameObject> tempscan;
    public GameObject scan_Trigger;
    //* end scan block
    public GameObject explosion;
    /// <summary>
    /// Set when a shot fires and cleared at the end of scanSameColour; while true,
    /// update_StartNewTurn holds back the next row.
    /// </summary>
    public bool isWaitForTheBallDestroy;
    //down block
    public RectTransform rect;
    public Vector3 vec_temp;
    public bool DontDestroy;
    public float width;
    System.Threading.Thread startNewTurnThread;
    System.Threading.Thread downThread;
    void MakeInstance(){
		if (instance == null) {
			instance = this;
		}
	}
	void Awake(){
		// Zeroing both counters overrides the field initializer of 5 for countShot, so the
		// three-shot count starts from zero.
		countShot = 0;
		temp_CountShot = 0;

	}
	void Start () {
        mrigid = GetComponent<Rigidbody2D> ();
        image = GetComponent<Image>();
        // NewTurn runs before MakeInstance and reads C_NextBall.instance, which that class assigns
        // in its own Start.
        NewTurn();
        MakeInstance ();
        width = C_GamePlayController.instance.widthEnemy;
        // Target one row step (width*23/27) above rect; isDownY starts true, so down() slides rect
        // there from the first frame.
        vec_temp = new Vector3(rect.localPosition.x, rect.localPosition.y + width * 23f / 27f, rect.localPosition.z);
        insPos = transform.localPosition;
        startNewTurnThread = new System.Threading.Thread(update_StartNewTurn);
        downThread = new System.Threading.Thread(down);
    }
	
	void Update () {
		// The firing step runs only while no pause or lose panel is up; the rest of Update runs
		// every frame.
		if (!C_GamePlayController.instance.isPauseLose) {
            mouse ();

        }
        SpawnClone ();
		TurnToTrue ();
		enable ();
        if (isTakeScanTrigger) {
            tempscan = scan_Trigger.GetComponent<C_Scan>().scanchild;
        }
        if (isScan_Cloneball) {
            if (isBallAlreadyModify ) scanSameColour(); //scan rang
        }
        down();
        update_StartNewTurn();
    }
    void update_StartNewTurn() {
        // Example: countShot 7 and temp_CountShot 4 start a row and set temp_CountShot to 7, so
        // the next row needs countShot 10.
        if (countShot - temp_CountShot >= 3 && !isWaitForTheBallDestroy) {
            StartCoroutine(StartNewTurn());
            temp_CountShot = countShot;
        }
    }

    IEnumerator StartNewTurn() {
        yield return new WaitForSeconds(0.2f);

        C_GamePlayController.instance.startTurn();
        vec_temp = new Vector3(rect.localPosition.x, rect.localPosition.y + width * 23f / 27f, rect.localPosition.z);
        isDownY = true;
    }
    void down() {
        if (isDownY) {
            // Moves at most 5 units per frame, so a 127.8-unit step (width 150) takes 26 frames.
            // MoveTowards returns the target exactly once within 5, so the equality test below
            // ends the slide.
            rect.localPosition = Vector3.MoveTowards(rect.localPosition, vec_temp, 5);
            if (rect.localPosition.y == vec_temp.y)
            {
                isDownY = false;
                DontDestroy = false;
            }
        }
    }

    public void NewTurn()
    {
        kindOfBall = C_NextBall.instance.kindOfBall;
        switch (kindOfBall)
        {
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
        C_NextBall.instance.newTurn();
    }
    void enable() {
        if (!isFire) {
            this.image.enabled = true;
        }
        else { this.image.enabled = false;
        
        }
    }
    public void mousebuttondown() {

        // Input is ignored while a spawn is pending or the controller's Run flag is set; mouse()
        // sets Run when it fires.
        if (!canSpawn  && !C_GamePlayController.instance.Run) {
            
            EndPos = itemgroup.InverseTransformPoint(Camera.main.ScreenToWorldPoint (Input.mousePosition));
        }
        
    }
  
    public void mousebuttonup()
    {

       if (!canSpawn && !C_GamePlayController.instance.Run)
        {
            EndPos = itemgroup.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));       
            distance = Vector2.Distance(insPos,EndPos);
            direction = (EndPos - insPos);
            // Measured from the +x axis: within 5° of horizontal or pointing downward clears
            // distance so mouse() will not fire. Example: insPos (0,0) and EndPos (100,100) give
            // distance ≈141 at 45°, which fires; EndPos (100,5) is ≈2.9° and is dropped.
            limitAngle = Vector2.Angle(direction, new Vector2(300, 0));
            if (limitAngle <= 5 || limitAngle >= 175 || direction.y < 0) distance = 0;
        }

    }
    public void mousedrag() {

        if (!canSpawn && !C_GamePlayController.instance.Run)
        {          
            EndPos = itemgroup.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));        
            // Checks the limitAngle and direction left by the previous release or drag; when they
            // were out of range EndPos and direction are zeroed, otherwise direction is refreshed
            // toward the pointer.
            if (limitAngle <= 5 || limitAngle >= 175 || direction.y < 0)
            {
                Debug.Log("Gioi han angle");
                EndPos = Vector3.zero;
                direction = Vector3.zero;
            }
            else {
                direction = (EndPos - insPos);
            }
           
        }

    }
    void mouse () {
		// The "Clone" tag lookup keeps a second shot from firing while one is still present;
		// distance is reset so one release fires once.
		if(distance >= 30 && GameObject.FindWithTag("Clone") == null ){

			canSpawn = true;
            C_GamePlayController.instance.Run = true;
            image.enabled = false;
            isWaitForTheBallDestroy = true;
            EndPos = Vector2.zero;
			distance = 0;
		}

	}
	void SpawnClone(){
		if (canSpawn) {
            StartCoroutine(Spawn());
            canSpawn = false;
            EndPos = Vector2.zero ;
			distance = 0;

		}
	}

    IEnumerator Spawn(){
        isScan_Cloneball = false;
        Instantiate(clone, transform.position,transform.rotation,cloneballgroup.transform);
        AudioSource.PlayClipAtPoint(shotSound, transform.position);
        // The preview advances half a second after the shot leaves.
        yield return new WaitForSeconds(0.5f);
        NewTurn();
        yield return new WaitForSeconds(0.05f);
    }

	public void TurnToTrue(){
		// Fires once the field is clear of clones and no release distance is left.
		if(GameObject.FindWithTag("Clone") == null && distance <= 0 && IsReadyCatch) {
            startNextTurn = true;
			IsReadyCatch = false;
		}
	}
	public Vector2 takeDirection (){
		// Returns the aim vector from the last release or drag, in itemgroup-local units and not
		// normalized.
		return direction;
	}
   void scanSameColour() {
        bool isDone = false;
        List<GameObject> found = new List<GameObject>();
        // Fewer than two starting pieces skip the search and leave isDone false, so nothing is
        // flagged.
        if (tempscan.Count >= 2) {
            // Repeats passes until one finds no piece outside tempscan. Example: tempscan [A,B]
            // with C in B's scan list adds C to found; the next pass copies C in, finds nothing
            // new and stops with three pieces.
            while (!isDone) {
                isDone = true;
                foreach(GameObject k in found) {
                    if(!tempscan.Contains(k)) tempscan.Add(k);
                    
                }

                foreach(GameObject j in tempscan) {
                    C_Scan scan = j.GetComponentInChildren<C_Scan>();
                    if(scan.scanchild != null) {
                        if(scan.scanchild.Count >= 1) {
                            foreach (GameObject f in scan.scanchild) {
                                if (!tempscan.Contains(f)) {
                                    isDone = false;
                                    found.Add(f);
                                    // Newly reached pieces are marked with allowScanTrigger; every
                                    // piece has it cleared again at the end of the method.
                                    if (f.GetComponent<CloneBall>() != null) f.GetComponent<CloneBall>().allowScanTrigger = true;
                                    if (f.GetComponent<Enemy>() != null) f.GetComponent<Enemy>().allowScanTrigger = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        if (tempscan.Count >= 3 && isDone) {
            isTakeScanTrigger = false;
            // Walks backwards and matches the names Unity gives instantiated prefabs, which end in
            // "(Clone)"; other objects in the group are left unflagged.
            for (int i = tempscan.Count-1; i >= 0; i--) {
                if (tempscan[i].name == "Player_Clone(Clone)") {
                    tempscan[i].GetComponent<CloneBall>().isDestroy = true;

                  }
                if (tempscan[i].name == "Enemy(Clone)") {
                    tempscan[i].GetComponent<Enemy>().isDestroy = true;
                }
            }
            tempscan = new List<GameObject>();
        }
        isScan_Cloneball = false;
        isBallAlreadyModify = false;
        foreach (CloneBall ball in FindObjectsOfType<CloneBall>()) {
            ball.allowScanTrigger = false;
        }
        foreach (Enemy enemy in FindObjectsOfType<Enemy>()) {
            enemy.allowScanTrigger = false;
        }
        // Clearing this lets update_StartNewTurn add the pending row.
        isWaitForTheBallDestroy = false;
    }
    #region Line
    //Line
    LineRenderer line;
    public Material material;
    public Vector2 StartPos_draw,EndPos_draw,direction_draw,newPos;
    void mouseLine() {
        if (Input.GetMouseButtonDown(0)) {
            StartPos_draw = transform.TransformPoint(Input.mousePosition);
            if (line == null && !C_GamePlayController.instance.Run) createLine();
            line.SetPosition(0,transform.position);
            line.SetPosition(1, transform.position);
        }
        if (Input.GetMouseButtonUp(0)&& line) {

            EndPos_draw = (Camera.main.ScreenToWorldPoint(Input.mousePosition));
            direction_draw = StartPos_draw - EndPos_draw;
            newPos = new Vector2(transform.position.x, transform.position.y) + direction_draw * 1.5f;
            line.SetPosition(1,Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (limitAngle <= 5 || limitAngle >= 175 || direction.y < 0) {
                Debug.Log("Huy line trong limit up");
                Destroy(GameObject.Find("Line"));
            }
            Destroy(GameObject.Find("Line"));
            line = null;
        }

        if (Input.GetMouseButton(0)&&line) {
            EndPos_draw = transform.TransformPoint(Input.mousePosition);
            direction_draw = StartPos_draw - EndPos_draw;
            newPos = new Vector2(transform.position.x, transform.position.y) + direction_draw * 1.5f;
            line.SetPosition(1, Camera.main.ScreenToWorldPoint(Input.mousePosition));
   

        }
    }
    void createLine() {
        line = new GameObject("Line").AddComponent<LineRenderer>();
        line.material = material;
        line.positionCount = 2;
        line.startWidth = 0.15f;
        line.endWidth = 0.15f;
        line.useWorldSpace = true;
        line.sortingOrder = 10;
    }
    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2) {
        Vector2 difference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, difference) * sign;
    }
    #endregion
}
