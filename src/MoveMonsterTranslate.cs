/*
 * Moves one swipe-driven monster across a grid. A Move method checks the neighbouring tiles on the
 * swipe axis with short raycasts and casts a long ray to find the stopping point. It then sets one
 * direction flag, which Update follows each frame with Translate. Update also reacts to the tile
 * flags that other code sets (finish, hole, gosma, teleport), places the tutorial hint toward the
 * screen centre and plays jump sounds from the animator state. A swipe is refused while this
 * monster or another one is moving. Stop snaps the monster back onto the cell offset recorded in
 * Start.
 */
using UnityEngine;

public class MoveMonsterTranslate : MonoBehaviour {

    public bool moving = false;
    public bool goRight;
    public bool goLeft;
    public bool goUp;
    public bool goDown;
    public bool finish = false;
    public GameObject[] imageError;
    /// <summary>
    /// Slide speed in world units per second. Update scales it by Time.deltaTime.
    /// </summary>
    public float force = 200f;
    /// <summary>
    /// Length of one grid cell. FreeTile rays reach exactly this far, and Snap rounds to multiples
    /// of it.
    /// </summary>
    float tileSize = 1f;
    [HideInInspector]
    public GameController gameController;
    Vector2 finishPosition;
    /// <summary>
    /// Recomputed every frame in Update. The Move methods refuse to start while it is true.
    /// </summary>
    public bool movingOtherMonster = false;
    int frames = 0;
    GameObject[] monsters;
    [HideInInspector]
    public bool onFinishTile = false;
    public bool blockMovement = false;
    public Animation spriteAni;
    /// <summary>
    /// Fractional offset of the start position inside its cell. Snap adds it back so the monster
    /// keeps the same alignment.
    /// </summary>
    Vector2 marginPosition;
    [HideInInspector]
    public bool onHoleTile = false;
    private bool dead;
    [HideInInspector]
    public bool onGosma;
    [HideInInspector]
    public Vector3 gosmaPos;
    public GameObject swipeCollideArea;
    public LayerMask layerMaskBlocks;
    public LayerMask layerMaskMonsters;
    public Animator animator;
    /// <summary>
    /// Rebuilt by GetMonsters from every object tagged "Monster". isMovingMonster and OnDestroy
    /// walk this array.
    /// </summary>
    public MoveMonsterKinematic[] movingMonsters;

    [HideInInspector]
    public Teletransport teleportDestiny;

    [HideInInspector]
    public Teletransport teleportOrigin;
    [HideInInspector]
	public bool onTeleport = false;

    /// <summary>
    /// The object whose layer FreeTile switches for the length of its monster raycast.
    /// </summary>
    public GameObject monsterCollider;

	void Start () {
        monsters = GameObject.FindGameObjectsWithTag("Monster");
        GameObject gcObj = GameObject.FindGameObjectWithTag("GameController");
        if(gcObj != null) {
            gameController = gcObj.GetComponent<GameController>();
        } 
		// Example: a start at (2.5, -1.5) floors to (2, -2), which gives a margin of (0.5, 0.5).
		marginPosition = new Vector2(transform.position.x - Mathf.Floor(transform.position.x), transform.position.y - Mathf.Floor(transform.position.y));
        GetMonsters();
        // After one second the animator is switched off for a random 0–1 s and then back on. This
        // puts the idle animations of monsters that started together out of step.
        Invoke("StopAnimations", 1f);

        if(Camera.main != null) {
            // If there is no main camera, cameraCenter stays zero, and Update's hint placement
            // compares against the origin.
            cameraCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
        }
	}

	void StopAnimations() {
		animator.enabled = false;
		Invoke("EnableAnimations",Random.value);
	}

	void EnableAnimations() {
		animator.enabled = true;
	}

    /// <summary>
    /// Index i of movingMonsters holds the component of monsters[i]. An entry is null where a
    /// tagged object has no MoveMonsterKinematic.
    /// </summary>
    void GetMonsters() {
        monsters = GameObject.FindGameObjectsWithTag("Monster");
        movingMonsters = new MoveMonsterKinematic[monsters.Length];
        int counter = 0;
        foreach(GameObject monster in monsters) {
            movingMonsters[counter] = monster.GetComponent<MoveMonsterKinematic>();
            counter++;
        }
    }

