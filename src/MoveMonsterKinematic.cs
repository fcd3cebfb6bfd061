/*
 * Drives one sliding monster piece on a tile grid. A swipe method first checks the adjacent tile,
 * then casts a long ray to the first collidable in that direction and tweens the monster with
 * iTween to half a tile short of the hit point. When the tween completes, StopMovement snaps to
 * the grid, plays the collision effects, breaks any queued crate and checks for a teleporter or
 * finish under the monster; a goo target instead eases the monster onto the goo through StopGosma
 * and a coroutine. Swipes are refused while any monster in movingMonsters is moving or while the
 * static movingOtherMonster flag is set. Update handles the hole fall, the tutorial arrow's
 * placement and the jump sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveMonsterKinematic : MonoBehaviour {

    /// <summary>
    /// True while StopAnimatedCoroutine runs; CanMove returns false and the hole fall in Update
    /// waits until it clears.
    /// </summary>
    protected bool _StopAnimated = false;

    /// <summary>
    /// Direction flags. A swipe sets at most one of them; Stop reads them to pick the collision
    /// trigger and effect, and every stop path clears all four.
    /// </summary>
    [HideInInspector]
    public bool goRight = false;
    [HideInInspector]
    public bool goLeft = false;
    [HideInInspector]
    public bool goUp = false;
    [HideInInspector]
    public bool goDown = false;

    /// <summary>
    /// Set by a swipe and cleared by Stop, StopTo or StopToAnimated. Other instances read it
    /// through isMovingMonster, and MovementAnimations loops on it.
    /// </summary>
    public bool moving = false;
    /// <summary>
    /// Set once by Finish; CheckStopTrigger ignores the finish tile while it is true, so Finish
    /// runs at most once.
    /// </summary>
    public bool finish = false;

    public GameObject[] imageError;

    [HideInInspector]
    public GameController gameController;

    /// <summary>
    /// Shared by every instance. Swipes are refused while it is true, and both StopMovement and
    /// StopGosma reset it to false.
    /// </summary>
    public static bool movingOtherMonster = false;

    Vector2 finishPosition;
    /// <summary>
    /// Layer indices swapped onto monsterCollider around rays so a ray cast from the monster does
    /// not stop on its own collider; Unity's built-in Ignore Raycast layer is index 2.
    /// </summary>
    const int IGNORE_RAYCAST_ID = 2;
    const int LAYER_MONSTER_ID = 9;

    int frames;
    GameObject[] monsters;

    /// <summary>
    /// MonsterFree treats a monster ahead whose value is above zero as not blocking.
    /// </summary>
    [HideInInspector]
    public int onFinishTile = 0;
    public bool blockMovement = false;

    public Animation spriteAni;
    private float tileSize = 1f;
    /// <summary>
    /// Fractional offset of the start position from whole units, which Snap preserves; for example
    /// a start at (3.5, -1.5) floors to (3, -2), giving (0.5, 0.5).
    /// </summary>
    private Vector2 marginPosition;
    /// <summary>
    /// Passed to iTween as the slide's speed parameter.
    /// </summary>
    private float speed = 10;
    /// <summary>
    /// Set by Stop when MonsterCollisions reports a hole; Update then plays the fall and destroys
    /// the monster. CheckStopTrigger clears it when no special-layer collider lies under the
    /// monster, and Finish clears it as well.
    /// </summary>
    [HideInInspector]
    public bool onHoleTile = false;
    /// <summary>
    /// Makes the fall in Update run only once.
    /// </summary>
    bool dead = false;

    [HideInInspector]
    public bool onGosma = false;
    /// <summary>
    /// Set by Raycast when the slide's ray hits goo; MoveMonster reads it to choose the StopGosma
    /// callback and then clears it.
    /// </summary>
    bool gosmaTarget = false;
    GameObject gosmaObj;

    [HideInInspector]
    public Vector3 gosmaPos;

    public GameObject swipeCollideArea;

    public LayerMask layerMaskBlocks;
    public LayerMask layerMaskMonsters;
    public LayerMask layerCollidable;
    public LayerMask layerSpecial;

    public Animator animator;
    /// <summary>
    /// Rebuilt by GetMonsters from every object tagged Monster, so it includes this instance.
    /// </summary>
    public MoveMonsterKinematic[] movingMonsters;

    [HideInInspector]
    public Teletransport teleportDestiny;

    [HideInInspector]
    public Teletransport teleportOrigin;

    [HideInInspector]
    public bool onTeleport = false;

    public GameObject monsterCollider;

    [HeaderAttribute("Prefabs")]
    public GameObject MovementAnimationsPrefab;

    AnimatorStateInfo infoAni;

    /// <summary>
    /// One-shot flags for the three marks of the jump animation; PlayerJumpFx resets them whenever
    /// the state is no longer "pulando".
    /// </summary>
    bool playedJumpFx = false;
    bool playedJumpFx2 = false;
    bool playedJumpFx3 = false;

    public GameObject zzz;
    public GameObject tutorialMove;

    /// <summary>
    /// Computed once in Start; it stays at zero when there is no main camera.
    /// </summary>
    Vector3 cameraCenter;

    void Start() {
        monsters = GameObject.FindGameObjectsWithTag("Monster");

        var gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObj != null) {
            gameController = gameControllerObj.GetComponent<GameController>();
        }

        // Take the start offset before anything moves the monster, since Snap relies on it.
        marginPosition = new Vector2(transform.position.x - Mathf.Floor(transform.position.x), transform.position.y - Mathf.Floor(transform.position.y));

        GetMonsters();

        // Disables the animator after one second and re-enables it after a further random delay in
        // the 0 to 1 second range, so instances resume their animation at different moments.
        Invoke("StopAnimations", 1);

        if (Camera.main != null) {
            cameraCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
        }

        SetAnimationStates();
    }

    void SetAnimationStates() {
        // SetTriggerIdle compares the current state's full path hash against _StateIdle.
        _StateIdle = Animator.StringToHash("Base Layer.idle");
        _StateBatendoV = Animator.StringToHash("Base Layer.batendo-v");
        _StateBatendoH = Animator.StringToHash("Base Layer.batendo-h");
    }

    void StopAnimations() {
        animator.enabled = false;
        Invoke("EnableAnimations", Random.value);
    }

    void EnableAnimations() {
        animator.enabled = true;
    }

    void GetMonsters() {
        // The array length matches the number of tagged objects, and each slot holds that object's
        // script.
        monsters = GameObject.FindGameObjectsWithTag("Monster");
        movingMonsters = new MoveMonsterKinematic[monsters.Length];

        // Get the Script reference for each monster in the scene
        int i = 0;
        foreach (GameObject monster in monsters) {
            movingMonsters[i] = monster.GetComponent<MoveMonsterKinematic>();
            i++;
        }
    }

    bool isMovingMonster() {
        // The list includes this monster, so a swipe is also refused while this monster is itself
        // moving.
        foreach (MoveMonsterKinematic monster in movingMonsters) {
            if (monster.moving)
                return true;
        }

        return false;
    }

    public void UpdateMonsters() {
        GetMonsters();
    }

    /// <summary>
    /// When this monster is destroyed, every remaining script rebuilds its list from the tagged
    /// objects.
    /// </summary>
    void OnDestroy() {
        // Update monster scripts with the Script reference
        foreach (MoveMonsterKinematic monster in movingMonsters) {
            if (monster != null) {
                monster.UpdateMonsters();
            }

        }
    }

    void Update() {
        // Places the tutorial arrow on the side facing the screen centre. For example, a monster
        // to the right of and above the centre gets (-1.2, -1.2), down and to the left.
        if(transform.position.x > cameraCenter.x) {
            if(transform.position.y > cameraCenter.y) {
                tutorialMove.transform.localPosition = new Vector2(-1.2f, -1.2f);
            } else {
                tutorialMove.transform.localPosition = new Vector2(-1.2f, 1.2f);
            }
        } else {
            if (transform.position.y > cameraCenter.y) {
                tutorialMove.transform.localPosition = new Vector2(1.2f, -1.2f);
            } else {
                tutorialMove.transform.localPosition = new Vector2(1.2f, 1.2f);
            }
        }

        animator.SetBool("moving", moving);

        frames++;

        // The fall waits for any goo ease to finish; dead makes it run once. The stage count drops
        // before the controller is told a monster left.
        if (!_StopAnimated && onHoleTile && !dead) {
            GoofyJukebox.instance.Play(GoofyJukebox.instance.caindo);
            iTween.Stop(gameObject);
            dead = true;
            blockMovement = true;
            gameController.monstersOnStage--;
            gameController.OnMonsterOutOfStage();
            Destroy(gameObject);
        }

        PlayerJumpFx();
    }

    void Teleport() {
        transform.position = teleportDestiny.transform.position;
    }

    void PlayerJumpFx() {
        // normalizedTime counts completed loops of the state: past 0 the first jump sound plays,
        // past 1 the second, and past 2 the idle trigger ends the jump.
        infoAni = animator.GetCurrentAnimatorStateInfo(0);

        if (infoAni.IsName("pulando")) {
            if (infoAni.normalizedTime > 0f && !playedJumpFx) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.pulo);

                playedJumpFx = true;
            }

            if (infoAni.normalizedTime > 1f && !playedJumpFx2) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.pulo);

                playedJumpFx2 = true;
            }

            if (infoAni.normalizedTime > 2f && !playedJumpFx3) {
                SetTriggerIdle();

                playedJumpFx3 = true;
            }
        } else {
            playedJumpFx = false;
            playedJumpFx2 = false;
            playedJumpFx3 = false;
        }
    }

    /// <summary>
    /// Lights both pads only while a slide is in progress.
    /// </summary>
    public void TryEnableTeleport() {
        if (moving) {
            teleportOrigin.EnableLight();
            teleportDestiny.EnableLight();
        }
    }

    public void LightTeleporters() {
        teleportOrigin.EnableLight();
        teleportDestiny.EnableLight();
    }

    /// <summary>
    /// Ends a slide: snaps to the grid, stops the tween, runs a one-tile ray to animate a Box wall
    /// directly ahead, plays the collision trigger and effect for the current direction, clears the
    /// flags, checks for a hole and shakes the camera.
    /// </summary>
    public void Stop(Vector2 direction, string byWhom = "") {
        Snap();
        iTween.Stop(gameObject);

        // Check if Box near
        RaycastHit2D blockHit = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskBlocks);

        // Only walls whose name contains "Box" get the bump animation.
        if(blockHit && blockHit.collider.gameObject.tag == "Wall" && blockHit.collider.gameObject.name.Contains("Box")) {
            blockHit.collider.gameObject.GetComponent<Animation>().Play();
        }

        // Monster Collision
        if (goRight) {
            animator.SetTrigger("horizontalCollisionRight");
            animVerticalRight.Play();
        }
        else if (goLeft) {
            animator.SetTrigger("horizontalCollisionLeft");
            animVerticalLeft.Play();
        }
        else if (goDown) {
            animator.SetTrigger("verticalCollisionBottom");
            animHorizontalDown.Play();
        }
        else if (goUp) {
            animator.SetTrigger("verticalCollisionTop");
            animHorizontalUp.Play();
        }

        goDown = goUp = goLeft = goRight = false;
        moving = false;

        var monsterCollisions = monsterCollider.GetComponent<MonsterCollisions>();
        if(monsterCollisions != null && monsterCollisions.IsOnHole()) {
            onHoleTile = true;
            monsterCollisions.OnMonsterStopMoving();
        }

        Shake.instance.ShakeCam();
    }

    /// <summary>
    /// Places the monster instantly and clears the flags, without stopping any tween.
    /// </summary>
    public void StopTo(Vector3 stopPos) {
        goDown = goUp = goLeft = goRight = false;
        moving = false;

        transform.position = stopPos;
    }

    /// <summary>
    /// The tween is stopped so it and the coroutine do not both move the transform.
    /// </summary>
    public void StopToAnimated(Vector3 stopPos) {
        goDown = goUp = goLeft = goRight = false;
        moving = false;

        iTween.Stop(gameObject);
        _StopAnimated = true;
        StartCoroutine(StopAnimatedCoroutine(stopPos));
    }

    /// <summary>
    /// Eases toward stopPos. The step speed falls from force at the start to 5 near the end,
    /// following the remaining share of the distance. For example, halfway there with force 200 the
    /// speed is lerp(5,200,0.5) = 102.5. A frame's step covers at most the rest of the way, so it
    /// never overshoots: at 60 frames a second, force 200 arrives in the first frame. The loop ends
    /// within 0.04 units and then sets the exact position; _StopAnimated blocks swipes and the hole
    /// fall until then.
    /// </summary>
    IEnumerator StopAnimatedCoroutine(Vector3 stopPos) {
        var initialSpeed = force;
        float actualSpeed = initialSpeed;
        // When the monster already sits within 0.04 of stopPos, the loop never runs, so the
        // division below never sees a zero maxDistance.
        var maxDistance = Vector3.Distance(transform.position, stopPos);
        while (Vector3.Distance(transform.position, stopPos) > .04f) {
            transform.position += (stopPos - transform.position) * Mathf.Clamp01(actualSpeed * Time.deltaTime);
            yield return null;
            var percentageOfMax = Vector3.Distance(transform.position, stopPos) / maxDistance;
            percentageOfMax = Mathf.Clamp01(percentageOfMax);
            actualSpeed = Mathf.Lerp(5f, initialSpeed, percentageOfMax);
        }
        transform.position = stopPos;
        _StopAnimated = false;
    }

    /// <summary>
    /// Spawns a trail prefab every 0.15 seconds while moving, turned 90 degrees for vertical
    /// slides. If the hints refused the swipe, moving is false and no trail is spawned.
    /// </summary>
    IEnumerator MovementAnimations() {
        float angle = 0;
        if (goDown || goUp)
            angle = 90;

        while (moving) {
            Instantiate(MovementAnimationsPrefab, transform.position, Quaternion.Euler(new Vector3(0, 0, angle)));
            yield return new WaitForSeconds(.15f);
        }
    }

    /// <summary>
    /// Rounds the offset-free position to whole tiles and adds the offset back. With tileSize 1 and
    /// an offset of 0.5, x = 4.52 gives Round(4.02) = 4, then 4.5.
    /// </summary>
    public void Snap() {
        float x = Mathf.Round(transform.position.x - marginPosition.x / tileSize) * tileSize;
        float y = Mathf.Round(transform.position.y - marginPosition.y / tileSize) * tileSize;
        transform.position = new Vector3(x + marginPosition.x, y + marginPosition.y, transform.position.z);
    }

    /// <summary>
    /// A new swipe needs both the tween and the goo ease to be finished.
    /// </summary>
    public bool CanMove() {
        return !moving && !_StopAnimated;
    }

    /// <summary>
    /// Swipe down. The move methods for the other three directions follow the same steps with their
    /// own direction, trigger and offset.
    /// </summary>
    public void MoveDown() {
        if (isMovingMonster())
            return;

        // Runs even when the swipe is refused afterwards, so a swipe always cuts short a non-idle
        // animation.
        SetTriggerIdle();

        if (CanMove() && !movingOtherMonster && !blockMovement) {
            // FreeTile checks only the next tile and plays the blocked sound when something is
            // there.
            if (FreeTile(Vector2.down)) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);

                animator.SetTrigger("swipedMonster");

                tutorialMove.SetActive(false);

                KickEffect.instance.PlayKickEffect(gameObject.transform.position, "Down");

                // Raycast returns the surface point of the first collidable, and pos backs off
                // half a tile from it. For example, a wall face at y = 0 gives a target at y =
                // 0.5. When nothing is hit, the target is the zero vector.
                target = Raycast(Vector2.down);
                Vector3 pos = new Vector3(target.x, target.y + tileSize / 2, gameObject.transform.position.z);

                // With hints shown, only the hinted direction moves and advances the hint; a wrong
                // direction still plays the sound, kick effect and trail start but does not move.
                if (DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.down) {
                    DicasController.instance.NextDica();
                    goDown = true;
                    moving = true;
                    MoveMonster(Vector2.down, pos);
                    gameController.AddGameMovement();
                }

                if(!DicasController.instance.showDicas) {
                    goDown = true;
                    moving = true;
                    MoveMonster(Vector2.down, pos);
                    gameController.AddGameMovement();
                }
                
                StartCoroutine(MovementAnimations());
            }
            else if (FreeTile(Vector2.up)) {
                animator.SetTrigger("verticalCollisionBottom");
            }
        }

    }

    /// <summary>
    /// Swipe up. The target is offset half a tile downward from the hit point.
    /// </summary>
    public void MoveUp() {
        if (isMovingMonster())
            return;

        SetTriggerIdle();

        if (CanMove() && !movingOtherMonster && !blockMovement) {
            if (FreeTile(Vector2.up)) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
                animator.SetTrigger("swipedMonster");

                tutorialMove.SetActive(false);

                KickEffect.instance.PlayKickEffect(gameObject.transform.position, "Up");

                target = Raycast(Vector2.up);
                Vector3 pos = new Vector3(target.x, target.y - tileSize / 2, gameObject.transform.position.z);

                if (DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.up) {
                    DicasController.instance.NextDica();
                    goUp = true;
                    moving = true;
                    MoveMonster(Vector2.up, pos);
                    gameController.AddGameMovement();
                }

                if (!DicasController.instance.showDicas) {
                    goUp = true;
                    moving = true;
                    MoveMonster(Vector2.up, pos);
                    gameController.AddGameMovement();
                }
                
                StartCoroutine(MovementAnimations());
            }
            else if (FreeTile(Vector2.down)) {
                animator.SetTrigger("verticalCollisionTop");
            }
        }
    }

    /// <summary>
    /// Swipe left. The target is offset half a tile to the right of the hit point.
    /// </summary>
    public void MoveLeft() {
        if (isMovingMonster())
            return;

        SetTriggerIdle();

        if (CanMove() && !movingOtherMonster && !blockMovement) {
            if (FreeTile(Vector2.left)) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
                animator.SetTrigger("swipedMonster");

                tutorialMove.SetActive(false);

                KickEffect.instance.PlayKickEffect(gameObject.transform.position, "Left");

                target = Raycast(Vector2.left);
                Vector3 pos = new Vector3(target.x + tileSize / 2, target.y, gameObject.transform.position.z);

                if (DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.left) {
                    DicasController.instance.NextDica();
                    goLeft = true;
                    moving = true;
                    MoveMonster(Vector2.left, pos);
                    gameController.AddGameMovement();
                }

                if (!DicasController.instance.showDicas) {
                    goLeft = true;
                    moving = true;
                    MoveMonster(Vector2.left, pos);
                    gameController.AddGameMovement();
                }
                
                StartCoroutine(MovementAnimations());
            }
            else if (FreeTile(Vector2.right)) {
                animator.SetTrigger("horizontalCollisionLeft");
            }
        }
    }

    /// <summary>
    /// Swipe right. The target is offset half a tile to the left of the hit point.
    /// </summary>
    public void MoveRight() {
        if (isMovingMonster())
            return;

        SetTriggerIdle();

        if (CanMove() && !movingOtherMonster && !blockMovement) {
            if (FreeTile(Vector2.right)) {
                GoofyJukebox.instance.Play(GoofyJukebox.instance.jogandoprolado);
                animator.SetTrigger("swipedMonster");
                tutorialMove.SetActive(false);

                KickEffect.instance.PlayKickEffect(gameObject.transform.position, "Right");

                target = Raycast(Vector2.right);
                Vector3 pos = new Vector3(target.x - tileSize / 2, target.y, gameObject.transform.position.z);

                if (DicasController.instance.showDicas && DicasController.instance.GetDicaDirection() == Vector2.right) {
                    DicasController.instance.NextDica();
                    goRight = true;
                    moving = true;
                    MoveMonster(Vector2.right, pos);
                    gameController.AddGameMovement();
                }

                if (!DicasController.instance.showDicas) {
                    goRight = true;
                    moving = true;
                    MoveMonster(Vector2.right, pos);
                    gameController.AddGameMovement();
                }
                
                StartCoroutine(MovementAnimations());
            }
            else if (FreeTile(Vector2.left)) {
                animator.SetTrigger("horizontalCollisionRight");
            }
        }        
    }

    Vector2 Raycast(Vector2 direction) {
        // A swipe that the hints refused may have left a crate queued or a goo target set; only
        // this ray's hit counts for the slide that follows.
        boxQueue.Clear();
        gosmaTarget = false;

        // The own collider is moved off its layer for the 1000-unit cast and restored after it.
        monsterCollider.layer = IGNORE_RAYCAST_ID;

        Vector2 target = Vector2.zero;

        RaycastHit2D hit2d = Physics2D.Raycast(transform.position, direction, 1000, layerCollidable);
        if (hit2d.collider != null) {
            // The hit point lies on the obstacle's surface, and callers offset it by half a tile.
            target = hit2d.point;

            // The crate is queued here and broken in HitBreakBox once the slide ends.
            if (hit2d.collider.CompareTag("BreakBox")) {
                boxQueue.Enqueue(hit2d.collider.gameObject);
            }
            else if (hit2d.collider.CompareTag("Gosma")) {
                gosmaPos = hit2d.collider.transform.position;
                gosmaTarget = true;
                gosmaObj = hit2d.collider.gameObject;
            }
        }

        monsterCollider.layer = LAYER_MONSTER_ID;

        return target;
    }

    protected int _StateIdle;
    protected int _StateBatendoV;
    protected int _StateBatendoH;

    /// <summary>
    /// Triggers SetIdle only when the base layer is not already idle, so the trigger does not stay
    /// pending in the idle state.
    /// </summary>
    void SetTriggerIdle() {
        if(animator.GetCurrentAnimatorStateInfo(0).fullPathHash != _StateIdle)
            animator.SetTrigger("SetIdle");
    }

    /// <summary>
    /// Breaks the crate queued by the last Raycast. Its collider is turned off at once so later
    /// rays pass through, and the object is destroyed half a second later.
    /// </summary>
    void HitBreakBox() {
        if (boxQueue.Count == 0)
            return;

        boxToBreak = boxQueue.Dequeue();

        GoofyJukebox.instance.Play(GoofyJukebox.instance.caixaquebrando);

        boxToBreak.GetComponent<Collider2D>().enabled = false;
        boxToBreak.GetComponent<FeedbackTile>().EnterTile();
        boxToBreak.GetComponent<FeedbackTile>().mainSprite.SetActive(false);
        Invoke("DeleteBox", 0.5f);
    }

    void DeleteBox() {
        Destroy(boxToBreak);
        boxToBreak = null;
    }

    /// <summary>
    /// Blocked when a block lies within one tile, or when another monster does; for the monster
    /// ray, the own collider is put on Ignore Raycast.
    /// </summary>
    bool FreeTile(Vector2 direction) {
        RaycastHit2D hit2dBlocks = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskBlocks);
        if (hit2dBlocks.collider != null) {
            float distance = Mathf.Abs(hit2dBlocks.point.x - transform.position.x);
            distance += Mathf.Abs(hit2dBlocks.point.y - transform.position.y);

            FeedbackCantMove();

            return false;
        }

        monsterCollider.layer = LayerMask.NameToLayer("Ignore Raycast");
        RaycastHit2D hit2dMonsters = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskMonsters);
        monsterCollider.layer = LayerMask.NameToLayer("Monsters");
        if (hit2dMonsters.collider != null) {
            float distance = Mathf.Abs(hit2dMonsters.point.x - transform.position.x);
            distance += Mathf.Abs(hit2dMonsters.point.y - transform.position.y);

            FeedbackCantMove();

            return false;
        }

        return true;
    }

    /// <summary>
    /// A monster ahead blocks only while its onFinishTile is zero or less. With no monster ahead,
    /// the result falls back to FreeTile. The hit collider's parent must carry the script.
    /// </summary>
    bool MonsterFree(Vector2 direction) {
        monsterCollider.layer = LayerMask.NameToLayer("Ignore Raycast");
        RaycastHit2D hit2dMonsters = Physics2D.Raycast(transform.position, direction, tileSize, layerMaskMonsters);
        monsterCollider.layer = LayerMask.NameToLayer("Monsters");
        if (hit2dMonsters.collider != null) {
            MoveMonsterKinematic monsterLogic = hit2dMonsters.collider.transform.parent.gameObject.GetComponent<MoveMonsterKinematic>();

            if(monsterLogic.onFinishTile <= 0) {
                return false;
            }
        }
        else {
            return FreeTile(direction);
        }

        return true;
    }

    void FeedbackCantMove() {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.movimentonaopode);
    }

    /// <summary>
    /// Deactivates every error image.
    /// </summary>
    void HideErrors() {
        foreach (GameObject error in imageError) {
            error.SetActive(false);
        }
    }

    Vector2 target;
    GameObject boxToBreak;
    GameObject newBoxToBreak;
    /// <summary>
    /// Holds at most one crate, since Raycast clears it before enqueuing.
    /// </summary>
    Queue<GameObject> boxQueue = new Queue<GameObject>();

    /// <summary>
    /// Starts the tween toward pos; the caller must already have set moving and a direction flag.
    /// </summary>
    void MoveMonster(Vector2 direction, Vector3 pos) {
        Debug.Log("MOVE MONSTER POSITION: " + pos.ToString());

        // Leaving a teleporter: CheckTeleport set onTeleport on the last stop, so both pads are
        // re-enabled. Because moving is already true, TryEnableTeleport lights them.
        if (onTeleport) {
            teleportOrigin.enabled = true;
            teleportDestiny.enabled = true;

            onTeleport = false;

            TryEnableTeleport();
        }

        // iTween calls the oncomplete method on this object with the given parameter: a goo slide
        // ends in StopGosma, and any other slide ends in StopMovement with the direction.
        if (gosmaTarget) {
            iTween.MoveTo(gameObject, iTween.Hash("position", pos, "speed", speed, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "StopGosma", "oncompleteparams", pos));
        }
        else {
            iTween.MoveTo(gameObject, iTween.Hash("position", pos, "speed", speed, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "StopMovement", "oncompleteparams", direction));
        }

        // Cleared so the next slide defaults to the normal stop.
        gosmaTarget = false;
    }

    /// <summary>
    /// Stop snaps first, so CheckStopTrigger tests the snapped tile. The crate breaks after the
    /// collision effects.
    /// </summary>
    void StopMovement(Vector2 direction) {
        Debug.Log("STOP MOVEMENT");
        Stop(direction, "Wall or player");
        HitBreakBox();
        CheckStopTrigger();
        movingOtherMonster = false;
    }

    /// <summary>
    /// Eases onto the goo's stored position rather than the tween target, then destroys the goo.
    /// </summary>
    void StopGosma(Vector3 pos) {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.gosma);
        StopToAnimated(gosmaPos);
        onGosma = false;
        Destroy(gosmaObj);
        movingOtherMonster = false;
    }

    /// <summary>
    /// A zero-direction cast from the monster's position finds a special-layer collider lying under
    /// the monster. The own collider is moved aside during it.
    /// </summary>
    void CheckStopTrigger() {
        monsterCollider.layer = IGNORE_RAYCAST_ID;

        Vector2 target = Vector2.zero;

        RaycastHit2D specialHit = Physics2D.Raycast(transform.position, Vector2.zero, 1000, layerSpecial);
        if (specialHit.collider != null) {

            Debug.Log("CheckStopTrigger - " + specialHit.collider.tag);

            // CheckTeleport enables the origin pad only. The jump happens when the destination pad
            // is enabled too, and TeleportMonster disables both.
            if (specialHit.collider.CompareTag("Teletransport")) {
                CheckTeleport(specialHit.collider);

                if (teleportDestiny.enabled) {
                    Debug.Log("TELEPORT MONSTER");
                    TeleportMonster();
                }

            }
            else if (specialHit.collider.CompareTag("Finish") && !finish) {
                Debug.Log("FINISH");
                Finish();
            }
        }
        else {
            onHoleTile = false;
        }

        monsterCollider.layer = LAYER_MONSTER_ID;
    }

    /// <summary>
    /// Locks further swipes, puts the monster to sleep, plays the fit animation and reports the
    /// finish to the controller.
    /// </summary>
    void Finish() {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.encaixando);

        if (zzz != null) {
            zzz.SetActive(true);
        }

        finish = true;
        blockMovement = true;
        onHoleTile = false;
        animator.SetBool("sleeping", true);

        animEncaixe.SetTrigger("play");

        gameController.MonsterFinished();
    }

    /// <summary>
    /// Pairs pads by their instantiated names, 1a with 1b and 2a with 2b, storing the pad stood on
    /// as origin and its partner as destiny.
    /// </summary>
    void CheckTeleport(Collider2D other) {
        GameObject[] teleports = GameObject.FindGameObjectsWithTag("Teletransport");
        foreach (GameObject teleport in teleports) {
            if ((other.name == "Teleport1b(Clone)" && teleport.name == "Teleport1a(Clone)") || other.name == "Teleport1a(Clone)" && teleport.name == "Teleport1b(Clone)") {
                teleportDestiny = teleport.GetComponent<Teletransport>();
                teleportOrigin = other.GetComponent<Teletransport>();

                teleportOrigin.enabled = true;
                onTeleport = true;
            }

            if ((other.name == "Teleport2a(Clone)" && teleport.name == "Teleport2b(Clone)") || other.name == "Teleport2b(Clone)" && teleport.name == "Teleport2a(Clone)") {
                teleportDestiny = teleport.GetComponent<Teletransport>();
                teleportOrigin = other.GetComponent<Teletransport>();

                teleportOrigin.enabled = true;
                onTeleport = true;
            }
        }
    }

    /// <summary>
    /// Both pads are disabled before the delayed jump, so a stop on the destination does not send
    /// the monster straight back; the next slide re-enables them through onTeleport.
    /// </summary>
    void TeleportMonster() {
        GoofyJukebox.instance.Play(GoofyJukebox.instance.teletransporte);

        animator.SetTrigger("teleport");
        teleportOrigin.enabled = false;
        teleportDestiny.enabled = false;
        teleportOrigin.DisableLight();
        // The jump waits 0.4 seconds so the teleport animation plays first.
        Invoke("Teleport", 0.4f);
    }

    /// <summary>
    /// Stop plays one of these four by direction; Finish triggers animEncaixe.
    /// </summary>
    [Header("Effects")]
    public Animation animHorizontalUp;
    public Animation animHorizontalDown;
    public Animation animVerticalLeft;
    public Animation animVerticalRight;
    public Animator animEncaixe;

    /// <summary>
    /// Starting ease speed for StopAnimatedCoroutine.
    /// </summary>
    public float force = 200;
}
