/*
 * Turns touches on wall tiles into a block effect next to monsters. Each frame Update checks every
 * touch that has just begun, uses a raycast with zero direction as a point query against
 * touchMask, and acts only on colliders tagged "Wall". IsNextToMonster then decides whether
 * PlayBlockEffect moves this object to the spot and fires its "play" trigger with a sound.
 */
using UnityEngine;

public class BlockEffect : MonoBehaviour {

    /// <summary>
    /// Set by the first BlockEffect to run Start; any later one leaves it unchanged.
    /// </summary>
    public static BlockEffect instance;

    public LayerMask monsterMask;
    public LayerMask touchMask;


    private Animator anim;

    // Use this for initialization
    void Start () {

        if (!instance) {
            instance = this;
        }

        anim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        for (int i = 0; i < Input.touchCount; i++) {

            if (Input.GetTouch(i).phase == TouchPhase.Began) {

                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero, Mathf.Infinity, touchMask);

                if (hit) {

                    Debug.Log("TOUCH: " + hit.transform.gameObject.name);

                    if (hit.collider.gameObject.tag == "Wall") {

                        // Box walls always play the box's own Animation and use the box's position
                        // for the monster test and the effect; other walls use the touch point and
                        // show nothing unless a monster is adjacent.
                        if (hit.collider.gameObject.name.Contains("Box")) {

                            if (IsNextToMonster(hit.collider.gameObject.transform.position)) {

                                hit.collider.gameObject.GetComponent<Animation>().Play();
                                PlayBlockEffect(hit.collider.transform.position);
                            }
                            else {
                               

                                hit.collider.gameObject.GetComponent<Animation>().Play();
                            }
                            

                        }
                        else {

                            if (IsNextToMonster(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position))) {

                                PlayBlockEffect(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position));
                            }
                            
                        }
                    }

                }
            }

        }
	}

    public void PlayBlockEffect(Vector2 pos) {

        gameObject.transform.position = pos;
        anim.SetTrigger("play");

        GoofyJukebox.instance.Play(GoofyJukebox.instance.escolhendomonstro);
    }

    bool IsNextToMonster(Vector2 pos) {

        // Four rays of length 1 run along the axes against monsterMask, so a monster collider
        // within one unit above, below, left or right makes the result true.
        RaycastHit2D hitCimaMonster = Physics2D.Raycast(pos, Vector2.up, 1f, monsterMask);
        RaycastHit2D hitbaixoMonster = Physics2D.Raycast(pos, Vector2.down, 1f, monsterMask);
        RaycastHit2D hitEsqMonster = Physics2D.Raycast(pos, Vector2.left, 1f, monsterMask);
        RaycastHit2D hitDirMonster = Physics2D.Raycast(pos, Vector2.right, 1f, monsterMask);

        if (hitCimaMonster.collider!=null || hitbaixoMonster.collider!=null || hitEsqMonster.collider!=null || hitDirMonster.collider!=null){
            return true;
        }

        return false;
    }
}