    /// <summary>
    /// Returns true as soon as any entry is moving. An empty array gives false.
    /// </summary>
    bool isMovingMonster() {
        foreach(MoveMonsterKinematic m in movingMonsters) {
            if(m.moving) {
                return true;
            }
        }
        return false;
    }

    public void UpdateMonsters() {
        GetMonsters();
    }

	/// <summary>
	/// Calls UpdateMonsters on each remaining listed monster so they can rebuild their own lists
	/// without this destroyed one.
	/// </summary>
	void OnDestroy() {
        foreach(MoveMonsterKinematic m in movingMonsters) {
            if(m != null) {
                m.UpdateMonsters();
            }
        }
    }

    public GameObject zzz;
    public GameObject tutorialMove;

	void Update () {
        // Places the hint diagonally toward the screen centre captured in Start. For example, a
        // monster right of and above the centre gets (-1.2, -1.2), so the hint sits down and to
        // the left.
        if(transform.position.x > cameraCenter.x) {
            if(transform.position.y > cameraCenter.y) {
                tutorialMove.transform.localPosition = new Vector2(-1.2f, -1.2f);
            }
            else {
                tutorialMove.transform.localPosition = new Vector2(-1.2f, 1.2f);
            }
        }
        else {
            if(transform.position.y > cameraCenter.y) {
                tutorialMove.transform.localPosition = new Vector2(1.2f, -1.2f);
            }
            else {
                tutorialMove.transform.localPosition = new Vector2(1.2f, 1.2f);
            }
        }
        animator.SetBool("moving", moving);
        frames ++;
        // Set while any creature in the array is moving.
        movingOtherMonster = false;
        foreach (GameObject monster in monsters) {
            if (monster != null) {
                MoveMonsterKinematic moveMonsterKinematic = monster.GetComponent<MoveMonsterKinematic>();
                if (moveMonsterKinematic != null) {
                    movingOtherMonster |= moveMonsterKinematic.moving;
                }
            }
        }

        // Runs once. finish stays true afterwards, and blockMovement makes every Move method
        // reject further swipes.
        if (!moving && onFinishTile && !finish) {
            GoofyJukebox.instance.Play(GoofyJukebox.instance.encaixando);
            if (zzz != null) {
                zzz.SetActive(true);
            }
            finish = true;
            blockMovement = true;
            gameController.MonsterFinished();
            animator.SetBool("sleeping", true);
        }
        // dead stops a second decrement of monstersOnStage, because Destroy only takes effect at
        // the end of the frame.
        if (onHoleTile && !dead) {
            GoofyJukebox.instance.Play(GoofyJukebox.instance.caindo);
            dead = true;
            blockMovement = true;
            gameController.monstersOnStage--;
            gameController.OnMonsterOutOfStage();
            Destroy(gameObject);
        }
        // The gosma position is applied exactly, without Snap. Clearing the flag makes each report
        // apply once.
        if(onGosma) {
            GoofyJukebox.instance.Play(GoofyJukebox.instance.gosma);
            StopTo(gosmaPos);
            onGosma = false;
        }

        // Disabling both teleporters keeps this block from firing again while onTeleport stays
        // set. The position change waits 0.4 s so the teleport animation can play.
        if(!moving && onTeleport) {
            if(teleportDestiny.enabled) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.teletransporte);
                animator.SetTrigger("teleport");
                teleportOrigin.enabled = false;
                teleportDestiny.enabled = false;

                teleportOrigin.DisableLight();
                
                Invoke("Teleport", 0.4f);
            }
        }

        // Monster translate
        if(goRight && transform.position.x < target.x) {
            // The monster slides only while it is short of target on its axis. Past it, the flags
            // and moving stay set until Stop or StopTo clears them. One step is force × deltaTime,
            // for example 200 × 0.016 = 3.2 units, so a single frame can carry it beyond target.
            transform.Translate(new Vector2(1 * force * Time.deltaTime, 0));
        } else if(goLeft && transform.position.x > target.x) {
            transform.Translate(new Vector2(-1 * force * Time.deltaTime, 0));
        } else if(goUp && transform.position.y < target.y) {
            transform.Translate(new Vector2(0, 1 * force * Time.deltaTime));
        } else if(goDown && transform.position.y > target.y) {
            transform.Translate(new Vector2(0, -1 * force * Time.deltaTime));
        }

        PlayerJumpFx();
	}

	void Teleport() {
		transform.position = teleportDestiny.transform.position;
	}

    AnimatorStateInfo infoAni;
    bool playedJumpFx = false;
    bool playedJumpFx2 = false;
    bool playedJumpFx3 = false;

    /// <summary>
    /// The integer part of normalizedTime counts completed loops. The jump sound therefore plays at
    /// the start and after the first and second loop, at most three times per stay in the state.
    /// Leaving the state re-arms all three.
    /// </summary>
    void PlayerJumpFx() {
        infoAni = animator.GetCurrentAnimatorStateInfo(0);
        if(infoAni.IsName("pulando")) {
            if(infoAni.normalizedTime > 0 && !playedJumpFx) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.pulo);
                playedJumpFx = true;
            }

            if(infoAni.normalizedTime > 1 && !playedJumpFx2) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.pulo);
                playedJumpFx2 = true;
            }

            if(infoAni.normalizedTime > 2 && !playedJumpFx3) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.pulo);
                playedJumpFx3 = true;
            }
        }
        else {
            playedJumpFx = false;
            playedJumpFx2 = false;
            playedJumpFx3 = false;
        }
    }

    /// <summary>
    /// Lights both teleporters only while a move is in progress.
    /// </summary>
    public void TryEnableTeleport() {
        if(moving) {
            teleportOrigin.EnableLight();
            teleportDestiny.EnableLight();
        }
    }

    public void LightTeleporters() {
        teleportOrigin.EnableLight();
        teleportDestiny.EnableLight();
    }

	/// <summary>
	/// The direction flags pick the horizontal or vertical bounce clip before they are cleared, so
	/// this order matters. Snap then realigns the monster to its grid offset.
	/// </summary>
	public void Stop(string byWhom = "") {
		if (spriteAni != null) {
			if (goRight || goLeft)
				spriteAni.Play("Boing-H");
			else
				spriteAni.Play("Boing-V");
		}
		goDown = goUp = goLeft = goRight = false;
		moving = false;
		Snap();
	}

	public void StopTo(Vector3 stopPos) {
        goDown = goUp = goLeft = goRight = false;
        moving = false;
        transform.position = stopPos;
	}


    /// <summary>
    /// Example with tileSize 1 and margin 0.5: x = 3.7 gives Round(3.2) = 3, which lands at 3.5.
    /// Mathf.Round sends exact halves to the even integer.
    /// </summary>
    public void Snap() {
        float x = Mathf.Round(transform.position.x - marginPosition.x / tileSize) * tileSize;
        float y = Mathf.Round(transform.position.y - marginPosition.y / tileSize) * tileSize;

        transform.position = new Vector3(x + marginPosition.x, y + marginPosition.y, transform.position.z);
    }

    Vector2 target;

    /// <summary>
    /// Both tiles on the vertical axis must be free. Because of short-circuiting, a blocked first
    /// check skips the second, so the refusal feedback plays once. While tips are shown, the sound
    /// and animation still play, but the monster moves only if the swipe matches the tip's
    /// direction.
    /// </summary>
    public void MoveDown() {
        if (isMovingMonster()) {
            return;
        }
        if (!moving && !movingOtherMonster && !blockMovement && FreeTile(Vector2.up) && FreeTile(Vector2.down)) {
            // Set only for an accepted swipe, so a swipe during a slide leaves its target alone.
            target = Raycast(Vector2.down);
            GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
            animator.SetTrigger("swipedMonster");
            tutorialMove.SetActive(false);

            if(DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.down) {
                DicasController.instance.NextDica();
                goDown = true;
                moving = true;
                gameController.AddGameMovement();
            }
            if(!DicasController.instance.showDicas) {
                goDown = true;
                moving = true;
                gameController.AddGameMovement();
            }
        }
    }

    /// <summary>
    /// Same flow as MoveDown, mirrored to the upward direction.
    /// </summary>
    public void MoveUp() {
        if (isMovingMonster()) {
            return;
        }
        if (!moving && !movingOtherMonster && !blockMovement && FreeTile(Vector2.down) && FreeTile(Vector2.up)) {
            target = Raycast(Vector2.up);
            GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
            animator.SetTrigger("swipedMonster");
            tutorialMove.SetActive(false);

            if(DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.up) {
                DicasController.instance.NextDica();
                goUp = true;
                moving = true;
                gameController.AddGameMovement();
            }
            if(!DicasController.instance.showDicas) {
                goUp = true;
                moving = true;
                gameController.AddGameMovement();
            }
        }
    }

    /// <summary>
    /// Same flow as MoveDown, applied to the horizontal axis toward the left.
    /// </summary>
    public void MoveLeft() {
        if (isMovingMonster()) {
            return;
        }
        if (!moving && !movingOtherMonster && !blockMovement && FreeTile(Vector2.right) && FreeTile(Vector2.left)) {
            target = Raycast(Vector2.left);
            GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
            animator.SetTrigger("swipedMonster");
            tutorialMove.SetActive(false);

            if(DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.left) {
                DicasController.instance.NextDica();
                goLeft = true;
                moving = true;
                gameController.AddGameMovement();
            }
            if(!DicasController.instance.showDicas) {
                goLeft = true;
                moving = true;
                gameController.AddGameMovement();
            }
        }
    }

    /// <summary>
    /// Same flow as MoveDown, applied to the horizontal axis toward the right.
    /// </summary>
    public void MoveRight() {
        if (isMovingMonster()) {
            return;
        }
        if (!moving && !movingOtherMonster && !blockMovement && FreeTile(Vector2.left) && FreeTile(Vector2.right)) {
            target = Raycast(Vector2.right);
            GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
            animator.SetTrigger("swipedMonster");
            tutorialMove.SetActive(false);

            if(DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.right) {
                DicasController.instance.NextDica();
                goRight = true;
                moving = true;
                gameController.AddGameMovement();
            }
            if(!DicasController.instance.showDicas) {
                goRight = true;
                moving = true;
                gameController.AddGameMovement();
            }
        }
    }

    /// <summary>
    /// Finds the first block or monster collider within 100 units. Its surface point becomes the
    /// slide target. With no hit, the target is (0, 0).
    /// </summary>
    Vector2 Raycast(Vector2 direction) {
        Vector2 target = Vector2.zero;

        int layerMask = layerMaskBlocks | layerMaskMonsters;
        var hit = Physics2D.Raycast(transform.position, direction, 100f, layerMask);
        if (hit.collider != null) {
            target = hit.point;
        }
        return target;
    }

    

    /// <summary>
    /// Blocks are checked first. For the monster check, the own collider is moved to "Ignore
    /// Raycast" so the ray cannot hit it, then put back on "Monsters". Any hit within one tile
    /// plays the feedback and returns false.
    /// </summary>
    bool FreeTile(Vector2 direction) {
        var hit = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskBlocks);
        if (hit.collider != null) {
            float distance = Mathf.Abs(hit.point.x - transform.position.x);
            distance += Mathf.Abs(hit.point.y - transform.position.y);
            FeedbackCantMove();
            return false;
        } else {
            monsterCollider.layer = LayerMask.NameToLayer("Ignore Raycast");
            var hitOtherMonster = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskMonsters);
            monsterCollider.layer = LayerMask.NameToLayer("Monsters");
            if (hitOtherMonster.collider != null) {
                float distance = Mathf.Abs(hitOtherMonster.point.x - transform.position.x);
                distance += Mathf.Abs(hitOtherMonster.point.y - transform.position.y);
                FeedbackCantMove();
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Plays the refusal sound and shows the tutorial hint again, which an accepted swipe hides.
    /// </summary>
    void FeedbackCantMove() {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.movimentonaopode);
        tutorialMove.SetActive(true);
    }

    void HideErrors() {
        foreach (GameObject go in imageError) {
            go.SetActive(false);
        }
    }

    Vector3 cameraCenter;
}
