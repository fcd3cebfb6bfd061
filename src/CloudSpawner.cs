/*
 * Recycles a fixed pool of cloud bodies that drift across the background. CheckSpawn starts
 * through InvokeRepeating after one second and repeats every interval. It may activate the first
 * inactive cloud at leftSpawn with a random height and horizontal speed. FixedUpdate deactivates a
 * cloud once it passes the edge it is moving toward. numCurrentClouds counts active clouds and has
 * to rise and fall with each activation and deactivation.
 */
using UnityEngine;

public class CloudSpawner : MonoBehaviour {

    public static CloudSpawner instance;

    public Rigidbody2D[] clouds;
    public float minSpeed, maxSpeed;
    public float leftSpawn, rightSpawn;
    public float minHeight, maxHeight;
    public int maxNumClouds;
    public float interval;
    public int probability;



    private int numCurrentClouds;


	// Use this for initialization
	void Start () {

        InvokeRepeating("CheckSpawn", 1f, interval);
    }
	
	// Update is called once per frame
	void FixedUpdate () {
	
        for (int i = 0; i < clouds.Length; i++) {

            if (clouds[i].gameObject.activeInHierarchy) {

                if (clouds[i].velocity.x > 0) {

                    if (clouds[i].gameObject.transform.position.x > rightSpawn) {

                        clouds[i].gameObject.SetActive(false);
                        numCurrentClouds--;

                    }
                }
                else {

                    if (clouds[i].gameObject.transform.position.x < leftSpawn) {

                        clouds[i].gameObject.SetActive(false);
                        numCurrentClouds--;
  
                    }


                }
            }
        }
	}

    public void CheckSpawn() {

        if (numCurrentClouds < maxNumClouds) {

            // Random.Range with ints excludes 100 and gives 0 to 99, so probability acts as a
            // percentage: with 30, 30 of the 100 values spawn a cloud.
            int rnd = Random.Range(0, 100);

            if (rnd < probability) {


                int cloudIndex = GetCloud();

                if (cloudIndex != -1) {

                    SpawnCloud(cloudIndex);
                }



            }
        }
    }

    int GetCloud() {

        for (int i = 0; i < clouds.Length; i++) {

            if (!clouds[i].gameObject.activeInHierarchy) {

                return i;
            }
        }

        Debug.Log("No cloud available");
            // -1 means every cloud is active, and CheckSpawn then spawns nothing.
            return -1;
    }

    void SpawnCloud(int cloudIndex) {

        float randSpeed = Random.Range(minSpeed, maxSpeed);

        float randHeight = Random.Range(minHeight, maxHeight);

        clouds[cloudIndex].gameObject.transform.position = new Vector2(leftSpawn, randHeight);
        clouds[cloudIndex].gameObject.SetActive(true);

        clouds[cloudIndex].velocity = new Vector2(randSpeed, 0);



        numCurrentClouds++;

    }
}
