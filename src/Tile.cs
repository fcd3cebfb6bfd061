/*
 * Tracks whether a tile overlaps other colliders and shows its sprite only while GosmaController
 * reports it is showing and no tilesLayer collider sits just above the tile. Trigger callbacks set
 * the colliding and isBlocked flags, and contact with a SwipeCollider clears both. Tiles touching
 * a Player, Wall or Finish are kept on the Ignore Raycast layer.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
    public bool isBlocked = false;
    public bool colliding = false;
	public GameObject sprite;

    private RaycastHit2D hitAbove;

    public LayerMask tilesLayer;
    public LayerMask disabledTilesLayer;

    // Use this for initialization
    void Awake()
    {
        
        this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		if(sprite!=null){
			sprite.SetActive(false);
		}
    }

    // Update is called once per frame
    void Update()
    {
        if(GosmaController.instance !=null && GosmaController.instance.isShow()){
			
            bool isOn = true;
            Vector2 pos =this.transform.position; 
            // Casts 0.1 units straight up against tilesLayer only; any hit hides this tile's
            // sprite for the current frame.
            hitAbove = Physics2D.Raycast(pos, new Vector2(0, 0.1f), 0.1f, tilesLayer);
            if (hitAbove.collider != null)
            {
                isOn = false;
            }
			sprite.gameObject.SetActive(isOn);
        }else{
			// When GosmaController is absent or not showing, the sprite stays hidden every frame.
			sprite.gameObject.SetActive(false);
		}
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A swipe collider clears both flags and returns before colliding is set, so it never
        // counts as a collision.
        if(other.CompareTag("SwipeCollider"))
        {
            colliding = false;
            isBlocked = false;
            return;
        }
        
        colliding = true;
		Debug.Log("Colliding" + other.tag);

        if ( other.CompareTag("Player") || other.CompareTag("Wall") || other.CompareTag("Finish"))
        {
            this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("SwipeCollider"))
        {
            colliding = false;
            isBlocked = false;
            return;
        }
        colliding = false;

        if (other.CompareTag("Player")  || other.CompareTag("Wall") || other.CompareTag("Finish"))
        {
            isBlocked = false;
            this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
    }

    public void BlockTile()
    {
        // Calls BlockMe by name after 0.2 seconds, so renaming that method would break this call
        // without a compile error.
        Invoke("BlockMe", .2f);
    }

    public void BlockMe()
    {
    }

}
